/*
 * Provides a plain designer panel that stands for a Container widget and writes the C++ statements
 * that create it. getCreateCode emits the construction, the rectangle from the designer bounds,
 * the foreground and background colours and an optional background image. It finishes with the
 * call that adds the container to its parent.
 */
using System;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Library
{ 
    /// <summary>
    ///   容器分隔符类
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(DevComponents.DotNetBar.Controls.CollapsibleSplitContainer))]
    public class container : Panel, rtgui_widget
    {
        rtgui_PmWidget _widget; 
        private IContainer components = null;

        public container()
            : base()
        {
            InitializeComponent();
            this._widget = new rtgui_PmWidget(this);
            this.Size = new Size(100, 100);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoScroll = false;
        }

        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }
            // The stored widget becomes whatever AddWidgetStr.SetPmWidget returns for the new and
            // current values.
            set { _widget = AddWidgetStr.SetPmWidget(value, _widget); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Emits the statements in a fixed order and ends with the add-to-parent line. That line
        /// reads the parent's type name and Name, so the control needs a parent.
        /// </summary>
        public StringBuilder getCreateCode()
        {
            StringBuilder code = new StringBuilder();
            //定义变量
            String line = String.Empty;

            //生成代码
            code.Append(Environment.NewLine + "/* " + this.Name + " Create */" + Environment.NewLine);
            line = this.Name + "= new Container();" + Environment.NewLine;
            code.Append(line);

            // Position and size come straight from the designer Location, Width and Height.
            line = String.Format(this.Name + "->setRect(Rect({0},{1},{2},{3}));",
                this.Location.X, this.Location.Y, this.Width, this.Height) + Environment.NewLine;
            code.Append(line);

            //前景色
            line = AddWidgetStr.Cpp_returnStrBg_FrColor(this.Name, this.ForeColor, false);
            code.Append(line);

            //背景色
            line = AddWidgetStr.Cpp_returnStrBg_FrColor(this.Name, this.BackColor, true);
            code.Append(line);

            //图片设置
            if (this.BackgroundImage != null)
            {
                // Only the file name after the last backslash of PmWidget.PathBackImage is
                // written, so "images\bg.png" becomes "bg.png". A path with no backslash is used
                // whole, because LastIndexOf returns -1. A fully transparent BackColor (alpha 0)
                // turns the image into a transparent background through the helper; otherwise
                // setBackground is used.
                if (this.BackColor.A == 0)
                { code.Append(AddWidgetStr.Cpp_setTransparentBackgroundByBackColor(this.Name, PmWidget.PathBackImage.Substring(PmWidget.PathBackImage.LastIndexOf("\\") + 1))); }
                else
                {
                    line = String.Format("{0}->setBackground(getImage(\"{1}\"));",
                      this.Name, PmWidget.PathBackImage.Substring(PmWidget.PathBackImage.LastIndexOf("\\") + 1)) + Environment.NewLine;
                    code.Append(line);
                }
            }

            //添加子控件
            code.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
            return code;
        }

        public String getName { get { return this.Name; } }
        public String getType { get { return "Container"; } }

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
