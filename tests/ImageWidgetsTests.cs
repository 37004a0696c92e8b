using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class ImageWidgetsTests
    {
        /// <summary>A w x h picture of colour c (then touched up by draw) saved outside the project.</summary>
        static string Picture(string name, Color c, int w = 30, int h = 30, Action<Bitmap> draw = null)
        {
            string f = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "img_" + Guid.NewGuid().ToString("N"))).FullName, name);
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp)) g.Clear(c);
            draw?.Invoke(bmp);
            bmp.Save(f, ImageFormat.Png);
            return f;
        }

        /// <summary>A 12 x h nine-patch: a transparent 1 px frame whose black runs mark columns 4..7 and rows top..bottom
        /// as the stretch area; inside, red corners, blue edges and a green middle.</summary>
        static string NinePatch(int h, int top, int bottom) => Picture("bg.9.png", Color.Transparent, 12, h, bmp =>
        {
            for (int x = 0; x < 12; x++)
                for (int y = 0; y < h; y++)
                {
                    bool mx = x >= 4 && x <= 7, my = y >= top && y <= bottom, fx = x % 11 == 0, fy = y % (h - 1) == 0;
                    bmp.SetPixel(x, y, fx || fy ? (fx && my || fy && mx ? Color.Black : Color.Transparent)
                        : mx && my ? Color.Lime : mx || my ? Color.Blue : Color.Red);
                }
        });

        static Color Res(string name) =>
            new Bitmap(typeof(checkbox).Assembly.GetManifestResourceStream("Library.Properties.Resources." + name + ".png")).GetPixel(0, 0);

        static bool Is(Bitmap b, int x, int y, Color c) => b.GetPixel(x, y).ToArgb() == c.ToArgb();

        /// <summary>Mean x (or y) of the pixels of colour c; -1 if none.</summary>
        static double Centre(Bitmap b, Color c, bool alongX)
        {
            var at = from x in Enumerable.Range(0, b.Width) from y in Enumerable.Range(0, b.Height) where Is(b, x, y, c) select alongX ? x : y;
            return at.Any() ? at.Average() : -1;
        }

        /// <summary>Sets a property the way a PropertyGrid does.</summary>
        static void Set(object o, string prop, object v) => TypeDescriptor.GetProperties(o)[prop].SetValue(o, v);

        static string Cpp(Control c) => c.GetType().GetMethod("getCreateCode").Invoke(c, null).ToString();

        static void Mouse(Control c, string on, int x) =>
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });

        [Fact]
        public void PickedPicturesAreShownAndCopiedIntoThePictureFolder()
        {
            TestUtil.NewProject();
            Color pink = Color.FromArgb(250, 0, 250);
            foreach (var (w, prop) in new (Control, string)[] { (new checkbox(), "PathUnpressed_image"), (new RadioBox(), "NorPathImage"),
                (new Switch(), "PathBackNorImage"), (new CircleProgress(), "PathProgressImage"), (new Clock(), "PathHImage"),
                (new DotIndicator(), "PathNormalImage"), (new slider(), "PathNormalImage") })
            {
                string name = w.GetType().Name + ".png";
                Set(w, prop, Picture(name, pink));
                Assert.Equal(name, TypeDescriptor.GetProperties(w)[prop].GetValue(w));
                Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), name)), name);
                // The clock does not preview its hands.
                Assert.True(w is Clock || Centre(TestUtil.Snapshot(w), pink, true) >= 0, name + " should show the picture");
            }
        }

        [Fact]
        public void SwitchAndDotIndicatorStateChangesThePreview()
        {
            TestUtil.NewProject();
            Assert.True(Is(TestUtil.Snapshot(new Switch { OnOff = Switch.O2O.开 }), 30, 15, Res("switch_on")));
            Bitmap b = TestUtil.Snapshot(new DotIndicator { selNum = 3 });
            Assert.True(Is(b, 50, 10, Res("dot_normal")) && Is(b, 100, 10, Res("dot_selected")));
        }

        [Fact]
        public void SliderClickAndDragSetTheValue()
        {
            TestUtil.NewProject();
            var s = new slider { Min = 20 };          // 160 wide, thumb_width 8: track 5..155
            Mouse(s, "OnMouseMove", 80);
            Assert.Equal(20, s.value);                // Min raises the value; moving without a pressed button does nothing
            Mouse(s, "OnMouseDown", 80); Mouse(s, "OnMouseUp", 80); Mouse(s, "OnMouseClick", 80);
            Assert.Equal(60, s.value);                // 20 + (80*75 + 75) / 150
            Bitmap b = TestUtil.Snapshot(s);          // the thumb moves to 140 * 40 / 80, the bar grows under it
            Assert.True(Is(b, 80, 3, Res("slider_slider_01")) && Is(b, 40, 10, Res("slider_bar_noA")));
            Mouse(s, "OnMouseDown", 80);
            Mouse(s, "OnMouseMove", 158);
            Assert.Equal(100, s.value);
            Mouse(s, "OnMouseMove", 2);
            Assert.Equal(20, s.value);
            Mouse(s, "OnMouseUp", 2);
            Mouse(s, "OnMouseMove", 80);
            Assert.Equal(20, s.value);
            s.value = 5;
            Assert.Equal(20, s.value);
            s.Orient = RTGUI_ORIENTATION.垂直;         // 20 x 160, Min at the bottom
            Mouse(s, "OnMouseClick", 10);             // at y 5, near the top
            Assert.Equal(100, s.value);
            s.Max = 50;                               // lowering Max takes the value down with it
            Assert.Equal(50, s.value);
        }

        [Fact]
        public void DotIndicatorWithoutANormalPictureShowsTheSelectedDot()
        {
            TestUtil.NewProject();
            Assert.True(Is(TestUtil.Snapshot(new DotIndicator { PathNormalImage = "" }), 50, 10, Res("dot_selected")));
        }

        [Fact]
        public void EachWidgetWritesItsCpp()
        {
            TestUtil.NewProject();
            var p = new page();
            var code = new Dictionary<Control, string[]>
            {
                [new imagebox()] = new[] { "setImage(getImage(\"imageErr.png\"));" },
                [new checkbox { Checked = true }] = new[] { "setNormalImg(getImage(\"checkbox_maru_nor.png\"));", "setSelectedImg(getImage(\"checkbox_maru_sel.png\"));", "enableSelected(true);" },
                [new Switch { OnOff = Switch.O2O.开 }] = new[] { "setStatus(true);", "setBgImage(getImage(\"switch_off.png\"), getImage(\"switch_on.png\"));" },
                [new CircleProgress { Value = 40 }] = new[] { "setProgressImage(getImage(\"circle.png\"));", "setCircleR(90, 110);", "setValueLimits(0, 100);", "setCurrentValue(40);" },
                [new Clock { ClockTime = 3600 }] = new[] { "setHourImg(getImage(\"H.png\"));", "setCenterImg(getImage(\"C.png\"));", "setTime(3600);" },
                [new DotIndicator { nums = 5, selNum = 2, gap = 8, Orient = RTGUI_ORIENTATION.垂直 }] = new[] { "setDotIndicatorNum(5);", "selectDotIndicator(2);", "setDotIndicatorGap(8);", "setDirection(DotIndicator::VERTICAL);", "setDotImage(getImage(\"dot_normal.png\"), getImage(\"dot_selected.png\"));" },
                [new slider { Max = 80, value = 30 }] = new[] { "setDirection(Slider::HORIZONTAL);", "setSliderImg(getImage(\"slider_slider.png\"));", "setValueLimits(0, 80);", "setCurrentValue(30);" },
            };
            foreach (var kv in code)
            {
                Control w = kv.Key;
                w.Name = "w" + p.Controls.Count;
                p.Controls.Add(w);
                string cpp = Cpp(w);
                Assert.Contains(w.Name + " = new " + ((rtgui_widget)w).getType + "();", cpp);
                Assert.All(kv.Value, line => Assert.Contains(w.Name + "->" + line, cpp));
                Assert.Contains("addChild(" + w.Name + ");", cpp);
            }
        }

        [Fact]
        public void CarouselAndWheelPaintWithoutPicturesAndWithNormalSizeZero()
        {
            TestUtil.NewProject();
            // Size 0 lays the smaller neighbours under the selected picture.
            var pics = new Dictionary<string, Image> { ["a.png"] = Image.FromFile(Picture("a.png", Color.Red)), ["b.png"] = Image.FromFile(Picture("b.png", Color.Lime)) };
            var car = new CarouselImage { ShowNum = 3, norSize = 0, CBmpList = new ArrayList { pics, pics.Keys.ToArray() } };
            Bitmap b = TestUtil.Snapshot(car);
            Assert.True(Is(b, 100, 50, Color.Red) && Centre(b, Color.Lime, true) < 0);
            car.CBmpList = new ArrayList { new Dictionary<string, Image>(), new string[0] };
            Assert.Empty(car.BmpListc);
            TestUtil.Snapshot(car);
            TestUtil.Snapshot(new WheelImage { BmpList = null });
        }

        [Fact]
        public void CarouselAndWheelLayPicturesAroundTheSelectedOneUnderTheForeground()
        {
            TestUtil.NewProject();
            Color[] colors = { Color.Red, Color.Lime, Color.Blue };
            string[] names = { "a.png", "b.png", "c.png" };
            // What UIFilenameEditor hands each list: the pictures' streams (decoded for the carousel), keyed by file name.
            var streams = names.Select((n, i) => (n, AddWidgetStr.SetImageMemory(Picture(n, colors[i])))).ToDictionary(t => t.Item1, t => t.Item2);
            var p = new page();
            var car = new CarouselImage { Name = "car", ShowNum = 3, norSize = 40, CBmpList = new ArrayList { streams.ToDictionary(e => e.Key, e => AddWidgetStr.GetImgFrmStream(e.Value)), names } };
            var wheel = new WheelImage { Name = "wh", ShowNum = 3, norSize = 40, selSize = 40, BmpList = streams.ToDictionary(e => e.Key, e => new AnimData { ImgMemory = e.Value }) };
            foreach (Control w in new Control[] { car, wheel })
            {
                p.Controls.Add(w);
                Set(w, "selNum", 2);
                Set(w, "ForeImagePath", Picture("fore.png", Color.Yellow, 10, 10));
                foreach (bool across in new[] { true, false })
                {
                    if (!across) { Set(w, "Orient", RTGUI_ORIENTATION.垂直); w.Size = new Size(100, 200); }
                    Bitmap b = TestUtil.Snapshot(w);
                    double middle = (across ? w.Width : w.Height) / 2.0;
                    // Picture 2 in the middle, picture 1 before it, picture 0 (wrapped round) after it, the foreground on top.
                    Assert.InRange(Centre(b, Color.Blue, across), middle - 3, middle + 3);
                    Assert.InRange(Centre(b, Color.Lime, across), 0, middle - 15);
                    Assert.True(Centre(b, Color.Red, across) > middle + 15, w.Name);
                    Assert.True(Is(b, w.Width / 2, w.Height / 2, Color.Yellow));
                }
                string cpp = Cpp(w), t = ((rtgui_widget)w).getType;
                foreach (string line in new[] { " = new " + t + "();", "->setDirection(" + t + "::VERTICAL);", "->setForeImage(getImage(\"fore.png\"));", "->addImage(getImage(\"c.png\"));", "->setShowItems(3);" })
                    Assert.Contains(w.Name + line, cpp);
                Assert.Contains(w is CarouselImage ? "car->zoom(25);" : "wh->selectItem(2);", cpp);
            }
            Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), "fore.png")));
        }

        [Fact]
        public void NinePatchPictureIsStretchedOverTheControl()
        {
            TestUtil.NewProject();
            string png = NinePatch(12, 4, 7);
            var box = new imagebox { Size = new Size(100, 60), ImagePath = png };
            Assert.Equal("bg.9.png", box.ImagePath);
            Bitmap b = TestUtil.Snapshot(box);
            // Corners stay at the control's corners and the middle fills the rest. (libgdiplus 6.1 ignores the source
            // rectangle of a strip scaled along one axis only, so the top and left edges are not checked here.)
            foreach (var (x, y) in new[] { (2, 2), (97, 2), (2, 57), (97, 57) })
                Assert.True(Is(b, x, y, Color.Red), "corner " + x + "," + y);
            Assert.True(Is(b, 97, 30, Color.Blue) && Is(b, 50, 57, Color.Blue));
            Assert.True(Is(b, 50, 30, Color.Lime) && Is(b, 20, 15, Color.Lime) && Is(b, 80, 45, Color.Lime));
            // Under another name the same picture is drawn as it is, centred.
            File.Copy(png, Path.ChangeExtension(png, ".x.png"));
            box.ImagePath = Path.ChangeExtension(png, ".x.png");
            b = TestUtil.Snapshot(box);
            Assert.True(!Is(b, 2, 2, Color.Red) && Is(b, 45, 25, Color.Red));
        }

        [Fact]
        public void NinePatchSlicesKeepTheirPlacesWithUnevenEdgesOrAnOffsetClip()
        {
            TestUtil.NewProject();
            // 12x16, with 2 fixed rows at the top and 9 at the bottom.
            string png = NinePatch(16, 3, 5);
            // The bottom-left corner is copied from the bottom rows.
            Assert.True(Is(TestUtil.Snapshot(new imagebox { Size = new Size(100, 60), ImagePath = png }), 2, 55, Color.Red));
            // Drawn into a clip of 60x40 at (20,10), the right edge stops above the bottom-right corner and the bottom
            // edge lies along the clip's bottom, with nothing beyond it.
            var b = new Bitmap(100, 60);
            using (var g = Graphics.FromImage(b))
                Dot9Png.Draw9DotPng(Image.FromFile(png), new PaintEventArgs(g, new Rectangle(20, 10, 60, 40)));
            Assert.True(Is(b, 77, 45, Color.Red) && Is(b, 50, 45, Color.Blue)
                && Enumerable.Range(0, 60).All(y => b.GetPixel(85, y).A == 0));
            // A RadioBox repainting only a part of itself still lays the picture over all of it.
            var r = new RadioBox { Size = new Size(100, 60) };
            r.PmWidget.PathBackImage = png;
            using (var g = Graphics.FromImage(b))
                typeof(RadioBox).GetMethod("OnPaintBackground", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(r, new object[] { new PaintEventArgs(g, new Rectangle(50, 20, 20, 20)) });
            Assert.True(Is(b, 51, 21, Color.Lime));
        }
    }
}
