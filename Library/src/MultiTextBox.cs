/*
 * Provides a designer control that previews wrapped multi-line text and emits C++ code that
 * recreates it. OnPaint picks one of two paths from PmWidget.font. A font ending in .ttf, or equal
 * to 点阵, is drawn with TextRenderer and wrapped by measured width. Any other font gets a
 * pre-rendered bitmap from AddWidgetStr.SetFntByStream, which is cut into strips, one per row.
 * Both paths space rows RowHeight pixels apart and centre the first row within it. getCreateCode
 * turns the same Textd and RowHeight into addText and setRowHeight calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;

namespace Library
{
    [Serializable, ToolboxBitmap(typeof(RichTextBox))]
    public class MultiTextBox : UserControl, rtgui_widget
    {
        #region # Attribute #
        private rtgui_PmWidget _widget;
        private IContainer components;
        public MultiTextBox()
        {
            InitializeComponent();
            // _widget must exist before any property is set, because the RowHeight setter reads
            // PmWidget.FontSize. The field's initial value of 20 never goes through that setter,
            // so it is not clamped.
            _widget = new rtgui_PmWidget(this);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Size = new System.Drawing.Size(100, 20);
        }


        public rtgui_PmWidget PmWidget
        {
            get { return this._widget; }
            set
            {
                // The stored widget becomes whatever AddWidgetStr.SetPmWidget returns when given
                // the new widget and the current one.
                this._widget = AddWidgetStr.SetPmWidget(value, this._widget);
            }
        }
        /// <summary>
        /// Setting RowHeight raises it to at least PmWidget.FontSize. With a FontSize of 16,
        /// setting 12 stores 16, while setting 24 stores 24. Either way the control repaints.
        /// </summary>
        private int rowHeight = 20;
        [Category("外观"), Description("行高")]
        public int RowHeight { get { return rowHeight; } set { this.rowHeight = value > PmWidget.FontSize ? value : PmWidget.FontSize; Invalidate(); } }

        /// <summary>
        /// Textd may be null or empty, and OnPaint then draws nothing.
        /// </summary>
        string textd = string.Empty;
        [Category("文本"), Description("控件文本")]
        public string Textd { get { return textd; } set { textd = value; Invalidate(); } }
        #endregion
        #region # protected override void OnPaint(PaintEventArgs e) #
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            System.Drawing.Graphics g = e.Graphics;

            if (Textd != null && Textd.Length > 0)
            {
                if (PmWidget.font.ToLower().EndsWith(".ttf") || "点阵" == PmWidget.font)
                {
                    System.Drawing.Font font = PmWidget.GetCtrlFont;
                    // The & is doubled so that TextRenderer shows it literally rather than taking
                    // it as a mnemonic prefix. All widths are measured on this doubled text.
                    string content = Textd.Replace("&", "&&");
                    System.Drawing.Size mSize = TextRenderer.MeasureText(content, font);
                    ///垂直居中行高减字体高
                    System.Drawing.Point startPoint = new System.Drawing.Point(0, rowHeight - mSize.Height > 0 ? (rowHeight - mSize.Height) / 2 : 0);
                    string displayStr = string.Empty;
                    string rest = content;
                    // remaining starts as each line and drops one character for each one drawn, so
                    // after a row rest holds what is left of that line.
                    string remaining = string.Empty;
                    int linecount = 0;
                    ///先拆分换行
                    foreach (string line in content.Split(new[] { "\r\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Lines come from splitting on CRLF with empty entries removed, so blank
                        // lines produce no row.
                        rest = remaining = line;
                        // The row loop runs at most (measured width / Width) + 2 times and stops
                        // early once rest is empty. At a Width of 100, a line measuring 250 px
                        // gets at most 4 rows.
                        mSize = TextRenderer.MeasureText(rest, font);
                        ///再分行
                        for (int i = 0; i <= mSize.Width / this.Width + 1 && rest.Length > 0; i++)
                        {
                            displayStr = string.Empty;
                            int restLength = rest.Length;
                            int charWidth = 0;
                            for (int j = 0; j < restLength; j++)
                            {
                                // Character width is estimated rather than measured: 16 px for
                                // code points in this CJK ideograph range, and 8 px for everything
                                // else.
                                if (rest[j] >= '\u4e00' && rest[j] <= '\u9fbb')
                                {
                                    charWidth = 16;
                                }
                                else
                                {
                                    charWidth = 8;
                                }
                                System.Drawing.Size textSize = TextRenderer.MeasureText(displayStr, font);
                                // The row is full when the measured width already taken plus the
                                // estimate would exceed Width. At a Width of 100 with 90 px taken,
                                // an 8 px letter still fits but a 16 px ideograph does not. If
                                // even the first character fails, nothing is consumed and only the
                                // row cap ends the loop.
                                if (textSize.Width + charWidth > this.Width)
                                {
                                    break;
                                }
                                displayStr += rest[j];
                                ///下一行显示从这里
                                remaining = remaining.Length >= 1 ? remaining.Substring(1) : remaining;
                                // A lone newline left after the CRLF split ends the row, after it
                                // has been added to that row.
                                if (rest[j] == '\n')
                                {
                                    break;
                                }
                            }

                            rest = remaining;

                            TextRenderer.DrawText(g, displayStr, font, startPoint, this.ForeColor);
                            linecount++;
                            // Each drawn row moves the next one down by rowHeight, whatever the
                            // text height.
                            startPoint = new System.Drawing.Point(startPoint.X, startPoint.Y + rowHeight);
                        }
                    }
                }
                else
                {
                    System.Drawing.Bitmap bmp = AddWidgetStr.SetFntByStream(this.Textd, PmWidget);
                    if (bmp == null)
                    {
                        // Without a bitmap, nothing beyond the base paint is drawn.
                        return;
                    }
                    System.Drawing.Size bmpSize = bmp.Size;
                    //垂直居中行高减字体高
                    System.Drawing.Point startPoint = new System.Drawing.Point(0, rowHeight - bmpSize.Height > 0 ? (rowHeight - bmpSize.Height) / 2 : 0);
                    System.Drawing.Size rectSize = new System.Drawing.Size(this.Width, bmpSize.Height);
                    int sourceX = 0;
                    // Math.Max keeps the divisor at 1 or more when Width is under 8, because the
                    // slice width is then 0. A 300 px bitmap at a Width of 100, with a slice of
                    // 96, gives 300/96 + 1 = 4 strips.
                    for (int i = 0; i <= bmpSize.Width / Math.Max(this.Width - this.Width % 8, 1); i++)
                    {
                        // The slice width is the width rounded down to a multiple of 8, and each row
                        // reads on from the last. At Width 100, row 2 reads from x 192, 96 px wide.
                        sourceX = (this.Width - this.Width % 8) * i;
                        System.Drawing.Size displayRectSize = new System.Drawing.Size(this.Width - (this.Width % 8), rectSize.Height);
                        // Each strip is copied at pixel scale to x 0, one rowHeight below the
                        // strip before it.
                        g.DrawImage(bmp, new System.Drawing.Rectangle(new System.Drawing.Point(0, startPoint.Y + rowHeight * i), displayRectSize), new System.Drawing.Rectangle(new System.Drawing.Point(sourceX, 0), displayRectSize), System.Drawing.GraphicsUnit.Pixel);
                    }
                }
            }

        }
        #endregion

        #region # Code #
        public StringBuilder getCreateCode()
        {
            StringBuilder code = new StringBuilder();
            // Shared property code from BaseProperty.CppBaseProperty comes first. The text and
            // row-height calls follow, each indented four spaces and called on the control's Name.
            code.Append(BaseProperty.CppBaseProperty(this, PmWidget));
            // Textd is written as a C string literal, its quotes, backslashes and line breaks escaped.
            code.AppendLine("    " + this.Name + "->addText(\"" + Textd.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\");");
            code.AppendLine(string.Format("{0}{1}->setRowHeight({2});", "    ", this.Name, RowHeight));
            return code;
        }
        public string getName
        {
            get { return this.Name; }
        }
        public string getType
        {
            // A fixed string naming the widget type, independent of the control's Name.
            get { return "MultiTextBox"; }
        }
        #endregion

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
