/*
 * Defines two designer base classes, one on Control and one on Panel, that expose position, size,
 * alignment, font, name and background-picture properties to a property grid, plus a
 * CircleProgress panel that writes C++ creation code. Setting PathBackImage loads a
 * drive-qualified picture, then saveBgResource copies it into the folder from GlobalSetting and
 * replaces the stored path with the copied file's bare name. At paint time Align is turned into
 * TextAlign, and the Control base draws Text itself for label and button types. CircleProgress
 * keeps its picture as encoded bytes in a MemoryStream, decodes them on each paint, and
 * getCreateCode emits its radii, limits and value as C++ calls.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Library.Properties;
using System.Drawing.Text;
using System.ComponentModel;
using RTGUIBase;

namespace Library
{
    #region rtgui_BaseWidget
    public class rtgui_BaseWidget : Control
    {
        /// <summary>
        /// Starts false and is overwritten with saveBgResource's result each time PathBackImage
        /// receives a non-empty string; an empty or null path leaves the earlier value in place.
        /// </summary>
        public bool haveRes = false;
         #region Widget 基本属性
        /// <summary>
        /// Backing fields that only hold the last value given to X, Y, _Width or _Height; every
        /// getter reads Location or Size instead, so moves made any other way are still reported.
        /// </summary>
        private int _X,_Y,__Width,__Height;
        private RTGUI_ALIGN align = RTGUI_ALIGN.TopLeft;
        private RTGUI_FONT use_font = RTGUI_FONT.FONT12;
        private bool _hide;
        /// <summary>
        /// Holds the same Image that PathBackImage assigns to BackgroundImage, and is set to null
        /// with it when the path is cleared.
        /// </summary>
        public Image backImage;
        /// <summary>
        /// Written by PathBackImage and rewritten by saveBgResource to the copied file's name;
        /// writing the field directly skips both the image load and the copy.
        /// </summary>
        public string _backImagePath;
        /// <summary>
        /// Held within 0..255 by the Opacity setter; nothing in this class reads it while painting.
        /// </summary>
        private int _opacity;
        private IContainer components;

        /// <summary>
        /// InitializeComponent runs first so that components exists before any disposal;
        /// BackgroundImageLayout None puts a background picture at the top-left corner unscaled.
        /// </summary>
        public rtgui_BaseWidget()
        {
            InitializeComponent();
            BackColor = Color.FromArgb(255,212,208,200);
            ForeColor = Color.Black;
            BackgroundImageLayout = ImageLayout.None;
            this.AllowDrop = true;
        }

            [CategoryAttribute("位置属性"), DescriptionAttribute("X坐标点")]
            public int X { get { return this.Location.X; } set { _X = value; this.Location = new Point(_X, this.Location.Y); } }

            [CategoryAttribute("位置属性"), DescriptionAttribute("Y坐标点")]
            public int Y { get { return this.Location.Y; } set { _Y = value; this.Location = new Point(this.Location.X, _Y); } }
            
            [CategoryAttribute("位置属性"), DescriptionAttribute("宽度")]
            public int _Width { get { return this.Size.Width; } set { __Width = value; this.Size = new Size(__Width, this.Size.Height); } }

            [CategoryAttribute("位置属性"), DescriptionAttribute("高度")]
            public int _Height { get { return this.Size.Height; } set { __Height = value; this.Size = new Size(this.Size.Width, __Height); } }

            [CategoryAttribute("外观"), DescriptionAttribute("设置文字的对齐方式"), DefaultValue(RTGUI_ALIGN.TopLeft)]
            public RTGUI_ALIGN Align { get { return align; } set { align = value; Refresh(); } }

            /// <summary>
            /// The new Font is built after use_font is assigned, so the getter passes the new enum
            /// value to rtgui_font.font_size and the size it returns becomes the point size.
            /// </summary>
            [CategoryAttribute("外观"), DescriptionAttribute("设置字体大小")]
            public RTGUI_FONT font { get { return use_font; } set { use_font = value; this.Font = new Font("宋体", rtgui_font.font_size(font), FontStyle.Regular); this.Invalidate(); } }

            [CategoryAttribute("外观"), DescriptionAttribute("是否隐藏该控件")]
            public bool Hided { get { return _hide; } set { _hide = value; } }

            /// <summary>
            /// Name changes only when AddWidgetStr.IsFormatName accepts the string; a rejected name
            /// shows an error box and leaves Name as it was, and null is ignored without a message.
            /// </summary>
            [CategoryAttribute("设计"), DescriptionAttribute("控件名称")]
            public string _Name
            {
                get { return this.Name; }
                set
                {
                    if (value != null)
                    {
                        if (AddWidgetStr.IsFormatName(value))
                        {
                        this.Name = value;
                        }
                        else
                        {
                            MessageBox.Show("属性值无效", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            value = this.Name;
                        }
                    }
                }
            }

            [CategoryAttribute("外观"), DescriptionAttribute("背景图片")]
            [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
            public string PathBackImage
            {
                get { return _backImagePath; }
                set
                {
                    _backImagePath = value;
                    // A whitespace-only string passes this test and reaches saveBgResource without
                    // loading an image, because it contains no colon.
                    if ((_backImagePath != null) && (_backImagePath.Length > 0))
                    {
                        // Only a string with a colon, such as a drive-qualified path, is loaded
                        // from disk; a bare name keeps whatever BackgroundImage is already set.
                        if (_backImagePath.Contains(":"))
                        {
                            this.BackgroundImage = backImage = AddWidgetStr.SetImage(_backImagePath);
                        }
                        // haveRes records whether the picture was copied into the resource folder.
                        // It stays false when AddWidgetStr.Ctrl_haveRec rejects the path or the path
                        // is a bare resource name, which is not copied again.
                        this.haveRes = saveBgResource(_backImagePath);
                    }
                    else
                        if (this.PathBackImage == null || this.PathBackImage.Trim().Length == 0)
                        {
                            this.BackgroundImage = backImage = null;
                        }
                    Invalidate();
                }
            }
            /// <summary>
            /// Copies the picture into the folder from PictureRecPath, overwriting any older copy,
            /// under the control's current Name plus "_bgImage" plus DefaultImageFormat; for a
            /// control named btn1 the file is btn1_bgImage followed by that extension. The file
            /// name is taken at copy time, and nothing here renames the copy if Name changes later.
            /// </summary>
            public bool saveBgResource(string RecPath)
            {
                string NewRecPath = RTGUIBase.GlobalSetting.Settings.PictureRecPath();
                // Returns false without copying when either AddWidgetStr check rejects the path,
                // so _backImagePath then keeps the string that was passed in.
                if (!AddWidgetStr.Ctrl_haveRec(RecPath) || !AddWidgetStr.Ctrl_IsPathRooted(RecPath)) { return false; }
                File.Copy(RecPath, Path.Combine(NewRecPath, string.Format("{0}_bgImage", Name) + RTGUIBase.GlobalSetting.Settings.DefaultImageFormat), true);
                // After the copy the stored path becomes the bare file name, which is what the
                // getter and any later code generation see.
                _backImagePath = string.Format("{0}_bgImage", Name) + RTGUIBase.GlobalSetting.Settings.DefaultImageFormat;
                return true;
            }

            [CategoryAttribute("外观"), DescriptionAttribute("透明色 0~255")]
            public int Opacity
            {
                get { return _opacity; }
                set
                {
                    // Clamps to 0..255; for example -10 becomes 0 and 300 becomes 255, and Refresh
                    // repaints at once.
                    _opacity = value < 0 ? 0 : value > 255 ? 255 : value;
                    Refresh();
                }
            }

            /// <summary>
            /// Overwritten from Align on every paint, so a value set from outside lasts only until
            /// the next OnPaint, unless Align holds a value that none of the nine cases match.
            /// </summary>
            public virtual ContentAlignment TextAlign { get; set; }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Each of the nine RTGUI_ALIGN cases maps to the ContentAlignment of the same
                // name; there is no default, so any other value leaves TextAlign as it was.
                switch (align)
                {
                    case RTGUI_ALIGN.TopCenter: TextAlign = ContentAlignment.TopCenter; break;
                    case RTGUI_ALIGN.TopRight: TextAlign = ContentAlignment.TopRight; break;
                    case RTGUI_ALIGN.TopLeft: TextAlign = ContentAlignment.TopLeft; break;
                    case RTGUI_ALIGN.MiddleLeft: TextAlign = ContentAlignment.MiddleLeft; break;
                    case RTGUI_ALIGN.MiddleCenter: TextAlign = ContentAlignment.MiddleCenter; break;
                    case RTGUI_ALIGN.MiddleRight: TextAlign = ContentAlignment.MiddleRight; break;
                    case RTGUI_ALIGN.BottomCenter: TextAlign = ContentAlignment.BottomCenter; break;
                    case RTGUI_ALIGN.BottomLeft: TextAlign = ContentAlignment.BottomLeft; break;
                    case RTGUI_ALIGN.BottomRight: TextAlign = ContentAlignment.BottomRight; break;
                }
                string TypeStr = "LABEL|BUTTON";
                // Takes the uppercased type name after its last dot; a type Library.Button yields
                // BUTTON, while rtgui_BaseWidget itself yields RTGUI_BASEWIDGET, so the base class
                // draws no text.
                string thisType = this.GetType().ToString().ToUpper().Substring(this.GetType().ToString().LastIndexOf(".") + 1);
                // The test is a substring search in "LABEL|BUTTON", and empty Text skips drawing
                // entirely.
                if (this.Text.Length > 0 && TypeStr.Contains(thisType))
                {
                    drowTextOnWidget(this.TextAlign,e);
                }
                // Runs after the text is drawn, so Paint event handlers draw over that text.
                base.OnPaint(e);
            }
            /// <summary>
            /// Places Text by measuring it with MeasureString and offsetting from the control's
            /// edges. For Width 100 and a measured width of 40, TopCenter gives x = (100 - 40) / 2
            /// - 1 = 29, while BottomCenter has no -1 and gives 30. For right alignment x = Width -
            /// textWidth, which is negative when the text is wider than the control.
            /// </summary>
            private void drowTextOnWidget(ContentAlignment txtAlgn,PaintEventArgs e)
            {
                Graphics graphics = e.Graphics;
                SolidBrush brush = new SolidBrush(this.ForeColor);
                SizeF sizef = graphics.MeasureString(this.Text, this.Font);
                switch (txtAlgn)
                {
                    case ContentAlignment.TopLeft:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(0, 0));
                        break;
                    case ContentAlignment.TopCenter:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF((this.Width - sizef.Width) / 2 - 1, 0));
                        break;
                    case ContentAlignment.TopRight:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(this.Width - sizef.Width, 0));
                        break;
                    case ContentAlignment.MiddleLeft:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(0, (this.Height - sizef.Height) / 2 - 1));
                        break;
                    case ContentAlignment.MiddleCenter:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF((this.Width - sizef.Width) / 2 - 1, (this.Height - sizef.Height) / 2 - 1));
                        break;
                    case ContentAlignment.MiddleRight:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(this.Width - sizef.Width, (this.Height - sizef.Height) / 2 - 1));
                        break;
                    case ContentAlignment.BottomLeft:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(0, this.Height - sizef.Height));
                        break;
                    case ContentAlignment.BottomCenter:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF((this.Width - sizef.Width) / 2 , this.Height - sizef.Height));
                        break;
                    case ContentAlignment.BottomRight:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(this.Width - sizef.Width, this.Height - sizef.Height));
                        break;
                    default:
                        graphics.DrawString(this.Text, this.Font, brush, new PointF(0, 0));
                        break;
                }
                // The brush is created on every call and disposed here, after the single
                // DrawString.
                brush.Dispose();
            }
        #endregion

        /// <summary>
        /// Disposes the components container only when called with disposing true, then lets the
        /// base release the window handle.
        /// </summary>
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
            components = new Container();
        }
    }

    /// <summary>
    /// Panel version of the base widget with the same designer properties; its OnPaint only maps
    /// Align to TextAlign and draws no text, and it does not set AllowDrop or
    /// BackgroundImageLayout.
    /// </summary>
    public class rtgui_BaseWidgetPanel : Panel
    {
        public bool haveRes = false;

        #region Widget 基本属性
        private int _X, _Y, __Width, __Height;
        private RTGUI_ALIGN align = RTGUI_ALIGN.TopLeft;
        private RTGUI_FONT use_font = RTGUI_FONT.FONT12;
        private bool _hide;
        public Image backImage;
        public string _backImagePath;
        private int _opacity;
        private IContainer components;

        /// <summary>
        /// Sets the same grey default BackColor and black ForeColor as the Control base.
        /// </summary>
        public rtgui_BaseWidgetPanel()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(255, 212, 208, 200);
            this.ForeColor = Color.Black;
        }

        [CategoryAttribute("位置属性"), DescriptionAttribute("X坐标点")]
        public int X { get { return this.Location.X; } set { _X = value; this.Location = new Point(_X, this.Location.Y); } }

        [CategoryAttribute("位置属性"), DescriptionAttribute("Y坐标点")]
        public int Y { get { return this.Location.Y; } set { _Y = value; this.Location = new Point(this.Location.X, _Y); } }

        [CategoryAttribute("位置属性"), DescriptionAttribute("宽度")]
        public int _Width { get { return this.Size.Width; } set { __Width = value; this.Size = new Size(__Width, this.Size.Height); } }

        [CategoryAttribute("位置属性"), DescriptionAttribute("高度")]
        public int _Height { get { return this.Size.Height; } set { __Height = value; this.Size = new Size(this.Size.Width, __Height); } }

        [CategoryAttribute("外观"), DescriptionAttribute("设置文字的对齐方式")]
        public RTGUI_ALIGN Align { get { return align; } set { align = value; this.Refresh(); } }

        [CategoryAttribute("外观"), DescriptionAttribute("设置字体大小")]
        public RTGUI_FONT font { get { return use_font; } set { use_font = value; this.Font = new Font("宋体", rtgui_font.font_size(font), FontStyle.Regular); this.Invalidate(); } }

        [CategoryAttribute("外观"), DescriptionAttribute("是否隐藏该控件")]
        public bool Hided { get { return _hide; } set { _hide = value;} }

        [CategoryAttribute("设计"), DescriptionAttribute("控件名称")]
        public string _Name
        {
            get { return this.Name; }
            set
            {
                if (value != null)
                {
                    if (AddWidgetStr.IsFormatName(value))
                    {
                        this.Name = value;
                    }
                    else
                    {
                        MessageBox.Show("属性值无效", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        value = this.Name;
                    }
                }
            }
        }

        [CategoryAttribute("外观"), DescriptionAttribute("背景图片")]
        [TypeConverter(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string PathBackImage
        {
            get { return _backImagePath; }
            set
            {
                // The field is written before saveBgResource runs because that method reads
                // _backImagePath rather than taking a parameter.
                _backImagePath = value;
                if ((_backImagePath != null) && (_backImagePath.Length > 0))
                {
                    // As in the Control version, only a path containing a colon is loaded from
                    // disk.
                    if (_backImagePath.Contains(":"))
                    {
                        this.BackgroundImage = backImage = AddWidgetStr.SetImage(_backImagePath);
                    }
                    this.haveRes = saveBgResource();
                }
                else
                    if (this.PathBackImage == null || this.PathBackImage.Trim().Length == 0)
                    {
                        this.BackgroundImage = backImage = null;
                    }
                this.Invalidate();
            }
        }
        /// <summary>
        /// Uses Name at call time for the copy's file name, so the copy keeps that name even if the
        /// widget is renamed later.
        /// </summary>
        public bool saveBgResource()
        {
            string NewRecPath = RTGUIBase.GlobalSetting.Settings.PictureRecPath();
            // As in the Control version, only a rooted picture that exists is copied; the bare
            // resource name this returns leaves haveRes false.
            if (!AddWidgetStr.Ctrl_haveRec(_backImagePath) || !AddWidgetStr.Ctrl_IsPathRooted(_backImagePath)) { return false; }
            File.Copy(_backImagePath, Path.Combine(NewRecPath, string.Format("{0}_bgImage", Name) + RTGUIBase.GlobalSetting.Settings.DefaultImageFormat), true);
            _backImagePath = string.Format("{0}_bgImage", Name) + RTGUIBase.GlobalSetting.Settings.DefaultImageFormat;
            return true;
        }

        [CategoryAttribute("外观"), DescriptionAttribute("透明色 0~255")]
        public int Opacity
        {
            get { return _opacity; }
            set
            {
                // Clamps to 0..255 and repaints at once; no drawing in this class uses the value.
                _opacity = value < 0 ? 0 : value > 255 ? 255 : value;
                this.Refresh();
            }
        }

        public virtual ContentAlignment TextAlign { get; set; }

        /// <summary>
        /// Only keeps TextAlign in step with Align for derived types to read; drawing is left to
        /// base.OnPaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            switch (align)
            {
                case RTGUI_ALIGN.TopCenter: TextAlign = ContentAlignment.TopCenter; break;
                case RTGUI_ALIGN.TopRight: TextAlign = ContentAlignment.TopRight; break;
                case RTGUI_ALIGN.TopLeft: TextAlign = ContentAlignment.TopLeft; break;
                case RTGUI_ALIGN.MiddleLeft: TextAlign = ContentAlignment.MiddleLeft; break;
                case RTGUI_ALIGN.MiddleCenter: TextAlign = ContentAlignment.MiddleCenter; break;
                case RTGUI_ALIGN.MiddleRight: TextAlign = ContentAlignment.MiddleRight; break;
                case RTGUI_ALIGN.BottomCenter: TextAlign = ContentAlignment.BottomCenter; break;
                case RTGUI_ALIGN.BottomLeft: TextAlign = ContentAlignment.BottomLeft; break;
                case RTGUI_ALIGN.BottomRight: TextAlign = ContentAlignment.BottomRight; break;
            }
            base.OnPaint(e);
        }
        #endregion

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
            components = new Container();
        }
    }
    #endregion

    #region 进度圆圈

    /// <summary>
    /// 进度圆圈
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(CircleProgress), "rtgui_CircleProgress.bmp")]
    public class CircleProgress : Panel,rtgui_widget
    {
        #region 属性
        /// <summary>
        /// Created in the constructor before PathProgressImage is first set, because that setter
        /// calls saveBgResource on it.
        /// </summary>
        private rtgui_PmWidget _widget;
        /// <summary>
        /// Default limits are 0..100 with value 0; the setters below clamp each against max.
        /// </summary>
        private int max = 100;
        private int value = 0;
        private int min = 0;

        public int startAngle = 0;
        public int endAngle = 0;
        /// <summary>
        /// Default inner and outer radii of 90 and 110; 110 matches half of the 220 by 220 default
        /// size.
        /// </summary>
        private int r1 = 90;
        private int r2 = 110;
        private IContainer components;

        /// <summary>
        /// Holds the progress picture as encoded bytes; a Length of 0 means no picture, and OnPaint
        /// then draws nothing.
        /// </summary>
        MemoryStream progressimage = new MemoryStream();
        public MemoryStream ProgressImage { get { return progressimage; } set { progressimage = value; } }
        private string _PathProgressImage = string.Empty;

        #endregion

        /// <summary>
        /// 进度圆圈
        /// </summary>
        public CircleProgress()
        {
            InitializeComponent();
            // The widget helper wraps this control and must exist before PathProgressImage is
            // assigned two lines below.
            _widget = new rtgui_PmWidget(this);
            this.AutoScroll = false;
            this.Size = new Size(220, 220);
            // The embedded picture is written into the stream before the path is set, so a bare
            // name that the setter does not load from disk still leaves a picture to size from.
            Resources.circle.Save(ProgressImage, System.Drawing.Imaging.ImageFormat.Png);
            PathProgressImage = "circle.png";
            // Painting all in WM_PAINT with double buffering means the decoded image is drawn off
            // screen first.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Widget 属性

        /// <summary>
        /// Assignment passes both the new and the current widget to AddWidgetStr.SetPmWidget and
        /// keeps what it returns.
        /// </summary>
        public rtgui_PmWidget PmWidget { get { return _widget; } set { _widget = AddWidgetStr.SetPmWidget(value,_widget); } }

        [DescriptionAttribute("当前值")]
        [CategoryAttribute("数据")]
        public int Value
        {
            get { return value; }
            set
            {
                // Clamped to 0..Max; for Max 100, 150 becomes 100 and -3 becomes 0. The lower
                // bound is 0, not Min.
                this.value = value < 0 ? 0 : value > max ? max : value;
            }
        }

        [DescriptionAttribute("最大值")]
        [CategoryAttribute("数据")]
        public int Max
        {
            get { return max; }
            set
            {
                // Negative values become 0; lowering Max does not re-clamp an existing Value or
                // Min.
                max = value < 0 ? 0 : value;
            }
        }

        [DescriptionAttribute("最小值")]
        [CategoryAttribute("数据")]
        public int Min
        {
            get { return min; }
            set
            {
                // Clamped to 0..Max, so with Max 100 setting 120 gives 100.
                min = value < 0 ? 0 : value > max ? max : value;
            }
        }

        [DescriptionAttribute("内径")]
        [CategoryAttribute("数据")]
        public int R1
        {
            get { return r1; }
            set
            {
                // Clamped to 0..Width rather than half the width; with Width 220, 300 becomes 220.
                r1 = value < 0 ? 0 : value > this.Width ? this.Width : value;
            }
        }

        [DescriptionAttribute("外径")]
        [CategoryAttribute("数据")]
        public int R2
        {
            get { return r2; }
            set
            {
                // Same clamp as R1, against the current Width.
                r2 = value < 0 ? 0 : value > this.Width ? this.Width : value;
            }
        }

        [DescriptionAttribute("起始角度")]
        [CategoryAttribute("数据"), DefaultValueAttribute(0)]
        public int StartAngle
        {
            get { return startAngle; }
            set
            {
                // Clamped to 0..359 degrees.
                startAngle = value < 0 ? 0 : value > 359 ? 359 : value;
            }
        }
        [DescriptionAttribute("结束角度，且大于起始角度")]
        [CategoryAttribute("数据"), DefaultValueAttribute(0)]
        public int EndAngle
        {
            get { return endAngle; }
            set
            {
                // Negative gives 0; otherwise the value is raised to StartAngle when smaller. With
                // StartAngle 90, 45 becomes 90 and 120 stays 120, while -5 becomes 0. There is no
                // upper limit.
                endAngle = value < 0 ? 0 : value > StartAngle ? value : StartAngle;
            }
        }

        [DescriptionAttribute("进度图")]
        [CategoryAttribute("外观"), TypeConverterAttribute(typeof(FileNameConverter)), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        public string PathProgressImage
        {
            get { return _PathProgressImage; }
            set
            {
                _PathProgressImage = value;
                // A path that AddWidgetStr.Ctrl_haveRec rejects empties the stream, so the control
                // then paints no picture.
                if (AddWidgetStr.Ctrl_haveRec(_PathProgressImage))
                {
                    // Only a rooted path is read from disk into a new stream; otherwise the stream
                    // already held is kept and resized from.
                    if (AddWidgetStr.Ctrl_IsPathRooted(_PathProgressImage))
                    {
                        ProgressImage = AddWidgetStr.SetImageMemory(_PathProgressImage,false);
                    }
                    // The helper's return value replaces the stored path, so the getter and
                    // getCreateCode see that value rather than the path that was entered.
                    _PathProgressImage = _widget.saveBgResource(_PathProgressImage);
                    this.Size = AddWidgetStr.GetImgFrmStream(ProgressImage).Size;//图片保存后加载，避免路径引用的问题
                }
                else
                {
                    ProgressImage = new MemoryStream();
                }
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Calls the base first so the background is painted before the picture, which is decoded
        /// from the stream on every paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (ProgressImage.Length > 0)
            {
                Dot9Png.DrawImgWithImgFormat(e, AddWidgetStr.GetImgFrmStream(ProgressImage), PathProgressImage,new Point(0,0),this);           
            }
           
        }


        /// <summary>
        /// Builds the C++ lines that recreate this widget: the common properties from BaseProperty,
        /// then the progress image, radii, limits and current value, and finally the line that adds
        /// it to its parent. For a widget named cp1 with R1 90 and R2 110, the radius line reads "
        /// cp1-&gt;setCircleR(90, 110);". The limits line comes before the current value.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder returnStr = new StringBuilder();
            returnStr.Append(BaseProperty.CppBaseProperty(this, PmWidget));
            returnStr.AppendLine("    " + Name + "->setProgressImage(" + "getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathProgressImage) + ")" + ");");
            returnStr.AppendLine(string.Format("{0}{1}->setCircleR({2}, {3});", "    ", Name,R1,R2));
            returnStr.AppendLine(string.Format("{0}{1}->setValueLimits({2}, {3});", "    ", Name, Min,Max));
            returnStr.AppendLine(string.Format("{0}{1}->setCurrentValue({2});", "    ", Name, Value));
            // Reads Parent's type and name, so the widget must already sit in a parent when this
            // runs.
            returnStr.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, Name));

            return returnStr;
        }

        public string getName
        {
            get { return this.Name; }
        }

        public string getType
        {
            // Returns a fixed type string rather than the .NET type name.
            get { return ("CircleProgress"); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
    #endregion
}
