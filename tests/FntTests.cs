using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Library.Tests
{
    public class FntTests
    {
        // 16x16 font: a full-width glyph is 2 bytes a row, a half-width one 1 byte (8 px).
        static bool On(int x, int y, int seed) => (x + 3 * y + seed) % 5 == 0;

        static void Put(byte[] f, int start, int w, int seed)
        {
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < w; x++)
                    if (On(x, y, seed)) f[start + y * ((w + 7) / 8) + x / 8] |= (byte)(0x80 >> (x % 8));
        }

        /// <summary>Writes a .fnt with 'A' and 中 and adds it through FontResource; returns its name.</summary>
        static string AddFont()
        {
            byte[] names = Encoding.ASCII.GetBytes("T16GB2312");
            int data = names.Length, fntOffset = 94 * 94 * 32;
            byte[] f = new byte[data + fntOffset + 256 * 16 + 24];
            names.CopyTo(f, 0);
            Put(f, data + fntOffset + 'A' * 16, 8, 1);
            Put(f, data + ((0xD6 - 161) * 94 + (0xD0 - 161)) * 32, 16, 2); // 中 = D6 D0
            var w = new BinaryWriter(new MemoryStream(f, f.Length - 24, 24));
            w.Write(0); w.Write(3); w.Write(6u); w.Write(data); w.Write(1u);
            w.Write((byte)16); w.Write((byte)16); w.Write((short)0);
            string path = Path.Combine(TestUtil.NewProject(), "t16.fnt");
            File.WriteAllBytes(path, f);
            FontResource.GetInstance().SetFontByPath(path);
            return "t16.fnt";
        }

        /// <summary>Expects the glyphs of text cut into rows rowW px wide, drawn rowH px apart from y top.</summary>
        static void AssertGlyphs(Control c, string text, int rowW, int rowH, int top)
        {
            c.BackColor = Color.White; c.ForeColor = Color.Red;
            Bitmap shot = TestUtil.Snapshot(c);
            for (int y = 0; y < c.Height; y++)
                for (int x = 0; x < c.Width; x++)
                {
                    bool on = false;
                    int col = y < top || x >= rowW ? int.MaxValue : (y - top) / rowH * rowW + x, gy = (y - top) % rowH;
                    foreach (char ch in text)
                    {
                        int w = ch == 'A' ? 8 : 16;
                        if (col < w) { on = gy < 16 && On(col, gy, w / 8); break; }
                        col -= w;
                    }
                    Assert.True((on ? Color.Red : Color.White).ToArgb() == shot.GetPixel(x, y).ToArgb(), $"pixel {x},{y}");
                }
        }

        [Fact]
        public void LabelDrawsFntGlyphs()
        {
            var lbl = new label { Size = new Size(40, 20), Textd = "A中" };
            lbl.PmWidget.font = AddFont();
            AssertGlyphs(lbl, "A中", 40, 20, 0);
        }

        [Fact]
        public void MultiTextBoxDrawsFntGlyphsInRows()
        {
            // Rows take 16 px (the width rounded down to 8) each, centred in the 20 px row height.
            var box = new MultiTextBox { Size = new Size(20, 80), Textd = "A中A中A" };
            box.PmWidget.font = AddFont();
            AssertGlyphs(box, box.Textd, 16, 20, 2);
        }

        [Fact]
        public void NoBitmapForEmptyTextOrMissingFont()
        {
            var lbl = new label();
            lbl.PmWidget.font = AddFont();
            Assert.Null(AddWidgetStr.SetFntByStream("", lbl.PmWidget));
            lbl.PmWidget.font = "none.fnt";
            Assert.Null(AddWidgetStr.SetFntByStream("A", lbl.PmWidget));
        }
    }
}
