using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using RTGUIBase;

namespace Library
{
    /// <summary>
    /// 控件的公共属性：对齐、隐藏、字体、背景图片。Every widget keeps one in its PmWidget property.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class rtgui_PmWidget
    {
        private Control ctrl;
        private RTGUI_ALIGN align = RTGUI_ALIGN.TopLeft;
        private bool visibled;
        private string _font = "点阵";
        private int fontSize = 16;
        private string _pathBackImage = string.Empty;
        // Kept alive, one per font file, while the fonts taken from it are in use.
        private PrivateFontCollection fc;
        private string fcPath;
        public Image backImage;

        public rtgui_PmWidget(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        public Control getControl()
        {
            return ctrl;
        }

        public void setControl(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        [Category("外观"), Description("设置文字的对齐方式"), DefaultValue(RTGUI_ALIGN.TopLeft)]
        public RTGUI_ALIGN Align
        {
            get { return align; }
            set { align = value; ctrl.Invalidate(); }
        }

        /// <summary>
        /// True makes getCreateCode emit hide().
        /// </summary>
        [Category("外观"), Description("是否隐藏该控件")]
        public bool Visibled
        {
            get { return visibled; }
            set { visibled = value; ctrl.Invalidate(); }
        }

        /// <summary>
        /// "点阵", a .ttf or a .fnt file name in the temp folder beside the program.
        /// </summary>
        [Category("外观"), Description("设置字体")]
        public string font
        {
            get { return _font; }
            set { _font = value; ctrl.Invalidate(); }
        }

        [Category("外观"), Description("设置字体大小")]
        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; ctrl.Invalidate(); }
        }

        /// <summary>
        /// The .ttf named by font from the temp folder, where FontResource copies it; otherwise 宋体.
        /// </summary>
        [Browsable(false)]
        public Font GetCtrlFont
        {
            get
            {
                int size = rtgui_font.font_size((RTGUI_FONT)FontSize);
                string fontPath = Path.Combine(Application.StartupPath + "/temp", font);
                if (font.ToLower().EndsWith(".ttf") && File.Exists(fontPath))
                {
                    if (fcPath != fontPath)
                    {
                        fc = new PrivateFontCollection();
                        fc.AddFontFile(fontPath);
                        fcPath = fontPath;
                    }
                    return new Font(fc.Families[0], size, FontStyle.Regular);
                }
                return new Font("宋体", size, FontStyle.Regular);
            }
        }

        public MemoryStream MSBgImg { get; set; } = new MemoryStream();

        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Category("外观"), Description("背景图片")]
        public string PathBackImage
        {
            get { return _pathBackImage; }
            set
            {
                _pathBackImage = value;
                // Same rule as the widgets' picture paths: only a rooted path is loaded, and the
                // stored path becomes what saveBgResource returns.
                if (AddWidgetStr.Ctrl_haveRec(_pathBackImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathBackImage))
                    {
                        MSBgImg = AddWidgetStr.SetImageMemory(_pathBackImage, false);
                        ctrl.BackgroundImage = backImage = AddWidgetStr.GetImgFrmStream(MSBgImg);
                    }
                    _pathBackImage = saveBgResource(_pathBackImage);
                }
                else
                {
                    MSBgImg = new MemoryStream();
                    ctrl.BackgroundImage = backImage = null;
                }
                ctrl.Invalidate();
            }
        }

        /// <summary>
        /// The control's BackColor as "A, R, G, B".
        /// </summary>
        public string BkColor
        {
            get
            {
                Color c = ctrl.BackColor;
                return string.Format("{0}, {1}, {2}, {3}", c.A, c.R, c.G, c.B);
            }
        }

        /// <summary>
        /// Copies a rooted picture into the project's picture folder and returns its file name.
        /// A path that is not rooted is returned as it is.
        /// </summary>
        public string saveBgResource(string path)
        {
            if (!AddWidgetStr.Ctrl_IsPathRooted(path)) return path;
            string recPath = GlobalSetting.Settings.PictureRecPath();
            if (!Directory.Exists(recPath))
            {
                Directory.CreateDirectory(recPath);
            }
            string name = AddWidgetStr.Ctrl_RecName(path);
            File.Copy(path, Path.Combine(recPath, name), true);
            return name;
        }
    }
}
