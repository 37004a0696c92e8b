/*
 * Draws a pie wedge as a control whose visible and mouse-sensitive area is cut down to that wedge.
 * Each property setter stores its value and calls Refresh, so any change repaints at once. The
 * paint override fills the wedge when Mode is 填充, outlines it with Line_color, and then rebuilds
 * the control Region from the same R and angles. OnResize derives R from the control's smaller
 * side and recomputes the centre fields, so the control's size drives the drawing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    public class Pie : LineBase
    {
        /// <summary>
        /// 圆心x座标
        /// </summary>
        private int x;
        /// <summary>
        /// Holds the centre x in the parent's coordinates. OnResize sets it from Location and R;
        /// the paint code does not read it.
        /// </summary>
        public int X
        {
            get { return x; }
            set { x = value; Refresh(); }
        }

        /// <summary>
        /// 圆心y座标
        /// </summary>
        private int y;
        public int Y
        {
            get { return y; }
            set { y = value; Refresh(); }
        }

        /// <summary>
        /// 半径
        /// </summary>
        private int r;

        /// <summary>
        /// Radius used by both painting and the Region. OnResize overwrites it on every resize, so
        /// a value set here lasts only until the next resize.
        /// </summary>
        public int R
        {
            get { return r; }
            set { r = value; Refresh(); }
        }

        /// <summary>
        /// 起始角度
        /// </summary>
        private float start_angle = 180;
        /// <summary>
        /// Angle in degrees, measured clockwise from the positive x-axis, as GDI+ does.
        /// </summary>
        public float Start_angle
        {
            get { return start_angle; }
            set { start_angle = value; Refresh(); }
        }

        /// <summary>
        /// 截止角度
        /// </summary>
        private float end_angle = 90;

        /// <summary>
        /// Passed to FillPie, DrawPie and AddPie in their sweep-angle slot, so it is measured from
        /// Start_angle. With the defaults 180 and 90, the wedge runs from 180° to 270°, which is
        /// the upper-left quarter.
        /// </summary>
        public float End_angle
        {
            get { return end_angle; }
            set { end_angle = value; Refresh(); }
        }

        

        /// <summary>
        /// Only the value 填充 adds a fill. Any other value draws just the outline.
        /// </summary>
        private FillMode mode;

        public FillMode Mode
        {
            get { return mode; }
            set { mode = value; Refresh(); }
        }

        private System.Drawing.Color line_color = System.Drawing.Color.Red;

        public System.Drawing.Color Line_color
        {
            get { return this.line_color; }
            set { this.line_color = value; Refresh(); }
        }

        private System.Drawing.Color fill_color = System.Drawing.Color.Blue;

        public System.Drawing.Color Fill_color
        {
            get { return this.fill_color; }
            set { this.fill_color = value; Refresh(); }
        }


        /// <summary>
        /// Container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public Pie()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 重写绘画函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void LineBase_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Releases the pen left by the previous paint before replacing it, so only one pen is
            // held at a time.
            pen?.Dispose();
            // ForeColor is only the starting colour; it is replaced by Line_color before drawing.
            // Thickness sets the outline width.
            pen = new Pen(this.ForeColor, this.Thickness);
            // When AntiAlias is false, the Graphics keeps its default smoothing.
            if (AntiAlias == true)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            }
            // The fill is drawn before the outline so the outline stays on top of it.
            if (mode == FillMode.填充)
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fill_color))
                e.Graphics.FillPie(
                    brush,
                    1,
                    1,
                    R * 2 - 1,
                    R * 2 - 1,
                    Start_angle,
                    End_angle
                    );
            }

            pen.Color = Line_color;
            // Uses the same bounding square as the fill, starting at (1,1) with side 2R-1, so the
            // outline traces the filled edge.
            e.Graphics.DrawPie(
                        pen,
                        1,
                        1,
                        R * 2 - 1,
                        R * 2 - 1,
                        Start_angle,
                        End_angle
                        );

            // Setting BackColor here runs on every paint.
            BackColor = Color.Transparent;
            // Runs after drawing, so the clip shape always matches the angles and R just painted.
            RegionControl();
        }

        /// <summary>
        /// 控制控件区域
        /// </summary>
        private void RegionControl()
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // The path square starts at (0,0) with side 2R+2, one pixel wider on each side than
            // the drawn square. This keeps the outline's edge pixels inside the Region.
            gp.AddPie(0, 0, R * 2 + 2, R * 2 + 2, Start_angle, End_angle);
            System.Drawing.Region region = new Region(gp);
            gp.Dispose();
            // Pixels outside this wedge are neither shown nor hit by the mouse.
            Region = region;
        }

        /// <summary>
        /// 尺寸改变时更新半径和圆心
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // R comes from the smaller side, so the circle fits the control. For 100x60, R=28 and
            // the square spans 1 to 56.
            if (Width > Height)
            {
                // Assigning through the R property also triggers its own Refresh.
                R = Height / 2 - 2;
            }
            else
            {
                R = Width / 2 - 2;
            }
            // The fields are set directly, so the X and Y setters' Refresh is not triggered. For
            // Location (10,20) with R=28, the centre is (39,49).
            x = Location.X + R + 1;
            y = Location.Y + R + 1;
            // Repaints with the new R and centre, which also rebuilds the Region.
            Refresh();
        }

        #region Dispose & InitializeComponent

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose and not from a finalizer, and
            // only if they were created.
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

        #endregion
    }
}
