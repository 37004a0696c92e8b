using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Library;
using RTGUIBase;

namespace Example
{
    /// <summary>
    /// The designer host's part, and no more: a project, a design page, a widget list, a property grid,
    /// and the Code, Fonts and Font commands.
    /// </summary>
    static class Program
    {
        static ISelectionService selection;
        static page root;

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The project: the folder from the first argument, else one beside the program.
            string dir = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project");
            GlobalSetting.Settings = new GlobalSetting { ProjectPath = dir, ProjectName = "demo" };
            Directory.CreateDirectory(GlobalSetting.Settings.PictureRecPath());

            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(INameCreationService), new NameCreation());
            DesignSurface surface = new DesignSurface(services);
            surface.BeginLoad(typeof(page));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            AddWidgetStr.surfaceHost = host;
            root = (page)host.RootComponent;
            // Mono's Control.Name does not fall back to the site's name as .NET's does: give it the name.
            IComponentChangeService changes = (IComponentChangeService)host.GetService(typeof(IComponentChangeService));
            changes.ComponentAdded += (s, e) => ((Control)e.Component).Name = e.Component.Site.Name;
            changes.ComponentRename += (s, e) => ((Control)e.Component).Name = e.NewName;
            root.ChangeSize();
            selection = (ISelectionService)surface.GetService(typeof(ISelectionService));

            Form form = new Form { Text = "Library example", Size = new Size(1200, 720) };
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 320 };
            selection.SelectionChanged += (s, e) => grid.SelectedObject = selection.PrimarySelection;
            grid.SelectedObject = root;

            // The widget controls: every control of the library that is an rtgui_widget, except the pages.
            ListBox list = new ListBox { Dock = DockStyle.Left, Width = 150, DisplayMember = "Name" };
            list.Items.AddRange(typeof(page).Assembly.GetTypes()
                .Where(t => t.IsPublic && !t.IsAbstract && typeof(Control).IsAssignableFrom(t)
                    && typeof(rtgui_widget).IsAssignableFrom(t) && !typeof(Form).IsAssignableFrom(t))
                .OrderBy(t => t.Name).ToArray());
            list.DoubleClick += (s, e) => Place((Type)list.SelectedItem);

            ToolStrip bar = new ToolStrip();
            bar.Items.Add("Place", null, (s, e) => Place((Type)list.SelectedItem));
            bar.Items.Add("Code", null, (s, e) => Code());
            bar.Items.Add("Fonts", null, (s, e) => Fonts());
            bar.Items.Add("Font", null, (s, e) => PickFont());

            Control view = (Control)surface.View;
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Controls.Add(grid);
            form.Controls.Add(list);
            form.Controls.Add(bar);
            Application.Run(form);
        }

        /// <summary>Places a widget on the page, or inside the selected container.</summary>
        static void Place(Type type)
        {
            if (type == null) return;
            Control parent = selection.PrimarySelection as Control;
            if (!(parent is card || parent is listctrl || parent is container || parent is Library.panel || parent is groupbox))
            {
                parent = root;
            }
            int n = parent.Controls.Count;
            AddWidgetStr.CreateControl(type, parent, new Size(120, 60), new Point(10 + 130 * (n % 3), 10 + 70 * (n / 3)));
        }

        /// <summary>The page's code and every widget's, written to standard output and to the code folder.</summary>
        static void Code()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(CreateCode(root));
            AppendWidgets(root, sb);
            Console.Write(sb);
            File.WriteAllText(Path.Combine(GlobalSetting.Settings.getCodeFileDirectory(), root.Name + ".cpp"), sb.ToString());
        }

        static void AppendWidgets(Control parent, StringBuilder sb)
        {
            foreach (Control c in parent.Controls)
            {
                sb.Append(CreateCode(c));
                // A listctrl writes its children itself.
                if (!(c is listctrl)) AppendWidgets(c, sb);
            }
        }

        // getCreateCode differs in return type between widgets, so it is called by name.
        static string CreateCode(object o)
        {
            return o.GetType().GetMethod("getCreateCode", Type.EmptyTypes)?.Invoke(o, null)?.ToString() ?? string.Empty;
        }

        static void Fonts()
        {
            using (Form f = new Form { Text = "Fonts", Size = new Size(400, 500) })
            {
                f.Controls.Add(FontResource.GetInstance());
                f.ShowDialog();
                // The panel is shared: take it out before the window goes.
                f.Controls.Clear();
            }
        }

        static void PickFont()
        {
            object sel = selection.PrimarySelection;
            rtgui_PmWidget pm = sel?.GetType().GetProperty("PmWidget")?.GetValue(sel) as rtgui_PmWidget;
            if (pm == null) return;
            using (FontForm f = new FontForm(FontResource.GetInstance().fontList(), pm.font))
            {
                if (f.ShowDialog() != DialogResult.OK) return;
                string font = f.SelectedFont();
                pm.font = font == Language.StringMatrix + " 16" ? "点阵" : font;
            }
        }
    }

    /// <summary>Names new components after their type: label1, label2, ...</summary>
    class NameCreation : INameCreationService
    {
        public string CreateName(IContainer container, Type type)
        {
            int i = 1;
            while (container.Components[type.Name + i] != null) i++;
            return type.Name + i;
        }

        public bool IsValidName(string name)
        {
            return AddWidgetStr.IsFormatName(name);
        }

        public void ValidateName(string name)
        {
            if (!IsValidName(name)) throw new ArgumentException(name);
        }
    }
}
