/*
 * Stacks a Panel's child controls in a vertical or horizontal line, itemGap pixels apart, and
 * emits C++ creation code for the panel and its children. When a child is added, its
 * LocationChanged and SizeChanged events are hooked. Unless the add came through IList.Add, the
 * next free slot is computed and the child is moved there on its next location change. Moving or
 * resizing a child, removing one, resizing the panel, or changing itemGap or Orient sets
 * needRePaint. The next OnPaint then re-lays out every child from the last entry of Controls to
 * the first, while a scroll clears the flag.
 */
namespace Library
{
    using RTGUIBase;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(listctrl), "rtgui_listctrl.bmp"), Serializable]
    public class listctrl : Panel, rtgui_widget
    {
        /// <summary>
        /// Slot for the next auto-placed child. It is set by refreshPointToNext and applied in
        /// AddedControl_LocationChanged.
        /// </summary>
        private Point pointToNext = new Point();
        /// <summary>
        /// Set when a child is added other than through IList.Add. The child's first
        /// LocationChanged consumes it, so only that one move is redirected to pointToNext.
        /// </summary>
        private bool isAdded = false;
        /// <summary>
        /// When true, the next OnPaint resets the scroll position and re-lays out all children.
        /// </summary>
        private bool needRePaint = false;
        /// <summary>
        /// Maps each child's name to its type name. It is rebuilt on every getCreateCode call.
        /// </summary>
        public Dictionary<string, string> LstCtrlNameAndType = new Dictionary<string, string>();
        private string _bindchange = string.Empty;
        private rtgui_PmWidget _widget;
        [Category("调用属性"), Description("Drag")]
        public string BindTap { get; set; } = string.Empty;
        private string PathScrollBar = string.Empty;
        public MemoryStream ScrollBarMemary = new MemoryStream();
        private IContainer components = null;
        private int _itemGap = 5;
        private RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.垂直;

        public listctrl()
        {
            this.InitializeComponent();
            this._widget = new rtgui_PmWidget(this);
            // Painting through an off-screen buffer, all within WM_PAINT, limits flicker while
            // OnPaint moves children around.
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            base.AutoScroll = true;
            base.Size = new Size(200, 100);
            base.Resize += new EventHandler(this.ListCtrl_Resize);
            this.ControlAdded += new ControlEventHandler(this.Listctrl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(this.Listctrl_ControlRemoved);
            Scroll += new ScrollEventHandler(this.Listctrl_Scroll);
        }

        private void Listctrl_Scroll(object sender, ScrollEventArgs e)
        {
            // Clearing the flag here means the paint that follows a scroll does not reset the
            // scroll value to 0 in OnPaint.
            this.needRePaint = false;
        }

        private void Listctrl_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.LocationChanged += new EventHandler(this.AddedControl_LocationChanged);
            e.Control.SizeChanged += new EventHandler(this.AddedControl_SizeChanged);
            // Looks four frames up the call stack. If that frame is the explicit
            // System.Collections.IList.Add implementation, the child keeps its own location and is
            // not auto-placed. Only the method name is compared, so the check depends on the exact
            // depth of the call chain.
            StackTrace trace = new StackTrace();
            if (trace.GetFrame(4).GetMethod().Name == "System.Collections.IList.Add")
            {
                return;
            }
            this.isAdded = true;
            // The slot is computed now, but the child only moves when it next raises
            // LocationChanged.
            this.refreshPointToNext(e.Control);
        }

        private void AddedControl_SizeChanged(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                this.needRePaint = true;
            }
        }

        private void AddedControl_LocationChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            // A child that now has another parent stops being tracked for location changes.
            if (control.Parent != this)
            {
                control.LocationChanged -= new EventHandler(this.AddedControl_LocationChanged);
            }
            else
            {
                if (control != null)
                {
                    // The first location change after an add is redirected to pointToNext. Later
                    // changes only request a relayout.
                    if (this.isAdded)
                    {
                        this.isAdded = false;
                        control.Location = this.pointToNext;
                    }
                    else
                    {
                        this.needRePaint = true;
                    }

                }
            }
        }

        /// <summary>
        /// Computes the slot after every child other than c. It starts itemGap pixels from the top
        /// edge (vertical) or the left edge (horizontal) and adds each child's height or width plus
        /// itemGap. For example, vertical with gap 5 and existing children of heights 30 and 40
        /// gives Y = 5 + 30 + 5 + 40 + 5 = 85. c is skipped because it is already in Controls when
        /// ControlAdded fires. With no controls, pointToNext is left unchanged.
        /// </summary>
        private void refreshPointToNext(Control c)
        {
            if (this.Orient == RTGUI_ORIENTATION.垂直)
            {
                if (base.Controls.Count > 0)
                {
                    this.pointToNext = new Point(0, this.itemGap);
                    foreach (Control control in base.Controls)
                    {
                        if (control != c)
                        {
                            this.pointToNext = new Point(this.pointToNext.X, this.pointToNext.Y + control.Bounds.Height + this._itemGap);
                        }
                    }
                }
            }
            else if (base.Controls.Count > 0)
            {
                this.pointToNext = new Point(this.itemGap, 0);
                foreach (Control control in base.Controls)
                {
                    if (control != c)
                    {
                        this.pointToNext = new Point(this.pointToNext.X + control.Bounds.Width + this._itemGap, this.pointToNext.Y);
                    }
                }
            }
        }

        private void Listctrl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Detaches the handlers attached in Listctrl_ControlAdded. The remaining children
            // close up on the next paint.
            e.Control.LocationChanged -= new EventHandler(this.AddedControl_LocationChanged);
            e.Control.SizeChanged -= new EventHandler(this.AddedControl_SizeChanged);
            this.needRePaint = true;
        }

        private void ListCtrl_Resize(object sender, EventArgs e)
        {
            this.needRePaint = true;
        }

        public rtgui_PmWidget PmWidget
        {
            get
            {
                return this._widget;
            }
            set
            {
                // The stored widget is whatever AddWidgetStr.SetPmWidget returns for the new and
                // current values.
                this._widget = AddWidgetStr.SetPmWidget(value, this._widget);
            }
        }
        [Category("调用属性"), Description("bindchange")]
        public string BindChange
        {
            get
            {
                return this._bindchange;
            }
            set
            {
                this._bindchange = value;
            }
        }

        [Description("显示滚动条"), Category("外观"), Editor(typeof(UIFilenameEditor), typeof(UITypeEditor)), TypeConverter(typeof(FileNameConverter))]
        public string ScrollBarImage
        {
            get
            {
                return this.PathScrollBar;
            }
            // If Ctrl_haveRec accepts the path and the path is rooted, the image is loaded into
            // ScrollBarMemary and the path is replaced by the one saveBgResource returns. An
            // accepted path that is not rooted is kept as given, and the stream is left unchanged.
            // Any other value clears the stream.
            set
            {
                this.PathScrollBar = value;
                if (AddWidgetStr.Ctrl_haveRec(this.PathScrollBar))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(this.PathScrollBar))
                    {
                        this.ScrollBarMemary = AddWidgetStr.SetImageMemory(this.PathScrollBar, false);
                        this.PathScrollBar = this._widget.saveBgResource(this.PathScrollBar);
                    }
                }
                else
                {
                    this.ScrollBarMemary = new MemoryStream();
                }
            }
        }
        [Category("外观"), Description("控件间距")]
        public int itemGap
        {
            get
            {
                return this._itemGap;
            }
            set
            {
                // Negative gaps are clamped to 0.
                this._itemGap = (value < 0) ? 0 : value;
                this.needRePaint = true;
                base.Invalidate();
            }
        }

        [Category("外观"), Description("方向")]
        public RTGUI_ORIENTATION Orient
        {
            get
            {
                return this.orient;
            }
            set
            {
                this.orient = value;
                this.needRePaint = true;
                base.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Tag is refreshed on every paint with the child names in reverse Controls order, the
            // same order used for layout and by getCreateCode.
            List<string> childNames = new List<string>();
            for (int i = 0; i < base.Controls.Count; i++)
            {
                Control item = base.Controls[(base.Controls.Count - 1) - i];
                childNames.Add(item.Name);
            }
            this.Tag = childNames;

            if (this.needRePaint)
            {
                this.needRePaint = false;
                int maxPropertyLength = 0;
                int totalLength = 0;
                if (this.Orient == RTGUI_ORIENTATION.垂直)
                {
                    this.HorizontalScroll.Visible = false;
                    // Vertical layout hides the horizontal bar and scrolls back to the top before
                    // positioning the children.
                    this.VerticalScroll.Value = 0;
                    foreach (Control control in base.Controls)
                    {
                        if (control.Width > maxPropertyLength)
                        {
                            maxPropertyLength = control.Width;
                        }
                        totalLength += control.Height;
                    }
                    // The vertical bar shows only when the summed child heights reach the panel
                    // height. The gaps are added to totalLength only after this comparison.
                    if (this.Height > totalLength)
                    {
                        this.VerticalScroll.Visible = false;
                    }
                    else
                    {
                        this.VerticalScroll.Visible = true;
                    }
                    totalLength += (this.Controls.Count - 1) * this.itemGap;
                    Point p = new Point(0, this.itemGap);
                    // Places the children from the last Controls entry to the first, each one gap
                    // below the previous child's bottom edge. With gap 5 and heights 30 and 40,
                    // they land at Y = 5 and Y = 40. Moving a child raises its LocationChanged,
                    // which can set needRePaint again through AddedControl_LocationChanged.
                    for (int t = 0; t < this.Controls.Count; t++)
                    {
                        Control item = this.Controls[(this.Controls.Count - 1) - t];
                        item.Location = p;
                        p = new Point(p.X, item.Location.Y + item.Height + this._itemGap);
                    }
                }
                else
                {
                    // Horizontal layout mirrors the vertical case, using widths, X positions and
                    // the horizontal bar.
                    this.VerticalScroll.Visible = false;
                    this.HorizontalScroll.Value = 0;
                    foreach (Control control in base.Controls)
                    {
                        if (control.Height > maxPropertyLength)
                        {
                            maxPropertyLength = control.Height;
                        }
                        totalLength += control.Width;
                    }
                    if (this.Width > totalLength)
                    {
                        this.HorizontalScroll.Visible = false;
                    }
                    else
                    {
                        this.HorizontalScroll.Visible = true;
                    }
                    totalLength += (this.Controls.Count - 1) * this.itemGap;
                    Point p = new Point(this.itemGap, 0);
                    for (int t = 0; t < this.Controls.Count; t++)
                    {
                        Control item = this.Controls[(this.Controls.Count - 1) - t];
                        item.Location = p;
                        p = new Point((item.Location.X + item.Width) + this._itemGap, p.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the C++ source that creates this list. It emits the shared base properties, the
        /// setDirection and setItemGap calls and the statement that adds the list to its parent,
        /// then each child's code in reverse Controls order. For a list named list1 with gap 5, the
        /// gap line is "    list1-&gt;setItemGap(5);". Parent must not be null.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(BaseProperty.CppBaseProperty(this, this.PmWidget));
            sb.AppendLine("    " + this.Name + "->setDirection(ListCtrl::" + ((this.Orient == RTGUI_ORIENTATION.垂直) ? "VERTICAL" : "HORIZONTAL") + ");");
            sb.AppendLine(string.Format("{0}{1}->setItemGap({2});", "    ", this.Name, this.itemGap));
            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            // Dictionary.Add throws if two children share a name.
            this.LstCtrlNameAndType = new Dictionary<string, string>();
            for (int i = 0; i < base.Controls.Count; i++)
            {
                Control item = base.Controls[(base.Controls.Count - 1) - i];
                this.LstCtrlNameAndType.Add(item.Name, item.GetType().Name);
                sb.Append(this.CtrlStr(item));
            }
            return sb;
        }

        /// <summary>
        /// Picks a child's generator by its lowercased type name. A type not listed yields an empty
        /// string, so that child contributes no code. A nested listctrl recurses through its own
        /// getCreateCode.
        /// </summary>
        private string CtrlStr(Control itmCtrl)
        {
            StringBuilder strres = new StringBuilder();
            switch (itmCtrl.GetType().Name.ToLower())
            {
                case "label":
                    strres.Append(((label)itmCtrl).getCreateCode()); break;
                case "multitextbox":
                    strres.Append(((MultiTextBox)itmCtrl).getCreateCode()); break;
                case "button":
                    strres.Append(((button)itmCtrl).getCreateCode()); break;
                case "checkbox":
                    strres.Append(((checkbox)itmCtrl).getCreateCode()); break;
                case "slider":
                    strres.Append(((slider)itmCtrl).getCreateCode()); break;
                case "imagebox":
                    strres.Append(((imagebox)itmCtrl).getCreateCode()); break;
                case "switch":
                    strres.Append(((Switch)itmCtrl).getCreateCode()); break;
                case "card":
                    strres.Append(((card)itmCtrl).getCreateCode()); break;
                case "dotindicator":
                    strres.Append(((DotIndicator)itmCtrl).getCreateCode()); break;
                case "panel": 
                    strres.Append(((Library.panel)itmCtrl).getCreateCode()); break;
                case "listctrl":
                    strres.Append(((listctrl)itmCtrl).getCreateCode()); break;
                case "progressbar":
                    strres.Append(((Library.progressbar)itmCtrl).getCreateCode()); break;
                case "circleprogress": 
                    strres.Append(((CircleProgress)itmCtrl).getCreateCode());break;
                case "canvas": 
                    strres.Append(((Canvas)itmCtrl).getCreateCode()); break;
                case "qrcode":
                    strres.Append(((QRCode)itmCtrl).getCreateCode()); break;
                case "animatedimage":
                    strres.Append(((animatedImage)itmCtrl).getCreateCode()); break;
                case "wheelimage":
                    strres.Append(((WheelImage)itmCtrl).getCreateCode()); break;
                case "wheelstring":
                    strres.Append(((WheelString)itmCtrl).getCreateCode()); break;
                case "clock":
                    strres.Append(((Clock)itmCtrl).getCreateCode()); break;
                case "carouselimage":
                    strres.Append(((CarouselImage)itmCtrl).getCreateCode()); break;

            }
            return strres.ToString();
        }

        public string getName => base.Name;

        /// <summary>
        /// Fixed type string, the same name as the ListCtrl class used in the emitted setDirection
        /// call.
        /// </summary>
        public string getType => "ListCtrl";

        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets Panel release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

       
    }
}
