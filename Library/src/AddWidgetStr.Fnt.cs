/*
 * Draws a string with a .fnt bitmap font into a new Bitmap. The file's header gives the cell size
 * and the data offset. One pass sums the cell widths, and a second pass copies each glyph's bytes
 * to DrawGlyphByRowScan at a running x position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RTGUIBase;

namespace Library
{
    public partial class AddWidgetStr
    {
        /// <summary>
        /// 用点阵字体(.fnt)绘制文本
        /// </summary>
        /// <param name="drawstr">文本</param>
        /// <param name="pblcAttr">控件属性, font 为 temp 目录下的字体文件名</param>
        /// <returns>透明底、字体高度的文本图片; 文本为空或字体文件不存在时为 null</returns>
        public static Bitmap SetFntByStream(string drawstr, rtgui_PmWidget pblcAttr)
        {
            string fontPath = Path.Combine(Application.StartupPath + "/temp", pblcAttr.font);
            if (string.IsNullOrEmpty(drawstr) || !File.Exists(fontPath)) return null;
            byte[] fonts = File.ReadAllBytes(fontPath);
            InfoFont info = (InfoFont)rtgui_font.BytesToStruct(fonts, typeof(InfoFont));
            Size fontSize = new Size(info.Width, info.Height);
            // 半角字模排在 94x94 个全角字模之后
            int fullBytes = (info.Width + 7) / 8 * info.Height;
            // For a 16x16 font a full glyph is (16+7)/8*16 = 32 bytes, a half glyph (8+7)/8*16 =
            // 16 bytes, and a half cell (8+7)/8*8 = 8 pixels wide.
            int halfBytes = (info.Width / 2 + 7) / 8 * info.Height;
            int halfWidth = (info.Width / 2 + 7) / 8 * 8;
            // FNTOFFSET is static, so it is set from this font's sizes before any glyph offset is
            // taken; for 16x16 it is 94*94*32 = 282752.
            FNTOFFSET = 94 * 94 * fullBytes;

            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            int width = 0;
            foreach (char ch in drawstr)
            {
                // A character with two GB2312 bytes takes a full cell, and anything else a half
                // cell: "A中" at 16x16 is 8 + 16 = 24 pixels.
                width += gb2312.GetByteCount(ch.ToString()) == 2 ? info.Width : halfWidth;
            }
            Bitmap bitm = new Bitmap(width, info.Height);
            Point pt = new Point(0, 0);
            foreach (char ch in drawstr)
            {
                bool isSingle = gb2312.GetByteCount(ch.ToString()) != 2;
                int start = info.DataOffset + GetGB2312FontOffset(ch.ToString(), info.Height);
                // ArraySegment throws if the glyph's run of bytes passes the end of the file.
                List<byte> glyph = new List<byte>(new ArraySegment<byte>(fonts, start, isSingle ? halfBytes : fullBytes));
                DrawGlyphByRowScan(pt, bitm, glyph, fontSize, pblcAttr, drawstr, isSingle);
                pt.X += isSingle ? halfWidth : info.Width;
            }
            return bitm;
        }
    }
}
