/*
 * Provides a designer-side clock widget: a panel that shows a clock-face background, holds the
 * hour, minute, second and center images as PNG memory streams, and emits C++ code that recreates
 * the clock. The constructor seeds every stream from embedded resources and sizes the panel to the
 * background image. Each image path setter either loads the file into its stream and swaps the
 * path for the value returned by saveBgResource, or resets the stream to empty. getCreateCode
 * reads the four paths and ClockTime to write setter calls, then appends the add-to-parent line,
 * so Parent must be set by then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using RTGUIBase;
using System.IO;
using System.Text;


namespace Library
{
    [Serializable]
    [ToolboxBitmap(typeof(Clock), "rtgui_clock.bmp")]
    public class Clock : System.Windows.Forms.Panel, rtgui_widget
    {

        /// <summary>
        /// Created in the constructor before any use of PmWidget, because the background stream and
        /// path are stored on it.
        /// </summary>
        private rtgui_PmWidget _widget;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// PNG bytes of the hour-hand image, filled from resources at construction and replaced or
        /// emptied by PathHImage.
        /// </summary>
        public MemoryStream HImage { get; set; } = new MemoryStream();

        public MemoryStream MImage { get; set; } = new MemoryStream();

        public MemoryStream SImage { get; set; } = new MemoryStream();

        public MemoryStream CImage { get; set; } = new MemoryStream();


        /// <summary>
        /// Default file names; the C++ output refers to images by these paths.
        /// </summary>
        string pathhImage = "H.png";
        string pathmImage = "M.png";
        string pathsImage = "S.png";
        string pathcImage = "C.png";
        /// <summary>
        /// Seconds passed to the generated setTime call; ClockTime never lets it go below zero.
        /// </summary>
        private int clockTime;
        private float i = 270;
        private float j = 270;
        private float k = 270;


        /// <summary>
        /// 构造函数
        /// </summary>
        public Clock()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // Double buffering with all painting done in the control avoids flicker, ResizeRedraw
            // repaints on every resize, and SupportsTransparentBackColor allows a BackColor alpha
            // below 255.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true); 
            SetStyle(ControlStyles.ResizeRedraw, true); 
            SetStyle(ControlStyles.Selectable, true); 
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); 
            SetStyle(ControlStyles.UserPaint, true); 

            //default images memory
            Properties.Resources.H.Save(HImage, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.M.Save(MImage, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.S.Save(SImage, System.Drawing.Imaging.ImageFormat.Png);
            Properties.Resources.C.Save(CImage, System.Drawing.Imaging.ImageFormat.Png);
            // Relies on _widget already existing, since PmWidget returns it and MSBgImg lives on
            // it.
            Properties.Resources.clock.Save(PmWidget.MSBgImg, System.Drawing.Imaging.ImageFormat.Png);

            // The panel takes exactly the size of the decoded clock-face image.
            BackgroundImage = AddWidgetStr.GetImgFrmStream(PmWidget.MSBgImg);
            this.Size = BackgroundImage.Size;
            PmWidget.PathBackImage = "clock.png";
           
        }

        #region 属性
        /// <summary>
        /// PmWidget，主页面属性
        /// </summary>
        /// <value>The pm widget.</value>
        public rtgui_PmWidget PmWidget
        {
            get
            {
                return _widget;
            }
            set
            {
                // The new value goes through AddWidgetStr.SetPmWidget together with the current
                // one, and its result is what gets stored.
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }


        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        /// <summary>
        /// 指针图片
        /// </summary>
        [Description("时针图片")]
        [Category("外观")]

        public string PathHImage
        {
            get
            {
                return pathhImage;
            }
            set
            {
                pathhImage = value;
                // When Ctrl_haveRec fails, the stream is replaced with an empty one. A rooted path
                // is read into HImage, and the stored path becomes whatever saveBgResource
                // returns, whether the path was rooted or not.
                if (AddWidgetStr.Ctrl_haveRec(pathhImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(pathhImage))
                        this.HImage = AddWidgetStr.SetImageMemory(pathhImage, false);
                    this.pathhImage = PmWidget.saveBgResource(pathhImage);
                }
                else
                {
                    this.HImage = new MemoryStream();
                }
            }
        }

        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        /// <summary>
        /// 指针图片
        /// </summary>
        [Description("分针图片")]
        [Category("外观")]
        public string PathMImage
        {
            get
            {
                return pathmImage;
            }
            set
            {
                pathmImage = value;
                if (AddWidgetStr.Ctrl_haveRec(pathmImage))
                {
                    // Unlike the hour, second and center setters, the stream load and the
                    // saveBgResource call both happen only for a rooted path, so a relative path
                    // is kept exactly as given.
                    if (AddWidgetStr.Ctrl_IsPathRooted(pathmImage))
                    {
                        this.MImage = AddWidgetStr.SetImageMemory(pathmImage, false);
                        this.pathmImage = PmWidget.saveBgResource(pathmImage);
                    }
                }
                else
                {
                    this.MImage = new MemoryStream();
                }
            }
        }


        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        /// <summary>
        /// 指针图片
        /// </summary>
        [Description("秒针图片")]
        [Category("外观")]

        public string PathSImage
        {
            get
            {
                return pathsImage;
            }
            set
            {
                pathsImage = value;
                if (AddWidgetStr.Ctrl_haveRec(pathsImage))
                {
                    // Same steps as PathHImage: the file is loaded only when the path is rooted,
                    // but saveBgResource runs for every path accepted by Ctrl_haveRec.
                    if (AddWidgetStr.Ctrl_IsPathRooted(pathsImage))
                        this.SImage = AddWidgetStr.SetImageMemory(pathsImage, false);
                    this.pathsImage = PmWidget.saveBgResource(pathsImage);
                }
                else
                {
                    this.SImage = new MemoryStream();
                }
            }
        }

        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        /// <summary>
        /// 指针图片
        /// </summary>
        [Description("中心图片")]
        [Category("外观")]

        public string PathCImage
        {
            get
            {
                return pathcImage;
            }
            set
            {
                pathcImage = value;
                if (AddWidgetStr.Ctrl_haveRec(pathcImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(pathcImage))
                        this.CImage = AddWidgetStr.SetImageMemory(pathcImage, false);
                    this.pathcImage = PmWidget.saveBgResource(pathcImage);
                    
                }
                else
                {
                    this.CImage = new MemoryStream();
                }
            }
        }

        /// <summary>
        /// 指针时间设置
        /// </summary>
        [Description("时间（秒）")]
        [Category("外观")]
        public int ClockTime
        {
            get
            {
                return clockTime;
            }

            set
            {
                // Negative values are clamped, so -5 is stored as 0; Invalidate then queues a
                // repaint.
                clockTime = value > 0 ? value : 0;
                Invalidate();
            }
        }

        /// <summary>
        /// 启动/停止回调函数
        /// </summary>
        /// <value>The event_ print.</value>
        [Description("alarm")]
        [Category("调用属性")]
        public string Alarm { get; set; }

        #endregion

        #region 行为

        protected override void OnPaint(PaintEventArgs e)
        {
            // Sets high-quality smoothing on the paint surface; nothing is drawn here, so the
            // background image is what the panel shows.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        }
        /// <summary>
		/// 对图片进行旋转 
		/// </summary>
		/// <param name="bmp">原始图片</param>
		/// <param name="angle">旋转角度</param>
		/// <returns>旋转后的图片</returns>
        public Bitmap Rotate(Bitmap bmp, float angle)
        {
            // The source is first copied into a bitmap two pixels larger, drawn at (1,1), which
            // leaves a one-pixel transparent border around it.
            int w = bmp.Width + 2;
            int h = bmp.Height + 2;
            PixelFormat pf;

            Color bkColor = Color.Transparent;
            if (bkColor == Color.Transparent)
            {
                // bkColor is Transparent, so this branch runs and the bitmaps get an alpha
                // channel.
                pf = PixelFormat.Format32bppArgb;
            }
            else
            {
                pf = bmp.PixelFormat;
            }


            Bitmap padded = new Bitmap(w, h, pf);
            Graphics g = Graphics.FromImage(padded);
            g.Clear(bkColor);
            g.DrawImageUnscaled(bmp, 1, 1);
            g.Dispose();

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(0f, 0f, w, h));
            Matrix mtrx = new Matrix();
            mtrx.Rotate(angle);
            // The padded rectangle is run through the rotation matrix, and its bounds give the
            // output size and offset. For a 10x10 source padded to 12x12 and rotated 90°, the
            // corners map from (x,y) to (-y,x), so the bounds are X=-12, Y=0, 12 wide and 12 tall.
            RectangleF bounds = path.GetBounds(mtrx);

            // The cast truncates fractional bounds; a 45° turn of 12x12 gives a width of about
            // 16.97, which becomes 16.
            Bitmap dst = new Bitmap((int)bounds.Width, (int)bounds.Height, pf);
            g = Graphics.FromImage(dst);
            g.Clear(bkColor);
            // With the default prepend order, each point is rotated about the origin first and
            // then shifted by -bounds.X and -bounds.Y. In the 90° case this moves x from -12..0
            // back into 0..12.
            g.TranslateTransform(-bounds.X, -bounds.Y);
            g.RotateTransform(angle);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImageUnscaled(padded, 0, 0);
            g.Dispose();

            // Only the intermediate objects are disposed; the caller owns the returned bitmap.
            padded.Dispose();
            path.Dispose();
            mtrx.Dispose();
            return dst;
        }

        #endregion
        #region 代码生成

        public StringBuilder getCreateCode()
        {

            StringBuilder strbuilder = new StringBuilder();

            // Shared base properties come first, followed by clock-specific setters on the object
            // named after this control.
            strbuilder.Append(BaseProperty.CppBaseProperty(this, PmWidget));

            // Cpp_ImgPathOrNULL turns each stored path into the getImage argument, so an image
            // cleared in the designer is still emitted through that helper.
            strbuilder.AppendLine("    " + Name + "->setHourImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(this.PathHImage) + "));");
            strbuilder.AppendLine("    " + Name + "->setMinuteImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(this.PathMImage) + "));");
            strbuilder.AppendLine("    " + Name + "->setSecondImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(this.PathSImage) + "));");
            strbuilder.AppendLine("    " + Name + "->setCenterImg(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(this.PathCImage) + "));");

            strbuilder.AppendLine(String.Format("{0}{1}->setTime({2});", "    ", Name, this.ClockTime));

            // Parent's type name and Name select the add-to-parent call, so a clock that has not
            // been placed on a container throws NullReferenceException here.
            strbuilder.Append(BaseProperty.Cpp_returnStrAddWidget(Parent.GetType().ToString(), Parent.Name, Name));

            
            return strbuilder;
        }

        public string getName
        {
            get
            {
                return Name.ToString();
            }
        }

        public string getType
        {
            get
            {
                // Fixed widget type identifier, independent of the control's Name.
                return "Clock";
            }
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
