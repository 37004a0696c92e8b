using System.Drawing;
using System.Drawing.Drawing2D;
using RTGUIBase;

namespace Library
{
	public class rtgui_draw
	{
		//----------------------------------------------------//
		// 函数名	：rtgui_draw_border
		// 类型		：公有
		// 功能		：绘制边框
		// 参数		：g				----绘图GDI
		//		  ：rect			----区域
		//		  ：style			----风格
		// 返回		：
		//		修改时间	：2008-10-13
		//----------------------------------------------------//
		public static void rtgui_draw_border(Graphics g,Rectangle rect,RTGUI_BORDER_STYLE style)
		{
			switch( style )
			{
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_RAISE: // raise
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(255,255,255),Color.FromArgb(0,0,0));
					// The inner ring is drawn one pixel inside the outer one, so the two one-pixel
					// shaded rings nest to give a two-pixel 3D edge.
					rect = rtgui_rect_inflate(rect,-1);
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(192,192,192),Color.FromArgb(127,127,127));
					break; 
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_SUNKEN: // sunken
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(127,127,127),Color.FromArgb(255,255,255));
					rect = rtgui_rect_inflate(rect,-1);
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(0,0,0),Color.FromArgb(192,192,192));
					break; 
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_BOX: // box
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(127,127,127),Color.FromArgb(255,255,255));
					rect = rtgui_rect_inflate(rect,-1);
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(255,255,255),Color.FromArgb(127,127,127));
					break; 
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_SIMPLE: // flat
					using (Pen p = new Pen(Color.FromArgb(192,192,192))) g.DrawRectangle(p,rect);
					break; 
				// The extra style is a single black frame, with no inner ring.
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_EXTRA: // extra
					using (Pen p = new Pen(Color.FromArgb(0,0,0))) g.DrawRectangle(p,rect);
					break; 
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_STATIC: // static
					rtgui_draw_shaded_rect(g,rect,Color.FromArgb(127,127,127),Color.FromArgb(255,255,255));
					break; 
				// The none style draws nothing here, and neither does any other unlisted
				// style.
				case RTGUI_BORDER_STYLE.RTGUI_BORDER_NONE:
				default:
					break; 
			}
		}

		//----------------------------------------------------//
		// 函数名	：rtgui_draw_shaded_rect
		// 类型		：公有
		// 功能		：绘制3D矩形
		// 参数		：g				----绘图GDI
		//		  ：rect			----区域
		//		  ：c1			----左边和上边
		//		  ：c2			----右边和下边
		// 返回		：
		//		修改时间	：2008-10-13
		//----------------------------------------------------//
		public static void rtgui_draw_shaded_rect(Graphics g,Rectangle rect,Color c1,Color c2)
		{
			// lt
			Pen p = new Pen(c1);
			g.DrawLine(p,rect.X,rect.Y,rect.X,rect.Y+rect.Height);
			g.DrawLine(p,rect.X+1,rect.Y,rect.X+rect.Width,rect.Y);
			// rb
			p.Dispose();
			p = new Pen(c2);
			// The right and bottom lines are drawn after the left and top ones, so c2 covers the
			// shared corners. The right edge sits at X+Width-1, so for (0,0,10,10) it is column 9.
			g.DrawLine(p,rect.X+rect.Width-1,rect.Y,rect.X+rect.Width-1,rect.Y+rect.Height);
			g.DrawLine(p,rect.X,rect.Y+rect.Height-1,rect.X+rect.Width,rect.Y+rect.Height-1);
			p.Dispose();
		}

		//----------------------------------------------------//
		// 函数名	：rtgui_rect_inflate
		// 类型		：公有
		// 功能		：调整矩形大小
		// 参数		：rect			----矩形
		//			：d				----每边扩展象素(负数为缩小)
		// 返回		：调整后的矩形
		//		修改时间	：2008-10-13
		//----------------------------------------------------//
		public static Rectangle rtgui_rect_inflate(Rectangle rect,int d)
		{
			// Each side moves by d, so width and height change by 2*d. For example, (10,10,20,20)
			// with d=-1 gives (11,11,18,18); a positive d grows the rectangle.
			rect.X -= d;
			rect.Width += 2*d;
			rect.Y -= d;
			rect.Height += 2*d;
			return rect;
		}

		//----------------------------------------------------//
		// 函数名	：rtgui_draw_focus_rect
		// 类型		：公有
		// 功能		：绘制焦点小矩形
		// 参数		：g				----绘图GDI
		//		  ：rect			----区域
		//		  ：c			----颜色
		// 返回		：
		//		修改时间	：2016-01-12
		//----------------------------------------------------//
		public static void rtgui_draw_focus_rect(Graphics g,Rectangle rect,Color c)
		{
			Pen p = new Pen(c);
			p.DashStyle = DashStyle.Dot;
			// The end points use Width-1 and Height-1, so the dotted frame stays inside rect. For
			// (0,0,10,10) it runs from 0 to 9.
			g.DrawLine(p,rect.X,rect.Y,rect.X+rect.Width-1,rect.Y);
			g.DrawLine(p,rect.X,rect.Y+rect.Height-1,rect.X+rect.Width-1,rect.Y+rect.Height-1);
			g.DrawLine(p,rect.X,rect.Y,rect.X,rect.Y+rect.Height-1);
			g.DrawLine(p,rect.X+rect.Width-1,rect.Y,rect.X+rect.Width-1,rect.Y+rect.Height-1);
			p.Dispose();
		}

		public static void rtgui_draw_selected(Graphics g,Rectangle rect)
		{
            Pen p = new Pen(Color.FromArgb(192, 192, 192));
            Brush brush = new SolidBrush(Color.FromArgb(192, 192, 192));

            // The fill is inset 3 pixels on the left, 2 on the right, 1 on top and 2 at the
            // bottom. A 20-pixel width gives 15 pixels, from X+3 to X+17.
            g.FillRectangle(brush, rect.X+3,rect.Y+1,rect.Width-5,rect.Height-3);
            p.Dispose();
            brush.Dispose();
		}

	}
}
