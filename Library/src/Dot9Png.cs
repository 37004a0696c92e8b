/*
 * Draws a stretchable image whose outermost one-pixel border marks, with fully opaque runs, which
 * rows and columns may stretch. Each drawing path scans the four border lines for those runs and
 * turns them into corner points. It then copies nine source rectangles: four corners at fixed
 * size, four edge strips stretched along one axis, and a center stretched both ways. Draw9DotPng
 * paints straight onto the Graphics and clip rectangle of a PaintEventArgs held in the static
 * field e, so e must be assigned before Dot9DotPng runs. SetBgImg instead renders into a new
 * bitmap of a given size, which DrawImgWithImgFormat then paints and disposes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Library
{
    public class Dot9Png
    {
        /// <summary>
        /// Shared by every call: Draw9DotPng and DrawImgWithImgFormat overwrite it, and Dot9DotPng
        /// reads its Graphics and clip rectangle, so it holds the arguments of the most recent
        /// call.
        /// </summary>
        private static PaintEventArgs e;
        /// <summary>
        /// normal
        /// </summary>
        public static void Draw9DotPng(Image img,PaintEventArgs eCtrl)
        {
            // A null image draws nothing and leaves e unchanged, because the check comes before
            // the assignment.
            if (img == null) return;
            e = eCtrl;

            // A bound stays 0 if its edge has no matching transition; for example, an end stays 0
            // when an opaque run reaches the edge's last pixel with no transparent pixel after it.
            int topStartX=0, topEndX=0, leftStartY=0, rightStartY=0, leftEndY=0,
                rightEndY=0, bottomStartX=0, bottomEndX=0;

            // The image is copied into a Bitmap because GetPixel exists on Bitmap, not on Image;
            // the copy is what gets drawn and is disposed at the end.
            Bitmap temp = new Bitmap(img, img.Size);

            bool start = false;
            for (int i = 0; i < img.Height; i++)
            {
                Color pix = temp.GetPixel(0, i);

                // Only an alpha of exactly 255 starts a run and exactly 0 ends it.
                if (pix.A == 255 && !start)
                {
                    // With several opaque runs on one edge, later runs overwrite start and end, so
                    // the last run wins; a run that reaches the edge's final pixel sets only its
                    // start.
                    leftStartY = i;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    // The end is the last opaque index: for a run over rows 4..9, row 10 is
                    // transparent and the code stores 10 - 1 = 9.
                    leftEndY = i - 1;
                    start = false;
                }

            }


            start = false;
            for (int i = 0; i < img.Height; i++)
            {
                // The right column gives its own vertical run, which is later reconciled with the
                // left one.
                Color pix = temp.GetPixel(img.Width - 1, i);

                if (pix.A == 255 && !start)
                {
                    rightStartY = i;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    rightEndY = i - 1;
                    start = false;
                }

            }


            // The top edge gives the horizontal run, so topStartX and topEndX are x
            // positions.
            start = false;
            for (int i = 0; i < img.Width; i++)
            {
                Color pix = temp.GetPixel(i, 0);

                if (pix.A == 255 && !start)
                {
                    topStartX = i;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    topEndX = i - 1;
                    start = false;
                }

            }


            // The bottom edge gives a second horizontal run, so bottomStartX and bottomEndX
            // are x positions.
            start = false;
            for (int i = 0; i < img.Width; i++)
            {
                Color pix = temp.GetPixel(i, img.Height - 1);

                if (pix.A == 255 && !start)
                {
                    bottomStartX = i;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    bottomEndX = i - 1;
                    start = false;
                }

            }

            // Each pair of opposite edges is merged by keeping the smaller value in both, so the
            // four points line up on a grid; for example, topStartX 4 and bottomStartX 6 both
            // become 4.
            if (topStartX > bottomStartX)
                topStartX = bottomStartX;
            else
                bottomStartX = topStartX;

            if (leftStartY > rightStartY) 
                leftStartY = rightStartY;
            else
                rightStartY = leftStartY;

            if (leftEndY > rightEndY)
                leftEndY = rightEndY;
            else
                rightEndY = leftEndY;

            if (topEndX > bottomEndX)
                topEndX = bottomEndX;
            else
                bottomEndX = topEndX;

            // The four points are the inner corners of the stretchable area in image pixels,
            // spanning x from TL.X to TR.X and y from TL.Y to BL.Y.
            Point p1 = new Point(topStartX, leftStartY);
            Point p2 = new Point(topEndX, rightStartY);
            Point p3 = new Point(bottomStartX, leftEndY);
            Point p4 = new Point(bottomEndX, rightEndY);

            Dot9DotPng(temp, p1, p2, p3, p4);
            // Only the copy is disposed; img and eCtrl remain the caller's to manage.
            temp.Dispose();
        }


        /// <summary>
        /// Relies on e having been set by the caller. Each DrawImage maps a source rectangle onto a
        /// destination rectangle and scales when their sizes differ, so only the edge strips and
        /// the center change scale.
        /// </summary>
        private static void Dot9DotPng(Image img,Point TL,Point TR,Point BL,Point BR)
        {
            // The clip rectangle is used as the target, so the caller passes the control's client
            // area: the clip of a partial repaint would hold all nine slices.
            Rectangle drawRect = e.ClipRectangle;//e-控件的作图区域
            Graphics g = e.Graphics;
            // The source starts at (1,1) to skip the marker column and row; the top-left corner,
            // TL.X by TL.Y pixels, is drawn unscaled.
            g.DrawImage(img, new Rectangle(drawRect.X, drawRect.Y, TL.X, TL.Y),
                new Rectangle(1, 1, TL.X, TL.Y), GraphicsUnit.Pixel);//左上角

            // Right-hand pieces are anchored to drawRect.Right; with a 20-pixel-wide image and
            // TR.X 14, the corner is 20 - 14 = 6 pixels wide and starts at Right - 6.
            g.DrawImage(img, new Rectangle(drawRect.Right - (img.Width - TR.X), drawRect.Y, img.Width - TR.X, TR.Y),
                new Rectangle(TR.X, 1, img.Width - TR.X, TR.Y), GraphicsUnit.Pixel);//右上角


            g.DrawImage(img, new Rectangle(drawRect.X, drawRect.Bottom - (img.Height - BL.Y), BL.X, img.Height - BL.Y),
                new Rectangle(1, BL.Y, BL.X, img.Height - BL.Y), GraphicsUnit.Pixel);//左下角

            g.DrawImage(img,
                new Rectangle(drawRect.Right - (img.Width - BR.X),
                drawRect.Bottom - (img.Height - BR.Y), img.Width - BR.X, img.Height - BR.Y),
                new Rectangle(BR.X, BR.Y, img.Width - BR.X - 1, img.Height - BR.Y - 1), GraphicsUnit.Pixel);//右下角            

            // The left strip keeps its width and stretches vertically over the height left between
            // the top corner (TL.Y) and the bottom corner (img.Height - BL.Y).
            g.DrawImage(img,
                new Rectangle(drawRect.X, drawRect.Y + TL.Y, TL.X, drawRect.Height - TL.Y - (img.Height - BL.Y)),
                new Rectangle(1, TL.Y, TL.X, img.Height - TL.Y - (img.Height - BL.Y)), GraphicsUnit.Pixel);//左侧

            // The top strip takes source columns TL.X to TR.X and stretches them across the width
            // left after both corners; with drawRect 100 wide, TL.X 5 and a 6-pixel right corner,
            // it becomes 89 pixels.
            g.DrawImage(img, new Rectangle(drawRect.X + TL.X, drawRect.Y, drawRect.Width - TL.X - (img.Width - TR.X),
                TL.Y), new Rectangle(TL.X, 1, TR.X - TL.X, TL.Y), GraphicsUnit.Pixel);//上

            g.DrawImage(img, new Rectangle(drawRect.Right - (img.Width - TR.X), drawRect.Y + TR.Y, 
                img.Width - TR.X, drawRect.Height - TL.Y - (img.Height - BL.Y)), 
                new Rectangle(TR.X, TR.Y, img.Width - TR.X - 1, BR.Y - TR.Y), GraphicsUnit.Pixel);//右侧

            g.DrawImage(img, new Rectangle(drawRect.X + TL.X,drawRect.Bottom - (img.Height - BL.Y), 
                drawRect.Width - TL.X - (img.Width - TR.X), img.Height - BL.Y),
                new Rectangle(BL.X, BL.Y, BR.X - BL.X, img.Height - BL.Y - 1), GraphicsUnit.Pixel);//下

            // The center scales both ways into the area bounded by all four corners, and its
            // source begins one pixel inside TL.
            g.DrawImage(img, new Rectangle(drawRect.X + TL.X, drawRect.Y + TL.Y, 
                drawRect.Width - (img.Width - TR.X) - TL.X, drawRect.Height - (img.Height - BR.Y) - TR.Y),
                new Rectangle(TL.X + 1, TL.Y + 1, TR.X - TL.X - 1, BR.Y - TR.Y - 1), GraphicsUnit.Pixel);//中




        }


        /// <summary>
        /// Chooses stretched or plain drawing by file name alone. A path ending in .9.png, compared
        /// after ToLower, is scaled to ctrl's client area; any other image is drawn at point at its
        /// own size. ImgPath must be non-null because ToLower is called on it, while ctrl is read
        /// only in the .9.png branch.
        /// </summary>
        public static void DrawImgWithImgFormat(PaintEventArgs e1,Image drawImg,string ImgPath,Point point,Control ctrl )
        {
            e = e1;
            if (drawImg == null) return;

            if (ImgPath.ToLower().EndsWith(".9.png"))
            {
                // SetBgImg returns a new bitmap the size of the client rectangle, and the using
                // block disposes it right after it is painted at the origin.
                using (Image bg = SetBgImg(drawImg, ctrl.ClientRectangle))
                    e1.Graphics.DrawImage(bg, new Point(0, 0));
            }
            else
            {
                e1.Graphics.DrawImage(drawImg, new Rectangle(point, drawImg.Size)); 
            }
        }



        /// <summary>
        /// Renders img stretched to rect.Width by rect.Height into a new Bitmap that the caller
        /// owns and must dispose; it does not read e. Unlike Draw9DotPng, it does not reconcile
        /// opposite edges, and it stores each start one less than the first opaque index.
        /// </summary>
        public static Image SetBgImg(Image img,Rectangle rect)
        {
            Bitmap source = new Bitmap(img);
            Bitmap result = new Bitmap(rect.Width, rect.Height);
            Graphics g = Graphics.FromImage(result);
            int topStartX = 0, topEndX = 0, leftStartY = 0, rightStartY = 0, leftEndY = 0,
                rightEndY = 0, bottomStartX = 0, bottomEndX = 0;

            Bitmap tempImg = new Bitmap(img, img.Size);

            bool start = false;
            for (int i = 0; i < img.Height; i++)
            {
                Color pix = tempImg.GetPixel(0, i);

                if (pix.A == 255 && !start)
                {
                    // A run first opaque at row 4 stores 3 here, while the end is still the last
                    // opaque row, so these bounds sit at different offsets from Draw9DotPng's.
                    leftStartY = i - 1;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    leftEndY = i - 1;
                    start = false;
                }

            }


            start = false;
            for (int i = 0; i < img.Height; i++)
            {
                Color pix = tempImg.GetPixel(img.Width - 1, i);

                if (pix.A == 255 && !start)
                {
                    rightStartY = i - 1;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    rightEndY = i - 1;
                    start = false;
                }

            }


            start = false;
            for (int i = 0; i < img.Width; i++)
            {
                Color pix = tempImg.GetPixel(i, 0);

                if (pix.A == 255 && !start)
                {
                    topStartX = i - 1;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    topEndX = i - 1;
                    start = false;
                }

            }


            start = false;
            for (int i = 0; i < img.Width; i++)
            {
                Color pix = tempImg.GetPixel(i, img.Height - 1);

                if (pix.A == 255 && !start)
                {
                    bottomStartX = i - 1;
                    start = true;
                }
                else if (pix.A == 0 && start)
                {
                    bottomEndX = i - 1;
                    start = false;
                }

            }

            // Only three points are built: p2 gives the right-hand x from the top edge and p3
            // gives the lower y from the left edge.
            Point p1 = new Point(topStartX, leftStartY);
            Point p2 = new Point(topEndX, rightStartY);
            Point p3 = new Point(bottomStartX, leftEndY);

            g.DrawImage(source, new Rectangle(0, 0, p1.X, p1.Y), new Rectangle(rect.X, rect.Y, p1.X, p1.Y), GraphicsUnit.Pixel);//左上角

            // The top-right corner copies img.Width - p2.X - 2 source columns starting at p2.X +
            // 1, which leaves out the right marker column: with a 16-wide image and a top run
            // ending at 9, that is columns 10 to 14.
            g.DrawImage(source, new Rectangle(rect.Right - (img.Width - p2.X - 1), rect.Y + 1, img.Width - p2.X - 2, p1.Y),
                new Rectangle(p2.X + 1, 1, img.Width - p2.X - 2, p1.Y), GraphicsUnit.Pixel);//右上角

            g.DrawImage(source, new Rectangle(rect.X + 1, rect.Bottom - (img.Height - p3.Y - 1), p1.X, img.Height - p3.Y),
                new Rectangle(1, p3.Y + 1, p1.X, img.Height - p3.Y - 1), GraphicsUnit.Pixel);//左下角

            g.DrawImage(source,
                new Rectangle(rect.Width - (img.Width - p2.X), rect.Height - (img.Height - p3.Y),
                img.Width - p2.X - 1, img.Height - p3.Y),
                new Rectangle(p2.X + 1, p3.Y + 1, img.Width - p2.X - 2, img.Height - p3.Y - 2),
                GraphicsUnit.Pixel);//右下角            

            // The left strip ends where the bottom-left corner starts.
            g.DrawImage(source,
                new Rectangle(rect.X + 1, rect.Y + p1.Y, p1.X, rect.Height - (img.Height - p3.Y - 1) - p1.Y),
                new Rectangle(1, p1.Y, p1.X, img.Height - p1.Y - (img.Height - p3.Y)), GraphicsUnit.Pixel);//左侧

            g.DrawImage(source, new Rectangle(rect.X + p1.X, rect.Y + 1, rect.Right - p1.X - (img.Width - p2.X) + 1,
                p1.Y), new Rectangle(p1.X, 1, p2.X - p1.X, p1.Y), GraphicsUnit.Pixel);//上

            // The right strip copies p3.Y - p1.Y source rows and stretches them over the height
            // left between the corners.
            g.DrawImage(source, new Rectangle(rect.Width - (img.Width - p2.X), rect.Y + p1.Y + 1,
                img.Width - p2.X - 1, rect.Height - (img.Height - (p3.Y - p1.Y)) - 1),
                new Rectangle(p2.X + 1, p1.Y + 1, img.Width - p2.X - 2, p3.Y - p1.Y), GraphicsUnit.Pixel);//右侧

            g.DrawImage(source, new Rectangle(rect.X + p1.X + 1, rect.Y + rect.Height - (img.Height - p3.Y),
                rect.Width - (img.Width - p2.X) - p1.X - 1, img.Height - p3.Y),
                new Rectangle(p1.X + 1, p3.Y, p2.X - p1.X, img.Height - p3.Y - 1), GraphicsUnit.Pixel);//下

            // The center source spans p2.X - p1.X columns by p3.Y - p1.Y rows, starting one pixel
            // past p1, and is scaled to the area inside the corners.
            g.DrawImage(source, new Rectangle(rect.X + p1.X + 1, rect.Y + p1.Y + 1,
                rect.Width - (img.Width - p2.X) - p1.X - 1, rect.Height - (img.Height - p3.Y) - p1.Y - 1),
                new Rectangle(p1.X + 1, p1.Y + 1, p2.X - p1.X, p3.Y - p1.Y), GraphicsUnit.Pixel);//中

            // The Graphics and both working bitmaps are released here, while result is returned
            // undisposed for the caller.
            g.Dispose();
            source.Dispose();
            tempImg.Dispose();
            return result;
        }


    }

}
