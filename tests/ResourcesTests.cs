/*
 * Checks that each widget, built fresh in a new project, paints its embedded placeholder picture,
 * by matching one pixel of the control's snapshot against the flat colour of the named resource.
 * Res loads the PNG stream from the assembly that holds checkbox, and AssertShows compares full
 * ARGB values, so alpha differences also fail. TestUtil.NewProject runs first so that
 * GlobalSetting is set before any widget is constructed.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Library.Tests
{
    public class ResourcesTests
    {
        // Colour of an embedded placeholder picture (each is one flat colour).
        static Bitmap Res(string name) =>
            new Bitmap(typeof(checkbox).Assembly.GetManifestResourceStream("Library.Properties.Resources." + name + ".png"));

        /// <summary>
        /// Compares pixel (0,0) of the placeholder with pixel (x,y) of the control, so x and y must
        /// fall inside the area the placeholder covers.
        /// </summary>
        static void AssertShows(Control c, int x, int y, string name) =>
            Assert.True(Res(name).GetPixel(0, 0).ToArgb() == TestUtil.Snapshot(c).GetPixel(x, y).ToArgb(), c.GetType().Name + " should show " + name);

        [Fact]
        public void EveryWidgetPreviewsItsPlaceholder()
        {
            TestUtil.NewProject();
            AssertShows(new CircleProgress(), 110, 110, "circle");
            AssertShows(new imagebox(), 40, 40, "imageErr");
            AssertShows(new checkbox(), 10, 10, "checkbox_maru_nor");
            AssertShows(new Clock(), 100, 100, "clock");
            var dots = new DotIndicator();
            // The same indicator is sampled twice: x 25 must land on a normal dot and x 50 on the
            // selected one.
            AssertShows(dots, 25, 10, "dot_normal");
            AssertShows(dots, 50, 10, "dot_selected");
            AssertShows(new RadioBox(), 10, 10, "radiobox_off");
            var s = new slider();
            AssertShows(s, 10, 10, "slider_slider_01");
            AssertShows(s, 100, 10, "slider_nor_noA");
            AssertShows(new Switch(), 30, 15, "switch_off");
            // BarCode previews a generated code; the placeholder only gives its default size.
            Assert.Equal(Res("barcode").Size, new BarCode().Size);
        }

        [Fact]
        public void CheckboxShowsOneColourPerState()
        {
            TestUtil.NewProject();
            var box = new checkbox();
            AssertShows(box, 10, 10, "checkbox_maru_nor");
            box.Checked = true;
            AssertShows(box, 10, 10, "checkbox_maru_sel");
            // Guards the state checks above, because if both pictures shared a colour those checks
            // could pass without the picture changing.
            Assert.NotEqual(Res("checkbox_maru_nor").GetPixel(0, 0), Res("checkbox_maru_sel").GetPixel(0, 0));
        }
    }
}
