using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Library.Tests
{
    public class ShapesTests
    {
        /// <summary>Shows the control alone on a form and returns its picture; the paint also sets its Region.</summary>
        static Bitmap Paint(Control c)
        {
            using (var f = new Form())
            {
                f.Controls.Add(c);
                f.Show();
                Bitmap bmp = TestUtil.Snapshot(c);
                f.Controls.Remove(c);
                return bmp;
            }
        }

        static bool Has(Bitmap b, Color c)
        {
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).ToArgb() == c.ToArgb()) return true;
            return false;
        }

        [Theory]
        [InlineData(FillMode.填充)]
        [InlineData(FillMode.不填充)]
        public void PieShowsSliceInItsColoursClippedToIt(FillMode mode)
        {
            // 100x100 gives R=48; the default slice is the upper-left quarter.
            var pie = new Pie { Size = new Size(100, 100), Mode = mode, Line_color = Color.Red, Fill_color = Color.Blue };
            Bitmap bmp = Paint(pie);

            Assert.True(Has(bmp, Color.Red));
            Assert.Equal(mode == FillMode.填充, bmp.GetPixel(25, 25).ToArgb() == Color.Blue.ToArgb());
            Assert.True(pie.Region.IsVisible(25, 25));
            Assert.False(pie.Region.IsVisible(75, 75));
            Assert.Equal(Color.Transparent, pie.BackColor);
        }

        [Fact]
        public void ArcShowsInLineColourClippedToIt()
        {
            // Default arc: upper half of the circle of centre (100,100) and radius 100.
            var arc = new MyArc { Size = new Size(201, 201), Line_color = Color.Lime, Thickness = 3 };
            Bitmap bmp = Paint(arc);

            Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(100, 1).ToArgb());
            Assert.NotEqual(Color.Lime.ToArgb(), bmp.GetPixel(100, 50).ToArgb());
            // Painting clips to Region within the client area, which must keep the upper half.
            Region clip = arc.Region.Clone();
            clip.Intersect(arc.ClientRectangle);
            Assert.True(clip.IsVisible(100, 50));
            Assert.False(clip.IsVisible(100, 150));
        }
    }
}
