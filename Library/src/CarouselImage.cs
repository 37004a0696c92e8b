/*
 * Implements a WinForms designer control that shows a set of images as a carousel, either
 * horizontal or vertical, and generates matching C++ creation code. Image data arrives through
 * CBmpList, whose first entry holds a name-to-stream dictionary and whose second holds a name
 * array. GetSortControls decodes that dictionary again on every paint, rebuilds the name array and
 * resynchronises BmpListc. OnPaint draws the selected image unscaled in the middle, with ShowNum/2
 * neighbours on each side that shrink and move closer to the middle with distance, then an
 * optional foreground image on top. getCreateCode emits one C++ statement per property and one
 * addImage per dictionary entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using RTGUIBase;
using System.IO;

namespace Library
{
    /// <summary>
    /// 实现了左右滚动显示的控件，可以定义显示的路径下的图片，是一个图片轮播器
    /// </summary>
    [Serializable]
    [ToolboxBitmapAttribute(typeof(CarouselImage), "rtgui_Carousel.bmp")]
    public class CarouselImage : UserControl, rtgui_widget
    {
        /// <summary>
        /// Wraps this control for the shared widget properties; ForeImagePath uses it to store
        /// resources, and getCreateCode passes it to the base property code.
        /// </summary>
        rtgui_PmWidget _widget;
        /// <summary>
        /// Position of the selected image in the dictionary's enumeration order; the selNum and
        /// BmpListc setters keep it inside the image count.
        /// </summary>
        int _selNum;
        /// <summary>
        /// Spacing in pixels between neighbouring images before scaling; the distance from the
        /// middle is the step count times this value, times the scale.
        /// </summary>
        int _norSize = 120;
        RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.水平;
        /// <summary>
        /// Expected to hold two entries: [0] is the image dictionary and [1] is the string[] of
        /// names. GetSortControls reads entry 0 whenever the list is non-empty.
        /// </summary>
        private ArrayList cbmplist = new ArrayList(2);
        /// <summary>
        /// Keyed by image file name; Me_Resize checks only the first key for the .9.png suffix.
        /// </summary>
        private Dictionary<String, MemoryStream> items = new Dictionary<string, MemoryStream>();
        string[] SList;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Always odd, so that the selected image has the same number of neighbours on each side.
        /// </summary>
        int _showNum = 1;
        string _bindchange = string.Empty;
        string _bindtap = string.Empty;
        string _foreImg = string.Empty;
        /// <summary>
        /// An empty stream means there is no foreground image; OnPaint tests Length before drawing.
        /// </summary>
        MemoryStream foreimg = new MemoryStream();
        private int zoom = 25;/* 缩放步长*/

        public CarouselImage()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // Every paint redraws all images, so double buffering keeps the control from
            // flickering while it repaints.
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);
            // AutoScroll is enabled so that the HorizontalScroll and VerticalScroll settings
            // changed in OnPaint take effect.
            AutoScroll = true;
            Size = new System.Drawing.Size(200, 100);
            this.Resize += new EventHandler(Me_Resize);
        }
        /// <summary>
        /// 控件缩放时判断是否为点9图控制
        /// </summary>
        private void Me_Resize(object sender, EventArgs e)
        {
            // Only the first image decides the nine-patch case: the control's minimum size becomes
            // that image's pixel size, so it cannot be shrunk below the source image. Any other
            // image still triggers a repaint.
            if (items != null && items.Count>0)
            {
                if (items.First().Key.ToLower().EndsWith(".9.png"))
                {
                    this.MinimumSize = AddWidgetStr.GetImgFrmStream(items.First().Value).Size;
                }
                this.Invalidate();
            }
        }

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }

        [Category("外观"), Description("正常大小")]
        public int norSize
        {
            get { return _norSize; }
            set
            {
                // Negative values clamp to 0, which stacks every side image on the middle, because
                // each pixelOffset becomes 0.
                _norSize = value < 0 ? 0 : value;
                Invalidate();
            }
        }
        [Category("外观"), Description("选中项")]
        public int selNum
        {
            get { return _selNum; }
            set
            {
                // Out-of-range values are ignored and the old selection stays. With no images,
                // Count - 1 is -1, so every value is rejected.
                if (value < 0 || value > items.Count - 1)//选中项不能大于滚动图的个数
                {
                    return;
                }
                _selNum = value; 
                Invalidate();
            }
        }
        [Category("外观"), Description("方向")]
        public RTGUI_ORIENTATION Orient
        {
            get { return orient; }
            set
            {
                // Without this early return, setting the same orientation again would swap width
                // and height a second time.
                if (orient == value)
                {
                    return;
                }
                orient = value;
                // Turning the carousel swaps width and height.
                Size = new System.Drawing.Size(this.Height, this.Width);
                Invalidate();
            }
        }
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(FileNameConverter))]
        [Category("外观"), Description("图像文件集")]
        public ArrayList CBmpList
        {
            get { return cbmplist; }
            set
            {
                cbmplist = value;
                // Only a two-entry list is converted; any other list is stored as it is, and items
                // and SList stay unchanged.
                if (cbmplist.Count == 2)
                {
                    //解决Dictionary<String, Image>的dic无法转化为Dictionary<String, System.IO.MemoryStream>的dic问题
                    Dictionary<String, MemoryStream> streams = new Dictionary<string, MemoryStream>();
                    // Each Image is re-encoded into a new stream in its own RawFormat, so the
                    // control keeps bytes rather than Image objects.
                    if (cbmplist[0] is Dictionary<String, System.Drawing.Image>)
                    {
                        if (((Dictionary<String, System.Drawing.Image>)cbmplist[0]).Count > 0)
                        {
                            foreach (KeyValuePair<String, System.Drawing.Image> pair in ((Dictionary<String, System.Drawing.Image>)cbmplist[0]))
                            {
                                MemoryStream ms = new MemoryStream();
                                pair.Value.Save(ms, pair.Value.RawFormat);
                                streams.Add(pair.Key, ms);
                            }
                        }
                    }
                    // Replacing entry 0 with the stream dictionary matters because GetSortControls
                    // later casts cbmplist[0] straight to a stream dictionary.
                    if (cbmplist[0] is Dictionary<String, System.Drawing.Image>)
                    {
                        BmpListc = streams;
                        cbmplist.RemoveAt(0);
                        cbmplist.Insert(0, BmpListc);
                    }
                    else
                    {
                        BmpListc = (Dictionary<String, System.IO.MemoryStream>)cbmplist[0];
                    }
                    // Entry 1 must be a string[]; any other type makes this cast throw.
                    SList = (string[])cbmplist[1];
                }
            }
        }
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(FileNameConverter))]
        [Category("外观"), Description("图像文件集")]
        public Dictionary<String, MemoryStream> BmpListc
        {
            get { return items; }
            set
            {
                items = value;
                // Resets the selection when it would fall past the end. For example, _selNum 4
                // with a new 3-image dictionary becomes 0.
                _selNum = _selNum >= items.Count ? 0 : _selNum;
            }
        }
        [Browsable(false)]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(FileNameConverter))]
        [Category("外观"), Description("字符集")]
        public string[] StringListc
        {
            get { return SList; }
            set { SList = value; }
        }

        [Category("外观"), Description("显示个数")]
        public int ShowNum
        {
            get { return _showNum; }
            set
            {
                // Rounds up to the next odd number: 0 and 1 give 1, 2 and 3 give 3, and 4 gives 5.
                _showNum = ((value < 1 ? 1 : value) / 2) * 2 + 1;
                Invalidate();
            }
        }
        [Category("调用属性"), Description("bindchange")]
        public string BindChange
        {
            get { return _bindchange; }
            set { _bindchange = value; }
        }

        [Category("调用属性"), Description("bindtap")]
        public string BindTap
        {
            get { return _bindtap; }
            set { _bindtap = value; }
        }

        public MemoryStream ForeImg
        {
            get { return foreimg; }
            set { foreimg = value; }
        }
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(FileNameConverter))]
        [Description("前景图片"), Category("外观")]
        public string ForeImagePath
        {
            get { return _foreImg; }
            set
            {
                _foreImg = value;
                // A rooted path is loaded into ForeImg and then replaced by the name returned from
                // saveBgResource. A path that passes Ctrl_haveRec but is not rooted keeps the
                // previous stream.
                if (AddWidgetStr.Ctrl_haveRec(_foreImg))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_foreImg))
                    {
                        ForeImg = AddWidgetStr.SetImageMemory(_foreImg, false);
                        _foreImg = _widget.saveBgResource(_foreImg);
                    }
                }
                else
                {
                    // Clearing the stream turns off foreground drawing in OnPaint.
                    ForeImg = new MemoryStream();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 缩放比例 0~100
        /// </summary>
        [Category("外观"), Description("缩放比例 0~100"), DefaultValue(25)]
        public int Zoom
        {
            get { return zoom; }
            set
            {
                // Clamps to 0..100; for example, 150 becomes 100 and -5 becomes 0.
                zoom = value < 0 ? 0 : value > 100 ? 100 : value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int maxHeight = 0;
            int totalSize = 0;
            int center = 0;
            // The images are freshly decoded and keyed 0..n-1 in dictionary order; this method
            // owns them and disposes them on every exit path.
            Dictionary<int, Image> images = GetSortControls();
            int selectedIndex = selNum;

            // With no images, or with Zoom 0, nothing is drawn, but the decoded images are still
            // released before returning.
            if (images.Count == 0 || Zoom == 0) { foreach (Image img in images.Values) img.Dispose(); return; }

            if (Orient == RTGUI_ORIENTATION.水平)
            {
                this.HorizontalScroll.Visible = false;//不显示水平滚动条
                this.HorizontalScroll.Enabled = false;//不显示水平滚动条
                //没有滚动条并保持水平滚动条一直处于起始位置，解决界面资源树刷新之后控件的显示图片偏左的问题
                this.HorizontalScroll.Value = 0;
                this.VerticalScroll.Value = 0;

                foreach (KeyValuePair<int, Image> entry in images)
                {
                    Image image = entry.Value;
                    if (image.Height > maxHeight)
                        maxHeight = image.Height;

                    // In horizontal mode the heights are summed to decide whether the vertical
                    // scroll bar is needed.
                    totalSize += image.Height;
                }
                if (this.Height > totalSize)
                {
                    this.VerticalScroll.Visible = false;//不显示垂直滚动条
                    this.VerticalScroll.Enabled = false;//不显示垂直滚动条
                }
                else
                {
                    this.VerticalScroll.Visible = true;
                    this.VerticalScroll.Enabled = true;
                }

                Point ThisPoint;
                Point NextPoint;

                center = this.Width / 2 - 1;
                ThisPoint = new Point(center, ((this.Height - maxHeight) / 2) - 1);
                NextPoint = new Point(center, ((this.Height - maxHeight) / 2) - 1);

                // Zoom as a fraction: 25 becomes 0.25.
                double zoomSize = Zoom / 100.0;
                //绘制选中项左边图片
                for (int i = 0; i < ShowNum / 2; i++)
                {
                    // With ShowNum 5 and norSize 120, i = 0 is 2 steps away and gives 240; i = 1
                    // gives 120.
                    int pixelOffset = ((ShowNum / 2) - i) * norSize;
                    // Scale factor is 1 / (1 + zoom/100 * distance). With norSize 120, Zoom 25 and
                    // distance 2: scale ≈ 0.667, so a 90 px wide image is drawn
                    // 60 px wide, centred 240 * 0.667 = 160 px from the middle.
                    double scale = 1 / (1 + zoomSize * (ShowNum / 2 - i));
                    Image cImage;
                    // A non-negative offset is a direct key; a negative one wraps around to the
                    // end of the set.
                    if ((selectedIndex - (ShowNum / 2 - i)) >= 0)
                    {
                        cImage = images[selectedIndex - (ShowNum / 2 - i)];
                    }
                    else
                    {
                        // A negative offset that is an exact multiple of images.Count, such as -3 with
                        // 3 images, has remainder 0. Adding images.Count would then give images.Count,
                        // which is past the last key, so index 0 is taken directly.
                        if ((selectedIndex - (ShowNum / 2 - i)) % images.Count == 0)
                        {
                            cImage = images[0];
                        }
                        else
                        {
                            // C# % keeps the sign of the dividend, so adding images.Count wraps a
                            // negative offset back into range. With 3 images and offset -1 this
                            // gives 3 + (-1 % 3) = 2, the last image.
                            cImage = images[images.Count + ((selectedIndex - (ShowNum / 2) + i) % images.Count)];
                        }
                    }
                    // The scaled copy is a new Bitmap, disposed right after drawing; the source
                    // image is left for the final loop.
                    Bitmap cBitmap = new Bitmap(cImage, new System.Drawing.Size((int)(cImage.Width * scale), (int)(cImage.Height * scale)));

                    // Places the centre of the scaled bitmap pixelOffset * scale to the left of the
                    // control's middle.
                    NextPoint.X = this.Width / 2 - ((int)(pixelOffset * scale) + cBitmap.Width / 2);
                    // Each side image is centred vertically on its own scaled height, not on
                    // maxHeight.
                    NextPoint = new Point(NextPoint.X, ((this.Height - cBitmap.Height) / 2) - 1);
                    DrawImageByDot9Png(cBitmap, e, NextPoint);
                    cBitmap.Dispose();
                }

                //绘制选中项右边图片
                for (int i = ShowNum - 1; i > ShowNum / 2; i--)
                {
                    int pixelOffset = (i - ShowNum / 2) * norSize;
                    double scale = 1 / (1 + zoomSize * (i - ShowNum / 2));
                    // Wraps past the end: with 3 images, selection 2 and distance 1, the key is (2
                    // + 1) % 3 = 0.
                    Image cImage = images[(selectedIndex + i - ShowNum / 2) % images.Count];
                    Bitmap cBitmap = new Bitmap(cImage, new System.Drawing.Size((int)(cImage.Width * scale), (int)(cImage.Height * scale)));

                    // Places the centre of the scaled bitmap pixelOffset * scale to the right of
                    // the middle.
                    ThisPoint.X = this.Width / 2 + ((int)(pixelOffset * scale) - cBitmap.Width / 2);
                    ThisPoint = new Point(ThisPoint.X, ((this.Height - cBitmap.Height) / 2) - 1);
                    DrawImageByDot9Png(cBitmap, e, ThisPoint);
                    cBitmap.Dispose();
                }

                // The selected image is drawn last and unscaled, so it covers overlapping
                // neighbours; its top is placed from maxHeight rather than from its own height.
                ThisPoint = new Point(((this.Width - images[selectedIndex].Width) / 2) - 1, ((this.Height - maxHeight) / 2) - 1);
                DrawImageByDot9Png(images[selectedIndex], e, ThisPoint);
            }
            else
            {
                // Vertical mode mirrors horizontal mode with the axes swapped: neighbours go above
                // and below, and the horizontal bar is the one that may appear.
                this.VerticalScroll.Visible = false;//不显示垂直滚动条
                this.VerticalScroll.Enabled = false;//不显示垂直滚动条
                //没有滚动条并保持垂直滚动条一直处于起始位置，解决界面资源树刷新之后控件的显示图片偏左的问题
                this.VerticalScroll.Value = 0;
                this.HorizontalScroll.Value = 0;

                foreach (KeyValuePair<int, Image> entry in images)
                {
                    Image image = entry.Value;
                    if (image.Height > maxHeight)
                        maxHeight = image.Height;

                    totalSize += image.Width;
                }
                // The horizontal scroll bar is shown once the summed width of all images reaches
                // the control width.
                if (this.Width > totalSize)
                {
                    this.HorizontalScroll.Visible = false;//不显示水平滚动条
                    this.HorizontalScroll.Enabled = false;//不显示水平滚动条
                }
                else
                {
                    this.HorizontalScroll.Visible = true;
                    this.HorizontalScroll.Enabled = true;
                }

                center = this.Height / 2;
                Point ThisPoint = new Point(((this.Width - maxHeight) / 2) - 1, center);
                Point NextPoint = new Point(((this.Width - maxHeight) / 2) - 1, center);
                double zoomSize = Zoom / 100.0;
                //绘制选中项图片上边的图片
                for (int i = 0; i < ShowNum / 2; i++)
                {
                    // The distance rule is the same as in horizontal mode: steps from the selected
                    // image times norSize.
                    int pixelOffset = (ShowNum / 2 - i) * norSize;
                    double scale = 1 / (1 + zoomSize * (ShowNum / 2 - i));
                    Image cImage;
                    if ((selectedIndex - (ShowNum / 2 - i)) >= 0)
                    {
                        cImage = images[selectedIndex - (ShowNum / 2 - i)];
                    }
                    else
                    {
                        // The same wrap-around as the left side: an exact multiple of the count
                        // maps to key 0, other negative offsets get images.Count added.
                        if ((selectedIndex - (ShowNum / 2 - i)) % images.Count == 0)
                        {
                            cImage = images[0];
                        }
                        else
                        {
                            cImage = images[images.Count + ((selectedIndex - (ShowNum / 2) + i) % images.Count)];
                        }
                    }
                    Bitmap cBitmap = new Bitmap(cImage, new System.Drawing.Size((int)(cImage.Width * scale), (int)(cImage.Height * scale)));

                    // Places the centre of the scaled bitmap pixelOffset * scale above the middle;
                    // the next line centres it horizontally on its own width.
                    NextPoint.Y = this.Height / 2 - ((int)(pixelOffset * scale) + cBitmap.Height / 2);
                    NextPoint = new Point(((this.Width - cBitmap.Width) / 2) - 1, NextPoint.Y);
                    DrawImageByDot9Png(cBitmap, e, NextPoint);
                    cBitmap.Dispose();
                }

                //绘制选中项图片下边的图片
                for (int i = ShowNum - 1; i > ShowNum / 2; i--)
                {
                    int pixelOffset = (i - ShowNum / 2) * norSize;
                    double scale = 1 / (1 + zoomSize * (i - ShowNum / 2));
                    // Wraps past the end of the set in the same way as the right side in
                    // horizontal mode.
                    Image cImage = images[(selectedIndex + i - ShowNum / 2) % images.Count];
                    Bitmap cBitmap = new Bitmap(cImage, new System.Drawing.Size((int)(cImage.Width * scale), (int)(cImage.Height * scale)));

                    // Places the centre of the scaled bitmap pixelOffset * scale below the middle.
                    ThisPoint.Y = this.Height / 2 + ((int)(pixelOffset * scale) - cBitmap.Height / 2);
                    ThisPoint = new Point(((this.Width - cBitmap.Width) / 2) - 1, ThisPoint.Y);
                    DrawImageByDot9Png(cBitmap, e, ThisPoint);
                    cBitmap.Dispose();
                }
                // Unlike horizontal mode, the selected image is centred on both axes by its own
                // size.
                ThisPoint = new Point(((this.Width - images[selectedIndex].Width) / 2) - 1, ((this.Height - images[selectedIndex].Height) / 2) - 1);
                DrawImageByDot9Png(images[selectedIndex], e, ThisPoint);
            }

            // The foreground is drawn after all carousel images, centred on the control, so it
            // overlays them.
            if (ForeImg.Length > 0)
            {

                // The decoded foreground is a new Image for each paint and is disposed once it has
                // been drawn.
                Image foreImage = AddWidgetStr.GetImgFrmStream(ForeImg);
                System.Drawing.Point LocationPoint = new System.Drawing.Point((this.Width - foreImage.Width) / 2, (this.Height - foreImage.Height) / 2);
                Dot9Png.DrawImgWithImgFormat(e, foreImage, ForeImagePath, LocationPoint, this);
                foreImage.Dispose();
            }
            // The images are decoded again on every paint, so each paint releases its own.
            foreach (Image img in images.Values)
            {
                img.Dispose();
            }
        }

        private void DrawImageByDot9Png(Image image, PaintEventArgs e, Point point)
        {
            // Draws at the image's own size, so callers must do any scaling beforehand.
            e.Graphics.DrawImage(image, new Rectangle(point, image.Size));

        }

        /// <summary>
        /// Casts cbmplist[0] to a stream dictionary, reassigns BmpListc (which can reset the
        /// selection) and rebuilds SList in the same order as the returned keys. It returns an
        /// empty dictionary when cbmplist is empty. Each call decodes new Image objects that the
        /// caller must dispose.
        /// </summary>
        private Dictionary<int, Image> GetSortControls()
        {
            Dictionary<int, Image> dict = new Dictionary<int, Image>();
            if (cbmplist.Count > 0)
            {
                BmpListc = (Dictionary<String, System.IO.MemoryStream>)cbmplist[0];
                SList = new string[BmpListc.Count];
                foreach (KeyValuePair<String, MemoryStream> entry in BmpListc)
                {
                    // dict.Count is read before Add, so the name at SList[k] and the image at key
                    // k come from the same entry; with three entries the keys are 0, 1 and 2.
                    SList[dict.Count] = entry.Key;
                    dict.Add(dict.Count, AddWidgetStr.GetImgFrmStream(entry.Value));
                }
            }
            return dict;
        }

        /// <summary>
        /// 返回创建代码
        /// </summary>
        /// <returns></returns>
        public StringBuilder getCreateCode()
        {
            // Builds C++ statements, each indented by four spaces, that recreate this control with
            // its current property values.
            StringBuilder sbSetCode = new StringBuilder();
            sbSetCode.Append(BaseProperty.CppBaseProperty(this, PmWidget));
            // Maps 水平 to HORIZONTAL; any other orientation value becomes VERTICAL.
            sbSetCode.AppendLine("    " + string.Format("{0}->setDirection(CarouselImage::{1});", Name,
          Orient == RTGUI_ORIENTATION.水平 ? "HORIZONTAL" : "VERTICAL"));
            sbSetCode.AppendLine("    " + Name + "->setForeImage(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(ForeImagePath) + "));");
            // Images are emitted in dictionary enumeration order, the same order OnPaint uses for
            // its keys, so selNum refers to the same image in the generated code.
            var entries = BmpListc.GetEnumerator();
            while (entries.MoveNext())
            {
                sbSetCode.AppendLine("    " + Name + "->addImage(getImage(\"" + entries.Current.Key + "\"));");
            }
            sbSetCode.AppendLine(string.Format("{0}{1}->setShowItems({2});", "    ", Name, ShowNum));
            sbSetCode.AppendLine(string.Format("{0}{1}->zoom({2});", "    ", Name, Zoom));


            // Uses the parent's type and name for the add-widget statement; if Parent is null,
            // reading its type throws.
            sbSetCode.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, Name));
            return sbSetCode;
        }

        public string getName
        {
            get { return Name; }
        }
        public string getType
        {
            // A fixed type name that matches the C++ class named in the setDirection statement.
            get { return "CarouselImage"; }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer's container; images decoded for painting are released in
            // OnPaint.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
