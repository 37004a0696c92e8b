/*
 * A text input widget for the designer: it stores the text, the mask and digit options and a
 * keyboard path, and it paints only the text. MaskChar and RTGUI_TEXTBOX_MASK keep each other
 * consistent, so masking is off whenever the mask character is '\0'. While the digit option is
 * set, a mouse press hides the caret through the Win32 HideCaret call. getCreateCode writes the
 * base properties, an enableMask line when masking is on, and the line that adds the widget to its
 * parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RTGUIBase;
using DevComponents.DotNetBar.Controls;
using System.Runtime.InteropServices;
using System.Text;

namespace Library
{
    /// <summary>
    /// 文本输入框
    /// </summary>
    [Serializable,ToolboxBitmap(typeof(TextBoxX))]
    public class textbox : UserControl, rtgui_widget
    {
        //文本框类型-掩码
        bool isPassWord = false;
        //文本框类型：数字
        bool isDigit = false;
        /// <summary>
        /// Backs CnKeyBoard; its setter also switches PathKeyBoard.
        /// </summary>
        bool cnkboard = false;

        private rtgui_PmWidget _widget;


        [Category("外观"), Description("设置密码掩码字符")]
        public char MaskChar
        {
            get { return maskchar; }
            set
            {
                maskchar = value;
                // Setting '\0' turns masking off. Turning masking back on later restores '*' as
                // the mask character.
                if (maskchar == '\0')
                {
                    RTGUI_TEXTBOX_MASK = false;
                }
            }
        }

        [Category("外观"), Description("是否使用掩码")]
        public bool RTGUI_TEXTBOX_MASK
        {
            get { return isPassWord; }
            set
            {
                isPassWord = value;
                // Enabling the mask while the character is '\0' sets it to '*', so a masked box
                // always has a visible mask character.
                if (isPassWord && maskchar == '\0')
                {
                    maskchar = '*';
                }
            }
        }

        [Category("外观"), Description("是否为数字类型")]
        public bool RTGUI_TEXTBOX_DIGIT
        {
            get { return isDigit; }
            set
            {
                isDigit = value;
                // This checks Textd, the text the host edits. Text that int.Parse rejects, including
                // values outside the int range, only shows a message, and isDigit stays set.
                if (isDigit && Textd.Length > 0)
                {
                    try { int.Parse(Textd); }
                    catch (Exception) { ErrorInfo.MessageBox.MsgSysErr(Language.StringValueNotDigit); }
                }
            }
        }
        /// <summary>
        /// Starts as '*', matching what the mask setter restores.
        /// </summary>
        char maskchar = '*';

        string text = string.Empty;
        [Category("文本"), Description("控件文本")]
        public string Textd
        {
            get { return text; }
            set
            {
                text = value;
                Invalidate();
            }
        }

        string _bindchange = string.Empty;
        [Category("调用属性"), Description("bindfocus")]
        public string BindChange
        {
            get { return _bindchange; }
            set
            {
                _bindchange = value;
            }
        }

        [Category("外观"), Description("设置键盘")]
        public string PathKeyBoard { get; set; } = "keyboard/keyboard";

        public textbox()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            MouseDown += new MouseEventHandler(textbox_MouseDown);
            this.Size = new Size(100, 25);
        }

        [Category("外观"), Description("是否使用中文"), DefaultValue(false)]
        public bool CnKeyBoard
        {
            get { return cnkboard; }
            set
            {
                cnkboard = value;
                // Each change rewrites PathKeyBoard, so a path set directly beforehand is
                // replaced.
                PathKeyBoard = cnkboard ? "keyboard/chnkeyboard" : "keyboard/keyboard";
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

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            AddWidgetStr.DrowTextOnWidget(e, PmWidget, this.Size, Textd, this.ForeColor);
        }

        private void textbox_MouseDown(object sender, MouseEventArgs e)
        {
            if (isDigit)
            {
                // Hides the caret of the control that raised the event; the result of the Win32
                // call is ignored.
                HideCaret(((Control)sender).Handle);
            }
        }

        [DllImport("user32", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Parent must be set, since its type and name go into the last line; with no parent this
        /// throws a NullReferenceException.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder sb = new StringBuilder();


            sb.Append(BaseProperty.CppBaseProperty(this, this.PmWidget));
            if (RTGUI_TEXTBOX_MASK)
            {
                sb.AppendLine(this.Name + "->enableMask(); ");
            }
            sb.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return sb;
        }

        public string getName { get { return this.Name; } }
        public string getType { get { return "TextBox"; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
