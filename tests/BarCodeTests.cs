/*
 * Checks BarCode and BarCode128 by decoding their pictures back with ZXing's reader. Read shows a
 * control on a form, takes a snapshot and decodes it as Code 128. The tests cover the default
 * source, a refused non-digit source, an empty source and the three code sets.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;
using ZXing;

namespace Library.Tests
{
    public class BarCodeTests
    {
        /// <summary>Shows the barcode on a form and decodes its picture; null when nothing decodes.</summary>
        static string Read(BarCode b)
        {
            using (var f = new Form())
            {
                f.Controls.Add(b);
                // Showing the form creates the control's handle, so the control can paint before
                // the snapshot.
                f.Show();
                Bitmap bmp = TestUtil.Snapshot(b);
                // The control is removed before the using block ends, so disposing the form does
                // not dispose the control.
                f.Controls.Remove(b);
                var reader = new BarcodeReader();
                // Limiting the reader to Code 128 keeps it from reporting any other format.
                reader.Options.PossibleFormats = new[] { BarcodeFormat.CODE_128 };
                return reader.Decode(bmp)?.Text;
            }
        }

        [Fact]
        public void ShowsBarsThatDecodeToSource()
        {
            Assert.Equal("0123456789", Read(new BarCode()));
        }

        [Fact]
        public void NonDigitSourceKeepsOldDigits()
        {
            var b = new BarCode();
            b.Source = "12a";
            Assert.Equal("0123456789", b.Source);
            Assert.Equal("0123456789", Read(b));
        }

        [Fact]
        public void EmptySourcePaintsBlank()
        {
            var b = new BarCode { Source = "" };
            Assert.Null(Read(b));
        }

        [Fact]
        public void EachCodeSetGivesSizedPictureInThatSet()
        {
            var bars = new System.Collections.Generic.Dictionary<BarCode128.Encode, int>();
            foreach (BarCode128.Encode e in new[] { BarCode128.Encode.Code128A, BarCode128.Encode.Code128B, BarCode128.Encode.Code128C })
            {
                // Ten digits fit in 300 pixels here, so the picture keeps the requested size in
                // every code set.
                Bitmap bmp = new BarCode128 { Width = 300, Height = 80 }.GetCodeImage("0123456789", e);
                Assert.Equal(new Size(300, 80), bmp.Size);
                // Mono draws a 24 bpp picture that fills BarCode's double buffer as nothing.
                Assert.Equal(PixelFormat.Format32bppArgb, bmp.PixelFormat);
                Assert.Equal("0123456789", new BarcodeReader().Decode(bmp).Text);
                bars[e] = 0;
                // Counts light-to-dark edges along row 40, the middle of the 80-pixel height,
                // taking red below 128 as dark.
                for (int x = 1; x < bmp.Width; x++)
                    if (bmp.GetPixel(x, 40).R < 128 && bmp.GetPixel(x - 1, 40).R >= 128) bars[e]++;
            }
            // Set C packs two digits a symbol, so its bars are fewer than in A or B.
            Assert.True(bars[BarCode128.Encode.Code128C] < bars[BarCode128.Encode.Code128A]);
            Assert.True(bars[BarCode128.Encode.Code128C] < bars[BarCode128.Encode.Code128B]);
        }
    }
}
