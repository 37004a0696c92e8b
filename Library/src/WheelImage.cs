/*
 * Shows a carousel of images at design time. The selected BmpList entry is centred, and
 * (ShowNum-1)/2 neighbours sit on each side of it, horizontally or vertically, wrapping around the
 * list. An optional foreground image is drawn over the middle. Each paint decodes every entry's
 * ImgMemory stream through GetSortControls, places the neighbours with GetHImgPoint or
 * GetVImgPoint from norSize and selSize, and disposes the decoded images at the end. Setters clamp
 * or check their input and call Invalidate. getCreateCode turns the same properties into C++
 * statements, adding the images before selecting one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using RTGUIBase;

namespace Library
{
    /// <summary>
    /// Implements rtgui_widget, so besides painting it exposes getName, getType and getCreateCode.
    /// The toolbox icon is an embedded bitmap resource looked up relative to this type.
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(WheelImage), "rtgui_wheelImage.bmp")]
    public class WheelImage : UserControl, rtgui_widget
    {
        /// <summary>
        /// Set only by Me_Resize, when the first BmpList key ends in ".9.png" in any letter case.
        /// </summary>
        bool IsDot9Png;

        /// <summary>
        /// Base rt-gui properties, created in the constructor and merged through the PmWidget
        /// setter; its saveBgResource converts rooted foreground paths.
        /// </summary>
        rtgui_PmWidget _widget;
        #region IRTGUI 成员
        /// <summary>
        /// Raised by most property setters and by wheelImage_ControlAdded, and cleared near the
        /// start of every OnPaint.
        /// </summary>
        private bool IsAdded;

        RTGUI_BORDER_STYLE style;
        /// <summary>
        /// 边框样式
        /// </summary>
        [Category("外观")]
        [Description("外框样式")]
        public RTGUI_BORDER_STYLE border_style
        {
            get { return style; }
            set
            {
                style = value;
                IsAdded = true;
                base.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Spacing step in pixels between neighbouring non-selected images; images are still drawn
        /// at their own size.
        /// </summary>
        int _norSize = 120;
        /// <summary>
        /// 在正常显示的图片大小
        /// </summary>
        [Category("外观")]
        [Description("正常大小")]
        public int norSize
        {
            set
            {
                // Negative values are clamped to 0; with 0, every neighbour beyond the first lands
                // on the first neighbour's position.
                _norSize = value < 0 ? 0 : value;
                IsAdded = true;
                base.Invalidate();
            }
            get { return _norSize; }
        }

        /// <summary>
        /// Offset from the selected image's start to its nearest neighbour; each further neighbour
        /// adds norSize on top of it.
        /// </summary>
        int _selSize = 120;
        /// <summary>
        /// 在被选中时显示的图片大小
        /// </summary>
        [Category("外观")]
        [Description("选中大小")]
        public int selSize
        {
            set
            {
                _selSize = value < 0 ? 0 : value;
                IsAdded = true;
                base.Invalidate();
            }
            get { return _selSize; }
        }

        int _selNum = 0;
        /// <summary>
        /// 选中显示的图片的标号
        /// </summary>
        [Category("外观")]
        [Description("选中项")]
        public int selNum
        {
            set
            {
                // Out-of-range values are silently ignored, so with an empty BmpList every value
                // is rejected. BmpList therefore has to be filled before selNum is assigned, or
                // the selection keeps its old value.
                if (value < 0 || value > items.Count - 1) return;
                _selNum = value;
                IsAdded = true;
                base.Invalidate();
            }
            get { return _selNum; }
        }

        /// <summary>
        /// Defaults to horizontal layout; any other value takes the vertical branch in OnPaint.
        /// </summary>
        RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.水平;
        /// <summary>
        /// 轮换滚动的方向
        /// </summary>
        [Category("外观")]
        [Description("方向")]
        public RTGUI_ORIENTATION Orient
        {
            get
            {
                return orient;
            }
            set
            {
                orient = value;
                IsAdded = true;
                base.Invalidate();
            }
        }

        /// <summary>
        /// Keyed by image file name, which getCreateCode emits in addImage and Me_Resize checks for
        /// ".9.png". ImgMemory holds the encoded image bytes that each paint decodes.
        /// </summary>
        Dictionary<string, AnimData> items = new Dictionary<string, AnimData>();
        /// <summary>
        /// 图像文件集合
        /// </summary>
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Category("外观")]
        [Description("图像文件集")]
        public Dictionary<string, AnimData> BmpList
        {
            get
            {
                return items;
            }
            set
            {
                items = value ?? new Dictionary<string, AnimData>();
                // Keeps the selection valid for the new list by falling back to 0 when it is past
                // the end; a null list is kept as an empty one. Unlike the other setters this does
                // not set IsAdded.
                _selNum = items != null ? (_selNum >= items.Count ? 0 : _selNum) : _selNum;
                base.Invalidate();
            }
        }

        int _showNum = 1;
        /// <summary>
        /// 大概显示多少个图片
        /// </summary>
        [Category("外观")]
        [Description("显示个数")]
        public int ShowNum
        {
            set
            {
                // Values below 1 become 1.
                _showNum = (value < 1 ? 1 : value);
                // Forces an odd count so both sides get the same number of images, e.g. 4 becomes
                // 4/2*2+1 = 5, while 5 stays 5.
                _showNum = _showNum / 2 * 2 + 1;
                IsAdded = true;
                base.Invalidate();
            }
            get { return _showNum; }
        }

        /// <summary>
        /// 值发生改变时执行的函数
        /// </summary>
        string _bindchange = string.Empty;
        [Category("调用属性")]
        [Description("bindchange")]
        public string BindChange
        {
            set
            {
                _bindchange = value;
            }
            get
            {
                return _bindchange;
            }
        }

        /// <summary>
        /// 单击项时执行的函数
        /// </summary>
        string _bindtap = string.Empty;
        [Category("调用属性")]
        [Description("bindtap")]
        public string BindTap
        {
            set
            {
                _bindtap = value;
            }
            get
            {
                return _bindtap;
            }
        }

        /// <summary>
        /// 保存大的透明图片的流
        /// </summary>
        string _foreImg = string.Empty;
        /// <summary>
        /// Encoded bytes of the foreground image; OnPaint draws a foreground only when this stream
        /// is non-empty.
        /// </summary>
        MemoryStream foreimg = new MemoryStream();
        public MemoryStream ForeImg
        {
            get { return foreimg; }
            set { foreimg = value; }
        }

        /// <summary>
        /// 前景图片的路径
        /// </summary>
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Description("前景图片")]
        [Category("外观")]
        public string ForeImagePath
        {
            set
            {
                _foreImg = value;
                IsAdded = true;
                // When Ctrl_haveRec accepts the path and it is rooted, the file is loaded into the
                // stream. When Ctrl_haveRec rejects it, the stream is emptied and no foreground is
                // drawn. An accepted but non-rooted path leaves the stream as it was.
                if (AddWidgetStr.Ctrl_haveRec(_foreImg) == true)
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(value) == true)
                    {
                        foreimg = AddWidgetStr.SetImageMemory(_foreImg, false);
                        // Runs after the image is read, because the stored path is replaced by
                        // whatever saveBgResource returns for the original file.
                        _foreImg = _widget.saveBgResource(_foreImg);
                    }
                }
                else
                {
                    foreimg = new MemoryStream();
                }
                base.Invalidate();
            }
            get
            {
                return _foreImg;
            }
        }

        public WheelImage()
            : base()
        {
            // Creates the components container before anything else uses the control.
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // Double buffering avoids flicker, since every paint redraws all images.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Needed for the scroll bars that OnPaint shows, hides and resets.
            this.AutoScroll = true;
            this.Size = new System.Drawing.Size(200, 100);
            Resize += new EventHandler(Me_Resize);
        }

        private void Me_Resize(object sender, EventArgs e)
        {
            if (items != null && items.Count > 0)
            {
                // Only the first entry decides nine-patch handling.
                IsDot9Png = (items.First().Key.ToLower().EndsWith(".9.png"));
                if (IsDot9Png)
                {
                    // A nine-patch image cannot shrink below its own pixel size, so the control's
                    // minimum size becomes the first image's size.
                    MinimumSize = AddWidgetStr.GetImgFrmStream(items.First().Value.ImgMemory).Size;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// rt-gui组件基本属性
        /// </summary>
        public rtgui_PmWidget PmWidget
        {
            get
            {
                return _widget;
            }
            set
            {
                // The incoming value is combined with the current widget by SetPmWidget rather
                // than stored directly.
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }

        private void wheelImage_ControlAdded(object sender, ControlEventArgs e)
        {
            IsAdded = true;
        }

        /// <summary>
        /// 绘制显示
        /// </summary>
        /// <param name="e">参数</param>
        protected override void  OnPaint(PaintEventArgs e)
        {
            // The border is drawn before the early return below, so an empty list still shows its
            // frame.
            rtgui_draw.rtgui_draw_border(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), border_style);
            IsAdded = false;

            Graphics g = e.Graphics;
            base.OnPaint(e);
            int visibleItemHeight = 0;
            int itemsHeight = 0;
            /*如果是水平方向*/
            int startPos = 0;
            //获取items排序后的控件字典
            Dictionary<int, Image> sortItems = GetSortControls();
            // With no images nothing else is drawn, including the foreground, and there is nothing
            // to dispose.
            if (sortItems.Count == 0) return;

            if (Orient == RTGUI_ORIENTATION.水平)
            {
                //隐藏水平滚动条
                this.HorizontalScroll.Visible = false;
                // Scroll offsets are reset to 0 so all positions below are in unscrolled client
                // coordinates.
                this.HorizontalScroll.Enabled = false;
                this.HorizontalScroll.Value = 0;
                this.VerticalScroll.Value = 0;

                // Collects the tallest image height, used to centre the anchor row, and the sum of
                // all heights, used for the scroll-bar decision.
                foreach (KeyValuePair<int, Image> entry in sortItems)
                {
                    //计算控件集合的总的显示高度
                    if (entry.Value.Height > visibleItemHeight)
                    {
                        visibleItemHeight = entry.Value.Height;
                    }
                    //计算控件集合的总的高度
                    itemsHeight = itemsHeight + entry.Value.Height;
                }

                //决定是否显示垂直滚动条
                if (this.Height > itemsHeight)
                {
                    // The vertical bar appears only when the control is no taller than the summed
                    // heights. For example, three 40-pixel images sum to 120, so a 120-pixel-high
                    // control shows it.
                    this.VerticalScroll.Visible = false;
                    this.VerticalScroll.Enabled = false;
                }
                else
                {
                    this.VerticalScroll.Visible = true;
                    this.VerticalScroll.Enabled = true;
                }

                // Left edge of the selected image; e.g. Width 200 and a 60-pixel-wide selection
                // give (200-60)/2-1 = 69. Both side chains are measured from this point.
                startPos = (this.Width - sortItems[_selNum].Width) / 2 - 1;//恒定的左侧XX
                // Both anchors start at the same point; only X is passed on, and each image gets
                // its own vertical centring.
                Point ptRight = new Point(startPos, (this.Height - visibleItemHeight) / 2);//右侧点
                Point ptLeft = new Point(startPos, (this.Height - visibleItemHeight) / 2);
                int sideCount = 0;//左右移动的图片数目
                Image mImg = null;
                // Images per side, e.g. ShowNum 5 gives 2.
                sideCount = (_showNum - 1) / 2;
                for (int i = sideCount; i > 0; i--)
                {
                    int tempPoint = GetHImgPoint(i, ptRight.X, true);
                    // Right-hand neighbours wrap forward; with 4 images and selNum 3, i = 1 picks
                    // index 0.
                    mImg = sortItems[(_selNum + i) % sortItems.Count];
                    g.DrawImage(mImg, new Rectangle(new Point(tempPoint, (this.Height - mImg.Height) / 2), mImg.Size));
                }
                for (int i = sideCount; i > 0; i--)
                {
                    int tempPoint = GetHImgPoint(i, ptLeft.X, false);
                    // In C# a remainder keeps the sign of the dividend, so a negative result is
                    // moved back into range by adding Count. For example, with Count 5, selNum 0
                    // and i 2, -2 % 5 is -2, giving index 3.
                    if ((_selNum - i) % sortItems.Count >= 0)
                    {
                        mImg = sortItems[(_selNum - i) % sortItems.Count];
                        g.DrawImage(mImg, new Rectangle(new Point(tempPoint, (this.Height - mImg.Height) / 2), mImg.Size));
                    }
                    else
                    {
                        mImg = sortItems[sortItems.Count + (_selNum - i) % sortItems.Count];
                        g.DrawImage(mImg, new Rectangle(new Point(tempPoint, (this.Height - mImg.Height) / 2), mImg.Size));
                    }
                }

                // The selected image is drawn last so it covers any neighbours overlapping it, and
                // it is centred on its own width rather than on startPos.
                mImg = sortItems[_selNum];
                g.DrawImage(mImg, new Rectangle(new Point((this.Width - mImg.Width) / 2, (this.Height - mImg.Height) / 2), mImg.Size));
            }
            else//垂直方向
            {
                // Mirrors the horizontal branch with the axes swapped: widths replace heights and
                // the horizontal bar replaces the vertical one.
                this.VerticalScroll.Visible = false;
                this.VerticalScroll.Enabled = false;
                this.VerticalScroll.Value = 0;
                this.HorizontalScroll.Value = 0;
                foreach (KeyValuePair<int, Image> entry in sortItems)
                {
                    //计算控件集合的总的显示高度
                    if (entry.Value.Width > visibleItemHeight)
                    {
                        // Here visibleItemHeight holds the widest image width, which centres the
                        // anchor column.
                        visibleItemHeight = entry.Value.Width;
                    }
                    //计算控件集合的总的高度
                    itemsHeight = itemsHeight + entry.Value.Width;
                }

                //决定是否显示水平滚动条
                if (this.Width > itemsHeight)
                {
                    this.HorizontalScroll.Visible = false;
                    this.HorizontalScroll.Enabled = false;
                }
                else
                {
                    this.HorizontalScroll.Visible = true;
                    this.HorizontalScroll.Enabled = true;
                }

                // Top edge of the selected image; unlike the horizontal branch there is no extra
                // -1.
                startPos = (this.Height - sortItems[_selNum].Height) / 2;

                Point ptRight = new Point((this.Width - visibleItemHeight) / 2, startPos);
                Point ptLeft = new Point((this.Width - visibleItemHeight) / 2, startPos);
                Image mImg = null;
                int sideCount = 0;
                sideCount = (_showNum - 1) / 2;
                for (int i = sideCount; i > 0; i--)
                {
                    int tempPoint = GetVImgPoint(i, ptRight.Y, true);
                    // Lower neighbours wrap forward through the list exactly as the right-hand
                    // ones do.
                    mImg = sortItems[(_selNum + i) % sortItems.Count];
                    g.DrawImage(mImg, new Rectangle(new Point((this.Width - mImg.Width) / 2, tempPoint), mImg.Size));
                }
                for (int i = sideCount; i > 0; i--)
                {
                    int tempPoint = GetVImgPoint(i, ptLeft.Y, false);
                    // Same negative-remainder correction as in the horizontal branch.
                    if ((_selNum - i) % sortItems.Count >= 0)
                    {
                        mImg = sortItems[(_selNum - i) % sortItems.Count];
                        g.DrawImage(mImg, new Rectangle(new Point((this.Width - mImg.Width) / 2, tempPoint), mImg.Size));
                    }
                    else
                    {
                        mImg = sortItems[sortItems.Count + (_selNum - i) % sortItems.Count];
                        g.DrawImage(mImg, new Rectangle(new Point((this.Width - mImg.Width) / 2, tempPoint), mImg.Size));
                    }
                }

                mImg = sortItems[_selNum];
                // Drawn with the point overload, so the size comes from the image itself instead
                // of an explicit rectangle.
                g.DrawImage(mImg, new Point((this.Width - mImg.Width) / 2, (this.Height - mImg.Height) / 2));
            }
            //绘制前景
            if (ForeImg.Length > 0)
            {
                // The foreground is decoded and centred on each paint, and ForeImagePath is passed
                // so its file format decides how it is drawn. The decoded image is disposed right
                // after drawing.
                Image img = AddWidgetStr.GetImgFrmStream(foreimg);
                Point pt = new Point((this.Width - img.Width) / 2, (this.Height - img.Height) / 2);
                Dot9Png.DrawImgWithImgFormat(e, img, ForeImagePath, pt, this);
                img.Dispose();
            }
            // The images are decoded again on every paint, so each paint releases its own.
            foreach (Image img in sortItems.Values)
            {
                img.Dispose();
            }
        }

        /// <summary>
        /// 使用图片样式绘图函数
        /// </summary>
        /// <param name="image">待绘的图片</param>
        /// <param name="e">便捷绘图参数</param>
        /// <param name="point">绘图的位置</param>
        private void DrawImageByDot9Png(Image image, PaintEventArgs e, Point point)
        {
            // Looks for the entry whose decoded ImgMemory is the very same object as image, then
            // draws it using that entry's key to pick the format. If no entry matches, it falls
            // back to a plain draw at the image's own size.
            foreach (KeyValuePair<string, AnimData> item in items)
            {
                if (AddWidgetStr.GetImgFrmStream(item.Value.ImgMemory) == image)
                {
                    Dot9Png.DrawImgWithImgFormat(e, image, item.Key, point, this);
                    return;
                }
            }
            e.Graphics.DrawImage(image, new Rectangle(point, image.Size));
        }

        /// <summary>
        /// 获取水平方向上每个图片相对于左上角点的相对坐标值
        /// </summary>
        /// <param name="i">距离中心点的距离</param>
        /// <param name="p">坐标点</param>
        /// <param name="IsRight">是左测还是右侧 true为右</param>
        /// <returns>返回坐标点</returns>
        private int GetHImgPoint(int i, int p, bool IsRight)
        {
            // Returns p moved by selSize plus norSize for each further step. For example, with p =
            // 69, selSize 120 and norSize 100, i = 2 gives 69+100+120 = 289 on the right and
            // 69-100-120 = -151 on the left. The i == 1 branch gives the same result as the
            // general formula.
            if (IsRight == true)
            {
                if (i == 1)
                {
                    p = p + _selSize;
                }
                else
                {
                    p = p + _norSize * (i - 1) + _selSize;
                }
            }
            else
            {
                if (i == 1)
                {
                    p = p - _selSize;
                }
                else
                {
                    p = p - _norSize * (i - 1) - _selSize;
                }
            }
            return p;
        }

        /// <summary>
        /// 获取垂直方向上每个图片相对于左上角点的相对坐标值
        /// </summary>
        /// <param name="i">距离中心点的距离</param>
        /// <param name="p">坐标点</param>
        /// <param name="IsDown">是上侧还是下侧 true为下</param>
        /// <returns>返回坐标点</returns>
        private int GetVImgPoint(int i, int p, bool IsDown)
        {
            // Same arithmetic as GetHImgPoint along the Y axis, with true meaning below the
            // selected image.
            if (IsDown == true)
            {
                if (i == 1)
                {
                    p = p + _selSize;
                }
                else
                {
                    p = p + _norSize * (i - 1) + _selSize;
                }
            }
            else
            {
                if (i == 1)
                {
                    p = p - _selSize;
                }
                else
                {
                    p = p - _norSize * (i - 1) - _selSize;
                }
            }
            return p;
        }

        /// <summary>
        /// 获取排序后的控件集合
        /// </summary>
        private Dictionary<int, Image> GetSortControls()
        {
            //记录排序后的控件信息
            Dictionary<int, Image> images = new Dictionary<int, Image>();
            //逐个遍历 控件集合
            int j = 0;
            // Indexes decoded images 0..Count-1 in the dictionary's enumeration order, the same
            // order getCreateCode uses for addImage, so selNum refers to the same image in both
            // places. The caller owns and must dispose every returned image.
            foreach (KeyValuePair<string, AnimData> item in items)
            {
                images.Add(j, AddWidgetStr.GetImgFrmStream(item.Value.ImgMemory));
                j++;
            }
            return images;
        }
        #region 代码生成
        /// <summary>
        /// Builds the C++ creation code line by line, each indented by four spaces, starting with
        /// the shared base properties from BaseProperty.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder ret = new StringBuilder();

            ret.Append(BaseProperty.CppBaseProperty(this, PmWidget));

            // Only horizontal maps to HORIZONTAL; every other orientation is emitted as VERTICAL.
            ret.AppendLine("    " + string.Format("{0}->setDirection(WheelImage::{1});", this.Name, (Orient == RTGUI_ORIENTATION.水平 ? "HORIZONTAL" : "VERTICAL")));

            // Cpp_ImgPathOrNULL turns the stored foreground path into the getImage argument.
            ret.AppendLine("    " + this.Name + "->setForeImage(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(ForeImagePath) + "));");

            var it = BmpList.GetEnumerator();
            while (it.MoveNext())
            {
                // Each key is emitted inside quotes, e.g. "
                // wheel1->addImage(getImage("a.png"));" for a control named wheel1.
                ret.AppendLine("    " + this.Name + "->addImage(getImage(\"" + it.Current.Key + "\"));");
            }
            // The emitted count is the already odd ShowNum.
            ret.AppendLine(string.Format("{0}{1}->setShowItems({2});", "    ", this.Name, ShowNum));
            ret.AppendLine(string.Format("{0}{1}->setShowSize({2}, {3});", "    ", this.Name, norSize, selSize));
            // Emitted after all addImage calls so the index refers to images already added.
            ret.AppendLine(string.Format("{0}{1}->selectItem({2});", "    ", this.Name, selNum));

            // Uses Parent directly, so generating code for a control with no parent throws a
            // NullReferenceException.
            ret.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return ret;
        }
        #endregion
        #region IRTGUI_EASY 成员
        /// <summary>
        /// 当前控件的名字
        /// </summary>
        public string getName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Fixed type string that identifies this widget kind to its callers.
        /// </summary>
        public string getType
        {
            get
            {
                return "WheelImage";
            }
        }
        #endregion
        #region 清理所有正在使用的资源。
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees only the components container; the foreground stream and BmpList streams are
            // not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Creates the empty components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
