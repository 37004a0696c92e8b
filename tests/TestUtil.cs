using System;
using System.IO;
using System.Windows.Forms;
using RTGUIBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Library.Tests
{
    /// <summary>Shared set-up: a fresh project folder for GlobalSetting, and closing message boxes.</summary>
    static class TestUtil
    {
        /// <summary>Points GlobalSetting.Settings at a new temporary project "demo" and creates its picture folder.</summary>
        public static string NewProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rtgui_test_" + Guid.NewGuid().ToString("N"));
            GlobalSetting.Settings = new GlobalSetting { ProjectPath = dir, ProjectName = "demo" };
            Directory.CreateDirectory(GlobalSetting.Settings.PictureRecPath());
            return dir;
        }

        /// <summary>Runs action while a WinForms timer closes every message box it opens; returns how many it closed.</summary>
        public static int CloseMessageBoxes(Action action)
        {
            int closed = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox")) { f.Close(); closed++; break; }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
            return closed;
        }

        /// <summary>Draws a control into a bitmap of its size.</summary>
        public static System.Drawing.Bitmap Snapshot(Control c)
        {
            var bmp = new System.Drawing.Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }
    }
}
