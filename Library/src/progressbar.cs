/*
 * Design-time progress bar whose properties live in an rtgui_PmWidget; getCreateCode writes
 * BaseProperty's common lines for it and then the line adding it to its parent.
 */
using System.Text;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Design-time progress bar; only its creation code.
    /// </summary>
    public class progressbar : UserControl, RTGUIBase.rtgui_widget
    {
        private rtgui_PmWidget _widget;

        public progressbar()
        {
            // The PmWidget is tied to this control, so changing its Align, font or other settings
            // invalidates the control.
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

        public StringBuilder getCreateCode()
        {
            StringBuilder createstr = new StringBuilder();
            createstr.Append(BaseProperty.CppBaseProperty(this, PmWidget));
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
                // Cased differently from the class name; getType reports this string, not the C#
                // type name.
                return "ProgressBar";
            }
        }
    }
}
