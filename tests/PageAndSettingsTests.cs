using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using RTGUIBase;
using Xunit;

namespace Library.Tests
{
    public class PageAndSettingsTests
    {
        [Fact]
        public void Explore()
        {
            string dir = TestUtil.NewProject();
            GlobalSetting.Settings.setDefaultWinSize(320, 240);
            var p = new page { Name = "page1" };
            Console.WriteLine("size " + p.Size + " client " + p.ClientSize + " border " + p.FormBorderStyle + " back " + p.BackColor);
            p.ChangeSize();
            Console.WriteLine("size " + p.Size);
            p.Size = new Size(100, 100);
            Console.WriteLine("size " + p.Size);
            p.PmWidget.Align = RTGUI_ALIGN.MiddleCenter;
            Console.WriteLine(p.getCreateCode());
            var l = new label { Name = "label1" };
            p.Controls.Add(l);
            l.getCreateCode();
            string png = Path.Combine(dir, "bg.png");
            new Bitmap(4, 4).Save(png, ImageFormat.Png);
            p.PmWidget.PathBackImage = png;
            Console.WriteLine(p.getCreateCode());

            var surface = new DesignSurface();
            surface.BeginLoad(typeof(page));
            var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            AddWidgetStr.surfaceHost = host;
            var root = (page)host.RootComponent;
            Console.WriteLine("root " + root.Size + " " + root.Name + " site " + root.Site?.Name);
            AddWidgetStr.CreateControl(typeof(label), root, new Size(50, 20), new Point(7, 9));
            foreach (Control c in root.Controls) Console.WriteLine(c.GetType() + " " + c.Name + " " + c.Site?.Name + " " + c.Bounds + " " + c.Parent);
            Console.WriteLine(host.Container.Components.Count);
        }
    }
}
