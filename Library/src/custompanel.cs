/*
 * Provides a borderless form that acts as a panel in the designer and emits C++ code to create it.
 * The constructor sizes it from Settings defaults, and OnPaint draws a raised border around it.
 * getCreateCode writes, in this order, the creation line, the colours, an optional background and
 * the add-to-parent line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;
using static RTGUIBase.GlobalSetting;

namespace Library
{
    [Serializable, ToolboxBitmap(typeof(DevComponents.DotNetBar.Controls.GroupPanel))]
    public class custompanel : Form, rtgui_widget
    {
        private rtgui_PmWidget _widget;
        private IContainer components;
        [Category("调用属性"), Description("bindtouch")]
        public string BindTouch { get; set; } = string.Empty;

        public custompanel()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            this.Size = new Size(100, 100);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoScroll = false;
            // Width and Height from Settings are applied after the 100 by 100 Size, so the
            // settings decide the starting size.
            this.Width = Settings.DefaultWinWidth;
            this.Height = Settings.DefaultWinHeight;
            FormBorderStyle = FormBorderStyle.None;
        }
        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, this._widget);
            }
        }
        private RTGUI_ORIENTATION orient = RTGUI_ORIENTATION.垂直;
        [Category("外观"), Description("方向")]
        public RTGUI_ORIENTATION Orient
        {
            get { return orient; }
            set
            {
                orient = value;

                // Orient is only stored here and triggers a repaint.
                Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            // The raised border is drawn over the full Width and Height, after the base paint.
            rtgui_draw.rtgui_draw_border(e.Graphics, rect, RTGUI_BORDER_STYLE.RTGUI_BORDER_RAISE);
        }

        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();
            string createStr = string.Empty;
            sb.Append(Environment.NewLine + $"/* {this.Name} Create */" + Environment.NewLine);
            // Location and size go in as Rect(x,y,width,height); for example, Rect(10,20,100,100).
            createStr = this.Name + $" = new custompanel(Rect({Location.X},{Location.Y},{Width},{Height}));" + Environment.NewLine;
            sb.Append(createStr);

            // The same helper writes both colours. The last argument is false for the foreground
            // colour and true for the background colour.
            createStr = AddWidgetStr.Cpp_returnStrBg_FrColor(this.Name, this.ForeColor, false);
            sb.Append(createStr);
            createStr = AddWidgetStr.Cpp_returnStrBg_FrColor(this.Name, this.BackColor, true);
            sb.Append(createStr);
            if (this.BackgroundImage != null)
            {
                // When BackColor has an alpha of 0, the image goes through
                // Cpp_setTransparentBackgroundByBackColor; otherwise it is set with
                // setBackground(getImage(...)). Both use only the text after the last backslash of
                // PathBackImage, so img\bg.png gives bg.png. A path with no backslash is used
                // whole.
                if (this.BackColor.A == 0)
                {
                    sb.Append(AddWidgetStr.Cpp_setTransparentBackgroundByBackColor(this.Name, this.PmWidget.PathBackImage.Substring(PmWidget.PathBackImage.LastIndexOf(@"\") + 1)));
                }
                else
                {
                    createStr = $@"{this.Name}->setBackground(getImage(""{this.PmWidget.PathBackImage.Substring(PmWidget.PathBackImage.LastIndexOf(@"\") + 1)}""));" + Environment.NewLine;
                    sb.Append(createStr);
                }
            }

            // Parent must be set, because its type name and Name choose the add-widget call. A
            // null Parent throws NullReferenceException here.
            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));

            return sb;
        }
        public string getName
        {
            get { return this.Name; }
        }
        public string getType
        {
            get { return "custompanel"; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
