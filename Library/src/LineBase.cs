using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// 填充方式
    /// </summary>
    public enum FillMode
    {
        填充,
        不填充
    }

    /// <summary>
    /// Base of the line shapes: holds the pen settings and calls LineBase_Paint on Paint. The
    /// shapes set a transparent BackColor while painting, so the control allows one.
    /// </summary>
    public abstract class LineBase : Control
    {
        /// <summary>
        /// Pen of the last paint; each shape creates it from Thickness.
        /// </summary>
        protected Pen pen;

        private int thickness = 1;

        [Description("线宽"),
        Category("外观")]
        public int Thickness
        {
            get { return thickness; }
            set { thickness = value; Refresh(); }
        }

        private bool antiAlias;

        [Description("抗锯齿"),
        Category("外观")]
        public bool AntiAlias
        {
            get { return antiAlias; }
            set { antiAlias = value; Refresh(); }
        }

        protected LineBase()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Paint += LineBase_Paint;
        }

        protected abstract void LineBase_Paint(object sender, PaintEventArgs e);
    }
}
