/*
 * These tests build a small .hdc picture in memory: a 20-byte header carrying width 4 and height
 * 3, followed by FastLZ level 1 data for 4-pixel BGRA rows. They check that AddWidgetStr.SetImage
 * decodes it without a message. A cut-off copy must instead raise one message and return a 10x10
 * fallback image. A last test presses the mouse on a page and on a digit-only textbox.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Library.Tests
{
    public class HdcTests
    {
        static readonly Color[] Row0 = { Color.Red, Color.Lime, Color.Blue, Color.White };
        static readonly Color[] Row2 = { Color.Black, Color.Yellow, Color.Cyan, Color.Magenta };

        /// <summary>
        /// Each pixel becomes B, G, R, A, so a row of 4 pixels takes 16 bytes.
        /// </summary>
        static byte[] Bgra(Color[] row) => row.SelectMany(c => new[] { c.B, c.G, c.R, c.A }).ToArray();

        // 20-byte header (4 x 3) and FastLZ level 1: literal row 0, row 1 as a back-reference to it, literal row 2.
        static string WriteHdc(int keep = int.MaxValue)
        {
            var data = new byte[20];
            BitConverter.GetBytes(4).CopyTo(data, 0);
            BitConverter.GetBytes(3).CopyTo(data, 4);
            // A literal control byte of 15 copies 15+1=16 bytes. In the match, 7<<5 marks a long
            // length, extended by 16-7-2=7, and the trailing 15 gives a distance of 15+1=16.
            data = data.Concat(new byte[] { 15 }).Concat(Bgra(Row0))
                .Concat(new byte[] { 7 << 5, 16 - 7 - 2, 15 })   // len 16 from 16 bytes back
                .Concat(new byte[] { 15 }).Concat(Bgra(Row2)).ToArray();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hdc");
            // Passing keep=12 leaves only part of the 20-byte header.
            File.WriteAllBytes(path, data.Take(keep).ToArray());
            return path;
        }

        [Fact]
        public void HdcFileDecodesToItsPixels()
        {
            TestUtil.NewProject();
            string path = WriteHdc();
            Bitmap bmp = null;
            Assert.Equal(0, TestUtil.CloseMessageBoxes(() => bmp = (Bitmap)AddWidgetStr.SetImage(path)));
            Assert.Equal(new Size(4, 3), bmp.Size);
            for (int x = 0; x < 4; x++)
            {
                Assert.Equal(Row0[x].ToArgb(), bmp.GetPixel(x, 0).ToArgb());
                Assert.Equal(Row0[x].ToArgb(), bmp.GetPixel(x, 1).ToArgb());
                Assert.Equal(Row2[x].ToArgb(), bmp.GetPixel(x, 2).ToArgb());
            }
        }

        [Fact]
        public void TruncatedHdcShowsMessageAndFallback()
        {
            TestUtil.NewProject();
            string path = WriteHdc(12);
            Image img = null;
            Assert.Equal(1, TestUtil.CloseMessageBoxes(() => img = AddWidgetStr.SetImage(path)));
            Assert.Equal(new Size(10, 10), img.Size);
        }

        /// <summary>
        /// Calls the protected OnMouseDown with a left press at (5,5).
        /// </summary>
        static void Press(Control c) =>
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

        [Fact]
        public void MousePressOnPageAndDigitTextboxDoesNotThrow()
        {
            TestUtil.NewProject();
            Press(new page());
            Press(new textbox { RTGUI_TEXTBOX_DIGIT = true });
        }
    }
}
