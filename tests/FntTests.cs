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

        static void AssertGlyphs(Control c)
        {
            c.BackColor = Color.White; c.ForeColor = Color.Red;
            Bitmap shot = TestUtil.Snapshot(c);
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < c.Width; x++)
                {
                    bool on = x < 24 && (x < 8 ? On(x, y, 1) : On(x - 8, y, 2));
                    Assert.True((on ? Color.Red : Color.White).ToArgb() == shot.GetPixel(x, y).ToArgb(), $"pixel {x},{y}");
                }
        }

        [Fact]
        public void LabelDrawsFntGlyphs()
        {
            var lbl = new label { Size = new Size(40, 20), Textd = "A中" };
            lbl.PmWidget.font = AddFont();
            AssertGlyphs(lbl);
        }

        [Fact]
        public void MultiTextBoxDrawsFntGlyphs()
        {
            var box = new MultiTextBox { Size = new Size(32, 20), Textd = "A中" };
            box.PmWidget.font = AddFont();
            AssertGlyphs(box);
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
