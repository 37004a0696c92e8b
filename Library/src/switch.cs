/*
 * Draws a two-state switch: OnOff chooses which of two image streams OnPaint draws, centred, with
 * the control's text drawn over it. Each image has a public stream and a public path field. The
 * Path properties load or clear the stream and store the path that saveBgResource returns. The
 * constructor fills both streams with embedded PNGs and sets default paths. getCreateCode writes
 * C++ lines that set the on state and background images only when they differ from the defaults it
 * assumes.
 */
using RTGUIBase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevComponents.DotNetBar.Controls;
using System.Text;

namespace Library
{
    /// <summary>
    /// 开关控件
    /// </summary>
    [Serializable,ToolboxBitmap(typeof(SwitchButton))]
    public class Switch : UserControl, rtgui_widget
    {
        /// <summary>
        /// Created in the constructor; the Path setters call saveBgResource on it.
        /// </summary>
        private rtgui_PmWidget _widget;

        /// <summary>
        /// 开 is the on state: getCreateCode writes setStatus(true) only for it, and OnPaint then
        /// uses the selected-state image.
        /// </summary>
        [Category("外观"), Description("On/Off"), DefaultValue(O2O.关)]
        public O2O OnOff
        {
            get { return _o2o; }
            set
            {
                _o2o = value;
                Invalidate();
            }
        }

        [Category("文本"), Description("控件文本")]
        public string Textd
        {
            get { return text; }
            set
            {
                text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Public fields that the properties below also wrap; a stream of length 0 means OnPaint
        /// draws no image for that state.
        /// </summary>
        public MemoryStream backselimg = new MemoryStream();
        public string PathBackSelImg;

        public MemoryStream backnorimg = new MemoryStream();
        public string PathBackNorImg;

        O2O _o2o = O2O.关;

        string text = string.Empty;

        public Switch()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Default images are written straight into the streams and the default paths are set
            // directly, so saveBgResource is not called for them.
            Properties.Resources.switch_on.Save(BackSelImg, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.switch_off.Save(BackNorImg, System.Drawing.Imaging.ImageFormat.Png);

            PathBackSelImg = GlobalSetting.Settings.DefaultPictureRecPath + "switch_on.png";
            PathBackNorImg = GlobalSetting.Settings.DefaultPictureRecPath + "switch_off.png";
            // The control starts at the size of the on-state image.
            this.Size = Properties.Resources.switch_on.Size;
        }

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }

        public MemoryStream BackSelImg
        {
            get { return backselimg; }
            set { backselimg = value; }
        }

        [Category("外观"), Description("选择时的背景图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string PathBackSelImage
        {
            get { return PathBackSelImg; }
            set
            {
                // When AddWidgetStr.Ctrl_haveRec accepts the path, a rooted path is loaded into
                // the stream, and the stored path becomes what saveBgResource returns. A path it
                // accepts that is not rooted keeps the old stream. Any other path empties the
                // stream, so the on state draws no image.
                PathBackSelImg = value;
                if (AddWidgetStr.Ctrl_haveRec(PathBackSelImg))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(PathBackSelImg))
                    { backselimg = AddWidgetStr.SetImageMemory(PathBackSelImg, false); }
                    PathBackSelImg = _widget.saveBgResource(PathBackSelImg);
                }
                else
                {
                    backselimg = new MemoryStream();
                }
                this.Invalidate();
            }
        }

        public MemoryStream BackNorImg
        {
            get { return backnorimg; }
            set { backnorimg = value; }
        }

        [Category("外观"), Description("正常状态时背景图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string PathBackNorImage
        {
            get { return PathBackNorImg; }
            set
            {
                // Same steps as PathBackSelImage, for the image shown in the off state.
                PathBackNorImg = value;
                if (AddWidgetStr.Ctrl_haveRec(PathBackNorImg))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(PathBackNorImg))
                    { backnorimg = AddWidgetStr.SetImageMemory(PathBackNorImg, false); }
                    PathBackNorImg = _widget.saveBgResource(PathBackNorImg);
                }
                else
                {
                    backnorimg = new MemoryStream();
                }
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            base.OnPaint(e);

            Point position;

            // Only the image for the current state is decoded and drawn; an empty stream leaves
            // that state without a background.
            if (_o2o == O2O.开)
            {
                if (backselimg.Length > 0)
                {
                    Image img = AddWidgetStr.GetImgFrmStream(BackSelImg);
                    // The image is centred, so with a control 80 x 40 and an image 60 x 30 it is
                    // placed at (10, 5).
                    position = new Point((this.Width - img.Width) / 2, (this.Height - img.Height) / 2);
                    Dot9Png.DrawImgWithImgFormat(e, img, PathBackSelImage, position, this);
                    img.Dispose();
                }
            }
            else
            {
                if (backnorimg.Length > 0)
                {
                    Image img = AddWidgetStr.GetImgFrmStream(BackNorImg);
                    position = new Point((this.Width - img.Width) / 2, (this.Height - img.Height) / 2);
                    Dot9Png.DrawImgWithImgFormat(e, img, PathBackNorImage, position, this);
                    img.Dispose();
                }
            }
            // Text is drawn after the image so it appears on top of it.
            AddWidgetStr.DrowTextOnWidget(e, PmWidget, this.Size, Textd, this.ForeColor);

        }

        string _bindchange = string.Empty;
        [Category("调用属性"), Description("bindchange")]
        public string BindChange
        {
            get { return _bindchange; }
            set
            {
                _bindchange = value;
            }
        }

        /// <summary>
        /// Parent must be set, since its type and name go into the last line; with no parent this
        /// throws a NullReferenceException. The off state writes no status line.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(BaseProperty.CppBaseProperty(this, this.PmWidget));
            if (this.OnOff == O2O.开)
            {
                sb.AppendLine("    " + this.Name + "->setStatus(true);");
            }
            string backnorPath = BaseProperty.Cpp_ImgPathOrNULL(this.PathBackNorImage);
            string backselPath = BaseProperty.Cpp_ImgPathOrNULL(this.PathBackSelImage);
            // The setBgImage line is written when at least one path is not the text NULL; the
            // missing one is passed as getImage(NULL).
            if (backnorPath != "NULL" || backselPath != "NULL")
            {
                sb.AppendLine("    " + this.Name + "->setBgImage(getImage(" + backnorPath + "), getImage(" + backselPath + "));");
            }
            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return sb;
        }

        public string getName { get { return this.Name; } }
        public string getType { get { return "Switch"; } }

        /// <summary>
        /// 开 is declared first, so it has the underlying value 0 and 关 has 1.
        /// </summary>
        public enum O2O
        {
            开,
            关,
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent, then the control
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
