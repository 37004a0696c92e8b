/*
 * Turns .hdc image data into a Bitmap. The data is a 20-byte header of five ints (width, height
 * and three reserved fields) followed by fastlz-compressed pixel bytes. HDCTOPNG reads every byte
 * from a file path or a MemoryStream, marshals the first 20 bytes into Hdc_heard and decompresses
 * the rest through the native fastlz.dll into a width*height*4 buffer. It then copies that buffer
 * into the locked bitmap memory. Any other input type returns null, and any exception shows a
 * message and returns a blank 10x10 bitmap.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Library
{
    /// <summary>
    /// .hdc文件头(20字节)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Hdc_heard
    {
        /// <summary>
        /// Sequential layout of five 4-byte ints makes Marshal.SizeOf equal 20, which matches the
        /// Take(20)/Skip(20) split below.
        /// </summary>
        public int width;
        public int height;
        // 保留
        public int reserved1;
        public int reserved2;
        public int reserved3;
    }

    public class HdcToImg
    {
        private const string dlName = "fastlz.dll";

        /// <summary>
        /// int fastlz_decompress_xx(void *deBuffer,int lenth,void *outBuffer,int maxout);
        /// </summary>
        /// <param name="deByte">压缩的数据</param>
        /// <param name="length">buffer长度</param>
        /// <param name="output">解压后存的数组</param>
        /// <param name="maxout">每个buffer数据的大小</param>
        /// <returns>解压后的大小</returns>
        [DllImport(dlName, CallingConvention = CallingConvention.Cdecl)]
        private extern static int fastlz_decompress_xx(byte[] deByte, int length, byte[] output, int maxout);


        public static Image HDCTOPNG(object hdcPath)
        {
            try
            {
                byte[] data;
                //判断类型
                if (hdcPath is string)
                {
                    // A missing file makes FileMode.Open throw, which ends in the catch and the
                    // placeholder bitmap.
                    FileStream fs = new FileStream((string)hdcPath, FileMode.Open);
                    data = FileStreamToByte(fs);
                    fs.Close();
                    fs.Dispose();
                }
                else if (hdcPath is MemoryStream)
                {
                    data = (hdcPath as MemoryStream).ToArray();
                }
                else
                {
                    return null;
                }

                byte[] headerBytes = data.Take(20).ToArray(); //文件头的信息
                Hdc_heard header = (Hdc_heard)BytesToStruct(headerBytes, typeof(Hdc_heard));

                //准备byte[]
                Bitmap bitmap = new Bitmap(header.width, header.height);
                Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                // new Bitmap(w,h) uses Format32bppArgb, 4 bytes per pixel with a stride of exactly
                // width*4, so the flat buffer maps row by row onto Scan0; in memory each pixel is
                // stored B,G,R,A. For example, 100x50 needs 20000 bytes.
                BitmapData bmpData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
                IntPtr ptr = bmpData.Scan0;
                byte[] rgbValues = new byte[header.width * header.height * 4];

                //获取后面的buffer字段
                byte[] compressed = data.Skip(20).ToArray();
                // The decoder's return value is used as the copy length, so only the bytes it
                // produced are copied into the bitmap; the rest of the pixels keep the bitmap's
                // initial contents.
                int decodedLength = fastlz_decompress_xx(compressed,
                            compressed.Length, rgbValues, header.width * header.height * 4);

                //解压图片
                Marshal.Copy(rgbValues, 0, ptr, decodedLength);
                bitmap.UnlockBits(bmpData);
                return bitmap;
            }
            catch (Exception)
            {
                ErrorInfo.MessageBox.MsgSysInfo(Language.StringHDC2Image);
                return new Bitmap(10, 10);
            }
        }
        private static byte[] FileStreamToByte(FileStream readFile)
        {
            BinaryReader binaryReader = new BinaryReader(readFile);
            binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
            // Reads from the start of the stream, with the length cast to int.
            return binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
        }
        private static Object BytesToStruct(byte[] bytes, Type structType)
        {
            // The input must hold at least this many bytes, otherwise Marshal.Copy throws and
            // HDCTOPNG returns its placeholder.
            int size = Marshal.SizeOf(structType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, buffer, size);
                return Marshal.PtrToStructure(buffer, structType);
            }
            finally
            {
                // The unmanaged buffer is freed even when copying or marshalling throws.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
