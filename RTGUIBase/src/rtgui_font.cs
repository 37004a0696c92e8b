/*
 * Maps RTGUI_FONT choices to sizes, falling back to a shared default, and turns the tail of a byte
 * array into a struct through unmanaged memory.
 */
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System;

namespace RTGUIBase
{
    public class rtgui_font
    {
        /// <summary>
        /// Static and shared, so set_default_fontsize changes the result of every later font_size
        /// call that reaches the default case.
        /// </summary>
        static int default_size = 12;
        public rtgui_font()
        {
        }
        public static void set_default_fontsize(int size)
        {
            default_size = size;
        }

        /// <summary>
        /// Each named font maps to three quarters of its number, so FONT16 gives 12 and FONT48
        /// gives 36; DEFAULT and any unlisted value give default_size.
        /// </summary>
        public static int font_size(RTGUI_FONT font)
        {
            int size = 0;
            switch (font)
            {
                case RTGUI_FONT.FONT12:
                    size = 9;
                    break;
                case RTGUI_FONT.FONT16:
                    size = 12;
                    break;
                case RTGUI_FONT.FONT24:
                    size = 18;
                    break;
                case RTGUI_FONT.FONT32:
                    size = 24;
                    break;
                case RTGUI_FONT.FONT40:
                    size = 30;
                    break;
                case RTGUI_FONT.FONT48:
                    size = 36;
                    break;
                default:
                    size = rtgui_font.default_size;
                    break;
            }

            return size;
        }

        public static object BytesToStruct(byte[] bytes, Type structType)
        {
            int size = Marshal.SizeOf(structType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Copies only the last size bytes, so for the 24-byte InfoFont a 30-byte array
                // yields bytes 6 through 29; an array shorter than the struct makes Copy throw.
                Marshal.Copy(bytes, bytes.Length - size, buffer, size);
                return Marshal.PtrToStructure(buffer, structType);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer); //注意释放申请非托管内存，以免造成内存泄露
            }
        }
    }
}
