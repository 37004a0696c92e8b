using System.Text;

namespace Library
{
    /// <summary>
    /// Design-time button; rtgui_BaseWidget.OnPaint draws its Text, as for every BUTTON-type widget.
    /// </summary>
    public class button : rtgui_BaseWidget, RTGUIBase.rtgui_widget
    {
        private rtgui_PmWidget _widget;

        public button()
        {
            _widget = new rtgui_PmWidget(this);
        }

        public rtgui_PmWidget PmWidget
        {
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
            get
            {
                return _widget;
            }
        }

        // A Text change alone does not repaint a plain Control.
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        public StringBuilder getCreateCode()
        {
            StringBuilder createstr = new StringBuilder();
            // rtgui_BaseWidget draws the preview from its Align and font: write the same ones.
            PmWidget.Align = Align;
            PmWidget.FontSize = (int)font;
            createstr.Append(BaseProperty.CppBaseProperty(this, PmWidget));
            // Empty text emits no setLabel call. Quotes, backslashes and line breaks in the text
            // are escaped for the C string literal.
            if (this.Text.Length > 0)
            {
                createstr.AppendLine("    " + this.Name + "->setLabel(\"" + this.Text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\");");
            }
            // Parent must be set, or this throws.
            createstr.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return createstr;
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
                return "Button";
            }
        }
    }
}
