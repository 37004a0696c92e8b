/*
 * Checks the widget features that run through PmWidget: the C++ generated for a label on a page,
 * copying and renaming of a background picture, centred text, ampersand drawing and a TrueType
 * font loaded through FontResource. LabelOnPage gives a named label at (10,20) that is already
 * inside a page. The drawing tests take a snapshot of a label and measure the bounding box of its
 * dark pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class PmWidgetTests
    {
        // Debian/Ubuntu package fonts-dejavu-core, pulled in by mono-complete (libgdiplus -> fontconfig-config).
        const string Ttf = "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf";

        /// <summary>
        /// The label is already a child of the page when it is returned, so its generated code
        /// includes the addChild call.
        /// </summary>
        static label LabelOnPage(page p)
        {
            var l = new label { Name = "label1", Location = new Point(10, 20), Textd = "Hi" };
            p.Controls.Add(l);
            return l;
        }

        [Fact]
        public void LabelOnPageGivesCpp()
        {
            TestUtil.NewProject();
            // The page's background colour is written by the page's own code, not by the label's,
            // as the last assertion shows.
            var p = new page { Name = "page1", BackColor = Color.FromArgb(255, 1, 2, 3) };
            var l = LabelOnPage(p);
            l.BackColor = Color.Red;
            l.ForeColor = Color.Blue;
            string code = l.getCreateCode().ToString();
            Assert.Contains("label1 = new Label();", code);
            // No size is set, so the rect carries the label's default size of 100x22.
            Assert.Contains("label1->setRect(Rect(10,20,100,22));", code);
            // The font call passes 16, the number of FONT16, not the 12 that font_size gives for
            // it.
            Assert.Contains("label1->setFont(rtgui_font_refer(\"点阵\", 16));", code);
            Assert.Contains("label1->setLabel(\"Hi\");", code);
            Assert.Contains("addChild(label1);", code);
            // Colours are written in the order alpha, red, green, blue.
            Assert.Contains("label1->setBackground(RTGUI_ARGB(255,255,0,0));", code);
            Assert.Contains("label1->setForeground(RTGUI_ARGB(255,0,0,255));", code);
            Assert.Contains("setBackground(RTGUI_ARGB(255,1,2,3));", p.getCreateCode().ToString());
        }

        [Fact]
        public void RootedBackgroundIsCopiedAndNamed()
        {
            string dir = TestUtil.NewProject();
            // The picture folder is deleted first, so the copy has to create it again.
            Directory.Delete(GlobalSetting.Settings.PictureRecPath());
            string png = Path.Combine(dir, "bg.png");
            new Bitmap(4, 4).Save(png, ImageFormat.Png);
            var l = LabelOnPage(new page());
            l.PmWidget.PathBackImage = png;
            Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), "bg.png")));
            // After the copy, the property holds only the file name, which is what getImage
            // receives in the code.
            Assert.Equal("bg.png", l.PmWidget.PathBackImage);
            Assert.Contains("label1->setBackground(getImage(\"bg.png\"));", l.getCreateCode().ToString());
            // A refused path empties the picture, so no background image is written.
            l.PmWidget.PathBackImage = "";
            Assert.Null(l.BackgroundImage);
            Assert.DoesNotContain("getImage(", l.getCreateCode().ToString());
            // So does a rooted path to a missing file.
            l.PmWidget.PathBackImage = png;
            // Setting a valid picture first shows that the missing file clears an existing image
            // rather than simply leaving none.
            l.PmWidget.PathBackImage = Path.Combine(dir, "gone.png");
            Assert.Null(l.BackgroundImage);
        }

        [Fact]
        public void MiddleCenterDrawsTextInTheMiddle()
        {
            TestUtil.NewProject();
            var l = new label { Size = new Size(120, 40), BackColor = Color.White, ForeColor = Color.Black, Textd = "HHH" };
            l.PmWidget.Align = RTGUI_ALIGN.MiddleCenter;
            // Dark pixels (red below 128) on the white background count as ink. The centre of
            // their box must be within 3 pixels of (60,20), the middle of the 120x40 control.
            Bitmap bmp = TestUtil.Snapshot(l);
            int left = bmp.Width, right = -1, top = bmp.Height, bottom = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).R < 128)
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
            Assert.True(right > left, "no text drawn");
            Assert.InRange((left + right) / 2, 57, 63);
            Assert.InRange((top + bottom) / 2, 17, 23);
        }

        [Fact]
        public void AmpersandIsDrawnOnce()
        {
            TestUtil.NewProject();
            // Returns the horizontal extent of the dark pixels of a 120x40 label showing t.
            Func<string, int> inkWidth = t =>
            {
                Bitmap bmp = TestUtil.Snapshot(new label { Size = new Size(120, 40), BackColor = Color.White, ForeColor = Color.Black, Textd = t });
                int left = bmp.Width, right = -1;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(x, y).R < 128) { left = Math.Min(left, x); right = Math.Max(right, x); }
                return right - left + 1;
            };
            // "&&" shows two ampersands, each as wide as the one "&" shows.
            Assert.InRange(inkWidth("&&"), 2 * inkWidth("&"), 2 * inkWidth("&") + 3);
        }

        [Fact]
        public void TtfFromFontResourceIsTheLabelFont()
        {
            // The font file is registered by its full path before the label names it by file name
            // alone.
            FontResource.GetInstance().SetFontByPath(Ttf);
            var l = new label();
            // Before the font property names the file, the label uses a different family.
            Assert.NotEqual("DejaVu Serif", l.PmWidget.GetCtrlFont.FontFamily.Name);
            l.PmWidget.font = "DejaVuSerif.ttf";
            Font f = l.PmWidget.GetCtrlFont;
            Assert.Equal("DejaVu Serif", f.FontFamily.Name);
            // The size comes from font_size for FONT16, the same value that names no font file.
            Assert.Equal(rtgui_font.font_size(RTGUI_FONT.FONT16), f.Size);
        }
    }
}
