/*
 * Extends the Windows Forms combo box with a string item list, an rtgui font choice and two
 * callback names, and writes the C code that recreates it under rtgui. getItemsCode writes the
 * static item array named after the control, and getHeaderCode adds the control's pointer to a
 * shared declaration. getEventCode writes empty handler stubs, and getCreateCode builds the widget
 * from that array and those handlers. The control saves and restores itself through ISerializable,
 * with GetObjectData and the deserialising constructor using the same keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;
using Library;
using System.Design;
using System.Drawing;
using System.Data;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Library
{
    /// <summary>
    /// 下拉列表框控件，由下拉列表框和静态文本框组合而成。
    /// 用户可以从所能看到的下拉列表框中选取一个框，确认选中字符后，输入框内会出现所选定的内容。
    /// 当用户选中下拉列表框中某项时，就会产生combobox onselected事件。
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
    
    public class combobox : ComboBox, RTGUIBase.rtgui_widget, ISerializable 
    {
        /// <summary>
        /// The chosen rtgui font. DEFAULT adds no font line to the generated code; any other value
        /// is emitted as its integer value.
        /// </summary>
        private RTGUI_FONT use_font = RTGUI_FONT.DEFAULT;   //使用字体
        /// <summary>
        /// The last array given to CombbItems. Items is filled from it, but getItemsCode reads
        /// Items, not this array.
        /// </summary>
        private string[] stringsValue;
        private IContainer components = null;
        string event_func = String.Empty;
        /// <summary>
        /// Name of the on-selected callback. When blank, there is no stub and no
        /// rtgui_combobox_set_onselected call.
        /// </summary>
        string onselected_func = String.Empty; 

        public combobox()
            : base()
        {
            InitializeComponent();
            // The items must exist before SelectedIndex is set to 0, because that index would
            // otherwise be out of range.
            CombbItems = new string[] { "选项1", "选项2" };
            this.SelectedIndex = 0;
            // The font size comes from the rtgui font setting, which is still DEFAULT at this
            // point.
            this.Font = new System.Drawing.Font("宋体", rtgui_font.font_size(this.font));
            this.BackColor = System.Drawing.Color.FromArgb(255, 212, 208, 200); 
            this.ForeColor = Color.Black;
        }

        /// <summary>
        /// Runs the default constructor first, so every value below overwrites a default.
        /// CombbItems is restored before SelectedIndex so that the saved index refers to the saved
        /// items. Width and Height are applied after Size and take its place.
        /// </summary>
        public combobox(SerializationInfo info, StreamingContext context)
            : this()
        {
            Text = (string)info.GetValue("Text", typeof(string));
            Location = (Point)info.GetValue("Location", typeof(Point));
            Size = (Size)info.GetValue("Size", typeof(Size));
            BackColor = (Color)info.GetValue("BackColor", typeof(Color));
            ForeColor = (Color)info.GetValue("ForeColor", typeof(Color));
            Width = (int)info.GetValue("Width", typeof(int));
            Height = (int)info.GetValue("Height", typeof(int));
            CombbItems = (string[])info.GetValue("CombbItems", typeof(string[]));
            // The key is "SelectIndex", matching GetObjectData, not the property name.
            SelectedIndex = (int)info.GetValue("SelectIndex", typeof(int));
            font = (RTGUI_FONT)info.GetValue("font", typeof(RTGUI_FONT));
            Event_func = (string)info.GetValue("Event_func", typeof(string));
            Onselected_func = (string)info.GetValue("Onselected_func", typeof(string));
        }

        [Category("外观")]
        [Description("设置字体大小")]
        public RTGUI_FONT font
        {
            get { return use_font; }
            set
            {
                use_font = value;
                // Reads back through the getter, so the new font size is used; the family stays
                // "宋体".
                this.Font = new System.Drawing.Font("宋体", rtgui_font.font_size(this.font));
                this.Invalidate();
            }
        }

        [Category("外观")]
        [Description("设置combobox的选项")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string[] CombbItems
        {
            get { return stringsValue; }
            set
            {
                // A null array shows a message and leaves the old items and array in place. A
                // valid array replaces Items completely.
                if (value != null)
                {
                    this.stringsValue = value;
                    this.Items.Clear();
                    this.Items.AddRange(this.stringsValue);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("输入的菜单值格式无效！", "系统提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                this.Invalidate();
            }
        }

        [CategoryAttribute("事件"), DescriptionAttribute("事件回调函数，可处理控件所有事件")]
        public String Event_func
        {
            set { event_func = value; }
            get { return event_func; }
        }

        [CategoryAttribute("事件"), DescriptionAttribute("下拉列表框onbutton事件，选择状态改变时发生")]
        public String Onselected_func
        {
            set { onselected_func = value; }
            get { return onselected_func; }
        }


        /// <summary>
        /// Appends a static C array of rtgui_listbox_item named after the control, with one entry
        /// per item and RT_NULL as the second field. With no items, a single entry holding the
        /// control's name is written, so the array that getCreateCode sizes with sizeof is never
        /// empty. Returns the same builder it was given.
        /// </summary>
        public StringBuilder getItemsCode(StringBuilder strbuilder)
        {
            strbuilder.Append("/*the items for " + this.Name + "*/" + Environment.NewLine);
            strbuilder.Append("static struct rtgui_listbox_item " + this.Name + "_items[] =" + Environment.NewLine);
            strbuilder.Append("{" + Environment.NewLine);
            if (Items.Count > 0)
            {
                foreach (String s in Items)
                {
                    // Backslashes and double quotes in the item text are escaped for the C string.
                    strbuilder.Append("{\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",RT_NULL}," + Environment.NewLine);
                }
            }
            else
            {
                strbuilder.Append("{\"" + this.Name + "\",RT_NULL}," + Environment.NewLine);
            }
            strbuilder.Append("};" + Environment.NewLine);
            return strbuilder;
        }

        /// <summary>
        /// Writes a stub only for a callback name that is neither null nor blank, and whitespace
        /// counts as blank. The event stub passes the event on to rtgui_combobox_event_handler and
        /// returns its result. The on-selected stub is an empty void function.
        /// </summary>
        public StringBuilder getEventCode(StringBuilder strbuilder)
        {
            if (event_func != null && event_func.Trim() != string.Empty)
            {
                strbuilder.Append(Environment.NewLine + Environment.NewLine + "/**" + Environment.NewLine);
                strbuilder.Append("* @function name :" + event_func + Environment.NewLine);
                strbuilder.Append("* @param : *object: object pointer" + Environment.NewLine);
                strbuilder.Append("* @param : *event: event pointer" + Environment.NewLine);
                strbuilder.Append("* @return : rt_bool_t" + Environment.NewLine);
                strbuilder.Append("* @note :the combobox event handle function of " + this.Name + Environment.NewLine);
                strbuilder.Append("**/" + Environment.NewLine);
                strbuilder.Append("static rt_bool_t " + event_func + "(struct rtgui_object *object, struct rtgui_event *event)" + Environment.NewLine);
                strbuilder.Append("{" + Environment.NewLine);
                strbuilder.Append("/* add your code here */" + Environment.NewLine + Environment.NewLine);
                strbuilder.Append("return rtgui_combobox_event_handler(object,event);" + Environment.NewLine);
                strbuilder.Append("}" + Environment.NewLine);
            }
            if (onselected_func != null && onselected_func.Trim() != string.Empty)
            {
                strbuilder.Append(Environment.NewLine + Environment.NewLine + "/**" + Environment.NewLine);
                strbuilder.Append("* @function name :" + onselected_func + Environment.NewLine);
                strbuilder.Append("* @param : *widget: rtgui_widget pointer" + Environment.NewLine);
                strbuilder.Append("* @param : *event: event pointer" + Environment.NewLine);
                strbuilder.Append("* @return : void" + Environment.NewLine);
                strbuilder.Append("* @note :the combobox on_selected function of " + this.Name + Environment.NewLine);
                strbuilder.Append("**/" + Environment.NewLine);
                strbuilder.Append("static void " + onselected_func + "(struct rtgui_object *object, struct rtgui_event *event)" + Environment.NewLine);
                strbuilder.Append("{" + Environment.NewLine);
                strbuilder.Append("/* add your code here */" + Environment.NewLine + Environment.NewLine);
                strbuilder.Append("}" + Environment.NewLine);
            }
            
            return strbuilder;
        }

        /// <summary>
        /// Index 0 starts a new rtgui_combobox pointer declaration, and later indexes append to it.
        /// For controls a and b with indexes 0 and 1, the text becomes "struct rtgui_combobox
        /// *a,*b". No terminator is written here.
        /// </summary>
        public StringBuilder getHeaderCode(StringBuilder strbuilder, int index)
        {
            if (index == 0)
            {
                strbuilder.Append(Environment.NewLine + "struct rtgui_combobox *" + this.Name);
            }
            else
            {
                strbuilder.Append(",*" + this.Name);
            }
            return strbuilder;
        }

        /// <summary>
        /// Wraps the statements in braces so that the local rect stays in its own block. The rect
        /// comes from the designer position and size and is converted to device coordinates through
        /// the parent widget. It is then passed to rtgui_combobox_create together with the item
        /// count, computed as sizeof the array divided by the size of one element. That array comes
        /// from getItemsCode, whose output must precede this code. Requires a parent.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder code = new StringBuilder();
            String line = String.Empty;
            code.Append(Environment.NewLine + "/* " + this.Name + " Create */" + Environment.NewLine);
            code.Append("{" + Environment.NewLine);

            line = String.Format("RTGUI_RECT(rect,{0},{1},{2},{3});", this.Location.X, this.Location.Y, this.Width, this.Height) + Environment.NewLine;
            code.Append(line);

            line = String.Format("rtgui_widget_rect_to_device(RTGUI_WIDGET({0}),&rect);", this.Parent.Name);
            code.Append(line);

            line = this.Name + String.Format("=rtgui_combobox_create({0}_items," +
                "sizeof({1}_items) / sizeof({2}_items[0]),&rect);", this.Name, this.Name, this.Name) + Environment.NewLine;
            code.Append(line);

            // Only red, green and blue are written; the alpha of BackColor is dropped.
            line = String.Format("RTGUI_WIDGET_BACKGROUND({0}) = RTGUI_RGB({1}, {2}, {3});",
                this.Name, this.BackColor.R, this.BackColor.G, this.BackColor.B) + Environment.NewLine;
            code.Append(line);

            if (this.font != RTGUI_FONT.DEFAULT)
            {
                line = String.Format("RTGUI_WIDGET_FONT({0}) = rtgui_font_refer(\"hz\", {1});",
              this.Name, (int)this.font) + Environment.NewLine;
                code.Append(line);
            }

            // Handlers are hooked under the same non-blank rule as in getEventCode, so each stub
            // written there is also attached here.
            if (event_func != null && event_func.Trim() != string.Empty)
            {
                line = "rtgui_object_set_event_handler(RTGUI_OBJECT(" + this.Name + "), " + event_func + ");" + Environment.NewLine;
                code.Append(line);
            }
            if (onselected_func != null && onselected_func.Trim() != string.Empty)
            {
                line = "rtgui_combobox_set_onselected(" + this.Name + "," + onselected_func + ");" + Environment.NewLine;
                code.Append(line);
            }

            // Adds the widget to the parent container named after the parent control.
            line = String.Format("rtgui_container_add_child(RTGUI_CONTAINER({0}), RTGUI_WIDGET({1})); ", this.Parent.Name, this.Name) + Environment.NewLine;
            code.Append(line);
            code.Append("}");

            return code;

        }

        /// <summary>
        /// These keys must match the ones read in the deserialising constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Text", Text);
            info.AddValue("Size", Size);
            info.AddValue("Location", Location);
            info.AddValue("Width", Width);
            info.AddValue("Height", Height);
            info.AddValue("BackColor", BackColor);
            info.AddValue("ForeColor", ForeColor);
            info.AddValue("CombbItems", CombbItems);
            info.AddValue("SelectIndex", SelectedIndex);
            info.AddValue("font", font);
            info.AddValue("Event_func", Event_func);
            info.AddValue("Onselected_func", Onselected_func);
        }

        public String getName { get { return this.Name; } }
        public String getType { get { return "combobox"; } }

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
