/*
 * A WinForms user control that represents a canvas widget. It keeps an rtgui_PmWidget built around
 * itself and produces generated creation code from its base properties plus an add-widget call
 * tied to its parent's type and name.
 */
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Library
{
    [ToolboxBitmap(typeof(Canvas), "rtgui_canvas.bmp")]
    public class Canvas : UserControl, RTGUIBase.rtgui_widget
    {
        private rtgui_PmWidget _widget;
        private IContainer components;

        [Category("调用属性"), Description("bindtouch")]
        public string BindTouch
        { get; set; } = string.Empty;

        public Canvas()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // Painting all in WM_PAINT with optimized double buffering keeps redraws from
            // flickering.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);

            // 设置初始大小
            this.Size = new Size(100, 100);
        }

        public rtgui_PmWidget PmWidget
        {
            set
            {
                // Both the incoming and current widget go to SetPmWidget, and its return value
                // becomes the stored widget.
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
            // Parent is dereferenced, so the control must already sit inside a parent or this
            // throws a NullReferenceException.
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
                // A fixed type tag, independent of the control's Name.
                return "Canvas";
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
            components = new Container();
        }
    }
}
