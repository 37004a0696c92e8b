/*
 * Implements a designer panel that shows one child control at a time, like a stack of cards, and
 * turns its settings into C++ creation code. Adding a child makes it fill the panel, hides the
 * others and makes it current. Removing a child rebuilds the CTRLLIST order from the remaining
 * children and shows the first one. The currentId and currentCtrl setters switch the visible child
 * by position in CTRLLIST or by name, and keep _currentId and _currentCtrl in step. A right click
 * offers a menu of child names for the same purpose, and getCreateCode emits the direction, page
 * selection and add-to-parent lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;
using static Library.ErrorInfo;
using System.ComponentModel;
using System.Drawing.Design;

namespace Library
{
    [Serializable]
    [ToolboxBitmap(typeof(card),"rtgui_card.bmp")]
    public class card : Panel ,rtgui_widget
    {
        /// <summary>
        /// Widget settings passed to BaseProperty when code is generated; replaced only through the
        /// PmWidget setter.
        /// </summary>
        private rtgui_PmWidget _widget;
        /// <summary>
        /// Children in the order they were added, rebuilt from Controls whenever one is removed;
        /// currentId and currentCtrl map between a position in this list and a child.
        /// </summary>
        public List<Control> CTRLLIST = new List<Control>();
        /// <summary>
        /// Position of the shown child in CTRLLIST, kept paired with _currentCtrl by the add
        /// handler, the remove handler and the two setters.
        /// </summary>
        private int _currentId = 0;
        /// <summary>
        /// Repopulated on every right click, so it lists the children present at that moment.
        /// </summary>
        private ContextMenuStrip RClick = new ContextMenuStrip();
        private string _bindchange = string.Empty; 
        /// <summary>
        /// Name of the shown child; it becomes "This" when the last child is removed.
        /// </summary>
        private string _currentCtrl = string.Empty;
        string event_func = String.Empty;
        RTGUI_BORDER_STYLE style = RTGUIBase.RTGUI_BORDER_STYLE.RTGUI_BORDER_NONE;
        cardStyle orient = cardStyle.水平;
        int _selectIndex = 0;
        /// <summary>
        /// When false, each container-type child's PmWidget is marked hidden (Visibled, see
        /// setContainerCtrlVisiblity).
        /// </summary>
        bool _enable = false;
        private IContainer components = null;

        public card()
            : base()
        {
            InitializeComponent();
            this._widget = new rtgui_PmWidget(this);
            this.Size = new Size(200, 100);
            this.AutoScroll = false;
            // Marks the panel as a container control so it can hold the card children.
            this.SetStyle(ControlStyles.ContainerControl, true);
            // These handlers keep CTRLLIST, _currentId and _currentCtrl in step with Controls, so
            // they must be attached before any child is added.
            this.ControlAdded += new ControlEventHandler(this.Card_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(this.Card_ControlRemoved);
            this.MouseClick+=new MouseEventHandler(CardClick_MouseClick);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [CategoryAttribute("调用属性"),DescriptionAttribute("bindchange")]
        public string BindChange
        {
            get
            {
                return _bindchange;
            }
            set
            {
                _bindchange = value;
            }
        }

        //用于设置显示子控件
        public rtgui_PmWidget PmWidget
        {
            get
            {
                return this._widget;
            }
            set
            {
                // The stored widget becomes whatever AddWidgetStr.SetPmWidget returns for the new
                // and current values.
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }

        private void CardClick_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; each entry's text is a child Name, which
            // R_Click matches to decide which child to show.
            if (e.Button == MouseButtons.Right)
            {
                RClick.Items.Clear();
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    RClick.Items.Add(this.Controls[i].Name, null, new EventHandler(R_Click));

                }
                RClick.Show(Cursor.Position);
            }
        }
        /// <summary>
        /// Shows the child whose Name equals the clicked item's text, centred in the panel, and
        /// hides every other child. For example, a 100x50 child in a 200x100 panel is placed at
        /// (49, 24). _currentId and _currentCtrl are not changed here.
        /// </summary>
        private void R_Click(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                if (c.Name == ((ToolStripMenuItem)sender).Text)
                {
                    int x = (this.Width - c.Width) / 2 - 1;
                    int y = (this.Height - c.Height) / 2 - 1;
                    c.Location = new System.Drawing.Point(x, y);
                    c.Show();
                }
                else
                {
                    c.Hide();
                }
            }
        }

        //一个子控件被移除
        private void Card_ControlRemoved(object sender, ControlEventArgs e)
        {
            // The sender is this panel, so the cast reads its own remaining children.
            Panel p = (Panel)sender;
            CTRLLIST.Clear();
            for (int i = 0; i < p.Controls.Count; i++)
            {
                CTRLLIST.Add(p.Controls[i]);
            }
            // CTRLLIST was just rebuilt from Controls, so the first child's index is 0.
            if (CTRLLIST.Count > 0)
                _currentId = CTRLLIST.IndexOf(p.Controls[0]);

            if (p.Controls.Count > 0)
            {
                //重新显示
                p.Controls[0].Show();
                // Goes through the currentCtrl setter, which shows the named child, hides the
                // others and sets _currentId from CTRLLIST.
                currentCtrl = p.Controls[0].Name;
                // The centring formula of R_Click is applied to the last child, not to the one
                // just shown.
                int x = (this.Width - p.Controls[p.Controls.Count - 1].Width) / 2 - 1;
                int y = (this.Height - p.Controls[p.Controls.Count - 1].Height) / 2 - 1;
                p.Controls[p.Controls.Count - 1].Location = new System.Drawing.Point(x, y);
            }
            else
            {
                // With no children left, the name falls back to "This" and the id to 0. The
                // currentCtrl setter then returns early because Controls is empty.
                currentCtrl = "This";
                _currentId = 0;
            }

        }

        //一个子控件被添加
        private void Card_ControlAdded(object sender, ControlEventArgs e)
        {
            //首先显示所有子控件
            Panel p = (Panel)sender;
            // All children are shown first, and then every child except the newest is hidden,
            // leaving only the added child visible.
            foreach (Control c in p.Controls)
            {
                c.Show();
            }
            // The newest child is the last one in Controls; it fills the card and no longer sizes
            // itself.
            p.Controls[p.Controls.Count - 1].AutoSize = false;
            p.Controls[p.Controls.Count - 1].Dock = System.Windows.Forms.DockStyle.Fill;
            for (int i = 0; i < p.Controls.Count - 1; i++)
            {
                p.Controls[i].Hide();
            }
            _currentCtrl = p.Controls[p.Controls.Count - 1].Name;
            _currentId = p.Controls.Count - 1;
            // Appended rather than rebuilt, unlike in the remove handler.
            CTRLLIST.Add(p.Controls[p.Controls.Count - 1]);
            // Reapplies the Enable rule so the new child's PmWidget.Visibled matches the current
            // flag.
            setContainerCtrlVisiblity(_enable);
        }        

        [Category("外观"), Description("当前显示控件Id (从0开始)")]
        public int currentId
        {
            get { return _currentId; }
            // Negative values become 0. Every child is shown first. If the id is in range, the
            // CTRLLIST entry at that position is shown and its name recorded, and all the others
            // are hidden. An id past the end shows the error message and returns to the child
            // named by _currentCtrl, resetting _currentId to its position. For example, with 3
            // children, setting 5 reports the error and keeps the previous child visible.
            set
            {
                _currentId = value;
                _currentId = _currentId > 0 ? _currentId : 0;
                //另一种处理方法，前面设置都Show再设置Hide
                foreach (Control c in this.Controls)
                {
                    c.Show();
                }
                if (_currentId < this.Controls.Count)
                {
                    //CTRLLIST 只有前面的内存能装在下来，后面的不行
                    for (int i = 0; i < this.Controls.Count; i++)
                    {
                        if (i == _currentId)
                        {
                            CTRLLIST[i].Show();
                            _currentCtrl = CTRLLIST[i].Name;
                        }
                        else
                        {
                            CTRLLIST[i].Hide();
                        }
                    }
                }
                else if (this.Controls.Count == 0)
                {
                    // With no children there is nothing to select, and the setter returns before
                    // Invalidate.
                    return;
                }
                else
                {
                    ErrorInfo.MessageBox.MsgSysInfo(CardControl.StringIndexOut);
                    foreach (Control c in this.Controls)
                    {
                        if (c.Name == _currentCtrl)
                        {
                            c.Show();
                            _currentId = CTRLLIST.IndexOf(c);
                        }
                        else
                        {
                            c.Hide();
                        }
                    }
                }
                this.Invalidate();
            }
        }

        [Category("外观"), Description("当前显示控件名称")]
        public string currentCtrl
        {
            get { return _currentCtrl; }
            // A null name is ignored. Otherwise the child with that Name is shown, _currentId
            // becomes its CTRLLIST position and the other children are hidden. An unknown name,
            // with children present, shows the error. The setter then assigns itself the name at
            // CTRLLIST[_currentId], so the previous card is restored through the same path.
            set
            {
                if (value == null)
                {
                    return;
                }
                else
                {
                    _currentCtrl = value;
                }
                bool found = false;
                foreach (Control c in this.Controls)
                {
                    if (c.Name == _currentCtrl)
                    {
                        c.Show();
                        _currentId = CTRLLIST.IndexOf(c);
                        found = true;
                    }
                    else
                    {
                        c.Hide();
                    }
                }
                if (!found)
                {
                    if (this.Controls.Count == 0)
                    {
                        return;
                    }
                    else
                    {
                        ErrorInfo.MessageBox.MsgSysInfo(CardControl.StringNameOut);
                        CTRLLIST[_currentId].Show();
                        currentCtrl = CTRLLIST[_currentId].Name;
                    }

                }
                this.Invalidate();

            }
        }

        [CategoryAttribute("事件"), DescriptionAttribute("事件回调函数，可处理控件所有事件")]
        public string Event_func
        {
            set { event_func = value; }
            get { return event_func; }
        }

        [Category("外观"), Description("外框样式")]
        public RTGUI_BORDER_STYLE border_style
        {
            get { return style; }
            set
            { style = value; this.Invalidate(); }
        }
        [Category("外观"), Description("方向")]
        public cardStyle Orient
        {
            get { return orient; }
            set
            {
                // Redraws only on a real change; Refresh paints immediately after the Invalidate.
                if (orient != value)
                {
                    orient = value;
                    this.Invalidate();
                    this.Refresh();
                }
            }
        }

        [Category("外观"), Description("选中项")]
        public int selectIndex
        {
            get { return _selectIndex; }
            // Clamped to the range 0 to Controls.Count - 1. For example, with 3 children, 5
            // becomes 2 and -2 becomes 0.
            set { _selectIndex = (value > 0) ? ((value >= this.Controls.Count) ? Math.Max(this.Controls.Count - 1, 0) : value) : 0; }
        }

        [Category("外观"), Description("多重子控件")]
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                setContainerCtrlVisiblity(_enable);
            }
        }

        /// <summary>
        /// Sets Visibled to the opposite of the argument on panel, listctrl, card, CircleProgress
        /// and Clock children; children of other types are left as they are. Enable passes its own
        /// value, so Enable true gives Visibled false.
        /// </summary>
        private void setContainerCtrlVisiblity(bool hide)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is panel)
                {
                    (ctrl as panel).PmWidget.Visibled = !hide;
                }
                else if (ctrl is listctrl)
                {
                    (ctrl as listctrl).PmWidget.Visibled = !hide;
                }
                else if (ctrl is card)
                {
                    (ctrl as card).PmWidget.Visibled = !hide;
                }
                else if (ctrl is CircleProgress)
                {
                    (ctrl as CircleProgress).PmWidget.Visibled = !hide;
                }
                else if (ctrl is Clock)
                {
                    (ctrl as Clock).PmWidget.Visibled = !hide;
                }
            }
        }

        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();
            // The common widget lines from BaseProperty come first, followed by the card-specific
            // calls.
            sb.Append(BaseProperty.CppBaseProperty(this, PmWidget));

            // Direction defaults to HORIZONTAL. Only an Orient whose name is exactly "垂直" gives
            // VERTICAL, and any name ending in "回环" also adds the CYCLE flag.
            string dir = "Card::HORIZONTAL";
            if (this.Orient.ToString() == "垂直")
            {
                dir = "Card::VERTICAL";
            }
            if (this.Orient.ToString().EndsWith("回环"))
            {
                dir += " | Card::CYCLE";
            }
            sb.AppendLine("    " + this.Name + "->setDirection(" + dir + ");");
            // Two selectCardPage lines are written, the first with selectIndex and the second with
            // currentId.
            sb.AppendLine(String.Format("{0}{1}->selectCardPage({2});", "    ", this.Name,this.selectIndex));
            sb.Append("    " + String.Format("{0}->selectCardPage({1});", this.Name,this.currentId)+Environment.NewLine);
            // Needs a parent, because the parent's type name and Name decide the add-to-parent
            // statement.
            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return sb;
        }
        public string getName { get { return this.Name; } }
        public string getType { get { return "Card"; } }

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
