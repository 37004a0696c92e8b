/*
 * Tests code generation and painting for widgets on a page: the order of a list's children, a
 * panel inside a card, background image names and button text. Each test starts with
 * TestUtil.NewProject so that generated code and copied pictures have a project to refer to.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Library.Tests
{
    public class WidgetsTests
    {
        [Fact]
        public void ListctrlEmitsItsCodeThenEachChildInOrder()
        {
            TestUtil.NewProject();
            var p = new page();
            var list = new listctrl { Name = "list1" };
            p.Controls.Add(list);
            list.Controls.Add(new label { Name = "label1" });
            list.Controls.Add(new button { Name = "button1", Text = "OK" });
            list.Controls.Add(new panel { Name = "panel1" });

            string code = list.getCreateCode().ToString();
            // Its own code first, then the children in its layout order (Controls from the last).
            int last = code.IndexOf("list1 = new ListCtrl();");
            Assert.True(last >= 0, code);
            for (int i = list.Controls.Count - 1; i >= 0; i--)
            {
                int at = code.IndexOf("/* " + list.Controls[i].Name + " Create */");
                Assert.True(at > last, code);
                last = at;
            }
            Assert.Contains("list1->addItem(panel1);", code);
        }

        [Fact]
        public void PanelInCardIsHiddenUntilCardIsEnabled()
        {
            TestUtil.NewProject();
            var p = new page();
            var cd = new card { Name = "card1" };
            p.Controls.Add(cd);
            var pn = new panel { Name = "panel1" };
            cd.Controls.Add(pn);

            // The card is not yet enabled here, so the panel's code hides it; once Enable is true,
            // no hide call is written.
            Assert.Contains("panel1->hide();", pn.getCreateCode().ToString());
            cd.Enable = true;
            Assert.DoesNotContain("hide()", pn.getCreateCode().ToString());
        }

        [Fact]
        public void BackgroundPathBecomesTheResourceNameAndCanBeSetBackAsIs()
        {
            // The picture sits in the project folder. After assignment, each widget stores a name
            // built from its own Name in place of the file path.
            string pic = Path.Combine(TestUtil.NewProject(), "bg.png");
            new Bitmap(8, 8).Save(pic, ImageFormat.Png);
            var b = new button { Name = "button1", PathBackImage = pic };
            var g = new groupbox { Name = "groupbox1", PathBackImage = pic };
            // Restoring the stored values, as a designer does, copies nothing and keeps them.
            b.PathBackImage = b.PathBackImage;
            g.PathBackImage = g.PathBackImage;
            Assert.Equal(new[] { "button1_bgImage.bmp", "groupbox1_bgImage.bmp" }, new[] { b.PathBackImage, g.PathBackImage });
        }

        [Fact]
        public void ButtonDrawsAndEmitsItsText()
        {
            TestUtil.NewProject();
            var p = new page();
            var b = new button { Name = "button1", Size = new Size(80, 30) };
            p.Controls.Add(b);

            // With no text, the button has no pixel darker than brightness 0.4, so any dark pixel
            // after Text is set comes from the drawn text.
            Assert.Equal(0, DarkPixels(TestUtil.Snapshot(b)));
            b.Text = "\"OK\"";
            Assert.True(DarkPixels(TestUtil.Snapshot(b)) > 0);
            // The quotes in the text are escaped inside the emitted C string.
            Assert.Contains("button1->setLabel(\"\\\"OK\\\"\");", b.getCreateCode().ToString());
        }

        /// <summary>
        /// Counts pixels whose HSL brightness is below 0.4, which is how the button test detects
        /// drawn text.
        /// </summary>
        static int DarkPixels(Bitmap bmp)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.4f) n++;
            return n;
        }
    }
}
