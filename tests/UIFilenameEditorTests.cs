/*
 * Drives the file-picking editor of image properties end to end. A PropertyGrid on a page shows
 * the widget, its "..." button is clicked, and a timer answers the real open-file dialog. Pictures
 * makes three one-colour PNGs outside the project. The tests then check the stored name, the copy
 * in the project's picture folder, the painted colours and the emitted addImage lines. Field and
 * Find reach into private fields and nested controls to operate the dialog and the grid.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class UIFilenameEditorTests
    {
        static readonly Color[] Colors = { Color.Red, Color.Lime, Color.Blue };

        /// <summary>Three 30x30 one-colour pictures in a folder outside the project.</summary>
        static string[] Pictures()
        {
            // A new folder on each call keeps the files outside the project, so the editor must
            // copy them into its picture folder.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pics_" + Guid.NewGuid().ToString("N"))).FullName;
            return Colors.Select((c, i) =>
            {
                var bmp = new Bitmap(30, 30);
                using (var g = Graphics.FromImage(bmp)) g.Clear(c);
                string f = Path.Combine(dir, "p" + i + ".png");
                bmp.Save(f, ImageFormat.Png);
                return f;
            }).ToArray();
        }

        static object Field(object o, string name)
        {
            // Walks up the base types, because GetField with NonPublic does not return private
            // fields declared on a base class.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
        }

        static T Find<T>(Control c, Func<T, bool> match) where T : Control
        {
            if (c is T t && match(t)) return t;
            // Searches depth-first, so the first matching control in child order wins.
            return c.Controls.Cast<Control>().Select(k => Find(k, match)).FirstOrDefault(k => k != null);
        }

        /// <summary>Clicks the "..." of prop in a PropertyGrid on widget and answers the real file dialog with files (none: Cancel).</summary>
        static void Pick(Control widget, string prop, params string[] files)
        {
            var form = new page { Width = 700, Height = 500 };
            var grid = new PropertyGrid { Dock = DockStyle.Right, Width = 400 };
            form.Controls.Add(widget);
            form.Controls.Add(grid);
            form.Show();
            grid.SelectedObject = widget;
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            // Properties sit one level below the category items under the root, so the search
            // flattens the categories and takes the first item with the given label.
            grid.SelectedGridItem = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == prop);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog is found by its type name. Each tick returns until the dialog is
                // open, then stops the timer so the dialog is answered only once.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dlg == null) return;
                timer.Stop();
                // Several files go into the name box as quoted, space-separated names. With no
                // files, Cancel is pressed instead of Open.
                object fd = Field(dlg, "owner");
                ((ComboBox)Field(fd, "fileNameComboBox")).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                ((Button)Field(fd, files.Length > 0 ? "openSaveButton" : "cancelButton")).PerformClick();
            };
            timer.Start();
            // PerformClick blocks while the modal dialog runs, so the timer answers it from inside
            // this call, and the timer is disposed only after the call returns.
            Find<Button>(grid, b => b.Visible && b.Parent.GetType().Name == "PropertyGridTextBox").PerformClick();
            timer.Dispose();
        }

        static bool Shows(Control c, Color color)
        {
            Bitmap bmp = TestUtil.Snapshot(c);
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void ImageboxShowsAndCopiesThePickedPicture()
        {
            TestUtil.NewProject();
            string pic = Pictures()[2];
            var box = new imagebox { Name = "img1" };
            // Picking p2 stores only its file name and copies the file into the picture folder,
            // after which the box paints blue.
            Pick(box, "ImagePath", pic);
            Assert.Equal("p2.png", box.ImagePath);
            Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), "p2.png")));
            Assert.True(Shows(box, Color.Blue));
            // Cancelling with no files must leave both the previous path and the previous picture
            // in place.
            Pick(box, "ImagePath");
            Assert.Equal("p2.png", box.ImagePath);
            Assert.True(Shows(box, Color.Blue));
            box.FindForm().Close();
        }

        [Fact]
        public void CarouselAndWheelShowThreePickedPictures()
        {
            TestUtil.NewProject();
            string[] pics = Pictures();
            // Both widgets show three items, one per picture, and each colour is then expected in
            // a single snapshot.
            var carousel = new CarouselImage { Name = "car1", ShowNum = 3, norSize = 40 };
            var wheel = new WheelImage { Name = "wheel1", ShowNum = 3, norSize = 40, selSize = 40 };
            Pick(carousel, "CBmpList", pics);
            Pick(wheel, "BmpList", pics);
            foreach (Control w in new Control[] { carousel, wheel })
            {
                Assert.All(Colors, c => Assert.True(Shows(w, c), w.Name + " " + c));
                string code = (w is CarouselImage ci ? ci.getCreateCode() : ((WheelImage)w).getCreateCode()).ToString();
                // Exactly three addImage lines must appear, one per picked file, each naming the
                // file without its folder.
                Assert.Equal(3, Regex.Matches(code, "addImage\\(getImage\\(\"p\\d.png\"\\)\\)").Count);
            }
            Assert.All(pics, p => Assert.True(File.Exists(Path.Combine(GlobalSetting.Settings.PictureRecPath(), Path.GetFileName(p)))));
            carousel.FindForm().Close();
            wheel.FindForm().Close();
        }
    }
}
