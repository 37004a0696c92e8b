/*
 * Exercises the page widget, the designer-host helpers in AddWidgetStr, language switching,
 * GlobalSetting's folders and XML output, font sizes and struct reading, and the border, focus and
 * selection drawing routines. Most tests begin with TestUtil.NewProject, and the folder it returns
 * is where the project's paths are rooted. Several tests change static state: the
 * GlobalSetting.Settings singleton, AddWidgetStr.surfaceHost and the default font size. xUnit
 * creates a new instance of the class for every test and disposes it afterwards, so Dispose puts
 * those statics back after each test. The drawing tests paint into small bitmaps over a known
 * background colour and read single pixels back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    /// <summary>
    /// IDisposable is what makes xUnit call Dispose once each test method has finished.
    /// </summary>
    public class PageAndSettingsTests : IDisposable
    {
        // Shared static state this class changes: put back for the other classes.
        public void Dispose()
        {
            GlobalSetting.Settings.Language = "Chinese";
            GlobalSetting.Settings.LanguageXml = null;
            // A host left over here would make CreateControl in other tests place widgets, since
            // HostPlacesAndCentresWidgetOnPage shows that it only places them when a host is set.
            AddWidgetStr.surfaceHost = null;
            // 12 is the default size that FontSizesAndStructFromEndOfBytes reads back for DEFAULT
            // before it changes the size to 14.
            rtgui_font.set_default_fontsize(12);
        }

        [Fact]
        public void PageKeepsDefaultSizeAndGivesClassHead()
        {
            TestUtil.NewProject();
            // The default window size is set before the page is created, because the page takes
            // its size from it.
            GlobalSetting.Settings.setDefaultWinSize(320, 240);
            var p = new page { Name = "page1" };
            Assert.Equal(FormBorderStyle.None, p.FormBorderStyle);
            Assert.Equal(new Size(320, 240), p.Size);
            p.Size = new Size(100, 90);
            // The assignment has no effect: the page keeps the project default of 320x240 rather
            // than a size set from outside.
            Assert.Equal(new Size(320, 240), p.Size);
            // A left press starts the window drag through the user32 calls.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(p, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

            // MiddleCenter is written as RTGUI_ALIGN_CENTER on its own line inside the
            // constructor, indented four spaces.
            p.PmWidget.Align = RTGUI_ALIGN.MiddleCenter;
            string code = p.getCreateCode().ToString();
            Assert.Contains("/* page：page1 Create */", code);
            Assert.Contains("#include \"page1_ui.h\"", code);
            // The generated class derives from Page and takes the Window in its constructor.
            Assert.Contains("page1::page1(Window *win) :Page(win)", code);
            Assert.Contains("    setTextAlign(RTGUI_ALIGN_CENTER);", code);
        }

        [Fact]
        public void PageBackgroundImageIsThePagesOwn()
        {
            string dir = TestUtil.NewProject();
            var p = new page { Name = "page1" };
            var l = new label { Name = "label1" };
            p.Controls.Add(l);
            l.getCreateCode();    // the host writes the widgets after the page, and pages one after another
            string png = Path.Combine(dir, "bg.png");
            new Bitmap(4, 4).Save(png, ImageFormat.Png);
            // The picture is given as a rooted path outside the picture folder, yet the generated
            // code names it by file name only.
            p.PmWidget.PathBackImage = png;
            string code = p.getCreateCode().ToString();
            Assert.Contains("\n    setBackground(getImage(\"bg.png\"));", code);
            // The page's code holds only its own setup, so the label's code never appears in it.
            Assert.DoesNotContain("label1", code);
        }

        [Fact]
        public void HostPlacesAndCentresWidgetOnPage()
        {
            TestUtil.NewProject();
            // A real DesignSurface loaded with page as its root supplies a designer host whose
            // container can site new controls.
            var surface = new DesignSurface();
            surface.BeginLoad(typeof(page));
            var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            var root = (page)host.RootComponent;

            // No host yet: nothing is placed.
            AddWidgetStr.CreateControl(typeof(label), root, new Size(50, 20), new Point(7, 9));
            Assert.Empty(root.Controls);

            AddWidgetStr.surfaceHost = host;
            // With a host set, the label is created, sited in the host's container and added to
            // root at the given bounds, (7,9) with size 50x20.
            AddWidgetStr.CreateControl(typeof(label), root, new Size(50, 20), new Point(7, 9));
            var l = Assert.IsType<label>(Assert.Single(root.Controls.Cast<Control>()));
            Assert.Same(host.Container, l.Site.Container);
            Assert.Equal(new Rectangle(7, 9, 50, 20), l.Bounds);

            // Centring uses integer division. For example, a 320x240 client area puts the 50x20
            // label at ((320-50)/2, (240-20)/2) = (135,110).
            AddWidgetStr.DesignSurfaceCenter(l, root.ClientSize);
            Assert.Equal(new Point((root.ClientSize.Width - 50) / 2, (root.ClientSize.Height - 20) / 2), l.Location);
        }

        [Fact]
        public void LanguageSwitchesCaptionsTextsAndMessageBoxes()
        {
            TestUtil.NewProject();
            var f = new FontForm(new List<string>(), "点阵");
            Language.SwitchLanguage(f);    // no table: designer captions stay
            Assert.Equal("自定义字体", f.Text);

            GlobalSetting.Settings.LanguageXml = "<Language><Other cn='x' en='y'/></Language>";
            Language.SwitchLanguage(f);    // no entry for the form
            Assert.Equal("自定义字体", f.Text);

            // Each control's entry is nested under its form's element and keyed by control name,
            // with cn and en attributes. The comment node and the entry for a missing control must
            // be passed over without failing.
            GlobalSetting.Settings.LanguageXml =
                "<Language><FontForm cn='字体' en='Fonts'><!-- c --><btnOk cn='好' en='OK'/><nosuch cn='x' en='y'/></FontForm></Language>";
            GlobalSetting.Settings.Language = "English";
            Language.SwitchLanguage(f);
            // btnCancel has no entry in the table, so it keeps its designer caption even in
            // English.
            Assert.Equal(new[] { "Fonts", "OK", "取消" }, new[] { f.Text, Find(f, "btnOk"), Find(f, "btnCancel") });
            // The switch also changes static strings used outside the form: Language.StringMatrix,
            // ErrorInfo's message texts and the caption of the error message box.
            Assert.Equal(new[] { "Bitmap font", "Error! The value exceeds the index range", "Error" },
                new[] { Language.StringMatrix, ErrorInfo.CardControl.StringIndexOut, ErrorCaption() });

            // Back in Chinese, the captions come from the table's cn attributes, so the title
            // becomes the table's value and not the designer's original.
            GlobalSetting.Settings.Language = "Chinese";
            Language.SwitchLanguage(f);
            Assert.Equal(new[] { "字体", "好" }, new[] { f.Text, Find(f, "btnOk") });
            Assert.Equal(new[] { "点阵", "输入数值超出索引", "系统错误" },
                new[] { Language.StringMatrix, ErrorInfo.CardControl.StringIndexOut, ErrorCaption() });
        }

        static string Find(Form f, string name) => f.Controls.Find(name, true)[0].Text;

        /// <summary>
        /// Reads the caption of the system-error message box. A 10 ms WinForms timer polls the open
        /// forms while MsgSysErr blocks in the box's modal loop, which keeps pumping messages so
        /// Tick still fires. TestUtil.CloseMessageBoxes must return 1.
        /// </summary>
        static string ErrorCaption()
        {
            string caption = null;
            var t = new Timer { Interval = 10 };
            t.Tick += (s, e) =>
            {
                // Matching on the type name finds the box's form; if more than one matches, the
                // last one wins.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox")) caption = f.Text;
            };
            t.Start();
            try { Assert.Equal(1, TestUtil.CloseMessageBoxes(() => ErrorInfo.MessageBox.MsgSysErr("m"))); }
            finally { t.Dispose(); }
            return caption;
        }

        [Fact]
        public void SettingsGiveProjectFoldersAndSave()
        {
            string dir = TestUtil.NewProject();
            GlobalSetting s = GlobalSetting.Settings;
            // Paths are built from the returned folder and the project name demo: the project file
            // goes in dir/demo, pictures in dir/demo/demo/resource and sources in dir/demo/Source.
            Assert.Equal(Path.Combine(dir, "demo", "demo.rtprj"), s.getProjectFullName());
            Assert.Equal(Path.Combine(dir, "demo", "demo", "resource"), s.PictureRecPath());
            Assert.Equal(Path.Combine(dir, "demo", "Source"), s.getCodeFileDirectory());
            // The source folder exists on disk, not only as a computed path.
            Assert.True(Directory.Exists(s.getCodeFileDirectory()));
            // ProjectParentName replaces the first folder under dir. The project file moves to
            // dir/group, while the resource folder still sits under a folder named after the
            // project.
            s.ProjectParentName = "group";
            Assert.Equal(Path.Combine(dir, "group", "demo.rtprj"), s.getProjectFullName());
            Assert.Equal(Path.Combine(dir, "group", "demo", "resource"), s.PictureRecPath());

            var empty = new XmlDocument();
            // Saving into an empty document creates a Settings root element. Saving into a
            // document that already has a root appends Settings as a child of that root.
            s.Save(empty);
            Assert.Equal("demo", empty.SelectSingleNode("/Settings/ProjectName")?.InnerText);
            var withRoot = new XmlDocument();
            withRoot.LoadXml("<Project/>");
            s.Save(withRoot);
            Assert.Equal("demo", withRoot.SelectSingleNode("/Project/Settings/ProjectName")?.InnerText);
            // Each instance saves its own name, not that of GlobalSetting.Settings.
            var other = new XmlDocument();
            new GlobalSetting { ProjectName = "other" }.Save(other);
            Assert.Equal("other", other.SelectSingleNode("/Settings/ProjectName")?.InnerText);
        }

        [Fact]
        public void SettingsRoundTripThroughXmlSerializer()
        {
            // A value is set for each property here so that the reflection loop below can compare
            // every public property after the round trip.
            var s = new GlobalSetting
            {
                ProjectName = "demo", ProjectPath = "/p", ProjectParentName = "group", DefaultWinWidth = 800,
                DefaultWinHeight = 600, EditorFontSize = 20, DefaultColorFormat = ColorFormat.RGB565,
                DefaultFont = RTGUI_FONT.FONT24, DefaultImageFormat = ".png", DefaultPictureRecPath = "pics",
                Language = "English", LanguageXml = "<Language/>",
            };
            var ser = new XmlSerializer(typeof(GlobalSetting));
            var w = new StringWriter();
            ser.Serialize(w, s);
            var doc = new XmlDocument();
            doc.LoadXml(w.ToString());
            // DefaultWinWidth is serialised as an attribute on the root element. LanguageXml
            // becomes an element whose text is the raw XML, escaped by the serializer, so
            // InnerText gives it back unchanged.
            Assert.Equal("800", doc.DocumentElement.GetAttribute("DefaultWinWidth"));
            Assert.Equal("<Language/>", doc.DocumentElement["LanguageXml"]?.InnerText);

            var r = (GlobalSetting)ser.Deserialize(new StringReader(w.ToString()));
            // The comparison uses reflection, so it covers any public instance property, and it
            // relies on each property type comparing by value.
            foreach (PropertyInfo pi in typeof(GlobalSetting).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                Assert.Equal(pi.GetValue(s), pi.GetValue(r));
        }

        [Fact]
        public void FontSizesAndStructFromEndOfBytes()
        {
            var fonts = new[] { RTGUI_FONT.FONT12, RTGUI_FONT.FONT16, RTGUI_FONT.FONT24, RTGUI_FONT.FONT32, RTGUI_FONT.FONT40, RTGUI_FONT.FONT48, RTGUI_FONT.DEFAULT };
            // FONT12 to FONT48 map to three quarters of their number (12 gives 9, 48 gives 36),
            // and DEFAULT maps to the default size, which is 12 here.
            Assert.Equal(new[] { 9, 12, 18, 24, 30, 36, 12 }, fonts.Select(rtgui_font.font_size));
            rtgui_font.set_default_fontsize(14);
            // After set_default_fontsize(14), both DEFAULT and the cast value 20 give 14, while
            // FONT16 still gives 12.
            Assert.Equal(new[] { 14, 14, 12 }, new[] { RTGUI_FONT.DEFAULT, (RTGUI_FONT)20, RTGUI_FONT.FONT16 }.Select(rtgui_font.font_size));

            // 5 leading bytes, then a 20-byte header: width 4, height 3.
            byte[] bytes = new byte[5].Concat(BitConverter.GetBytes(4)).Concat(BitConverter.GetBytes(3)).Concat(new byte[12]).ToArray();
            // BytesToStruct reads the struct from the end of the array: from 25 bytes and a
            // 20-byte Hdc_heard it skips the first 5, and width and height come from the next two
            // ints.
            var h = (Hdc_heard)rtgui_font.BytesToStruct(bytes, typeof(Hdc_heard));
            Assert.Equal(new[] { 4, 3 }, new[] { h.width, h.height });
            // 19 bytes are fewer than the struct needs, which throws ArgumentException or one of
            // its subclasses.
            Assert.ThrowsAny<ArgumentException>(() => rtgui_font.BytesToStruct(new byte[19], typeof(Hdc_heard)));
        }

        /// <summary>
        /// Its red value of 10 matches none of the grey levels expected below, so a pixel still in
        /// this colour counts as untouched.
        /// </summary>
        static readonly int Bg = Color.FromArgb(10, 200, 30).ToArgb();

        /// <summary>
        /// Paints on a 30x20 bitmap cleared to Bg, so any pixel the drawing leaves alone reads back
        /// as Bg.
        /// </summary>
        static Bitmap Draw(Action<Graphics> draw)
        {
            var bmp = new Bitmap(30, 20);
            using (Graphics g = Graphics.FromImage(bmp)) { g.Clear(Color.FromArgb(Bg)); draw(g); }
            return bmp;
        }

        // Left, top, right, bottom pixel of the ring at inset i of rect (2,2,12,12), then its middle, as grey levels (-1: untouched).
        static int[] Ring(RTGUI_BORDER_STYLE style, int i)
        {
            // The samples are the middle of each side, i pixels in, plus (8,8) to check the inside
            // is not filled. Only the red channel is kept, which equals the grey level for the
            // greys drawn.
            Bitmap b = Draw(g => rtgui_draw.rtgui_draw_border(g, new Rectangle(2, 2, 12, 12), style));
            return new[] { b.GetPixel(2 + i, 7), b.GetPixel(7, 2 + i), b.GetPixel(13 - i, 7), b.GetPixel(7, 13 - i), b.GetPixel(8, 8) }
                .Select(c => c.ToArgb() == Bg ? -1 : c.R).ToArray();
        }

        [Fact]
        public void BordersFocusAndSelectedDrawTheirPixels()
        {
            // RAISE draws an outer ring that is white on the left and top and black on the right
            // and bottom, with an inner ring of 192 and 127. SUNKEN mirrors this.
            Assert.Equal(new[] { 255, 255, 0, 0, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_RAISE, 0));
            Assert.Equal(new[] { 192, 192, 127, 127, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_RAISE, 1));
            Assert.Equal(new[] { 127, 127, 255, 255, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_SUNKEN, 0));
            Assert.Equal(new[] { 0, 0, 192, 192, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_SUNKEN, 1));
            // BOX is a sunken outer ring with a raised inner ring, while STATIC draws only the
            // outer ring.
            Assert.Equal(new[] { 127, 127, 255, 255, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_BOX, 0));
            Assert.Equal(new[] { 255, 255, 127, 127, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_BOX, 1));
            Assert.Equal(new[] { 127, 127, 255, 255, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_STATIC, 0));
            Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_STATIC, 1));
            // Single lines: the left and top edges.
            Assert.Equal(new[] { 192, 192 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_SIMPLE, 0).Take(2));
            Assert.Equal(new[] { 0, 0 }, Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_EXTRA, 0).Take(2));
            // NONE and UP leave every sampled pixel untouched.
            Assert.All(Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_NONE, 0).Concat(Ring(RTGUI_BORDER_STYLE.RTGUI_BORDER_UP, 0)), v => Assert.Equal(-1, v));

            // Focus: dotted, some but not all pixels of each edge, nothing outside (2,2,20,10).
            Bitmap f = Draw(g => rtgui_draw.rtgui_draw_focus_rect(g, new Rectangle(2, 2, 20, 10), Color.Red));
            // A dotted line along the 20-pixel top edge gives between 5 and 15 red pixels, where a
            // solid line would give 20.
            Assert.InRange(Enumerable.Range(2, 20).Count(x => f.GetPixel(x, 2).ToArgb() == Color.Red.ToArgb()), 5, 15);
            Assert.InRange(Enumerable.Range(2, 10).Count(y => f.GetPixel(21, y).ToArgb() == Color.Red.ToArgb()), 2, 8);
            // (22,5) lies just right of the rectangle and (5,12) just below it.
            Assert.Equal(new[] { Bg, Bg }, new[] { f.GetPixel(22, 5).ToArgb(), f.GetPixel(5, 12).ToArgb() });

            // Selected: grey fill from (3,1) to (17,7) of (0,0,20,10).
            Bitmap s = Draw(g => rtgui_draw.rtgui_draw_selected(g, new Rectangle(0, 0, 20, 10)));
            // The fill starts 3 pixels in and 1 down and ends at (17,7), so in a 20x10 rectangle
            // it leaves 2 columns on the right and 2 rows at the bottom untouched.
            int gray = Color.FromArgb(192, 192, 192).ToArgb();
            Assert.Equal(new[] { gray, gray, Bg, Bg, Bg, Bg },
                new[] { s.GetPixel(3, 1), s.GetPixel(17, 7), s.GetPixel(2, 1), s.GetPixel(18, 1), s.GetPixel(3, 0), s.GetPixel(3, 8) }.Select(c => c.ToArgb()));
        }
    }
}
