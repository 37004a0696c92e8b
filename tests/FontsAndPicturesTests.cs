/*
 * These tests cover the FontResource panel, the FontForm picker, and the picture loading in
 * AddWidgetStr. The panel and the picker open windows that block: a preview, a file dialog and a
 * modal picker. OnWindow drives these with a Windows Forms timer that finds the open form and acts
 * on it while the blocking call runs. InPanel hosts the singleton panel in a form and detaches it
 * again afterwards. The fonts used are a copy of a system TrueType file and minimal .fnt files
 * written by Fnt, and the pictures are small single-colour PNGs placed in fresh temp folders.
 */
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
    public class FontsAndPicturesTests
    {
        /// <summary>
        /// Tests that copy this file need DejaVu Serif installed at this exact path.
        /// </summary>
        const string Ttf = "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf";
        /// <summary>
        /// The tests expect added fonts to be copied into this folder under the startup path.
        /// </summary>
        static readonly string Temp = Application.StartupPath + "/temp";

        /// <summary>
        /// Each call makes a new uniquely named folder, so tests never share source files.
        /// </summary>
        static string Dir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fap_" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Writes a 6x4 PNG filled with one colour. Overwriting it later in another colour shows
        /// whether an earlier load kept its own copy.
        /// </summary>
        static string Picture(string dir, string name, Color c)
        {
            var bmp = new Bitmap(6, 4);
            using (var g = Graphics.FromImage(bmp)) g.Clear(c);
            string f = Path.Combine(dir, name);
            bmp.Save(f, ImageFormat.Png);
            return f;
        }

        /// <summary>A .fnt holding only its names and the 24-byte InfoFont tail (8x16, see FntTests).</summary>
        static string Fnt(string dir, string name)
        {
            // The file is 9 name bytes plus the 24-byte tail, 33 bytes in all, which matches the
            // stream length asserted later. The 9 holds the names' length, just as data does in
            // FntTests.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(System.Text.Encoding.ASCII.GetBytes("T16GB2312"));
            w.Write(0); w.Write(3); w.Write(6u); w.Write(9); w.Write(1u);
            w.Write((byte)8); w.Write((byte)16); w.Write((short)0);
            File.WriteAllBytes(Path.Combine(dir, name), ms.ToArray());
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Walks from the runtime type up through its base types, because GetField with NonPublic
        /// does not return private fields declared on a base class.
        /// </summary>
        static object Field(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
        }

        /// <summary>
        /// Calls a protected handler such as OnClick or OnDoubleClick directly, with
        /// EventArgs.Empty.
        /// </summary>
        static void Raise(Control c, string on) =>
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>Runs run; a timer hands the first open window that matches to act (once).</summary>
        static void OnWindow(Func<Form, bool> match, Action<Form> act, Action run)
        {
            // Windows Forms timer ticks run through the message loop, so this check keeps firing
            // every 100 ms while run is inside a modal dialog. The timer stops before act runs, so
            // act fires at most once, and if nothing ever matches, polling ends when the timer is
            // disposed.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (f == null) return;
                timer.Stop();
                act(f);
            };
            timer.Start();
            try { run(); } finally { timer.Dispose(); }
        }

        /// <summary>Runs act with the panel shown in a window, as the host does, then takes the panel out again.</summary>
        static void InPanel(Action<FontResource, Control> act)
        {
            // The panel comes from GetInstance and is shared across tests. Clearing the form's
            // controls before Close keeps the panel from being disposed along with the form.
            FontResource panel = FontResource.GetInstance();
            var f = new Form { Size = new Size(400, 500) };
            f.Controls.Add(panel);
            f.Show();
            // flpPic holds one control per font entry, each named after its file.
            try { act(panel, panel.Controls["flpPic"]); }
            finally { f.Controls.Clear(); f.Close(); }
        }

        static void Click(FontResource panel, string button) => ((Button)panel.Controls[button]).PerformClick();

        static void Delete(FontResource panel, Control item)
        {
            // Clicking the entry first selects it, so that btnDel acts on it.
            Raise(item, "OnClick");
            Click(panel, "btnDel");
        }

        /// <summary>Double-clicks a font entry; returns the preview's group box text and sample font, or null when none opens.</summary>
        static (string box, string family)? Preview(Control item)
        {
            (string, string)? shown = null;
            // The preview is found by its title. If the double click opens nothing, shown stays
            // null when run returns.
            OnWindow(f => f.Text == "字体预览", f =>
            {
                shown = (f.Controls[0].Text, f.Controls[0].Controls[0].Font.FontFamily.Name);
                f.Close();
            }, () => Raise(item, "OnDoubleClick"));
            return shown;
        }

        /// <summary>Presses "+" and answers the file dialog with file.</summary>
        static void Add(FontResource panel, string file) => OnWindow(f => f.GetType().Name == "DialogForm", dlg =>
        {
            // Fills in the file name and presses the dialog's open button through private fields
            // reached with Field.
            object fd = Field(dlg, "owner");
            ((ComboBox)Field(fd, "fileNameComboBox")).Text = file;
            ((Button)Field(fd, "openSaveButton")).PerformClick();
        }, () => Click(panel, "btnAdd"));

        [Fact]
        public void FontPanelAddsPreviewsAndDeletesFonts()
        {
            TestUtil.NewProject();
            string dir = Dir(), ttf = Path.Combine(dir, "fap_serif.ttf"), fnt = Fnt(dir, "fap_t.fnt");
            File.Copy(Ttf, ttf);
            // This file sits in the project's fonts folder under the name of the .fnt added below;
            // deleting that entry must remove it.
            string inProject = Path.Combine(Directory.CreateDirectory(Path.Combine(GlobalSetting.Settings.PictureRecPath(), "fonts")).FullName, "fap_t.fnt");
            File.WriteAllText(inProject, "x");
            InPanel((panel, list) =>
            {
                int before = list.Controls.Count;
                panel.SetFontByPath(ttf);
                panel.SetFontByPath(fnt);
                // Names are matched regardless of case, so FAP_T.FNT adds nothing.
                panel.SetFontByPath(Fnt(Dir(), "FAP_T.FNT")); // the same name again: no new entry
                // Only entries past the count taken earlier are compared, since the shared panel
                // may already hold fonts from other tests.
                Assert.Equal(new[] { "fap_serif.ttf", "fap_t.fnt" }, panel.fontList().Skip(before));
                // Added fonts are copied byte for byte into Temp.
                Assert.Equal(File.ReadAllBytes(Ttf), File.ReadAllBytes(Path.Combine(Temp, "fap_serif.ttf")));
                Assert.Equal(File.ReadAllBytes(fnt), File.ReadAllBytes(Path.Combine(Temp, "fap_t.fnt")));
                Control item = list.Controls["fap_t.fnt"];
                // Entries are numbered from 0. With, say, 3 earlier entries, the TrueType entry is
                // "3 -- …" and this one is "4 -- fap_t.fnt".
                Assert.Equal(before + 1 + " -- fap_t.fnt", item.Text);
                var tag = (ArrayList)item.Tag;
                Assert.Equal(16, ((InfoFont)tag[0]).Height);
                // The entry's Tag holds the parsed InfoFont and the font stream; 33 = 9 name bytes
                // + 24 tail bytes.
                Assert.Equal(33, ((Stream)tag[1]).Length);

                Assert.Null(Preview(item)); // a .fnt has no preview
                // A TrueType preview titles its group box with the file name.
                Assert.Equal("fap_serif.ttf", Preview(list.Controls["fap_serif.ttf"])?.box);

                Delete(panel, list.Controls["fap_serif.ttf"]);
                Delete(panel, item);
                Assert.Equal(before, panel.fontList().Count);
                Assert.DoesNotContain("fap_t.fnt", panel.fontList());
                Assert.False(File.Exists(inProject));
                // After the deletes, the remaining entries are renumbered from 0 with no gaps.
                Assert.All(list.Controls.Cast<Control>().Select((l, i) => (l, i)), p => Assert.StartsWith(p.i + " -- ", p.l.Text));
            });
        }

        [Fact]
        public void TtfPreviewShowsTheSampleInThatFont()
        {
            TestUtil.NewProject();
            string ttf = Path.Combine(Dir(), "fap_view.ttf");
            File.Copy(Ttf, ttf);
            InPanel((panel, list) =>
            {
                panel.SetFontByPath(ttf);
                Control item = list.Controls["fap_view.ttf"];
                // The entry is deleted in finally so that the shared panel does not keep it if the
                // assertion fails.
                try { Assert.Equal("DejaVu Serif", Preview(item)?.family); }
                finally { Delete(panel, item); }
            });
        }

        [Fact]
        public void AddButtonRefusesChineseNamesAndWarnsOnBigFonts()
        {
            TestUtil.NewProject();
            string dir = Dir(), chinese = Path.Combine(dir, "字体.ttf"), big = Path.Combine(dir, "fap_big.ttf");
            File.Copy(Ttf, chinese);
            // The file is 5 MiB of zero bytes with a .ttf name, enough to trigger the size
            // warning.
            using (var s = File.Create(big)) s.SetLength(5 * 1024 * 1024);
            InPanel((panel, list) =>
            {
                int before = list.Controls.Count;
                // A Chinese file name added through "+" raises one message, adds no entry and
                // copies nothing into Temp.
                Assert.Equal(1, TestUtil.CloseMessageBoxes(() => Add(panel, chinese)));
                Assert.Equal(before, list.Controls.Count);
                Assert.False(File.Exists(Path.Combine(Temp, "字体.ttf")));
                Assert.Equal(0, TestUtil.CloseMessageBoxes(() => panel.SetFontByPath(big))); // loading a project's fonts: no warning
                Assert.Contains("fap_big.ttf", panel.fontList());
                // btnDel without clicking an entry first removes fap_big.ttf; the next Add shows
                // it listed again.
                Click(panel, "btnDel");
                // The same big file added through "+" warns once but is still added.
                Assert.Equal(1, TestUtil.CloseMessageBoxes(() => Add(panel, big)));
                Assert.Contains("fap_big.ttf", panel.fontList());
                Click(panel, "btnDel");
                Assert.Equal(before, list.Controls.Count);
            });
            // The Temp copy is removed here because it lives outside the per-test folders.
            File.Delete(Path.Combine(Temp, "fap_big.ttf"));
        }

        /// <summary>Shows the picker as the host does, picks item choose and presses OK; returns the items and the preselected one.</summary>
        static (string[] items, object preselected, string chosen) PickFont(string value, int choose)
        {
            // The picker gets two font names and the current value to match.
            var form = new FontForm(new List<string> { "a.ttf", "t16.fnt" }, value);
            string[] items = null;
            object pre = null;
            OnWindow(f => f == form, f =>
            {
                var box = (ListBox)form.Controls["listView"];
                items = box.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                pre = box.SelectedItem;
                // The choice is made while the dialog is open, and OK closes it with
                // DialogResult.OK.
                box.SelectedIndex = choose;
                ((Button)form.Controls["btnOk"]).PerformClick();
            }, () => Assert.Equal(DialogResult.OK, form.ShowDialog()));
            return (items, pre, form.SelectedFont());
        }

        [Fact]
        public void FontPickerListsFontsAfterBitmapFontAndReturnsTheChoice()
        {
            TestUtil.NewProject();
            var r = PickFont("T16.FNT", 1);
            // A bitmap entry labelled 点阵 16 is listed first, and numbering starts at 1.
            Assert.Equal(new[] { "序号：1    点阵 16", "序号：2    a.ttf", "序号：3    t16.fnt" }, r.items);
            // The value "T16.FNT" preselects t16.fnt, so the match ignores case.
            Assert.Equal("序号：3    t16.fnt", r.preselected);
            Assert.Equal("a.ttf", r.chosen);
            // The value 点阵 preselects the bitmap entry.
            Assert.Equal("序号：1    点阵 16", PickFont("点阵", 0).preselected);
        }

        [Fact]
        public void FontPickerPreselectsBitmapFontInEnglish()
        {
            TestUtil.NewProject();
            // With English chosen, the labels change; the returned choice is the entry text
            // without its number prefix.
            GlobalSetting.Settings.Language = "English";
            var r = PickFont("点阵", 0);
            Assert.Equal("No：1    Bitmap font 16", r.preselected);
            Assert.Equal("Bitmap font 16", r.chosen);
        }

        [Fact]
        public void PicturesAreReadIntoMemoryAndTheFileIsLeftFree()
        {
            TestUtil.NewProject();
            string dir = Dir(), a = Picture(dir, "a.png", Color.Red), b = Picture(dir, "b.png", Color.Red);
            var img = (Bitmap)AddWidgetStr.SetImage(a);
            MemoryStream ms = AddWidgetStr.SetImageMemory(b, true);
            // Both sources are overwritten in blue and then deleted. The red pixels read
            // afterwards show that each load already held its own copy of the contents.
            Picture(dir, "a.png", Color.Blue);
            Picture(dir, "b.png", Color.Blue);
            File.Delete(a);
            File.Delete(b);
            Assert.Equal(Color.Red.ToArgb(), img.GetPixel(5, 3).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), new Bitmap(ms).GetPixel(5, 3).ToArgb());
            // The returned stream starts at position 0, so it can be read directly.
            Assert.Equal(0, AddWidgetStr.SetImageMemory(Picture(dir, "c.png", Color.Red)).Position); // read from its start
        }

        [Fact]
        public void ChineseNamesAndWrongExtensionsAreRefusedWithTheirMessages()
        {
            TestUtil.NewProject();
            string dir = Dir(), cn = Picture(dir, "图.png", Color.Red), bmp = Picture(dir, "p.bmp", Color.Red);
            // A Chinese name is refused with a different message by SetImage and by SetImageMemory
            // with true.
            Assert.Equal(ErrorInfo.AddWidget.StringImageNoChinese, Assert.Throws<Exception>(() => AddWidgetStr.SetImage(cn)).Message);
            Assert.Equal(ErrorInfo.AddWidget.StringFileNoChinese, Assert.Throws<Exception>(() => AddWidgetStr.SetImageMemory(cn, true)).Message);
            string noMatch = string.Format(ErrorInfo.AddWidget.StringFileNoMatch, bmp);
            // A .bmp file fails the extension check, and the message is formatted with the file's
            // path.
            Assert.Equal(noMatch, Assert.Throws<Exception>(() => AddWidgetStr.ExtenMatch(bmp)).Message);
            Assert.Equal(noMatch, Assert.Throws<Exception>(() => AddWidgetStr.SetImageMemory(bmp, true)).Message);
            // Upper-case .PNG and .jpeg are both accepted.
            AddWidgetStr.ExtenMatch(Picture(dir, "p.PNG", Color.Red));
            new Bitmap(6, 4).Save(Path.Combine(dir, "p.jpeg"), ImageFormat.Jpeg);
            AddWidgetStr.ExtenMatch(Path.Combine(dir, "p.jpeg"));
            Assert.True(AddWidgetStr.SetImageMemory(bmp).Length > 0); // widgets reloading a checked picture skip the checks
        }

        [Fact]
        public void BackgroundComesFromFirstPictureInBgimgFolder()
        {
            string cwd = Directory.GetCurrentDirectory(), dir = Dir();
            var ctrl = new Panel { BackgroundImage = new Bitmap(1, 1) };
            try
            {
                // SetBgImg looks in a Bgimg folder under the current directory. The folder is
                // changed for the whole process, which is why the finally block restores it.
                Directory.SetCurrentDirectory(dir);
                AddWidgetStr.SetBgImg(ctrl);
                // With no Bgimg folder present, the background is cleared to null.
                Assert.Null(ctrl.BackgroundImage);
                Picture(Path.Combine(dir, "Bgimg"), "bg.png", Color.Red);
                AddWidgetStr.SetBgImg(ctrl);
                Assert.Equal(new Size(6, 4), ctrl.BackgroundImage.Size);
            }
            finally { Directory.SetCurrentDirectory(cwd); }
        }

        [Fact]
        public void FileNameConverterPassesStringsAndColoursThrough()
        {
            TestUtil.NewProject();
            // The converter comes from the ImagePath property of an imagebox. Strings and colours
            // pass through unchanged in both directions.
            TypeConverter conv = TypeDescriptor.GetProperties(new imagebox())["ImagePath"].Converter;
            Assert.Equal("/x/p.png", conv.ConvertToString("/x/p.png"));
            Assert.Equal("/x/p.png", conv.ConvertFromString("/x/p.png"));
            Assert.Equal(Color.Red, conv.ConvertTo(Color.Red, typeof(Color)));
            Assert.Equal(Color.Red, conv.ConvertFrom(Color.Red));
        }
    }
}
