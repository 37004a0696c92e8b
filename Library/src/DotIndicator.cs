/*
 * Draws a run of dot images, either in a row or in a column, and generates the C++ lines that
 * create the same indicator at runtime. The two dot images are kept as PNG bytes in memory
 * streams. The constructor fills them from embedded resources, and the PathSelImage and
 * PathNormalImage setters may later replace them. OnPaint decodes both streams on every paint,
 * centers the run using the selected image's size, and draws the selected image at index selNum
 * and the normal image everywhere else. getCreateCode writes out the count, selection, gap,
 * direction and image paths, then a line that adds the widget to its Parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RTGUIBase;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Library
{
    [Serializable,ToolboxBitmap(typeof(DotIndicator),"rtgui_dotindicator.bmp")]
    public class DotIndicator : UserControl, rtgui_widget
    {
        /// <summary>
        /// Created in the constructor around this control; the PmWidget setter passes new values
        /// through AddWidgetStr.SetPmWidget together with the current one.
        /// </summary>
        private rtgui_PmWidget _widget = null;
        public string _pathSelImage;
        public string _pathNormalImage;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Zero-based index of the highlighted dot, so the default of 1 highlights the second of
        /// the four default dots.
        /// </summary>
        private int _selNum = 1;
        private int _gap = 15;
        private int _nums = 4;
        private RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.水平;
        /// <summary>
        /// Holds PNG bytes that OnPaint decodes again on each paint; norimage below works the same
        /// way for unselected dots.
        /// </summary>
        private System.IO.MemoryStream selimage = new System.IO.MemoryStream();
        private System.IO.MemoryStream norimage = new System.IO.MemoryStream();

        private string _bindchange = string.Empty;
        private string event_func = string.Empty;
        public DotIndicator()
        {
            InitializeComponent();

            // This must run before the path setters at the end of the constructor, because both of
            // them call _widget.saveBgResource.
            _widget = new rtgui_PmWidget(this);

            this.Size = new Size(130, 25);

            // Seeds both streams with the built-in images; the path setters that follow may
            // replace or empty them, depending on what AddWidgetStr reports for the default paths.
            Library.Properties.Resources.dot_normal.Save(norImage, System.Drawing.Imaging.ImageFormat.Png);
            Library.Properties.Resources.dot_selected.Save(selImage, System.Drawing.Imaging.ImageFormat.Png);

            PathNormalImage = GlobalSetting.Settings.DefaultPictureRecPath + "dot_normal.png";
            PathSelImage = GlobalSetting.Settings.DefaultPictureRecPath + "dot_selected.png";
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public rtgui_PmWidget PmWidget
        {
            get
            {
                return _widget;
            }
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }
        #region 扩展属性

        #region 外观
        /// <summary>
        /// 当前条
        /// </summary>
        [Description("当前选中指示条，从0开始"), Category("外观")]
        public int selNum
        {
            get { return _selNum; }
            set
            {
                // Clamps to the range 0 to _nums-1; with _nums 4, a value of 7 gives 3 and -2
                // gives 0. When _nums is 0, any positive value gives -1, so no dot matches in
                // OnPaint. Later changes to nums do not re-clamp this value.
                _selNum = (value > 0 ? (value > _nums - 1 ? _nums-1 : value) : 0);
                this.Invalidate();
            }
        }

        /// <summary>
        /// 间距
        /// </summary>
        [Description("间距"), Category("外观")]
        public int gap
        {
            get { return _gap; }
            set
            {
                // A negative gap is stored as 0.
                _gap = (value < 0 ? 0 : value);
                this.Invalidate();
            }
        }

        [Description("条数"), Category("外观")]
        public int nums
        {
            get { return _nums; }
            set
            {
                // Negative counts become 0; selNum is left as it was.
                _nums = (value < 0 ? 0 : value);
                this.Invalidate();
            }
        }
        

        /// <summary>
        /// 指定指示条方向
        /// </summary>
        [Description("进度条方向"), Category("外观")]
        public RTGUI_ORIENTATION Orient
        {
            get { return orient; }
            set
            {
                orient = value;
                this.Invalidate();
            }
        }
        

        /// <summary>
        /// 选中状态图片
        /// </summary>
        public System.IO.MemoryStream selImage
        {
            get { return selimage; }
            set
            {
                selimage = value;
            }
        }

        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Description("选中图片"), Category("外观")]
        public string PathSelImage
        {
            get { return _pathSelImage; }
            set
            {
                _pathSelImage = value;
                // Rooted paths are loaded into the stream before saveBgResource runs, and the
                // stored path then becomes whatever saveBgResource returns. If Ctrl_haveRec
                // rejects the path, the stream is emptied instead.
                if (AddWidgetStr.Ctrl_haveRec(_pathSelImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathSelImage))
                    {
                        selImage = AddWidgetStr.SetImageMemory(_pathSelImage, false);
                    }
                    _pathSelImage = _widget.saveBgResource(_pathSelImage);
                }
                else
                {
                    selImage = new System.IO.MemoryStream();
                }
                this.Invalidate();
                // Forces an immediate repaint in addition to the Invalidate; the normal-image
                // setter only invalidates.
                this.Refresh();
            }
        }

        /// <summary>
        /// 普通状态图片
        /// </summary>
        public System.IO.MemoryStream norImage
        {
            get { return norimage; }
            set
            {
                norimage = value;
            }
        }

        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Description("背景图片"), Category("外观")]
        public string PathNormalImage
        {
            get { return _pathNormalImage; }
            set
            {
                _pathNormalImage = value;
                if (AddWidgetStr.Ctrl_haveRec(_pathNormalImage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_pathNormalImage))
                    {
                        norImage = AddWidgetStr.SetImageMemory(_pathNormalImage, false);
                    }
                    _pathNormalImage = _widget.saveBgResource(_pathNormalImage);
                }
                else
                {
                    norImage = new System.IO.MemoryStream();
                }
                this.Invalidate();
            }
        }
        #endregion

        #region 调用属性

        [Description("bindchange"),Category("调用属性")]
        public string BindChange
        {
            get { return _bindchange; }
            set
            {
                _bindchange = value;
            }
        }
        #endregion
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            // base.OnPaint raises the Paint event; the back color fill that follows is done only
            // when no BackgroundImage is set.
            base.OnPaint(e);

            if (BackgroundImage == null)
            {
                using (SolidBrush brush = new System.Drawing.SolidBrush(this.BackColor)) { g.FillRectangle(brush, r); }
            }
            Rectangle dest;
            // Both images are decoded from their streams for this paint only and disposed at the
            // end. The normal image is null-checked before drawing, so a missing normal image
            // leaves blank slots.
            Image selImg = AddWidgetStr.GetImgFrmStream(selImage);
            Image norImg = AddWidgetStr.GetImgFrmStream(norImage);
            int ix, iy, i;

            if (Orient == RTGUI_ORIENTATION.垂直)
            {
                // The column is centered on the selected image's width; every slot's position is
                // laid out from the selected image's size, even where the normal image is drawn.
                ix = (this.Width - selImg.Width) / 2 - 1;
                // Total height is nums*h + (nums-1)*gap. With Height 100, 4 dots of height 10 and
                // gap 15, that total is 85, giving iy = (100-85)/2-1 = 6.
                iy = (this.Height - ((_nums - 1) * _gap + _nums * selImg.Height)) / 2 - 1;

                for (i = 0; i < nums; i++)
                {
                    if (i > 0)
                    {
                        // Each later slot moves down by one image height plus the gap.
                        iy = iy + selImg.Height + _gap;
                    }
                    if (i == selNum)
                    {
                        dest = new Rectangle(new Point(ix, iy), selImg.Size);

                        g.DrawImage(selImg, dest);
                    }
                    else if (norImg != null)
                    {
                        dest = new Rectangle(new Point(ix, iy), norImg.Size);
                        g.DrawImage(norImg, dest);
                    }
                }
            }
            else
            {
                int y = (this.Height - selImg.Height) / 2 - 1;
                // With the default width 130, 4 dots of width 10 and gap 15, the run is 4*10 +
                // 3*15 = 85 wide, giving x = (130-85)/2-1 = 21.
                int x = (this.Width - ((_nums - 1) * _gap + _nums * selImg.Width)) / 2 - 1;
                for (int j = 0; j < nums; j++)
                {
                    if (j > 0)
                    {
                        x = x + selImg.Width + _gap;
                    }
                    if (j == selNum)
                    {
                        dest = new Rectangle(new Point(x, y), selImg.Size);
                        g.DrawImage(selImg, dest);
                    }
                    else if (norImg != null)
                    {
                        dest = new Rectangle(new Point(x, y), norImg.Size);//最简单调用：x,y,原始大小
                        g.DrawImage(norImg, dest);
                    }
                }
            }
            selImg.Dispose();
            if (norImg != null) { norImg.Dispose(); }
        }

        [Description("事件回调函数，可处理控件所有事件"), Category("事件")]
        public string Event_func
        {
            get { return event_func; }
            set { event_func = value; }
        }

        /// <summary>
        /// Each emitted line is indented four spaces and uses Name as the C++ variable, so nums 4
        /// on "dot1" gives "    dot1-&gt;setDotIndicatorNum(4);". Parent is dereferenced at the
        /// end, so the control must have a parent.
        /// </summary>
        public System.Text.StringBuilder getCreateCode()
        {
            System.Text.StringBuilder cpp = new System.Text.StringBuilder();
            string direc = string.Empty;

            cpp.Append(BaseProperty.CppBaseProperty(this,PmWidget));
            cpp.AppendLine(string.Format("{0}{1}->setDotIndicatorNum({2});", new String(' ', 4), Name, nums));
            cpp.AppendLine(string.Format("{0}{1}->selectDotIndicator({2});", new String(' ', 4), Name, selNum));
            cpp.AppendLine(string.Format("{0}{1}->setDotIndicatorGap({2});", new String(' ', 4), Name, gap));

            // Vertical maps to VERTICAL and any other orientation maps to HORIZONTAL. The line
            // already ends in a newline, so it is added with Append, not AppendLine.
            direc = string.Format("{0}->setDirection(DotIndicator::{1});", Name, (Orient == RTGUI_ORIENTATION.垂直 ? "VERTICAL" : "HORIZONTAL")) + Environment.NewLine;

            cpp.Append("    " + direc);
            // The normal image comes first and the selected image second; each path is converted
            // by Cpp_ImgPathOrNULL.
            cpp.AppendLine("    " + Name + "->setDotImage(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathNormalImage) + "), getImage(" + BaseProperty.Cpp_ImgPathOrNULL(PathSelImage) + "));");
            cpp.Append(BaseProperty.Cpp_returnStrAddWidget(Parent.GetType().ToString(), Parent.Name, Name));
            return cpp;
        }

        public string getName
        {
            get { return Name; }
        }

        public string getType
        {
            get { return "DotIndicator"; }
        }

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
            components = new System.ComponentModel.Container();
        }
    }
}
