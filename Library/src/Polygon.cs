/*
 * Draws a closed six-point polygon as a Windows Forms control, with a choice of solid, hatched or
 * no fill, and a dashed or solid outline with adjustable transparency. The appearance and vertex
 * setters store their value and call Invalidate, so the next paint picks up the change. OnPaint
 * builds a GraphicsPath from p1 to p6 in order, fills it according to FillPattern, and then
 * strokes it with a pen built from LineColor, LineAlpha, LineWidth and DashStyle. The name, event
 * and colour-name properties only hold values; nothing in this class reads them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Library
{
    /// <summary>
    /// The designer's toolbox image is looked up from resources tied to the Polygon type.
    /// </summary>
    [ToolboxBitmap(typeof(Polygon))]
    public class Polygon : System.Windows.Forms.Control
    {
        /// <summary>
        /// None leaves the shape unfilled and draws only the outline.
        /// </summary>
        public enum FillPatternStyle
        {
            Color,
            Hatch,
            None
        }

        #region 属性定义

        /// <summary>
        /// Decides whether isVisible writes through to Visible. While it is false, isVisible only
        /// stores the value.
        /// </summary>
        public bool isRuntime = false;

        /// <summary>
        /// Starts as Color, the enum's first member, so a new control is filled solid white.
        /// </summary>
        private FillPatternStyle _fillPattern;

        [Description("填充图案"),
        Category("外观")]
        public FillPatternStyle FillPattern
        {
          get { return _fillPattern; }
          set { _fillPattern = value; Invalidate(); }
        }

        private Color _FillColor = Color.White;

        [Description("填充颜色"),
        Category("外观")]
        public Color FillColor
        {
          get { return _FillColor; }
          set { _FillColor= value; Invalidate(); }
        }

        private HatchStyle _hatchStyle = System.Drawing.Drawing2D.HatchStyle.Cross;

        [Description("填充风格"),
        Category("外观")]
        public HatchStyle HatchStyle
        {
            get { return _hatchStyle; }
            set { _hatchStyle = value; Invalidate(); }
        }

        private Color _LineColor = Color.Black;

        [Description("边缘线色"),
        Category("外观")]
        public Color LineColor
        {
            get { return _LineColor; }
            set { _LineColor = value; Invalidate(); }
        }

        private int _LineWidth = 2;

        [Description("边缘线宽"),
        Category("外观")]
        public int LineWidth
        {
            get { return _LineWidth; }
            set { _LineWidth = value; Invalidate(); }
        }

        /// <summary>
        /// Starts as DashStyle.Solid, the enum's zero value.
        /// </summary>
        private DashStyle _dashStyle;

        [Description("边缘风格"),
        Category("外观")]
        public DashStyle DashStyle
        {
            get { return _dashStyle; }
            set { _dashStyle = value; Invalidate(); }
        }       

        private int _LineAlpha = 255;

        [Description("线色透明值0~255"),
        Category("外观")]
        public int LineAlpha
        {
          // Passed to Color.FromArgb at paint time, which throws for values outside 0 to 255. That
          // makes OnPaint fail, not this setter.
          get { return _LineAlpha; }
          set { _LineAlpha = value; Invalidate(); }
        }

        /// <summary>
        /// Vertices are in the control's client coordinates, so anything outside the control's
        /// bounds is clipped. The defaults form a hexagon within about 60 by 60 pixels.
        /// </summary>
        private Point _p1 = new Point(10, 10);

        public Point p1
        {
            get { return _p1; }
            set { _p1 = value; Invalidate(); }
        }

        private Point _p2 = new Point(50, 0);

        public Point p2
        {
            get { return _p2; }
            set { _p2 = value; Invalidate(); }
        }

        private Point _p3 = new Point(60, 30);

        public Point p3
        {
            get { return _p3; }
            set { _p3 = value; Invalidate(); }
        }

        private Point _p4 = new Point(50, 60);

        public Point p4
        {
            get { return _p4; }
            set { _p4 = value; Invalidate(); }
        }

        private Point _p5 = new Point(20, 50);

        public Point p5
        {
            get { return _p5; }
            set { _p5 = value; Invalidate(); }
        }
        private Point _p6 = new Point(10, 40);

        public Point p6
        {
            get { return _p6; }
            set { _p6 = value; Invalidate(); }
        }

        #endregion

        #region 构造函数

        public Polygon()
        {
            InitializeComponent();
        }

        #endregion

        #region 事件

        //是否可见
        private bool _visible=true;
        [Description("确定该控件是可见的还是隐藏的"),
        Category("行为")]
        public bool isVisible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                // Setting isRuntime to true later does not apply a value stored earlier. Only the
                // next isVisible assignment does.
                if (isRuntime)
                {
                    this.Visible = _visible;
                }
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            // The path, brush and pen are created fresh and disposed on each paint, so nothing is
            // held between paints.
            GraphicsPath gPath = new GraphicsPath();
            Point[] pts = new Point[] { 
                p1,p2,p3,p4,p5,p6   
            };
            // AddPolygon closes the figure, joining p6 back to p1 without a seventh point.
            gPath.AddPolygon(pts);

            Brush fillBrush = null;

            // With None, no case matches and fillBrush stays null, which skips the fill below.
            switch (this.FillPattern)
            {
                case FillPatternStyle.Color:
                    fillBrush = new SolidBrush(this.FillColor);
                    break;
                case FillPatternStyle.Hatch:
                    // FillColor colours the hatch lines here, while a Color fill uses it for the
                    // whole area.
                    fillBrush = new System.Drawing.Drawing2D.HatchBrush(this.HatchStyle, FillColor);
                    break;
            }
            if (fillBrush != null)
            {
                g.FillPath(fillBrush, gPath);
                fillBrush.Dispose();
            }
            // FromArgb takes the RGB of LineColor and replaces its alpha with LineAlpha. For
            // example, LineAlpha 128 with Black gives a half-transparent black outline.
            Pen drawPen = new Pen(Color.FromArgb(this.LineAlpha, this.LineColor));
            drawPen.Width = this.LineWidth;
            drawPen.DashStyle = this.DashStyle;

            // The outline is stroked after the fill so it is drawn over the fill's edge.
            g.DrawPath(drawPen, gPath);
            
            if (drawPen != null)
            {
                drawPen.Dispose();
            }
            gPath.Dispose();

            // Calling the base last raises the Paint event after the polygon is drawn, so handlers
            // draw over it.
            base.OnPaint(pe);
        }

        /// <summary>
        /// These strings and the flag below are only stored and returned; nothing in this class
        /// acts on them.
        /// </summary>
        private string _ClickEvent;
        public string ClickEvent
        {
            get { return _ClickEvent; }
            set { _ClickEvent = value; }
        }
        private string _DoubleEvent;
        public string DoubleEvent
        {
            get { return _DoubleEvent; }
            set { _DoubleEvent = value; }
        }

        private bool _bHaveAction;
        public bool bHaveAction
        {
            get
            {
                return _bHaveAction;
            }
            set
            {
                _bHaveAction = value;
            }
        }
        #endregion

        #region 动画属性

        /// <summary>
        /// This name property and the ones that follow, up to FillColorName, only hold text; they
        /// do not change how the control is drawn.
        /// </summary>
        private string _xName;
        public string xName
        {
            get { return _xName; }
            set { _xName = value; }
        }

        private string _yName;
        public string yName
        {
            get { return _yName; }
            set { _yName = value; }
        }

        private string _widthName;
        public string widthName
        {
            get { return _widthName; }
            set { _widthName = value; }
        }

        private string _heightName;
        public string heightName
        {
            get { return _heightName; }
            set { _heightName = value; }
        }


        private string _visibleName;
        public string visibleName
        {
            get { return _visibleName; }
            set { _visibleName = value; }
        }

        private string _FillColorName;
        public string FillColorName
        {
            get { return _FillColorName; }
            set { _FillColorName = value; }
        }

        /// <summary>
        /// Kept separately from FillColor. Setting this or oldFillColor changes neither FillColor
        /// nor the drawing.
        /// </summary>
        private Color _newFillColor = System.Drawing.Color.Red;

        public Color newFillColor
        {
            get { return _newFillColor; }
            set { _newFillColor = value; }
        }

        private Color _oldFillColor = System.Drawing.Color.DarkGray;

        public Color oldFillColor
        {
            get { return _oldFillColor; }
            set { _oldFillColor = value; }
        }
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container is disposed only when disposing is true, before the base
        /// control releases its own resources.
        /// </summary>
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
