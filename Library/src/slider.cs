/*
 * Draws a slider control from three images (track, filled bar and thumb) and lets the mouse set a
 * value kept between Min and Max. Min, Max, the value and the direction live in private fields
 * that the property setters clamp and that OnPaint, the mouse handlers and getCreateCode all read.
 * The constructor fills the image streams with embedded PNGs and sets default paths. After that,
 * the Path properties replace the streams, and OnPaint decodes whatever streams are non-empty on
 * each paint. getCreateCode turns the current state into C++ lines that create the same slider.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using RTGUIBase;
using DevComponents.DotNetBar.Controls;
using System.Text;

namespace Library
{
    /// <summary>
    /// 滑动条
    /// </summary>
    [Serializable,
    ToolboxBitmap(typeof(Slider))]
    public class slider : UserControl, rtgui_widget
    {
        /// <summary>
        /// Created in the constructor. The three Path setters call saveBgResource on it, so it must
        /// exist before any of them runs.
        /// </summary>
        private rtgui_PmWidget _widget;

        /// <summary>
        /// Min, Max and the value are kept within 0 &lt;= Min &lt;= value &lt;= Max. OnPaint,
        /// the mouse handlers and getCreateCode read these fields directly.
        /// </summary>
        private int min = 0;
        private int max = 100;
        /// <summary>
        /// Kept at 1 or more by the ticks setter.
        /// </summary>
        private int tick = 10;
        /// <summary>
        /// Read by both mouse handlers: each end of the track loses 1 + th_width / 2 pixels of
        /// clickable length.
        /// </summary>
        private int th_width = 8;
        private int val = 0;
        /// <summary>
        /// getCreateCode writes HORIZONTAL for this value and for anything other than 垂直.
        /// </summary>
        private RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.水平;

        /// <summary>
        /// Each stream holds PNG bytes for one layer, and the string after it holds the path
        /// written into the generated code. OnPaint skips a layer whose stream is empty.
        /// </summary>
        MemoryStream barimage = new MemoryStream();
        public string _pathBarImage;
        MemoryStream sliderimage = new MemoryStream();
        public string _pathSliderImage;
        MemoryStream normalimage = new MemoryStream();
        public string _pathNormalImage;

        /// <summary>
        /// True only between MouseDown and MouseUp; MouseMove changes the value only while it is
        /// set.
        /// </summary>
        private bool ismousedown = false;
        public slider()
        {
            // Runs first so the components container exists before anything else is set up.
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);

            this.MouseClick += new MouseEventHandler(rtgui_slider_MouseClick);
            this.MouseMove += new MouseEventHandler(rtgui_slider_MouseMove);
            this.MouseDown += new MouseEventHandler(rtgui_slider_MouseDown);
            this.MouseUp += new MouseEventHandler(rtgui_slider_MouseUp);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // The defaults are written straight into the streams and fields rather than through
            // the Path setters, so saveBgResource is not called for them.
            Properties.Resources.slider_nor_noA.Save(normalImage, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.slider_slider_01.Save(sliderImage, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.slider_bar_noA.Save(barImage, System.Drawing.Imaging.ImageFormat.Png);

            _pathNormalImage = GlobalSetting.Settings.DefaultPictureRecPath + "slider_nor.png";
            _pathSliderImage = GlobalSetting.Settings.DefaultPictureRecPath + "slider_slider.png";
            _pathBarImage = GlobalSetting.Settings.DefaultPictureRecPath + "slider_bar.png";
            // Width starts at 160 and height at the thumb image's height, so the thumb fits
            // exactly across a horizontal slider.
            Size = new Size(160, AddWidgetStr.GetImgFrmStream(sliderImage).Height);
        }

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            set
            {
                // The stored widget is whatever AddWidgetStr.SetPmWidget returns when given the
                // new and the current widget.
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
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


        string _bindchanging = string.Empty;
        [Category("调用属性"), Description("bindchanging")]
        public string BindChanging
        {
            get { return _bindchanging; }
            set
            {
                _bindchanging = value;
            }
        }

        /// <summary>
        /// Clearing the flag ends dragging, so later MouseMove events are ignored.
        /// </summary>
        private void rtgui_slider_MouseUp(object sender, MouseEventArgs e)
        {
            ismousedown = false;
        }

        private void rtgui_slider_MouseDown(object sender, MouseEventArgs e)
        {
            ismousedown = true;
        }

        string event_func = string.Empty;
        [Category("事件"), Description("事件回调函数，可处理控件所有事件")]
        public string Event_func
        {
            get { return event_func; }
            set { event_func = value; }
        }

        string onchange_func = string.Empty;
        [Category("事件"), Description("slider的onchange函数，值改变时发生")]
        public string OnChange_func
        {
            get { return onchange_func; }
            set { onchange_func = value; }
        }

        [Category("数据"), Description("设置最小刻度值")]
        public int Min
        {
            get { return min; }
            set
            {
                // A value above max is cut down to max and a negative one is raised to 0. For
                // example, with max 100, setting 150 gives min 100, and the current value is then
                // pulled up to 100.
                if (value > max)
                {
                    min = max;
                }
                else if (value < 0)
                {
                    min = 0;
                }
                else
                {
                    min = value;
                }
                if (val < min) { val = min; }
                this.Invalidate();
            }
        }

        [Category("数据"), Description("设置最大刻度值")]
        public int Max
        {
            get { return max; }
            set
            {
                // A value below min is raised to min, so Max never drops under Min. With min 20,
                // setting 10 gives max 20, and a current value above that is pulled down to 20.
                if (value < min)
                {
                    max = min;
                }
                else if (value < 0)
                {
                    max = 0;
                }
                else
                {
                    max = value;
                }
                if (val > max) { val = max; }
                this.Invalidate();
            }
        }

        [Category("数据"), Description("设置每一个刻度的值")]
        public int ticks
        {
            get { return tick; }
            set
            {
                // Zero or negative input is stored as 1.
                tick = value < 1 ? 1 : value;
            }
        }

        [Category("数据"), Description("设置滑动条初始值")]
        public int value
        {
            get { return val; }
            set
            {
                // The value is clamped to Min..Max before repainting. The mouse handlers assign
                // through this property, so their results are clamped the same way.
                val = value < min ? min : value > max ? max : value;
                this.Invalidate();
            }
        }

        [Category("外观"), Description("设置滑动条刻度线长度")]
        public int thumb_width
        {
            get { return th_width; }
            set
            {
                // Only negative input is replaced, by 1; zero is stored as it is.
                th_width = value < 0 ? 1 : value;
                this.Invalidate();
            }
        }

        [Category("外观"), Description("设置滑动条方向")]
        public RTGUI_ORIENTATION Orient
        {
            get { return orient; }
            set
            {
                // Width and height are swapped when the direction changes, so a 160 x 20 horizontal
                // slider becomes 20 x 160.
                if (orient != value) { this.Size = new Size(this.Height, this.Width); }
                orient = value;
                this.Invalidate();
            }
        }

        public MemoryStream barImage
        {
            get { return barimage; }
            set { barimage = value; }
        }

        [Category("外观"), Description("滑动条图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string PathBarImage
        {
            get { return _pathBarImage; }
            set
            {
                // The path is stored first. When AddWidgetStr.Ctrl_haveRec accepts it, a rooted
                // path is also loaded into the stream, and the stored path becomes what
                // saveBgResource returns. A path it accepts that is not rooted keeps the old
                // stream. Any other path empties the stream, so OnPaint stops drawing the bar.
                _pathBarImage = value;
                if (AddWidgetStr.Ctrl_haveRec(_pathBarImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathBarImage))
                    { barimage = AddWidgetStr.SetImageMemory(_pathBarImage, false); }
                    _pathBarImage = _widget.saveBgResource(_pathBarImage);
                }
                else
                {
                    barimage = new MemoryStream();
                }

                Invalidate();
            }
        }

        public MemoryStream sliderImage
        {
            get { return sliderimage; }
            set { sliderimage = value; }
        }

        [Category("外观"), Description("滑动色块图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string PathSliderImage
        {
            get { return _pathSliderImage; }
            set
            {
                // Same steps as PathBarImage, for the thumb image. An emptied stream means OnPaint
                // draws no thumb, and both layouts then treat the thumb size as 0.
                _pathSliderImage = value;
                if (AddWidgetStr.Ctrl_haveRec(_pathSliderImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathSliderImage))
                    { sliderimage = AddWidgetStr.SetImageMemory(_pathSliderImage, false); }
                    _pathSliderImage = _widget.saveBgResource(_pathSliderImage);
                }
                else
                {
                    sliderimage = new MemoryStream();
                }
                Invalidate();
            }
        }

        public MemoryStream normalImage
        {
            get { return normalimage; }
            set { normalimage = value; }
        }

        [Category("外观"), Description("背景图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string PathNormalImage
        {
            get { return _pathNormalImage; }
            set
            {
                // Same steps as PathBarImage, for the track image drawn under the bar.
                _pathNormalImage = value;
                if (AddWidgetStr.Ctrl_haveRec(_pathNormalImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathNormalImage))
                    { normalimage = AddWidgetStr.SetImageMemory(_pathNormalImage, false); }
                    _pathNormalImage = _widget.saveBgResource(_pathNormalImage);
                }
                else
                {
                    normalimage = new MemoryStream();
                }
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            base.OnPaint(e);
            // Equal Min and Max would give a divisor of 0, so range falls back to 1.
            int range = max - min == 0 ? 1 : max - min;
            int x = 0, y = 0;

            // Images are decoded again from the streams on every paint and disposed at the end of
            // this method. The streams themselves stay open.
            Image normalBmp = normalimage.Length > 0 ? AddWidgetStr.GetImgFrmStream(normalimage) : null;
            Image sliderBmp = sliderimage.Length > 0 ? AddWidgetStr.GetImgFrmStream(sliderimage) : null;
            Image barBmp = barimage.Length > 0 ? AddWidgetStr.GetImgFrmStream(barimage) : null;

            // The 垂直 branch, which getCreateCode writes as VERTICAL, lays everything out along the
            // height, with Min at the bottom.
            if (orient == RTGUI_ORIENTATION.垂直)
            {
                // maxheight is the distance the thumb's top edge can travel, and halfheight insets
                // the track so it runs between the thumb's centre at either end.
                int maxheight = this.Height - (sliderBmp == null ? 0 : sliderBmp.Height);
                int halfheight = sliderBmp == null ? 0 : sliderBmp.Height / 2;
                if (normalBmp != null)
                {
                    x = (this.Width - normalBmp.Width) / 2;
                    y = halfheight;
                    // The track is tiled downward one image height at a time, starting at the
                    // thumb's centre, until the remaining height runs out. The last tile is drawn
                    // with a reduced height.
                    while (this.Height - halfheight - y > 0)
                    {
                        Rectangle rect;
                        if (this.Height - halfheight - y > normalBmp.Height)
                        { rect = new Rectangle(new Point(x, y), normalBmp.Size); }
                        else
                        { rect = new Rectangle(new Point(x, y - halfheight), new Size(normalBmp.Width, this.Height - y)); }
                        g.DrawImage(normalBmp, rect);
                        y += normalBmp.Height;
                    }
                }

                if (barBmp != null)
                {
                    // The bar fills upward from the bottom. For example, with Height 160 and a
                    // thumb 20 high, maxheight is 140. With min 0, max 100 and val 50, currheight
                    // is 70 and the bar starts at y 80, the thumb's centre.
                    int currheight = (val - min) * maxheight / range;
                    x = (this.Width - (barBmp == null ? 0 : barBmp.Width)) / 2;
                    y = this.Height - halfheight - currheight;
                    // At Max the bar is forced to start at the top inset, so integer rounding
                    // cannot leave a gap above it.
                    if (val == max) { y = halfheight; }
                    while (this.Height - halfheight - y > 0)
                    {
                        Rectangle rect;
                        if (this.Height - halfheight - y > barBmp.Height)
                        { rect = new Rectangle(new Point(x, y), barBmp.Size); }
                        else
                        { rect = new Rectangle(new Point(x, y - halfheight), new Size(barBmp.Width, this.Height - y)); }
                        g.DrawImage(barBmp, rect);
                        y += barBmp.Height;
                    }
                }

                if (sliderBmp != null)
                {
                    int currpos = (this.Width - sliderBmp.Width) / 2;
                    Rectangle rect;
                    // Min and Max pin the thumb flush to the bottom and top edges. Between them,
                    // with Height 160, a thumb 20 high, min 0, max 100 and val 25, the top edge is
                    // 140 - 25 * 140 / 100 = 105.
                    if (val == min)
                    { rect = new Rectangle(new Point(currpos, this.Height - sliderBmp.Height), sliderBmp.Size); }
                    else if (val == max)
                    { rect = new Rectangle(new Point(currpos, 0), sliderBmp.Size); }
                    else
                    { rect = new Rectangle(new Point(currpos, maxheight - (val - min) * maxheight / range), sliderBmp.Size); }
                    g.DrawImage(sliderBmp, rect);
                }
            }
            else
            {
                // Horizontal layout mirrors the vertical one along the width, with Min at the
                // left.
                int halfwidth = sliderBmp == null ? 0 : sliderBmp.Width / 2;
                int maxwidth = this.Width - (sliderBmp == null ? 0 : sliderBmp.Width);
                if (normalBmp != null)
                {
                    y = (this.Height - normalBmp.Height) / 2;
                    x = halfwidth;
                    // The track is tiled rightward from the thumb's centre at the left end, and
                    // the last tile is drawn with the remaining width.
                    while (this.Width - halfwidth - x > 0)
                    {
                        Rectangle rect;
                        if (this.Width - halfwidth - x > normalBmp.Width)
                        { rect = new Rectangle(new Point(x, y), normalBmp.Size); }
                        else
                        { rect = new Rectangle(new Point(x - halfwidth, y), new Size(this.Width - x, normalBmp.Height)); }
                        g.DrawImage(normalBmp, rect);
                        x += normalBmp.Width;
                    }
                }

                if (barBmp != null)
                {
                    // The bar grows from the left end of the track to currwidth, the thumb's centre.
                    // For example, with Width 160, a thumb 20 wide, min 0, max 100 and val 50,
                    // currwidth is 80.
                    int currwidth = halfwidth + (val - min) * maxwidth / range;
                    y = (this.Height - (barBmp == null ? 0 : barBmp.Height)) / 2;
                    x = halfwidth;
                    if (val == max) { currwidth = this.Width - halfwidth; }
                    // Full tiles are drawn until the bar reaches currwidth; the last tile is cut
                    // to currwidth - x so the bar ends exactly at the thumb's centre.
                    while (currwidth - x > 0)
                    {
                        Rectangle rect;
                        if (currwidth - x > barBmp.Width)
                        { rect = new Rectangle(new Point(x, y), barBmp.Size); }
                        else
                        { rect = new Rectangle(new Point(x, y), new Size(currwidth - x, barBmp.Height)); }
                        g.DrawImage(barBmp, rect);
                        x += barBmp.Width;
                    }
                }

                if (sliderBmp != null)
                {
                    int currpos = (this.Height - sliderBmp.Height) / 2;
                    Rectangle rect;
                    // Min and Max pin the thumb to the left and right edges. Otherwise, with Width
                    // 160, a thumb 20 wide (maxwidth 140), min 0, max 100 and val 25, its left
                    // edge is 140 * 25 / 100 = 35.
                    if (val == min)
                    { rect = new Rectangle(new Point(0, currpos), sliderBmp.Size); }
                    else if (val == max)
                    { rect = new Rectangle(new Point(this.Width - sliderBmp.Width, currpos), sliderBmp.Size); }
                    else
                    { rect = new Rectangle(new Point((maxwidth) * (val - min) / range, currpos), sliderBmp.Size); }
                    g.DrawImage(sliderBmp, rect);
                }
            }
            // Only the decoded images are disposed; the streams stay so later paints can decode
            // them again.
            if (normalBmp != null) { normalBmp.Dispose(); }
            if (sliderBmp != null) { sliderBmp.Dispose(); }
            if (barBmp != null) { barBmp.Dispose(); }
        }

        /// <summary>
        /// Parent must be set, since its type and name go into the last line; with no parent this
        /// throws a NullReferenceException. For a vertical slider named slider1 with limits 0 and
        /// 100, the middle lines include "slider1-&gt;setDirection(Slider::VERTICAL);" and
        /// "slider1-&gt;setValueLimits(0, 100);".
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();
            string str = string.Empty;
            // Lines are emitted in this order: base properties, direction, images, limits, current
            // value, and last the str that adds the widget to its parent.
            sb.Append(BaseProperty.CppBaseProperty(this, this.PmWidget));

            str = Orient == RTGUI_ORIENTATION.垂直 ? "VERTICAL" : "HORIZONTAL";
            str = string.Format("{0}->setDirection(Slider::{1});", this.Name, str) + Environment.NewLine;
            sb.Append("    " + str);

            // Each image line wraps what BaseProperty.Cpp_ImgPathOrNULL gives for the stored path,
            // which may be the text NULL.
            sb.AppendLine("    " + this.Name + "->setNorImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathNormalImage) + "));");
            sb.AppendLine("    " + this.Name + "->setBarImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathBarImage) + "));");
            sb.AppendLine("    " + this.Name + "->setSliderImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathSliderImage) + "));");

            str = string.Format("{0}->setValueLimits({1}, {2});", this.Name, this.Min, this.Max) + Environment.NewLine;
            sb.Append("    " + str);

            // The value is written after the limits, so it falls inside them when the generated
            // code runs.
            str = string.Format("{0}->setCurrentValue({1});", this.Name, this.value) + Environment.NewLine;
            sb.Append("    " + str);

            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return sb;
        }

        /// <summary>
        /// The click position is measured along the slider's axis, less a margin of 1 + thumb_width
        /// / 2 at each end. Positions at or before the start give Min and those at or past the end
        /// give Max. In between, the value is rounded to the nearest step. For example, Width 160,
        /// thumb_width 8 and range 100 give a margin of 5 and length 150; a click at x 80 gives pos
        /// 75 and (7500 + 75) / 150 = 50.
        /// </summary>
        protected void rtgui_slider_MouseClick(object sender, MouseEventArgs e)
        {
            int dest;
            int range = max - min;
            int thumbsize = 1 + thumb_width / 2;
            int length, pos;
            if (orient == RTGUI_ORIENTATION.垂直)
            {
                // A vertical slider counts from the bottom, where OnPaint puts Min.
                pos = this.Height - e.Y;
                pos -= thumbsize;
                length = this.Height - 2 * thumbsize;
            }
            else
            {
                pos = e.X;
                pos -= thumbsize;
                length = this.Width - 2 * thumbsize;
            }

            if (pos <= 0)
            {
                dest = min;
            }
            else if (pos >= length)
            {
                dest = max;
            }
            else
            {
                // The division is reached only when 0 < pos < length, so length is at least 2 here
                // and never zero. Adding length / 2 rounds to the nearest value.
                dest = (range * pos + length / 2) / length;
                dest += min;
            }
            // Assigning through the value property clamps the result and repaints.
            value = dest;
        }

        /// <summary>
        /// Uses the same position-to-value mapping as a click, but only while a button is held
        /// down, so dragging moves the thumb continuously.
        /// </summary>
        public void rtgui_slider_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.ismousedown)
            {
                int dest;
                int range = max - min;
                int thumbsize = 1 + thumb_width / 2;
                int length, pos;
                if (orient == RTGUI_ORIENTATION.垂直)
                {
                    pos = this.Height - e.Y;
                    pos -= thumbsize;
                    length = this.Height - 2 * thumbsize;
                }
                else
                {
                    pos = e.X;
                    pos -= thumbsize;
                    length = this.Width - 2 * thumbsize;
                }

                if (pos <= 0)
                {
                    dest = min;
                }
                else if (pos >= length)
                {
                    dest = max;
                }
                else
                {
                    dest = (range * pos + length / 2) / length;
                    dest += min;
                }
                value = dest;
            }
        }

        public string getName { get { return Name; } }
        /// <summary>
        /// The fixed type name this control reports through rtgui_widget.
        /// </summary>
        public string getType { get { return "Slider"; } }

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
