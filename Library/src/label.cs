/*
 * Displays a line of text and generates the C++ lines that create a matching label. The text lives
 * in one field that is shared by Textd and the overridden Text. OnPaint draws it with
 * AddWidgetStr.DrowTextOnWidget using the widget settings and ForeColor. When the control loads, a
 * text still equal to the placeholder is replaced with the control's Name. getCreateCode emits
 * setLabel only for non-empty text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using RTGUIBase;
using System.Runtime.CompilerServices;

namespace Library
{
    [Serializable,ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public class label : UserControl, rtgui_widget
    {
        private rtgui_PmWidget _widget = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Placeholder text that label_Load swaps for the control's Name.
        /// </summary>
        private string text = "Rttlabel";

        public label()
        {
            InitializeComponent();

            _widget = new rtgui_PmWidget(this);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ContainerControl, false);

            this.Size = new Size(100, 22);
            this.DoubleBuffered = true;
            // The swap waits for Load, which UserControl raises before the control is first shown,
            // so a Name assigned after construction is already in place.
            this.Load += new EventHandler(label_Load);
        }

        private void label_Load(object sender, EventArgs e)
        {
            // Only an exact match is replaced, so text the user set to this same value is also
            // swapped for Name.
            if (Textd == "Rttlabel")
            {
                Textd = this.Name;
            }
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

        #region 文本
        [Description("控件文本"), Category("文本")]
        public string Textd
        {
            get { return text; }
            set
            {
                text = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Shares the field with Textd, but this setter does not call Invalidate, so a change made
        /// through Text is not repainted on its own.
        /// </summary>
        public override string Text
        {
            get { return text; }
            set { text = value; }
        }
        #endregion

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The text is drawn with ForeColor, within the current control size, using the
            // PmWidget settings.
            AddWidgetStr.DrowTextOnWidget(e, PmWidget, this.Size, Textd,this.ForeColor);
        }

        public System.Text.StringBuilder getCreateCode()
        {
            System.Text.StringBuilder cpp = new System.Text.StringBuilder();
            cpp.Append(BaseProperty.CppBaseProperty(this, PmWidget));
            // Empty text emits no setLabel call. Quotes, backslashes and line breaks in the text
            // are escaped for the C string literal.
            if (Textd.Length > 0)
            {
                cpp.AppendLine("    " + Name + "->setLabel(\"" + Textd.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\");");
            }
            // Parent is dereferenced here, so the label must have a parent when code is generated.
            cpp.Append(BaseProperty.Cpp_returnStrAddWidget(Parent.GetType().ToString(), Parent.Name, Name));
            return cpp;
        }

        public string getName
        {
            get { return Name; }
        }

        public string getType
        {
            get { return "Label"; }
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
