/*
 * Provides a designer-side group box: a container panel that draws a border, keeps an orientation
 * and a selected-child index, saves itself through ISerializable, and generates C++ for a header
 * declaration, an event-handler stub and creation code. Changing Orient sets a one-shot flag, and
 * the next paint swaps Width and Height before clearing it. The serialization constructor and
 * GetObjectData share the same keys, and orientation is restored on the field so that no swap is
 * triggered on load.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using RTGUIBase;
using System.Runtime.Serialization;
using System.Text;


namespace Library
{
    /// <summary>
    /// Summary description for groupbox.
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(GroupBox))]
    public class groupbox : rtgui_BaseWidgetPanel, rtgui_widget, ISerializable
    {
        /// <summary>
        /// Index of the child to show; SelectNum keeps it at zero or above.
        /// </summary>
        private int _selectnum = 0;
        private System.ComponentModel.IContainer components = null;
        private RTGUI_BORDER_STYLE style = RTGUI_BORDER_STYLE.RTGUI_BORDER_NONE;
        private string event_func = String.Empty;
        private int no = 0;
        /// <summary>
        /// Horizontal by default; Orient and OnPaint compare against this field.
        /// </summary>
        private RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.水平;
        /// <summary>
        /// One-shot flags set by Orient and consumed by OnPaint, so that each orientation change
        /// swaps the size exactly once.
        /// </summary>
        private bool isVertical;
        private bool isHorizontal;
        /// <summary>
        /// Filled by getCreateCode with the selectCheckbox call, which is stored here and not
        /// appended to the returned code.
        /// </summary>
        public string setSelChkBx = String.Empty;

        public groupbox()
        {
            InitializeComponent();
            Size = new Size(100, 100);
            Font = new System.Drawing.Font("宋体",rtgui_font.font_size(font));
            // Both child add and remove events go through setCtrlToDisplay with the group box as
            // sender.
            ControlAdded += new System.Windows.Forms.ControlEventHandler(this.groupbox_ControlAdded);
            ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.groupbox_ControlRemoved);
            BackColor = Color.FromArgb(255, 212, 208, 200);
            ForeColor = System.Drawing.Color.Black; 
        }
     

        private void groupbox_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            setCtrlToDisplay(sender);
        }

        private void groupbox_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            setCtrlToDisplay(sender);
        }

        private void setCtrlToDisplay(object sender)
        {
            ArrayList childNames = new ArrayList();
            for (int i = 0; i < ((Control)sender).Controls.Count; i++)
            {
                childNames.Add(((Control)sender).Controls[i].Name);

            }
        }
        [Category("外观")]
        [Description("选中项")]

        public int SelectNum
        {
            get { return _selectnum; }
            set
            {
                // Negative input becomes 0. The child at that index is shown only when it exists;
                // with 3 children, a value of 5 is stored but nothing is shown.
                _selectnum = value > 0 ? value : 0;

                if (this.Controls.Count > _selectnum)
                    this.Controls[_selectnum].Show();
            }
        }

        /// <summary>
        /// Chaining to this() applies the defaults and event hookups first, and the saved values
        /// then overwrite them.
        /// </summary>
        public groupbox(SerializationInfo info, StreamingContext context) : this()
        {
            this.Text = (string)info.GetValue("Text", typeof(string));
            this.Location = (System.Drawing.Point)info.GetValue("Location", typeof(System.Drawing.Point));
            this.Size = (System.Drawing.Size)info.GetValue("Size", typeof(System.Drawing.Size));

            this.BackColor = (System.Drawing.Color)info.GetValue("BackColor", typeof(System.Drawing.Color));
            this.ForeColor = (System.Drawing.Color)info.GetValue("ForeColor", typeof(System.Drawing.Color));

            // Width and Height are restored after Size from their own keys, and GetObjectData
            // writes both.
            this.Width = (int)info.GetValue("Width", typeof(int));
            this.Height = (int)info.GetValue("Height", typeof(int));

            this.border_style = (RTGUI_BORDER_STYLE)info.GetValue("border_style", typeof(RTGUI_BORDER_STYLE));

            // The saved Width and Height already fit the saved orientation, so it is set on the
            // field: the property would set a swap flag and the first paint would swap them again.
            this.orient = (RTGUI_ORIENTATION)info.GetValue("Orient", typeof(RTGUI_ORIENTATION));
        }


        /// <summary>
        /// border style
        /// </summary>
        [Description("外框样式")]
        [Category("外观")]
        public RTGUI_BORDER_STYLE border_style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 事件回调函数
        /// </summary>
        [Description("事件回调函数，可处理控件所有事件")]
        [Category("事件")]
        public string Event_func
        {
            get
            {
                return event_func;
            }
            set
            {
                event_func = value;
            }
        }

        /// <summary>
        /// 控件NO
        /// </summary>
        [Description("控件NO")]
        [Category("设计")]
        public int NO
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
            }
        }


        /// <summary>
        /// text value
        /// </summary>
        public override string Text
        {
            get
            {
                // Always reads as empty, even though the setter passes the value to the base
                // control, so serialized and displayed Text is blank.
                return "";
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// orientaion. can be set as RTGUI_ORIENTATION_HORIZONTAL and RTGUI_ORIENTATION_VERTICAL 
        /// </summary>
        [Description("方向")]
        [Category("外观")]
        public RTGUI_ORIENTATION Orient
        {
            get
            {
                return orient;
            }

            set
            {
                // Assigning the current value again does nothing. A real change sets the matching
                // flag, and Refresh paints at once, so the swap in OnPaint takes effect
                // immediately.
                if (this.orient != value)
                {
                    this.orient = value;
                    if (this.orient == RTGUI_ORIENTATION.水平)
                        this.isHorizontal = true;
                    if (this.orient == RTGUI_ORIENTATION.垂直)
                        this.isVertical = true;
                    this.Invalidate();
                    this.Refresh();
                }
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            rtgui_draw.rtgui_draw_border(e.Graphics, rect, border_style);
            // Swaps the two dimensions without a temporary. With Width=100 and Height=40 the steps
            // give 140, then Height=100, then Width=40. The flag is cleared afterwards, so the
            // resize this causes does not swap again.
            if (this.orient == RTGUI_ORIENTATION.垂直 & isVertical)
            {
                Width += Height;
                Height = Width - Height;
                Width -= Height;
                isVertical = false;
            }
            else if (this.orient == RTGUI_ORIENTATION.水平 & isHorizontal)
            {
                Width += Height;
                Height = Width - Height;
                Width -= Height;
                isHorizontal = false;
            }

        }

        //代码生成
        public StringBuilder getEventCode(StringBuilder strbuilder)
        {
            // A stub is written only when a handler name is set and not blank. It calls
            // rtgui_container_event_handler so that default container handling still runs.
            if ((this.event_func != null) && (this.event_func.Trim() != string.Empty))
            {
                strbuilder.Append(Environment.NewLine + Environment.NewLine + "/**" + Environment.NewLine);
                strbuilder.Append(string.Format("* @function name :{0}", this.event_func) + Environment.NewLine);
                strbuilder.Append("* @param : *object: object pointer" + Environment.NewLine);
                strbuilder.Append("* @param : *event: event pointer" + Environment.NewLine);
                strbuilder.Append("* @return : rt_bool_t" + Environment.NewLine);
                strbuilder.Append(string.Format("* @note :the groupbox event handle function of {0}", Name) + Environment.NewLine);
                strbuilder.Append("**/" + Environment.NewLine);
                strbuilder.Append("static rt_bool_t " + this.event_func + "(struct rtgui_object *object, struct rtgui_event *event)" + Environment.NewLine);
                strbuilder.Append("{" + Environment.NewLine);
                strbuilder.Append("//to do something" + Environment.NewLine + Environment.NewLine);
                strbuilder.Append("return rtgui_container_event_handler(object,event);" + Environment.NewLine);
                strbuilder.Append("}" + Environment.NewLine);
            }

            // Returns the same builder it was given, so calls can be chained.
            return strbuilder;
        }

        //代码生成
        public StringBuilder getHeaderCode(StringBuilder strbuilder, int index)
        {
            // Index 0 opens the declaration and later indices extend it, so g1 and g2 produce
            // "rtgui_groupbox_t *g1,*g2".
            if (index == 0)
            {

                strbuilder.Append(Environment.NewLine + "rtgui_groupbox_t *" + Name);
            }
            else
            {

                strbuilder.Append("," + "*" + Name);
            }


            return strbuilder;
        }


        //代码生成
        public StringBuilder getCreateCode()
        {
            StringBuilder strbuilder = new StringBuilder();
            string line = string.Empty;

            strbuilder.Append(Environment.NewLine + string.Format("/* {0} Create */", Name) + Environment.NewLine);

            // Emits the constructor with the current position and size, for example "g1 = new
            // GroupBox(Rect(10,20,100,100));".
            line = string.Format(Name + " = new GroupBox(Rect({0},{1},{2},{3}));",this.Location.X,this.Location.Y,this.Width,this.Height) + Environment.NewLine;

            strbuilder.Append(line);

            // Foreground color first, then background; the boolean tells the helper which one it
            // is writing.
            line = AddWidgetStr.Cpp_returnStrBg_FrColor(Name, ForeColor, false);
            strbuilder.Append(line);


            line = AddWidgetStr.Cpp_returnStrBg_FrColor(Name, this.BackColor, true);

            strbuilder.Append(line);


            if (this.BackgroundImage != null)
            {
                // A fully transparent BackColor selects the transparent-background helper;
                // otherwise setBackground is emitted. Both use only the file name after the last
                // backslash, so "res\bg.png" becomes "bg.png", and a path with no backslash is
                // kept whole.
                if (this.BackColor.A == 0)
                {
                    strbuilder.Append(AddWidgetStr.Cpp_setTransparentBackgroundByBackColor(Name, _backImagePath.Substring((_backImagePath.LastIndexOf("\\") + 1))));
                }
                else
                {
                    line = string.Format("{0}->setBackground(getImage(\"{1}\"));", Name, _backImagePath.Substring((_backImagePath.LastIndexOf("\\") + 1))) + Environment.NewLine;

                    strbuilder.Append(line);

                }
            }

            setSelChkBx = string.Format("{0}->selectCheckbox({1});", Name, this._selectnum) + Environment.NewLine;

            // NO is written as the widget number; the selectCheckbox line goes only to
            // setSelChkBx.
            strbuilder.Append(String.Format("{0}->setNumber({1});", Name, no) + Environment.NewLine);

            // Needs Parent to be set, because its type name and Name pick the add-to-parent call.
            strbuilder.Append(BaseProperty.Cpp_returnStrAddWidget(Parent.GetType().ToString(), Parent.Name, Name));

            

            return strbuilder;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            // Text always reads as empty, so an empty string is what gets stored under this key.
            info.AddValue("Text", this.Text);
            info.AddValue("Size", this.Size);
            info.AddValue("Location", this.Location);

            info.AddValue("Width", this.Width);
            info.AddValue("Height", this.Height);

            info.AddValue("BackColor", this.BackColor);
            info.AddValue("ForeColor", this.ForeColor);


            info.AddValue("border_style", this.border_style);
            // The key names must match those read by the serialization constructor.
            info.AddValue("Orient", this.Orient);
        }



        public string getName
        {
            get
            {
                return this.Name;
            }
        }

        public string getType
        {
            get
            {
                return "GroupBox";
            }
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
            this.components = new System.ComponentModel.Container();

        }
    }
}
