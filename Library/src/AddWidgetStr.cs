/*
 * Lets a form designer place controls, validate names and image files, paint widget text, and emit
 * single-line C++ statements for each control. CreateControl builds a component through the shared
 * surfaceHost, which must be set first, then sizes, places and parents it. The Cpp_ helpers each
 * return one statement ending in Environment.NewLine, and callers join them into generated code.
 * DrowTextOnWidget renders text for font names ending in .ttf or equal to "点阵" through GDI+, and
 * sends every other font to SetFntByStream. Display, GetGB2312FontOffset and DrawGlyphByRowScan
 * recolor text bitmaps and address and draw glyphs from a byte font table.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Drawing.Text;
using System.IO;
using System.Drawing.Imaging;
using System.Text;
using System.Drawing;
using RTGUIBase;
using System.Data;

namespace Library
{
    public partial class AddWidgetStr
    {
        public static bool stopRemoveCtrl = false;
        /// <summary>
        /// Designer host shared by every call to CreateControl; while it is null or has no
        /// RootComponent, CreateControl returns without creating anything.
        /// </summary>
        public static IDesignerHost surfaceHost = null;
        #region add a control function
        /// <summary>
        /// 在页面上添加控件
        /// </summary>
        /// <param name="ctrlType">控件类型</param>
        /// <param name="parentCtrl">父亲控件</param>
        /// <param name="controlSize">控件大小</param>
        /// <param name="controlLocation">控件位置</param>
        public static void CreateControl(Type ctrlType, Control parentCtrl,
                                    System.Drawing.Size controlSize,
                                    System.Drawing.Point controlLocation)
        {
            // 如果父控件为空，则返回
            if (parentCtrl == null || surfaceHost == null || surfaceHost.RootComponent == null)
            {
                // Returns silently, so the caller cannot tell that no control was added.
                return;
            }

            // Declared outside the try so the catch block can remove a component that was created
            // but failed later in setup.
            IComponent comp = null;
            try
            {
                {
                    // 创建控件
                    comp = surfaceHost.CreateComponent(ctrlType);
                    // If the host returns no component there is nothing to clean up, so the method
                    // just returns.
                    if (comp == null)
                    {
                        return;
                    }

                    IDesigner designer = surfaceHost.GetDesigner(comp);
                    if (designer == null)
                    {
                        return;
                    }

                    //
                    // PropertyTab..ctor calls designer.Initialize, but doesn't call
                    // InitializeNewComponent because the component isn't new.
                    // CollectionEditor.CollectionForm..ctor caused PropertyTab to
                    // get created without InitializeNewComponent being called.
                    //
                    if (designer is IComponentInitializer)
                    {
                        // InitializeNewComponent(null) lets the designer apply its defaults for a
                        // newly created component. A NotImplementedException is swallowed so that
                        // creation still goes on.
                        try
                        {
                            ((IComponentInitializer)designer).InitializeNewComponent(null);
                        }
                        catch (NotImplementedException)
                        {
                            // Mono's designers do not implement it.
                        }
                    }

                    // 更新控件
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(comp);
                    // Size and Location are set through the component's property descriptors
                    // instead of direct assignment, so any designer-side handling of those
                    // properties sees the values. Find is case-sensitive, and a missing property
                    // is just skipped.
                    PropertyDescriptor prop = props.Find("Size", false);
                    if (prop != null)
                    {
                        prop.SetValue(comp, controlSize);
                    }

                    // Location is given in parent coordinates; the parent is assigned right after,
                    // and the cast to Control there throws for a non-control type, which lands in
                    // the catch.
                    prop = props.Find("Location", false);
                    if (prop != null)
                    {
                        prop.SetValue(comp, controlLocation);
                    }

                    ((Control)comp).Parent = parentCtrl;
                }
            }
            catch (Exception ex)
            {
                // A half-created component is taken out of the host again and the error is shown.
                if (comp != null) surfaceHost.DestroyComponent(comp);
                // The exception is not rethrown, so the caller returns normally whether or not the
                // control was added.
                ErrorInfo.MessageBox.MsgSysErr(ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// 返回C++类型添加控件的语句
        /// </summary>
        /// <param name="ParentType">父节点的类型</param>
        /// <param name="ParentName">父节点的名字</param>
        /// <param name="MyName">子节点的名字</param>
        /// <returns>C++语句</returns>
        public static string Cpp_returnStrAddWidget(string ParentType, string ParentName, string MyName)
        {
            string Str = string.Empty;
            // Drops everything up to the first dot, e.g. "RTGUIBase.page" becomes "page". With no
            // dot, IndexOf gives -1 and Substring(0) keeps the whole string. The comparisons that
            // follow are case-sensitive.
            ParentType = ParentType.Substring(ParentType.IndexOf(".") + 1);
            if ("page".Equals(ParentType))//片页添加到窗口
            {
                // A page child is emitted with no receiver, e.g. MyName "btn1" gives
                // "addChild(btn1);".
                Str = string.Format("addChild({0});", MyName) + Environment.NewLine;
            }
            else if ("container".Equals(ParentType) || "card".Equals(ParentType))//容器、卡片添加到
            {
                Str = string.Format("{0}->addChild({1});", ParentName, MyName) + Environment.NewLine;
            }
            else if ("groupbox".Equals(ParentType))//组框添加
            {
                // A groupbox parent uses addCheckbox instead of addChild.
                Str = string.Format("{0}->addCheckbox({1});", ParentName, MyName) + Environment.NewLine;
            }
            else
            {
                // Any other parent type falls through to addItem, e.g. ("x.list", "lst", "a")
                // gives "lst->addItem(a);".
                Str = string.Format("{0}->addItem({1});", ParentName, MyName) + Environment.NewLine;
            }
            return Str;
        }

        /// <summary>
        /// 判断字段是否符合格式
        /// </summary>
        /// <param name="ValName">字段</param>
        /// <returns>true--符合 false--不符合</returns>
        public static bool IsFormatName(string ValName)
        {
            // Checks only the first character. An empty ValName makes Substring(0, 1) throw
            // ArgumentOutOfRangeException.
            Regex num = new Regex("^[0-9]*$");
            if (num.IsMatch(ValName.Substring(0, 1)))
            {
                return false;
            }
            // \w also matches Unicode letters and digits, so "btn_2" and a name with Chinese
            // letters pass, while "2btn" and "btn-2" fail.
            Regex reg = new Regex(@"^\w+$");
            return reg.IsMatch(ValName);
        }

        /// <summary>
        /// Judge the name of control has been used
        /// </summary>
        /// <param name="control">The control</param>
        /// <param name="name">The old name</param>
        /// <returns>true--Repeat false--no Repeat</returns>
        public static bool HasRepeatingName(Control control,string name)
        {
            // A control that is not on a form is never treated as a duplicate.
            if (control.FindForm() == null)
            {
                return false;
            }
            //自身和页面的对比
            if (control.Name.ToLower() == name.ToLower()) return false;
            // The check against the control's own name comes first, because Controls.Find below
            // would otherwise find the control itself when its name is kept unchanged. The form
            // name is compared without regard to case.
            if (control.FindForm().Name.ToLower() == name.ToLower()) return true;
            // Searches the form's whole control tree (recursive true). Find matches names without
            // regard to case, so "Btn1" collides with "btn1".
            return control.FindForm().Controls.Find(name, true).Length > 0;
        }
        /// <summary>
        /// 设置将背景色同时设置背景透明的C++语句
        /// </summary>
        /// <param name="ctrlName">控件的名字</param>
        /// <param name="bgPath">背景图片的路径</param>
        /// <returns>C++语句</returns>
        public static string Cpp_setTransparentBackgroundByBackColor(string ctrlName, string bgPath)
        {
            // ("btn1", "a.png") gives btn1->setTransparentBackground(getImage("a.png")); while an
            // empty or null path puts NULL in the call.
            return string.Format("{0}->setTransparentBackground({1});", ctrlName, Cpp_setCppImgStr(bgPath)) + Environment.NewLine;
        }
        /// <summary>
        /// 将图片路径转换为C++格式
        /// </summary>
        /// <param name="strImg">图片路径</param>
        /// <returns>C++格式的图片路径</returns>
        public static string Cpp_setCppImgStr(string strImg)
        {
            string CppStr = "getImage(\"{0}\")";
            // Null and empty paths both become the bare C++ NULL literal; any other path is
            // inserted verbatim between quotes.
            if (strImg == null) return "NULL";
            if (strImg.Length > 0)
            {
                CppStr = string.Format(CppStr, strImg);
            }
            else
            {
                CppStr = "NULL";
            }
            return CppStr;
        }
        /// <summary>
        /// 返回C++格式支持对齐方式语句
        /// </summary>
        /// <param name="AlignType">对齐方式</param>
        /// <returns>语句</returns>
        public static string Cpp_returnStrSetTextAlign(RTGUI_ALIGN AlignType)
        {
            // Each result starts with "->", so the caller must put the control name in front.
            string CppMess = string.Empty;
            switch (AlignType)
            {
                case RTGUI_ALIGN.MiddleCenter://居中
                    CppMess = "->setTextAlign(RTGUI_ALIGN_CENTER);";
                    break;
                case RTGUI_ALIGN.MiddleLeft://垂直居中
                    CppMess = "->setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_CENTER_VERTICAL);";
                    break;
                case RTGUI_ALIGN.MiddleRight://右中
                    CppMess = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_CENTER_VERTICAL);";
                    break;
                case RTGUI_ALIGN.TopCenter://水平居中
                    CppMess = "->setTextAlign(RTGUI_ALIGN_TOP | RTGUI_ALIGN_CENTER_HORIZONTAL);";
                    break;
                case RTGUI_ALIGN.TopLeft://左上
                    CppMess = "->setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_TOP);";
                    break;
                case RTGUI_ALIGN.TopRight://右上
                    CppMess = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_TOP);";
                    break;
                case RTGUI_ALIGN.BottomCenter://底
                    CppMess = "->setTextAlign(RTGUI_ALIGN_BOTTOM | RTGUI_ALIGN_CENTER_HORIZONTAL);";
                    break;
                case RTGUI_ALIGN.BottomLeft://左下
                    CppMess = "->setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_BOTTOM);";
                    break;
                case RTGUI_ALIGN.BottomRight://右下
                    CppMess = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_BOTTOM);";
                    break;
                default:
                    break;
            }
            // An unlisted alignment returns "" with no newline, so appending it adds nothing to
            // the generated code.
            return CppMess == string.Empty ? CppMess : CppMess + Environment.NewLine;
        }
        /// <summary>
        /// 对齐框架中方式到UI型的方式返回
        /// </summary>
        /// <param name="AlignType">对齐方式</param>
        /// <returns>对齐方式</returns>
        public static ContentAlignment Ctrl_returnTextAlign(RTGUI_ALIGN AlignType)
        {
            // TopLeft is the fallback for any alignment value not listed below.
            ContentAlignment textAlign = ContentAlignment.TopLeft;
            switch (AlignType)
            {
                case RTGUI_ALIGN.TopCenter:     /* 水平居中 */
                    textAlign = ContentAlignment.TopCenter;
                    break;
                case RTGUI_ALIGN.TopLeft:             /* 对齐到左上角 */
                    textAlign = ContentAlignment.TopLeft;
                    break;
                case RTGUI_ALIGN.TopRight:             /* 对齐到右上角 */
                    textAlign = ContentAlignment.TopRight;
                    break;
                case RTGUI_ALIGN.MiddleCenter:                /* 居中 */
                    textAlign = ContentAlignment.MiddleCenter;
                    break;
                case RTGUI_ALIGN.MiddleLeft:       /* 垂直居中 */
                    textAlign = ContentAlignment.MiddleLeft;
                    break;
                case RTGUI_ALIGN.MiddleRight:        /* 右中 */
                    textAlign = ContentAlignment.MiddleRight;
                    break;
                case RTGUI_ALIGN.BottomCenter:                /* 对齐到底部 */
                    textAlign = ContentAlignment.BottomCenter;
                    break;
                case RTGUI_ALIGN.BottomLeft:   /* 对齐到左边，垂直方向底部对齐 */
                    textAlign = ContentAlignment.BottomLeft;
                    break;
                case RTGUI_ALIGN.BottomRight:  /* 对齐到右边，垂直方向底部对齐 */
                    textAlign = ContentAlignment.BottomRight;
                    break;
                default:
                    break;
            }
            return textAlign;
        }

        /// <summary>
        /// 返回需要背景前景的C++语句
        /// </summary>
        /// <param name="Name">控件名</param>
        /// <param name="c">颜色</param>
        /// <param name="IsBgCol">true--背景颜色 false--前景颜色</param>
        /// <returns>C++语句</returns>
        public static string Cpp_returnStrBg_FrColor(string Name, Color c, bool IsBgCol)
        {
            string CppMess = string.Empty;
            if (IsBgCol)//背景
            {
                // Channel order is A, R, G, B. Opaque red on "btn" gives
                // "btn->setBackground(RTGUI_ARGB(255,255,0,0)); " with a trailing space before the
                // newline.
                CppMess = string.Format(Name + "->setBackground(RTGUI_ARGB({0},{1},{2},{3})); ", c.A, c.R, c.G, c.B);
            }
            else//前景
            {
                CppMess = string.Format(Name + "->setForeground(RTGUI_ARGB({0},{1},{2},{3})); ", c.A, c.R, c.G, c.B);
            }
            return CppMess + Environment.NewLine;
        }


        /// <summary>
        /// 判断控件的父控件是否为页面
        /// </summary>
        /// <param name="c">控件</param>
        /// <returns>是否为页面</returns>
        public static bool Cpp_haveParentCtrl(Control c)
        {
            // Compares the exact runtime type, so a subclass of page gives false. A control with
            // no parent throws NullReferenceException.
            return c.Parent.GetType() == typeof(page);
        }
        /// <summary>
        /// 判断资源文件是否存在
        /// </summary>
        /// <param name="RecPath">资源路径</param>
        /// <returns>true--存在 false--不存在</returns>
        public static bool Ctrl_haveRec(string RecPath)
        {
            if (RecPath == null) return false;
            // A bare resource name with an extension (a picture already copied into the project)
            // counts as present without touching the disk. Rooted and extensionless paths are
            // checked with File.Exists.
            if (Path.HasExtension(RecPath) && !Path.IsPathRooted(RecPath)) return true;
            // File.Exists returns false instead of throwing for empty or malformed paths.
            return File.Exists(RecPath);
        }
        /// <summary>
        /// 判断路径是绝对 true绝对， false是相对路径
        /// </summary>
        /// <param name="RecPath">路径</param>
        /// <returns>true:绝对 false-相对</returns>
        public static bool Ctrl_IsPathRooted(string RecPath) 
        {
            // Only checks the path's form, not whether the file exists; "img\a.png" is relative
            // and "C:\img\a.png" is rooted.
            return Path.IsPathRooted(RecPath);
        }

        /// <summary>
        /// 返回资源的文件名
        /// </summary>
        /// <param name="RecPath">资源路径</param>
        /// <returns>文件名</returns>
        public static string Ctrl_RecName(string RecPath)
        {
            // Keeps the part after the last directory separator, e.g. "C:\img\a.png" gives
            // "a.png".
            return Path.GetFileName(RecPath);
        }

        /// <summary>
        /// 设置Pm_attr属性
        /// </summary>
        /// <param name="Val">要保存的值</param>
        /// <param name="_widget">控件</param>
        /// <returns>保存后的值</returns>
        public static rtgui_PmWidget SetPmWidget(rtgui_PmWidget Val, rtgui_PmWidget _widget)
        {
            // Copies only the control reference from _widget into Val and returns Val itself, not
            // a new object.
            Val.setControl(_widget.getControl());
            return Val;
        }


        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="filepath">图片路径</param>
        /// <returns>处理过后的图片</returns>
        public static Image SetImage(string filepath)
        {
            //如果为HDC二进制格式，调用脚本转化
            if (Path.GetExtension(filepath).ToUpper().Equals(".HDC"))
            {
                // The .HDC test ignores case. HDC files are converted by HdcToImg and return
                // before the Chinese-name check.
                return HdcToImg.HDCTOPNG(filepath);
            }

            //中文配置图片
            if (HasChinese(Path.GetFileName(filepath)))
            {
                throw new Exception(ErrorInfo.AddWidget.StringImageNoChinese);
            }
            Image img = Image.FromFile(filepath);
            // Image.FromFile keeps the file locked until the image is disposed. Copying into a new
            // Bitmap and disposing the original releases the file at once.
            Image bitmap = new Bitmap(img, img.Size);
            img.Dispose();
            return bitmap;
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        /// <param name="ctrl">控件</param>
        public static void SetBgImg(Control ctrl)
        {
            try
            {
                // "Bgimg" is relative, so it is resolved against the process's current directory
                // and created there if it is missing.
                if (!Directory.Exists("Bgimg"))
                {
                    Directory.CreateDirectory("Bgimg");
                }
                // Takes the first entry Directory.GetFiles returns. That file stays locked while
                // the control holds the image, and a non-image file throws and is handled by the
                // catch.
                ctrl.BackgroundImage = Directory.GetFiles("Bgimg").Length > 0 ? Image.FromFile(Directory.GetFiles("Bgimg")[0]) : null;
            }
            catch (Exception ex)
            {
                // Any failure leaves the control with no background image; the message goes only
                // to the console.
                ctrl.BackgroundImage = null;
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 设置图片的流
        /// </summary>
        /// <param name="filepath">图片路径</param>
        /// <param name="check">是否需要检查</param>
        /// <returns></returns>
        public static MemoryStream SetImageMemory(string filepath, bool check = false)
        {
            // Name and content checks run only when check is true. HDC files skip ExtenMatch,
            // since its content test loads the file through Image.FromFile.
            if (check)
            {
                //中文配置图片
                if (HasChinese(Path.GetFileName(filepath)))
                {
                    throw new Exception(ErrorInfo.AddWidget.StringFileNoChinese);
                }
                //判断拓展名能否与文件的真实MIME对应 
                if (!filepath.ToUpper().EndsWith(".HDC"))
                    ExtenMatch(filepath);
            }

            // The whole file is copied into memory with capacity preset to its length, and the
            // file is closed. The returned stream has no tie to the file, which is therefore not
            // locked.
            FileStream filestream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            MemoryStream memoryStream = new MemoryStream((int)filestream.Length);
            filestream.CopyTo(memoryStream);
            filestream.Dispose();
            // Rewinds after the copy so that whoever reads the stream starts at its first byte.
            memoryStream.Position = 0;

            return memoryStream;
        }

        /// <summary>
        /// 图片的流转化图片
        /// </summary>
        /// <param name="msbyts"></param>
        /// <returns></returns>
        public static Image GetImgFrmStream(MemoryStream msbyts)
        {
            // A null or empty stream gives null instead of throwing. GDI+ needs the stream to stay
            // open for as long as the returned image is used.
            if (msbyts == null || msbyts.Length == 0) return null;
            return Image.FromStream(msbyts);
        }



        /******************************Text**********************************/
        #region
        public static Bitmap GetImgByBgImg(Image img, string txt, rtgui_PmWidget pblcAttr)
        {
            // Empty text still goes through Display on a 1×1 transparent bitmap, which yields one
            // pixel in the background color.
            if (string.IsNullOrEmpty(txt)) return Display(new Bitmap(1, 1), txt, pblcAttr);
            Font font = pblcAttr.getControl().Font;
            Size size;
            // Measured with NoPadding so the bitmap fits the glyphs tightly; three pixels are
            // added to the width as margin.
            using (Graphics measureG = Graphics.FromImage(new Bitmap(10, 10))) size = TextRenderer.MeasureText(measureG, txt, font, new Size(), TextFormatFlags.NoPadding);
            Bitmap bitm = new Bitmap(size.Width + 3, size.Height);
            using (Graphics g = Graphics.FromImage(bitm)) g.DrawString(txt, font, Brushes.Black, new Point(0, 0));
            // Text is drawn in black on a transparent bitmap because Display decides foreground
            // from exactly opaque-black pixels.
            return Display(bitm, txt, pblcAttr);
        }

        public static Bitmap GetStrBMP(string str, int width, int height, Image img, int fontsize)
        {
            int i;
            int count = 0;
            for (i = 0; i < str.Length; i++)
            {
                // Characters from 0x4E00 to 0x9FCB are counted as double width.
                if (str[i] >= 0x4E00 && str[i] <= 0x9FCB)
                {
                    count++;
                }
            }
            // For "ab中" with width 8, totalwidth = 3*8 + 1*8 = 32. The height comes from the font,
            // not from the height parameter.
            int totalwidth = str.Length * width + count * width;
            Font font = new Font("宋体", fontsize);
            Bitmap bitm = new Bitmap(totalwidth, font.Height);
            Graphics.FromImage(bitm).DrawString(str, font, Brushes.Black, new Point(0, 0));
            return bitm;
        }

        public static Bitmap Display(Bitmap bmp, string drawstr, rtgui_PmWidget pblcAttr)
        {
            // Each source pixel becomes a lineWidth square, with spaceWidth gap. At 1 and 0 the
            // output is the same size as the input, and lineWidth 2 would double it.
            int lineWidth = 1;//每个点实际宽度
            int spaceWidth = 0;
            Bitmap display = new Bitmap(bmp.Width * (lineWidth + spaceWidth), bmp.Height * (lineWidth + spaceWidth));
            Graphics graph = Graphics.FromImage(display);
            Brush displayBrush;
            graph.FillRectangle(Brushes.Transparent, new Rectangle(0, 0, display.Width, display.Height));
            // The control's BackColor is used only when the background stream is empty. Otherwise
            // the background stays transparent so the image shows through.
            Color bgCol = pblcAttr.MSBgImg == null || pblcAttr.MSBgImg.Length == 0 ? pblcAttr.getControl().BackColor : Color.Transparent;
            Color frCol = pblcAttr.getControl().ForeColor;
            // The type name is compared without case; for a WheelString control the foreground
            // color depends on the string being drawn.
            if (pblcAttr.getControl().GetType().Name.ToUpper().Equals("WHEELSTRING"))
            {
                frCol = (pblcAttr.getControl() as WheelString).GetDrawColorByStr(drawstr);
            }
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    // Only pixels exactly equal to opaque black (255,0,0,0) become foreground.
                    // Anti-aliased gray edges and transparent pixels get the background color.
                    if (bmp.GetPixel(x, y) == Color.FromArgb(0, 0, 0))
                        displayBrush = new SolidBrush(frCol);
                    else
                        displayBrush = new SolidBrush(bgCol);
                    // Cell origin is x*(lineWidth+spaceWidth); with the defaults, pixel (3,5)
                    // fills the 1×1 cell at (3,5).
                    graph.FillRectangle(displayBrush, new Rectangle(x * lineWidth + x * spaceWidth, y * lineWidth + y * spaceWidth, lineWidth, lineWidth));
                    displayBrush.Dispose();
                }
            }
            graph.Dispose();
            return display;
        }

        /// <summary>
        /// Base byte offset added to every half-width glyph offset in GetGB2312FontOffset.
        /// </summary>
        private static int FNTOFFSET;
        /// <summary>
        /// Returns the byte offset of one character's glyph in a bitmap font table. fullBytes is the bytes
        /// per full-width glyph, with each row rounded up to whole bytes. For font_size 16 that is
        /// (16+7)/8*16 = 32.
        /// </summary>
        public static int GetGB2312FontOffset(string utf8_char, int font_size)
        {
            int fullBytes = (font_size + 7) / 8 * font_size;//自动按字节取余
            // Text is encoded to UTF-8 and then converted to GB2312, so the branch below depends
            // on how many GB2312 bytes the character yields.
            byte[] gbBytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(utf8_char);
            //把UTF8编码转化为GB2312编码
            gbBytes = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("UTF-8"), System.Text.Encoding.GetEncoding("GB2312"), gbBytes);
            int rowOffset = 0, offset = 0;
            // 161 is subtracted from both bytes, and each row holds 94 glyphs. At size 16 (32
            // bytes), bytes 0xB0,0xA1 give (176-161)*94*32 + (161-161)*32 = 45120.
            if (gbBytes.Length == 2)//GB2312编码中的双字节编码为两位
            {
                //拆分区位并合并偏移
                rowOffset = (gbBytes[0] - 161) * 94 * fullBytes;
                offset = (gbBytes[1] - 161) * fullBytes;
            }
            else
            {
                // Single-byte characters use half-width glyphs after FNTOFFSET. At size 16, halfBytes =
                // (8+7)/8*16 = 16, so byte 65 lands at FNTOFFSET + 1040.
                int halfBytes = (font_size / 2 + 7) / 8 * font_size;//自动按字节取余
                offset = FNTOFFSET + gbBytes[0] * halfBytes;
            }
            // Double-byte characters add row and cell offsets. Single-byte characters leave
            // rowOffset 0 and use only the half-width offset.
            return rowOffset + offset;
        }

        //按行逐位扫描点阵数据-------不管正负极性，只按是否绘制对待！
        private static void DrawGlyphByRowScan(Point pt, Bitmap bitmap, List<byte> glyph, Size fontSize, rtgui_PmWidget pblcAttr, string drawstr, bool isSingle)
        {
            // Rows are read top to bottom and bits from 0x80 down to 0x01, left to right. A set
            // bit paints the foreground color and a clear bit writes Transparent, overwriting what
            // was there.
            Color drawColor;
            int mask;
            // Full-width glyphs use ceil(width/8) bytes per row, e.g. width 12 gives 2 bytes and a
            // scan width of 12.
            int bytesPerRow = (int)Math.Ceiling((decimal)fontSize.Width / 8);

            int drawScanWidth = fontSize.Width;//取整后的扫描宽度
            if (isSingle)
            {
                // Half-width glyphs use half the width rounded up to whole bytes, and the scan
                // covers all those bits. Width 16 gives 1 byte and 8 pixels; width 20 gives 2
                // bytes and 16 pixels.
                bytesPerRow = (fontSize.Width / 2 + 7) / 8;
                drawScanWidth = (fontSize.Width / 2 + 7) / 8 * 8;
            }

            // If the glyph list is shorter than the scan needs, the List enumerator past the end
            // yields 0, so the rest of the glyph is drawn transparent.
            List<byte>.Enumerator enumer = glyph.GetEnumerator();
            enumer.MoveNext();
            byte enumerByte = enumer.Current;
            Color frCol = pblcAttr.getControl().ForeColor;
            if (pblcAttr.getControl().GetType().Name.ToUpper().Equals("WHEELSTRING"))
            {
                frCol = (pblcAttr.getControl() as WheelString).GetDrawColorByStr(drawstr);
            }
            for (int i = 0; i < fontSize.Height; i++)
            {
                for (int j = 0; j < bytesPerRow; j++)
                {
                    mask = 0x80;
                    for (int k = 0; k < 8; k++)
                    {
                        drawColor = (enumerByte & mask) == mask ? frCol : Color.Transparent;
                        bitmap.SetPixel(pt.X, pt.Y, drawColor);
                        mask = mask >> 1;
                        pt.X += 1;
                        // Stops at the last pixel of the scan width, so padding bits in a row's
                        // last byte are skipped; the byte still advances below. For width 12, the
                        // second byte stops after four bits.
                        if (j * 8 + k == drawScanWidth - 1)
                        {
                            break;//结束8位扫描
                        }
                    }
                    enumer.MoveNext();
                    enumerByte = enumer.Current;
                }
                pt.Y += 1;
                // Steps back by the scan width to the row start. The bitmap must be large enough,
                // or SetPixel throws for out-of-range points.
                pt.X -= drawScanWidth;
            }
        }

        /// <summary>
        /// 判断字符串中是否含有转换为GB2312后区位偏移为负的字符
        /// </summary>
        public static bool HaveTraditionalChinese(string str)
        {
            bool haveTraditional = false;
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                // Each char is converted on its own, the same way as in GetGB2312FontOffset.
                byte[] gbBytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(ch + "");
                //把UTF8编码转化为GB2312编码
                gbBytes = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("UTF-8"), System.Text.Encoding.GetEncoding("GB2312"), gbBytes);
                int rowOffset = 0, cellOffset = 0;
                // Only two-byte results are checked. Characters that become a single byte leave
                // both offsets at 0 and are never flagged.
                if (gbBytes.Length == 2)//GB2312编码中的双字节编码为两位
                {
                    //拆分区位并合并偏移
                    rowOffset = (gbBytes[0] - 161) * 94;
                    cellOffset = (gbBytes[1] - 161);
                }
                // The sum is negative when the lead byte is below 161, e.g. lead 129 gives
                // (129-161)*94 = -3008, or when lead 161 has a trail byte below 161. The loop
                // stops at the first such character.
                if (rowOffset + cellOffset < 0)
                {
                    haveTraditional = true;
                    break;
                }
            }
            return haveTraditional;
        }

        /// <summary>
        /// 匹配汉字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool HasChinese(string str)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"[\u4e00-\u9fa5]");
        }

        #endregion
        /******************************Text******************************/
        /// <summary>
        /// 过滤输入的名称
        /// </summary>
        /// <param name="value"></param>
        public static void Regex(string value)
        {
            // The checks run in a fixed order and the first failure picks the message; nothing is
            // returned, and a valid name passes through silently.
            if (String.IsNullOrWhiteSpace(value))
            {
                throw new Exception(ErrorInfo.FormMain.StringCanotEmptyOrSpace); //无效的文件名
            }

            if (value.Contains(" "))
            {
                throw new Exception(ErrorInfo.FormMain.StringCanotSpace);  //无效的文件名
            }

            // Matches only when the whole name is word characters, so "1a" gets the leading-digit
            // message but "1-a" falls through to the next check.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^[0-9]{1}\\w*$");
            if (reg.IsMatch(value))
            {
                throw new Exception(ErrorInfo.FormMain.StringFirstCharNoNum);  //名称第一个字符不能为数字
            }

            // The first character must be an ASCII letter or underscore; the rest use \w, which
            // also accepts Unicode letters.
            reg = new System.Text.RegularExpressions.Regex("^[a-zA-Z_]\\w*$");
            if (!reg.IsMatch(value))
            {
                throw new Exception(ErrorInfo.FormMain.StringCanotUnderLine);   //只能输入英文，数字或下划线
            }


            // Characters that take more than one byte in Encoding.Default end up here. "btn中"
            // passes the pattern above, but its byte count exceeds its length of 4, so it is
            // rejected.
            if (value.Length != Encoding.Default.GetByteCount(value))
            {
                throw new Exception(ErrorInfo.FormMain.StringCanotContainFullChar);  //程序不支持全角字符
            }
        }

        /// <summary>
        /// 对控件进行绘图
        /// </summary>
        /// <param name="e"></param>
        /// <param name="PmWidget"></param>
        /// <param name="siz"></param>
        /// <param name="drawStr"></param>
        /// <param name="frCol"></param>
        public static void DrowTextOnWidget(PaintEventArgs e, rtgui_PmWidget PmWidget,
            Size siz, string drawStr, Color frCol)
        {
            try
            {
                Graphics g = e.Graphics;
                Point drawPoint = new Point(0, 0);
                // Lowercased, so ".TTF" also matches. A null font name throws
                // NullReferenceException, which the catch below logs.
                string fontName = PmWidget.font.ToLower();
                if (fontName.EndsWith(".ttf") || "点阵" == fontName)
                {
                    // TextRenderer.MeasureText treats "&" as a mnemonic prefix, so each "&" is
                    // doubled to make the measurement count it.
                    string tempStr = drawStr == null ? "" : drawStr.Replace("&", "&&"); //为了能正常显示&，加&转义
                    Font font;
                    // The control's font is disposed after its family and size are copied, and the
                    // style is forced to Regular, so bold and italic are not shown.
                    using (Font ctrlFont = PmWidget.GetCtrlFont) font = new Font(ctrlFont.FontFamily, ctrlFont.Size, FontStyle.Regular);
                    // The bitmap starts fully transparent, so below, any pixel with alpha above 0
                    // is text ink.
                    Size size = TextRenderer.MeasureText(tempStr, font); //可以读出空格+文字的长度
                    Bitmap demoImg = new Bitmap(size.Width, size.Height);
                    using (Graphics memoG = Graphics.FromImage(demoImg))
                    using (SolidBrush brush = new SolidBrush(frCol))
                    using (StringFormat prefix = new StringFormat { HotkeyPrefix = HotkeyPrefix.Hide })
                    {
                        memoG.TextRenderingHint = TextRenderingHint.AntiAlias;
                        // Drawn with the same prefix rule as the measuring, so "&&" gives one "&".
                        memoG.DrawString(tempStr, font, brush, new Point(0, 0), prefix);
                    }
                    font.Dispose();

                    //算出实际占用大小，对文字图片进行裁剪
                    int yTop = 0, xLeft = 0, xRight = 0, yBottom = 0;
                    bool flag = false;
                    for (int x = 0; x < demoImg.Width; x++)
                    {
                        for (int y = 0; y < demoImg.Height; y++)
                        {
                            if (demoImg.GetPixel(x, y).A > 0) { xLeft = x; flag = true; break; }
                        }
                        if (flag) { break; }
                    }
                    flag = false;
                    for (int x = demoImg.Width - 1; x >= 0; x--)
                    {
                        for (int y = 0; y < demoImg.Height; y++)
                        {
                            if (demoImg.GetPixel(x, y).A > 0) { xRight = x; flag = true; break; }
                        }
                        if (flag) { break; }
                    }

                    flag = false;
                    for (int y = demoImg.Height - 1; y >= 0; y--)
                    {
                        for (int x = 0; x < demoImg.Width; x++)
                        {
                            if (demoImg.GetPixel(x, y).A > 0) { yBottom = y; flag = true; break; }
                        }
                        if (flag) { break; }
                    }
                    flag = false;
                    for (int y = 0; y < demoImg.Height; y++)
                    {
                        for (int x = 0; x < demoImg.Width; x++)
                        {
                            if (demoImg.GetPixel(x, y).A > 0) { yTop = y; flag = true; break; }
                        }
                        if (flag) { break; }
                    }

                    Point bottomRight = new Point(xRight, yBottom);
                    // Ink from x 2 to 30 and y 3 to 14 gives the source rectangle (2, 3, 29, 12).
                    Rectangle rectToDraw = new Rectangle(new Point(xLeft, yTop),
                        new Size(bottomRight.X - xLeft + 1, bottomRight.Y - yTop + 1));
                    size = rectToDraw.Size;
                    TextFormatFlags thisFlags = TextFormatFlags.NoPadding;
                    // Placement uses the cropped size and integer division. For MiddleCenter, a
                    // 100×40 control with 29×12 text gives ((100-29)/2, (40-12)/2) = (35, 14).
                    // Text wider than the control gets a negative offset and is clipped.
                    switch (PmWidget.Align)
                    {
                        case RTGUI_ALIGN.TopLeft:      /* 左上 */
                            drawPoint = new Point(0, 0);
                            thisFlags |= TextFormatFlags.Default;
                            break;
                        case RTGUI_ALIGN.TopCenter://横向居中，纵向上边
                            drawPoint = new Point((siz.Width - size.Width) / 2, 0);
                            thisFlags |= TextFormatFlags.HorizontalCenter;
                            break;
                        case RTGUI_ALIGN.TopRight://横向右边，纵向上边
                            drawPoint = new Point((siz.Width - size.Width), 0);
                            thisFlags |= TextFormatFlags.Right;
                            break;
                        case RTGUI_ALIGN.MiddleLeft:    /* 垂直居中 */
                            drawPoint = new Point(0, (siz.Height - size.Height) / 2);
                            thisFlags |= TextFormatFlags.VerticalCenter;
                            break;
                        case RTGUI_ALIGN.MiddleCenter://横向垂直居中
                            drawPoint = new Point((siz.Width - size.Width) / 2, (siz.Height - size.Height) / 2);
                            thisFlags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                            break;
                        case RTGUI_ALIGN.MiddleRight://横向右边，纵向垂直居中
                            drawPoint = new Point((siz.Width - size.Width), (siz.Height - size.Height) / 2);
                            thisFlags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                            break;
                        case RTGUI_ALIGN.BottomLeft:    /* 左下 */
                            drawPoint = new Point(0, (siz.Height - size.Height));
                            thisFlags |= TextFormatFlags.Bottom;
                            break;
                        case RTGUI_ALIGN.BottomCenter://纵向下边，横向居中
                            drawPoint = new Point((siz.Width - size.Width) / 2, (siz.Height - size.Height));
                            thisFlags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                            break;
                        case RTGUI_ALIGN.BottomRight://纵向底部，横向右边
                            drawPoint = new Point((siz.Width - size.Width), (siz.Height - size.Height));
                            thisFlags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                            break;
                        default:
                            drawPoint = new Point(0, 0);
                            thisFlags |= TextFormatFlags.Default;
                            break;
                    }
                    // The destination has the same size as the crop, so the image is copied 1:1
                    // with no scaling.
                    Rectangle rectDest = new Rectangle(drawPoint, new Size(bottomRight.X - xLeft + 1, bottomRight.Y - yTop + 1));
                    //只绘制裁剪后的目标矩形，避免动态增减控件时界面卡顿
                    e.Graphics.DrawImage(demoImg, rectDest, rectToDraw, GraphicsUnit.Pixel);
                    demoImg.Dispose();
                }
                else
                {
                    //点阵字体
                    Bitmap bitm = SetFntByStream(drawStr == null ? "" : drawStr, PmWidget);
                    // With no bitmap from SetFntByStream, nothing is drawn and the paint goes on.
                    if (bitm == null) return;
                    Size size = bitm.Size;
                    // Same placement rules as above, but applied to the whole bitmap with no
                    // cropping.
                    switch (PmWidget.Align)
                    {
                        case RTGUI_ALIGN.TopLeft:      /* 左上 */
                            drawPoint = new Point(0, 0);
                            break;
                        case RTGUI_ALIGN.TopCenter:      //横向居中，纵向上边
                            drawPoint = new Point((siz.Width - size.Width) / 2, 0);
                            break;
                        case RTGUI_ALIGN.TopRight://横向右边，纵向上边
                            drawPoint = new Point((siz.Width - size.Width), 0);
                            break;
                        case RTGUI_ALIGN.MiddleLeft:    /* 垂直居中 */
                            drawPoint = new Point(0, (siz.Height - size.Height) / 2);
                            break;
                        case RTGUI_ALIGN.MiddleCenter://横向垂直居中
                            drawPoint = new Point((siz.Width - size.Width) / 2, (siz.Height - size.Height) / 2);
                            break;
                        case RTGUI_ALIGN.MiddleRight://横向右边，纵向垂直居中
                            drawPoint = new Point((siz.Width - size.Width), (siz.Height - size.Height) / 2);
                            break;
                        case RTGUI_ALIGN.BottomLeft:    /* 左下 */
                            drawPoint = new Point(0, (siz.Height - size.Height));
                            break;
                        case RTGUI_ALIGN.BottomCenter://纵向下边，横向居中
                            drawPoint = new Point((siz.Width - size.Width) / 2, (siz.Height - size.Height));
                            break;
                        case RTGUI_ALIGN.BottomRight://纵向底部，横向右边
                            drawPoint = new Point((siz.Width - size.Width), (siz.Height - size.Height));
                            break;
                        default:
                            drawPoint = new Point(0, 0);
                            break;
                    }
                    g.DrawImage(bitm, new Rectangle(drawPoint, bitm.Size));
                }
            }
            catch (Exception ex)
            {
                // Any failure is only written to the console, so the control paints without its
                // text instead of raising an error.
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// 组件中间位置
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="size"></param>
        public static void DesignSurfaceCenter(Control ctrl, Size size)
        {
            // A null control is ignored.
            if (ctrl == null) return;
            PropertyDescriptor locationProp = TypeDescriptor.GetProperties(ctrl)["Location"];
            if (locationProp != null)
            {
                // Centers within the given size with integer division, e.g. 800×480 and a 200×100
                // control give (300, 190).
                Point location = new Point((size.Width - ctrl.Width) / 2, (size.Height - ctrl.Height) / 2);
                ctrl.Location = location;
                // Written a second time through the type descriptor, so designer-side handling of
                // Location also sees the new value.
                locationProp.SetValue(ctrl, location);
            }
        }

        public static void ExtenMatch(string file)
        {
            // Image.FromFile throws for files GDI+ cannot read, and that exception reaches the
            // caller of SetImageMemory. The using block releases the file lock afterwards.
            using (Image img = Image.FromFile(file))
            {
                string extension = string.Empty;
                //根据MIME和扩展名对应关系用switch语句做判断
                switch (img.RawFormat.Guid.ToString())
                {
                    case "b96b3caa-0728-11d3-9d7b-0000f81ef32e":
                        extension = "memorybmp";
                        break;
                    case "b96b3cab-0728-11d3-9d7b-0000f81ef32e":
                        extension = "bmp";
                        break;
                    case "b96b3cac-0728-11d3-9d7b-0000f81ef32e":
                        extension = "emf";
                        break;
                    case "b96b3cad-0728-11d3-9d7b-0000f81ef32e":
                        extension = "wmf";
                        break;
                    case "b96b3cae-0728-11d3-9d7b-0000f81ef32e":
                        extension = "jpg|jpeg";
                        break;
                    case "b96b3caf-0728-11d3-9d7b-0000f81ef32e":
                        extension = "png";
                        break;
                    case "b96b3cb0-0728-11d3-9d7b-0000f81ef32e":
                        extension = "gif";
                        break;
                    case "b96b3cb1-0728-11d3-9d7b-0000f81ef32e":
                        extension = "tiff|tif";
                        break;
                    case "b96b3cb2-0728-11d3-9d7b-0000f81ef32e":
                        extension = "exif";
                        break;
                    case "b96b3cb3-0728-11d3-9d7b-0000f81ef32e":
                        extension = "photocd";
                        break;
                    case "b96b3cb4-0728-11d3-9d7b-0000f81ef32e":
                        extension = "flashpix";
                        break;
                    case "b96b3cb5-0728-11d3-9d7b-0000f81ef32e":
                        extension = "icon|ico";
                        break;
                }
                //比较对文件扩展名判断和对文件实际内容判断，不匹配采取相应后续措施，防止木马
                if (!Array.Exists(extension.Split('|'), ext => file.EndsWith(ext, StringComparison.CurrentCultureIgnoreCase)))
                {
                    throw new Exception(string.Format(ErrorInfo.AddWidget.StringFileNoMatch, file));
                }
            }
        }
    }
}
