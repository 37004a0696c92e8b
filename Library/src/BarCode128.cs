using System.Drawing;
using ZXing;
using ZXing.OneD;

namespace Library
{
    /// <summary>
    /// Code 128 picture drawn by ZXing.Net in the code set that Encode names.
    /// </summary>
    public class BarCode128
    {
        public enum Encode
        {
            Code128A,
            Code128B,
            Code128C
        }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Returns a Width x Height bitmap of the bars (wider if the code needs more room); an
        /// empty source gives a blank bitmap, as ZXing refuses empty contents.
        /// </summary>
        public Bitmap GetCodeImage(string source, Encode encode)
        {
            if (source.Length == 0)
            {
                return new Bitmap(Width, Height);
            }
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new Code128EncodingOptions
                {
                    Width = Width,
                    Height = Height,
                    PureBarcode = true,
                    ForceCodeset = encode == Encode.Code128A ? Code128EncodingOptions.Codesets.A
                        : encode == Encode.Code128B ? Code128EncodingOptions.Codesets.B
                        : Code128EncodingOptions.Codesets.C
                }
            };
            // ZXing gives 24 bpp; Mono draws a 24 bpp image that fills a double-buffered control as
            // nothing, so a 32 bpp copy is returned.
            using (Bitmap bars = writer.Write(source))
            {
                return new Bitmap(bars);
            }
        }
    }
}
