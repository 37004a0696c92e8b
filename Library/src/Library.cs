/*
 * Two design-surface base classes implement rtgui_widget: `page`, a borderless WinForms Form, and
 * `widget`, a UserControl. Each one builds an rtgui_PmWidget from itself in its constructor, and
 * later assignments are routed through AddWidgetStr.SetPmWidget. `page` stores entry and exit
 * animation settings, lets the window be dragged from any point, and draws a border through
 * rtgui_draw. It snaps back to the global default size on every resize. Its getCreateCode writes
 * C++ source text for a Persimmon page constructor, built from its name, background and alignment,
 * while `widget` only restricts its control type name to letters.
 */
using System;
using System.Windows.Forms;
using RTGUIBase;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.ComponentModel;
namespace Library
{
    [Serializable]
    public class page : Form, rtgui_widget
    {
        #region 导入调用函数
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a client-area press as a
        /// press on the caption, which is how the borderless form gets moved in win_MouseDown.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        #endregion
        #region page窗口属性定义
        /// <summary>
        /// These flags, like the direction, frame and interval fields below, are only stored and
        /// returned in this class.
        /// </summary>
        private bool enterAnimState, quitAnimState;
        
        [Category("外观")]
        [Description("窗口标题")]

        public override string Text
        {
            get { return base.Text; }
            // Refresh repaints right away so OnPaint runs with the new title.
            set { base.Text = value; this.Refresh(); }
        }
        [Category("布局")]
        [Description("设置窗口右上角相对于屏幕的坐标")]
        public Point win_location
        {
            // win_location is offset by 15 pixels on both axes and round-trips: setting (100,100)
            // puts Location at (115,115), and the getter returns (100,100) again.
            get { return new Point(Location.X - 15, Location.Y - 15); }
            set { this.Location = new Point(value.X + 15, value.Y + 15); }
        }
        [Category("进入动画效果")]
        [Description("是否显示进入动画效果")]
        public bool EnterAnimState
        {
            get { return enterAnimState; }
            set
            {
                enterAnimState = value;
            }
        }

        /// <summary>
        /// Apart from 无 at zero, the members are distinct powers of two: 1, 2, 4, 8.
        /// </summary>
        public enum AnimType 
        {无=0x00,向上=0x01, 向下=0x02, 向左=0x04, 向右=0x08 }
        private AnimType emergeLocation;

        [Category("进入动画效果")]
        [Description("移动动画效果")]
        public AnimType EmergeLocation
        {
            get { return emergeLocation; }
            set
            {
                emergeLocation = value;
            }
        }
        private int frame = 10;

        [Category("进入动画效果")]
        [Description("帧数")]
        public int Frame
        {
            get { return frame; }
            // Zero or negative input is stored as 0, so Frame = -3 keeps 0; FrameInterval and the
            // exit-side setters clamp the same way.
            set { frame = value > 0 ? value : 0; }
        }

        private int frameInterval = 50;

        [Category("进入动画效果")]
        [Description("帧间隔")]
        public int FrameInterval
        {
            get { return frameInterval; }
            set { frameInterval = (value > 0) ? value : 0; }
        }
        #region 退出动画
        [Category("退出动画效果")]
        [Description("是否显示退出动画效果")]
        public bool QuitAnimState
        {
            get { return quitAnimState; }
            set
            {
                quitAnimState = value;
            }
        }
        /// <summary>
        /// The exit-animation fields mirror the entry ones, with the same defaults of 10 frames and
        /// an interval of 50.
        /// </summary>
        private AnimType QemergeLocation;
        [Category("退出动画效果")]
        [Description("移动动画效果")]
        public AnimType QEmergeLocation
        {
            get { return QemergeLocation; }
            set
            {
                QemergeLocation = value;
            }
        }
        private int Qframe = 10;

        [Category("退出动画效果")]
        [Description("帧数")]
        public int QFrame
        {
            get { return Qframe; }
            set { Qframe = value > 0 ? value : 0; }
        }

        private int QframeInterval = 50;

        [Category("退出动画效果")]
        [Description("帧间隔")]
        public int QFrameInterval
        {
            get { return QframeInterval; }
            set { QframeInterval = (value > 0) ? value : 0; }
        }
        #endregion
        /// <summary>
        /// Defaults to empty and is stored without checks, so null is kept as given.
        /// </summary>
        private string bindtouch = string.Empty;
        [Category("调用属性")]
        [Description("bindtouch")]
        public string BindTouch
        {
            get { return bindtouch; }
            set { bindtouch = value; }
        }
       
        #endregion
        #region 构造

        public page()
        {
            // InitializeComponent names the form "page" and wires MouseDown and Resize before the
            // rtgui_PmWidget is built from this form.
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // With Location at (0,0), win_location reads (-15,-15).
            this.Location = new Point(0, 0);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // This overrides the Font scaling mode set inside InitializeComponent, so no
            // font-based autoscaling applies.
            this.AutoScaleMode = AutoScaleMode.None;
        }

        #endregion
        #region rtgui_widget
        rtgui_PmWidget _widget;

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            // The new value is not stored directly; SetPmWidget receives both the new and the
            // current object, and its result is kept.
            set { _widget = AddWidgetStr.SetPmWidget(value, _widget); }
        }

        #endregion
        #region 添加对窗口任意位置的拖拽

        private void win_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag: mouse capture taken by the click is released,
            // then the caption message hands the move to Windows.
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
        #endregion
        #region 绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is drawn after base painting, over the whole form rectangle, which equals
            // the client area because the form has no border style.
            rtgui_draw.rtgui_draw_border(e.Graphics, new Rectangle() { X = 0, Y = 0, Width = this.Width, Height = this.Height }, RTGUI_BORDER_STYLE.RTGUI_BORDER_NONE);
        }
        #endregion
        #region C++代码

        /// <summary>
        /// The returned text opens namespace Persimmon, the constructor
        /// `&lt;Name&gt;::&lt;Name&gt;(Window *win) :Page(win)` and its body brace. No closing
        /// braces are appended here, so the text ends inside the constructor body.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();
            string fun = string.Empty;
            sb.Append(Environment.NewLine + string.Format("/* page：{0} Create */", Name) + Environment.NewLine);
            sb.Append(string.Format("#include \"{0}_ui.h\"", Name) + Environment.NewLine);

            #region namespace    win::win(RTGUIWindow *win) :Window(win)

            sb.Append("namespace Persimmon" + Environment.NewLine + "{\n");

            fun = string.Format("{0}::{0}(Window *win) :Page(win)" + Environment.NewLine, Name);
            sb.Append(fun);

            sb.Append("{" + Environment.NewLine);
            #endregion
            #region 背景图片 -- 关闭

            // An image background is written only when both MSBgImg and PathBackImage are
            // non-empty. The path is cut after its first backslash: "res\bg.png" gives "bg.png",
            // and a path with no backslash has IndexOf -1, so Substring(0) keeps it whole.
            if (PmWidget.MSBgImg.Length > 0 && PmWidget.PathBackImage.Length > 0)
            {
                // Cpp_BgImg names the last widget written; the page sets its own background.
                fun = "setBackground(getImage(\"" + PmWidget.PathBackImage.Substring(PmWidget.PathBackImage.IndexOf("\\") + 1) + "\"));";
                sb.Append("    " + fun + Environment.NewLine);
            }
            else if (this.BackColor.A == 0)
            {
                // Reached only without an image and with a fully transparent BackColor (alpha 0);
                // only the file-name part of PathBackImage is passed on.
                sb.Append(AddWidgetStr.Cpp_setTransparentBackgroundByBackColor(this.Name, Path.GetFileName(this.PmWidget.PathBackImage)));
            }
            #endregion
            #region 背景颜色
            ///背景颜色
            if (this.BackColor.ToArgb() != Color.FromArgb(255, 212, 208, 200).ToArgb())
            {
                // The test above uses BackColor, but the emitted colour comes from BkColor, parsed
                // as "A,R,G,B" after spaces are removed. For example, "255, 0, 128, 64" gives
                // A=255, R=0, G=128, B=64. Fewer than four parts throws IndexOutOfRangeException,
                // and non-numeric parts throw FormatException.
                string[] argbParts = PmWidget.BkColor.Replace(" ", "").Split(new char[] { ',' });
                Color c = Color.FromArgb(int.Parse(argbParts[0]), int.Parse(argbParts[1]), int.Parse(argbParts[2]), int.Parse(argbParts[3]));
                sb.AppendLine("    setBackground(" + BaseProperty.Cpp_RTGUI_ARGB(c) + "); ");
            }
            #endregion
            #region 设置对其方式


            // Middle alignments pair a horizontal flag with RTGUI_ALIGN_CENTER_VERTICAL, and
            // TopCenter/BottomCenter pair a vertical flag with RTGUI_ALIGN_CENTER_HORIZONTAL.
            if (PmWidget.Align == RTGUI_ALIGN.MiddleCenter)
                fun = "setTextAlign(RTGUI_ALIGN_CENTER);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.MiddleLeft)
                fun = "setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_CENTER_VERTICAL);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.MiddleRight)
                fun = "setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_CENTER_VERTICAL);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.TopCenter)
                fun = "setTextAlign(RTGUI_ALIGN_TOP | RTGUI_ALIGN_CENTER_HORIZONTAL);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.TopLeft)
                fun = "setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_TOP);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.TopRight)
                fun = "setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_TOP);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.BottomCenter)
                fun = "setTextAlign(RTGUI_ALIGN_BOTTOM | RTGUI_ALIGN_CENTER_HORIZONTAL);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.BottomLeft)
                fun = "setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_BOTTOM);" + Environment.NewLine;
            if (PmWidget.Align == RTGUI_ALIGN.BottomRight)
                fun = "setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_BOTTOM);" + Environment.NewLine;
            sb.Append("    " + fun);
            #endregion
            return sb;
        }
        public string getName { get { return Name; } }
        /// <summary>
        /// A constant type label, unlike getName, which follows the form's Name.
        /// </summary>
        public string getType { get { return "page"; } }
        #endregion
        #region IDE 里调整控件大小
            private void win_Resize(object sender, EventArgs e)
            {
                // Every resize, whether in the designer or in code, is undone by forcing the size
                // back to GlobalSetting's defaults.
                this.Width = GlobalSetting.Settings.DefaultWinWidth;
                this.Height = GlobalSetting.Settings.DefaultWinHeight;
            }
            public void ChangeSize()
            {
                // Applies the current defaults on demand; the handler ignores its null sender and
                // arguments.
                win_Resize(null, null);
            }
        #endregion
        #region 设计器代码
        /// <summary>
        /// page's InitializeComponent never assigns this, so Dispose skips it here.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(664, 358);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(6, 6, 6, 6);
            this.Name = "page";
            this.MouseDown += new MouseEventHandler(this.win_MouseDown);
            this.Resize += new EventHandler(this.win_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

namespace Library
{
    #region EasyUi参考基类
    /// <summary>
    /// A UserControl counterpart to page that carries the same rtgui_PmWidget wrapper and adds a
    /// designer type name.
    /// </summary>
    public class widget : UserControl, rtgui_widget
    {
        #region rtgui_widget
        rtgui_PmWidget _widget;

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            set { _widget = AddWidgetStr.SetPmWidget(value, _widget); }
        }
        #endregion

        public widget()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // Set after InitializeComponent, so every new widget starts at 30 by 50 pixels.
            this.Size = new Size(30, 50);
        }
        #region EasyUi
        /// <summary>
        /// ctrlType:界面设计器可以动态添加控件，同时相应命名一个控件 如：Label1，Label2
        /// </summary>
        private string ctrlType = "widget";
        [Category("公共属性")]
        [Description("设置控件的类型")]
        [DefaultValue("widget")]
        public string WidgetControlType
        {
            get { return ctrlType; }
            // Only names made entirely of ASCII letters are accepted: "Label" is stored, while
            // "Label1" or "" leave the previous value. A null value makes Regex.IsMatch throw
            // ArgumentNullException.
            set { ctrlType = (IsMatch(value)) ? value : ctrlType; }
        }
        private bool IsMatch(string value)
        {
            // The pattern is compiled into a new Regex on each call.
            return new Regex("^[a-zA-Z]+$").IsMatch(value);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Adds no drawing of its own, so a widget paints only what UserControl paints.
            base.OnPaint(pe);
        }

        
        public string getName
        {
            get { return this.Name; }
        }

        public string getType
        {
            get { return "widget"; }
        }

        #region 设计器代码
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unlike page, this creates the components container, so Dispose(true) does dispose it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
    #endregion

}
