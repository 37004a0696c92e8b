/*
 * Draws a circular arc on a LineBase-derived control and clips the control to that arc. The circle
 * is given by centre X, Y and radius R, so its bounding square starts at (X−R, Y−R) and has side
 * 2R. Start_angle is passed to GDI+ as the start angle and End_angle as the sweep angle, both in
 * degrees clockwise from the positive x-axis. Each property setter stores its value and calls
 * Refresh, so the paint handler redraws the arc and rebuilds the Region from the current values.
 */
namespace Library
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;

    public class MyArc : LineBase
    {
        private float x = 100;
        private float y = 100;
        private float r = 100;
        /// <summary>
        /// With both angles at their default of 180, the arc starts at the leftmost point of the
        /// circle and sweeps 180 degrees clockwise through the top to the rightmost point.
        /// </summary>
        private float start_angle = 180;
        private float end_angle = 180;
        private Color line_color = Color.Black;
        private IContainer components;
        
        public MyArc()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Builds a closed figure from the arc and the straight chord joining its two ends, and
        /// makes that figure the control's Region. This limits the visible and clickable area to
        /// the figure. The path is disposed once the Region has been built from it.
        /// </summary>
        private void RegionControl()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(this.x-this.r,this.y-this.r, this.r*2, this.r*2, start_angle,end_angle);
            path.CloseFigure();
            Region region = new Region(path);
            path.Dispose();
            this.Region = region;
        }

        protected override void LineBase_Paint(object sender, PaintEventArgs e)
        {
            // A new pen is made on every paint so it picks up the current Thickness, and the old
            // one is disposed first.
            this.pen?.Dispose();
            this.pen = new Pen(this.ForeColor, this.Thickness);
            if (this.AntiAlias)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            // Line_color overrides the ForeColor the pen was created with, so ForeColor never
            // shows in the drawn arc.
            pen.Color = line_color;
            e.Graphics.DrawArc(pen, this.x - this.r, this.y - this.r, this.r * 2, this.r * 2, start_angle, end_angle);
            this.BackColor = Color.Transparent;

            // The Region is rebuilt after each paint so it follows changes to X, Y, R or the
            // angles.
            RegionControl();
        }
        public float X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
                Refresh();
            }
        }

        public float Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
                Refresh();
            }
        }

        public float R
        {
            get
            {
                return this.r;
            }
            set
            {
                this.r = value;
                Refresh();
            }
        }

        public float Start_angle
        {
            get
            {
                return this.start_angle;
            }
            set
            {
                this.start_angle = value;
                Refresh();
            }
        }

        public float End_angle
        {
            get
            {
                return this.end_angle;
            }
            set
            {
                this.end_angle = value;
                Refresh();
            }
        }

        public Color Line_color
        {
            get
            {
                return this.line_color;
            }
            set
            {
                this.line_color = value;
                Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)){
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
