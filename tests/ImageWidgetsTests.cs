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
        static readonly Color Pink = Color.FromArgb(255, 250, 0, 250);

        /// <summary>A one-colour picture (or, from draw, any picture) saved outside the project.</summary>
        static string Picture(string name, Color c, int w = 30, int h = 30, Action<Bitmap> draw = null)
        {
            string f = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "img_" + Guid.NewGuid().ToString("N"))).FullName, name);
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp)) g.Clear(c);
            draw?.Invoke(bmp);
            bmp.Save(f, ImageFormat.Png);
            return f;
        }

        static Color Res(string name) =>
            new Bitmap(typeof(checkbox).Assembly.GetManifestResourceStream("Library.Properties.Resources." + name + ".png")).GetPixel(0, 0);

        static bool Is(Bitmap b, int x, int y, Color c) => b.GetPixel(x, y).ToArgb() == c.ToArgb();

        /// <summary>Mean x (or y) of the pixels of colour c, -1 if none.</summary>
        static double Centre(Bitmap b, Color c, bool alongX)
        {
            var at = from x in Enumerable.Range(0, b.Width) from y in Enumerable.Range(0, b.Height) where Is(b, x, y, c) select alongX ? x : y;
            return at.Any() ? at.Average() : -1;
        }

        static void Set(object o, string prop, object v) => TypeDescriptor.GetProperties(o)[prop].SetValue(o, v);

        static string Cpp(Control c) => c.GetType().GetMethod("getCreateCode").Invoke(c, null).ToString();

        static void Mouse(Control c, string on, int x, int y) =>
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

        [Fact]
        public void PickedPicturesAreShownAndCopiedIntoThePictureFolder()
        {
            TestUtil.NewProject();
            var picks = new (Control w, string prop, bool previewed)[]
            {
                (new checkbox(), "PathUnpressed_image", true), (new RadioBox(), "NorPathImage", true),
                (new Switch(), "PathBackNorImage", true), (new CircleProgress(), "PathProgressImage", true),
                (new Clock(), "PathHImage", false), (new DotIndicator(), "PathNormalImage", true), (new slider(), "PathNormalImage", true),
            };
            foreach (var (w, prop, previewed) in picks)
            {
                string name = w.GetType().Name + ".png";
                Set(w, prop, Picture(name, Pink));
                Assert.Equal(name, TypeDescriptor.GetProperties(w)[prop].GetValue(w));
                Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), name)), name);
                Assert.True(!previewed || Centre(TestUtil.Snapshot(w), Pink, true) >= 0, name + " should show the picture");
            }
        }

        [Fact]
        public void StateChangesThePreview()
        {
            TestUtil.NewProject();
            var sw = new Switch { OnOff = Switch.O2O.开 };
            Assert.True(Is(TestUtil.Snapshot(sw), 30, 15, Res("switch_on")));
            var dots = new DotIndicator { selNum = 3 };
            Bitmap b = TestUtil.Snapshot(dots);
            Assert.True(Is(b, 50, 10, Res("dot_normal")) && Is(b, 100, 10, Res("dot_selected")));
            var s = new slider { value = 50 };
            b = TestUtil.Snapshot(s);
            Assert.True(Is(b, 80, 3, Res("slider_slider_01")) && Is(b, 40, 10, Res("slider_bar_noA")));
        }

        [Fact]
        public void SliderClickAndDragSetTheValue()
        {
            TestUtil.NewProject();
            var s = new slider { Min = 20 };          // 160 wide, thumb_width 8: track 5..155
            Mouse(s, "OnMouseMove", 80, 5);
            Assert.Equal(0, s.value);                 // moving without a pressed button does nothing
            Mouse(s, "OnMouseDown", 80, 5); Mouse(s, "OnMouseUp", 80, 5); Mouse(s, "OnMouseClick", 80, 5);
            Assert.Equal(30, s.value);                // 20 + (80*75 + 75) / 150
            Assert.True(Is(TestUtil.Snapshot(s), 40, 3, Res("slider_slider_01")));
            Mouse(s, "OnMouseDown", 80, 5);
            Mouse(s, "OnMouseMove", 158, 5);
            Assert.Equal(100, s.value);
            Mouse(s, "OnMouseMove", 2, 5);
            Assert.Equal(20, s.value);
            Mouse(s, "OnMouseUp", 2, 5);
            Mouse(s, "OnMouseMove", 80, 5);
            Assert.Equal(20, s.value);
        }

        [Fact]
        public void EachWidgetWritesItsCpp()
        {
            TestUtil.NewProject();
            var p = new page();
            var code = new Dictionary<Control, string[]>
            {
                [new imagebox { Name = "img" }] = new[] { "img = new ImageBox();", "img->setImage(getImage(\"imageErr.png\"));" },
                [new checkbox { Name = "cb", Checked = true }] = new[] { "cb = new Checkbox();", "cb->setNormalImg(getImage(\"checkbox_maru_nor.png\"));", "cb->setSelectedImg(getImage(\"checkbox_maru_sel.png\"));", "cb->enableSelected(true);" },
                [new Switch { Name = "sw", OnOff = Switch.O2O.开 }] = new[] { "sw = new Switch();", "sw->setStatus(true);", "sw->setBgImage(getImage(\"switch_off.png\"), getImage(\"switch_on.png\"));" },
                [new CircleProgress { Name = "cp", Value = 40 }] = new[] { "cp = new CircleProgress();", "cp->setProgressImage(getImage(\"circle.png\"));", "cp->setCircleR(90, 110);", "cp->setValueLimits(0, 100);", "cp->setCurrentValue(40);" },
                [new Clock { Name = "ck", ClockTime = 3600 }] = new[] { "ck = new Clock();", "ck->setHourImg(getImage(\"H.png\"));", "ck->setMinuteImg(getImage(\"M.png\"));", "ck->setSecondImg(getImage(\"S.png\"));", "ck->setCenterImg(getImage(\"C.png\"));", "ck->setTime(3600);" },
                [new DotIndicator { Name = "di", nums = 5, selNum = 2, gap = 8, Orient = RTGUI_ORIENTATION.垂直 }] = new[] { "di = new DotIndicator();", "di->setDotIndicatorNum(5);", "di->selectDotIndicator(2);", "di->setDotIndicatorGap(8);", "di->setDirection(DotIndicator::VERTICAL);", "di->setDotImage(getImage(\"dot_normal.png\"), getImage(\"dot_selected.png\"));" },
                [new slider { Name = "sl", Max = 80, value = 30 }] = new[] { "sl = new Slider();", "sl->setDirection(Slider::HORIZONTAL);", "sl->setNorImg(getImage(\"slider_nor.png\"));", "sl->setBarImg(getImage(\"slider_bar.png\"));", "sl->setSliderImg(getImage(\"slider_slider.png\"));", "sl->setValueLimits(0, 80);", "sl->setCurrentValue(30);" },
            };
            foreach (var kv in code)
            {
                p.Controls.Add(kv.Key);
                string cpp = Cpp(kv.Key);
                Assert.All(kv.Value.Append("addChild(" + kv.Key.Name + ");"), line => Assert.Contains(line, cpp));
            }
        }

        [Fact]
        public void CarouselAndWheelLayPicturesAroundTheSelectedOneUnderTheForeground()
        {
            TestUtil.NewProject();
            Color[] colors = { Color.Red, Color.Lime, Color.Blue };
            string[] names = { "a.png", "b.png", "c.png" };
            // What UIFilenameEditor hands each widget: pictures decoded from their streams, keyed by file name.
            var streams = names.Select((n, i) => (n, AddWidgetStr.SetImageMemory(Picture(n, colors[i])))).ToDictionary(t => t.Item1, t => t.Item2);
            var p = new page();
            var car = new CarouselImage { Name = "car", ShowNum = 3, norSize = 40, CBmpList = new ArrayList { streams.ToDictionary(e => e.Key, e => AddWidgetStr.GetImgFrmStream(e.Value)), names } };
            var wheel = new WheelImage { Name = "wh", ShowNum = 3, norSize = 40, selSize = 40 };
            wheel.BmpList = streams.ToDictionary(e => e.Key, e => new AnimData { ImgMemory = e.Value });
            foreach (Control w in new Control[] { car, wheel })
            {
                p.Controls.Add(w);
                Set(w, "selNum", 2);
                Set(w, "ForeImagePath", Picture("fore.png", Color.Yellow, 10, 10));
                foreach (bool horizontal in new[] { true, false })
                {
                    if (!horizontal) { Set(w, "Orient", RTGUI_ORIENTATION.垂直); w.Size = new Size(100, 200); }
                    Bitmap b = TestUtil.Snapshot(w);
                    double middle = (horizontal ? w.Width : w.Height) / 2.0;
                    // Picture 2 in the middle, picture 1 before it, picture 0 (wrapped) after it.
                    Assert.InRange(Centre(b, Color.Blue, horizontal), middle - 3, middle + 3);
                    Assert.True(Centre(b, Color.Lime, horizontal) is double l && l >= 0 && l < middle - 15, w.Name + " " + horizontal);
                    Assert.True(Centre(b, Color.Red, horizontal) > middle + 15, w.Name + " " + horizontal);
                    Assert.True(Is(b, w.Width / 2, w.Height / 2, Color.Yellow));
                }
                string cpp = Cpp(w);
                string t = w is CarouselImage ? "CarouselImage" : "WheelImage";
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
            // 12x12: a transparent 1 px frame whose black runs 4..7 mark the stretch area; inside, red corners,
            // blue edges and a green middle.
            string png = Picture("bg.9.png", Color.Transparent, 12, 12, bmp =>
            {
                for (int x = 0; x < 12; x++)
                    for (int y = 0; y < 12; y++)
                    {
                        bool mx = x >= 4 && x <= 7, my = y >= 4 && y <= 7, frame = x == 0 || y == 0 || x == 11 || y == 11;
                        bmp.SetPixel(x, y, frame ? ((x == 0 || x == 11) && my || (y == 0 || y == 11) && mx ? Color.Black : Color.Transparent)
                            : mx && my ? Color.Lime : mx || my ? Color.Blue : Color.Red);
                    }
            });
            var box = new imagebox { Size = new Size(100, 60) };
            box.ImagePath = png;
            Assert.Equal("bg.9.png", box.ImagePath);
            Bitmap b = TestUtil.Snapshot(box);
            b.Save("/tmp/ninepatch.png", ImageFormat.Png);
            foreach (var (x, y) in new[] { (2, 2), (97, 2), (2, 57), (97, 57) })
                Assert.True(Is(b, x, y, Color.Red), "corner " + x + "," + y);
            foreach (var (x, y) in new[] { (50, 2), (50, 57), (2, 30), (97, 30) })
                Assert.True(Is(b, x, y, Color.Blue), "edge " + x + "," + y);
            Assert.True(Is(b, 50, 30, Color.Lime) && Is(b, 20, 15, Color.Lime) && Is(b, 80, 45, Color.Lime));
        }
    }
}
