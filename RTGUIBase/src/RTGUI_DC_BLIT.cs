/*
 * Enumerations and one packed struct shared by the GUI code: window style and kind flags, default
 * sizes, font sizes, layout direction, color formats, border, alignment, text style and margin
 * choices. InfoFont lays its fields out in sequence with 1-byte packing, so its memory layout
 * matches a raw byte buffer of fixed size.
 */
using System.Runtime.InteropServices;

namespace RTGUIBase
{
    public enum RTGUI_WIN_KIND
    {
        /// <summary>
        /// Kind values start at 0x20, above every single style bit (0x01 to 0x10), so kind and
        /// style flags can share one integer.
        /// </summary>
        RTGUI_WIN_STYLE_DESTROY_ON_CLOSE = 0x20,
        RTGUI_WIN_STYLE_ONTOP = 0x40,
        RTGUI_WIN_STYLE_ONBTM = 0x80,
        /// <summary>
        /// Evaluates to 0x02 | 0x04 | 0x100 = 0x106.
        /// </summary>
        RTGUI_WIN_STYLE_MAINWIN = (int)(RTGUI_WIN_STYLE.RTGUI_WIN_STYLE_NO_TITLE | RTGUI_WIN_STYLE.RTGUI_WIN_STYLE_NO_BORDER) | 0x100,
    }

    public enum RTGUI_DEFAULT
    {
        RTGUI_BORDER_DEFAULT_WIDTH = 2,
        RTGUI_WIDGET_DEFAULT_MARGIN = 2,
        WINTITLE_HEIGHT = 20,
        WINTITLE_CB_WIDTH = 16,
        WINTITLE_CB_HEIGHT = 16,
        WINTITLE_BORDER_SIZE = 2,
    }
    public enum RTGUI_WIN_STYLE
    {
        RTGUI_WIN_STYLE_NO_FOCUS = 0x0001,
        RTGUI_WIN_STYLE_NO_TITLE = 0x0002,
        RTGUI_WIN_STYLE_NO_BORDER = 0x0004,
        RTGUI_WIN_STYLE_CLOSEBOX = 0x0008,
        RTGUI_WIN_STYLE_MINIBOX = 0x0010,
        /// <summary>
        /// Evaluates to 0x08 | 0x10 = 0x18.
        /// </summary>
        RTGUI_WIN_STYLE_DEFAULT = (RTGUI_WIN_STYLE_CLOSEBOX | RTGUI_WIN_STYLE_MINIBOX),
    }
    public enum RTGUI_FONT
    {
        DEFAULT = 0,
        /// <summary>
        /// Each value equals its number; font_size maps these values to other sizes.
        /// </summary>
        FONT12 = 12,
        FONT16 = 16,
        FONT24 = 24,
        FONT32 = 32,
        FONT40 = 40,
        FONT48 = 48
    }
    public enum cardStyle
    {
        /// <summary>
        /// The numeric values do not follow declaration order, so code should rely on the values
        /// rather than the position.
        /// </summary>
        水平 = 1, 垂直 = 0, 水平回环 = 3, 垂直回环 = 2
    }
    public enum RTGUI_ORIENTATION
    {
        水平 = 1,
        垂直 = 2
    }

    public enum ColorFormat
    {
        RGB888,
        RGB666,
        RGB565,
        RGB555,
        BGR888,
        BGR666,
        BGR565,
        BGR555
    }

    /// <summary>
    /// Pack = 1 leaves no padding, so the struct is 4+4+4+4+4+1+1+2 = 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct InfoFont
    {
        public int NameStart; // 文字块数据的起始地址（相对于数组头部）
        public int NameLen; // 文字块数据的byte长度
        public uint EncodeNameLen; // unicode , gb等统一代码集长度
        public int DataOffset; // 点阵数据和宽高数据（宽高是为了自动生成单个字符信息）的偏移量（相对于文字数据的E头部）
        public uint AscLength; // 对ascll进行测试这么长能读到1个以上的字符
        public byte Width; // 宽度
        public byte Height; // 高度
        public short Reserve;
    };

    public enum RTGUI_BORDER_STYLE
    {
        RTGUI_BORDER_NONE = 0,        /**< None border */
        RTGUI_BORDER_SIMPLE = 1,      /**< Simple line border */
        RTGUI_BORDER_RAISE = 2,       /**< Raise border */
        RTGUI_BORDER_SUNKEN = 3,      /**< Sunken border */
        RTGUI_BORDER_BOX = 4,         /**< Box border */
        RTGUI_BORDER_STATIC = 5,      /**< Static border */
        RTGUI_BORDER_EXTRA = 6,       /**< Extra border */
        /// <summary>
        /// These continue the implicit numbering as 7 and 8.
        /// </summary>
        RTGUI_BORDER_UP,
        RTGUI_BORDER_DOWN
    };

    public enum RTGUI_ALIGN
    {
        TopLeft = 0,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum RTGUI_TEXTSTYLE
    {
        /// <summary>
        /// Flags can be combined, for example SHADOW | OUTLINE = 0x06.
        /// </summary>
        RTGUI_TEXTSTYLE_NORMAL 			= 0x00,
        RTGUI_TEXTSTYLE_DRAW_BACKGROUND	= 0x01,
        RTGUI_TEXTSTYLE_SHADOW			= 0x02,
        RTGUI_TEXTSTYLE_OUTLINE 		= 0x04,
    };

    public enum RTGUI_MARGIN_STYLE
    {
        RTGUI_MARGIN_LEFT = 0,
        RTGUI_MARGIN_RIGHT = 1,
        RTGUI_MARGIN_TOP = 2,
        RTGUI_MARGIN_BOTTOM = 3,
        RTGUI_MARGIN_ALL = 4
    };

    
}
