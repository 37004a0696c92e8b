/*
 * Generates C++ source text for one designer control: a create statement, a setRect call whose
 * position is made relative to the enclosing page or custompanel, and then optional text-align,
 * hide, background and foreground colour, font, and background-image or transparent-background
 * lines. Each of these lines is indented with Cpp_Indent. CppBaseProperty first stores the
 * control's name in the static CtrlName field. The colour, font and background helpers read that
 * field to prefix their statements, so their output names whichever control CppBaseProperty
 * handled last. Cpp_RTGUI_ARGB, the image-path helpers and Cpp_returnStrAddWidget work only from
 * their arguments.
 */
using System;
using System.Linq;
using System.Text;
using RTGUIBase;
using System.Windows.Forms;

namespace Library
{
    public class BaseProperty
    {
        /// <summary>
        /// 生成代码的缩进,一个Tab
        /// </summary>
        public const string Cpp_Indent = "    ";

        /// <summary>
        /// 这个字符串包括 创建代码 + 定位代码 + 透明的背景 没有文字 没有事件重复一次
        /// </summary>
        /// <param name="ctrl">控件对象</param>
        /// <returns>返回上面描述的字符串</returns>
        public static string CppBaseProperty(Control ctrl, rtgui_PmWidget PM)
        {
            StringBuilder sb = new StringBuilder();
            String tempStr = string.Empty;
            // Kept in the static field so Cpp_returnStrBg_FrColor, Cpp_SetFont, Cpp_BgImg and
            // Cpp_setTransparentBackgroundByBackColor can prefix their output with it; it stays
            // set to this control until the next call.
            CtrlName = ctrl.Name;
            System.Drawing.Point p = ctrl.Location;
            int address_x = p.X;
            int address_y = p.Y;
            int width = ctrl.Width;
            int height = ctrl.Height;
            // The runtime class name is lower-cased and mapped to the C++ widget class name, for
            // example "checkbox" to "Checkbox".
            string type = FormatCtrlType(ctrl.GetType().Name);//得到控件类型的字符串
            sb.Append(Environment.NewLine + Cpp_Indent +"/* " + CtrlName + " Create */" + Environment.NewLine);
            sb.AppendLine(Cpp_Indent + CtrlName + " = new " + type + "();");
            // A direct child of a page already has its Location relative to the page, so that
            // Location is written as is.
            if (Cpp_ParentIsPage(ctrl))//是否只有一个父亲 = = page
            {
                tempStr = string.Format("{0}->setRect(Rect({1},{2},{3},{4}));", CtrlName, address_x, address_y, width, height);
            }
            else
            {
                // Otherwise the loop walks up the parents, adding each ancestor's Location to a
                // start of -15 on both axes, and stops after adding the first page or custompanel.
                // For example, a control at (10,5) in a panel at (100,40) on a page at (0,0) gives
                // an offset of (85,25) and Rect(95,30,…). The loop relies on such an ancestor
                // existing in the chain.
                int offsetX = -15, offsetY = -15;
                Control tempCtrl = ctrl;
                while (tempCtrl.GetType() != typeof(page) && tempCtrl.GetType() != typeof(custompanel))
                {
                    tempCtrl = tempCtrl.Parent;
                    offsetX += tempCtrl.Location.X;
                    offsetY += tempCtrl.Location.Y;

                }
                tempStr = string.Format("{0}->setRect(Rect({1},{2},{3},{4}));", CtrlName, offsetX + address_x, offsetY + address_y, width, height);

            }
            sb.Append(Cpp_Indent + tempStr + Environment.NewLine);

            //转换字符串，为空没有义义
            tempStr = Cpp_returnStrSetTextAlign(PM.Align);
            if (!string.IsNullOrEmpty(tempStr))
            {
                sb.Append(Cpp_Indent + CtrlName + tempStr + Environment.NewLine);
            }
            //添加隐藏
            tempStr = PM.Visibled ? Cpp_Indent + CtrlName + "->hide();" + Environment.NewLine : "";
            sb.Append(tempStr);

            //添加背景和前景色
            tempStr = Cpp_returnStrBg_FrColor(ctrl.BackColor, true);
            sb.Append(tempStr);

            tempStr = Cpp_returnStrBg_FrColor(ctrl.ForeColor, false);
            sb.Append(tempStr);
            // The font line is written for every control, whatever its other settings.
            tempStr = Cpp_SetFont(PM.font, PM.FontSize);
            sb.Append(Cpp_Indent + tempStr + Environment.NewLine);
            // A background image is written only when PM.MSBgImg yields an image and a path is
            // set. Otherwise a BackColor with alpha 0 produces setTransparentBackground using
            // PM.PathBackImage, and that argument becomes NULL when the path is null or empty.
            if (AddWidgetStr.GetImgFrmStream(PM.MSBgImg) != null && PM.PathBackImage.Length > 0)
            {

                tempStr = Cpp_BgImg(PM.PathBackImage);
                sb.Append(Cpp_Indent + tempStr + Environment.NewLine);

            }
            else if (ctrl.BackColor.A == 0)
            {
                sb.Append(Cpp_Indent + Cpp_setTransparentBackgroundByBackColor(PM.PathBackImage) + Environment.NewLine);
            }

            return sb.ToString();
        }

        #region 辅助函数
        /// <summary>
        /// // 将字符串转换为要生成代码的标准格式
        /// </summary>
        /// <param name="typeName">形式 rtgui.XXX</param>
        /// <returns></returns>
        private static string FormatCtrlType(string typeName)
        {
            string ret = string.Empty;
            // Matching ignores case; any type name without a case returns an empty string.
            switch (typeName.ToLower())
            {
                case ("label"):
                    ret = "Label";
                    break;
                case ("multitextbox"):
                    ret = "MultiTextBox";
                    break;
                case ("textbox"):
                    ret = "TextBox";
                    break;
                case ("carouselimage"):
                    ret = "CarouselImage";
                    break;
                case ("button"):
                    ret = "Button";
                    break;
                case ("checkbox"):
                    ret = "Checkbox";
                    break;
                case ("slider"):
                    ret = "Slider";
                    break;
                case ("imagebox"):
                    ret = "ImageBox";
                    break;
                case ("switch"):
                    ret = "Switch";
                    break;
                case ("card"):
                    ret = "Card";
                    break;
                case ("dotindicator"):
                    ret = "DotIndicator";
                    break;
                case ("panel"):
                    ret = "Panel";
                    break;
                case ("listctrl"):
                    ret = "ListCtrl";
                    break;
                case ("progressbar"):
                    ret = "ProgressBar";
                    break;
                case ("circleprogress"):
                    ret = "CircleProgress";
                    break;
                case ("canvas"):
                    ret = "Canvas";
                    break;
                case ("qrcode"):
                    ret = "QRCode";
                    break;
                case ("animatedimage"):
                    ret = "AnimatedImage";
                    break;
                case ("wheelimage"):
                    ret = "WheelImage";
                    break;
                case ("wheelstring"):
                    ret = "WheelString";
                    break;
                case ("clock"):
                    ret = "Clock";
                    break;

            }
            return ret;
        }


        /// <summary>     /// 判断是否只有父亲page     /// </summary>
        /// <param name="c">控件</param>     /// <returns></returns>
        private static bool Cpp_ParentIsPage(Control c)
        {
            // True only when the immediate parent's runtime type is exactly page; a subclass of
            // page does not match.
            return c.Parent.GetType() == typeof(page);
        }

        /// <summary>
        /// 返回对齐字符串
        /// </summary>
        /// <param name="AlignType"></param>
        /// <returns></returns>
        private static string Cpp_returnStrSetTextAlign(RTGUI_ALIGN AlignType)
        {
            string tempStr = string.Empty;
            // With no default case, unlisted alignments leave tempStr empty.
            switch (AlignType)
            {
                // 在控件中心
                case RTGUI_ALIGN.MiddleCenter: tempStr = "->setTextAlign(RTGUI_ALIGN_CENTER);"; break;
                //  左  水平居中
                case RTGUI_ALIGN.MiddleLeft: tempStr = "->setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_CENTER_VERTICAL);"; break;
                //  右 水平居中
                case RTGUI_ALIGN.MiddleRight: tempStr = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_CENTER_VERTICAL);"; break;
                //  顶部 垂直居中
                case RTGUI_ALIGN.TopCenter: tempStr = "->setTextAlign(RTGUI_ALIGN_TOP | RTGUI_ALIGN_CENTER_HORIZONTAL);"; break;
                //  右 顶部
                case RTGUI_ALIGN.TopRight: tempStr = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_TOP);"; break;
                //  底部 垂直居中
                case RTGUI_ALIGN.BottomCenter: tempStr = "->setTextAlign(RTGUI_ALIGN_BOTTOM | RTGUI_ALIGN_CENTER_HORIZONTAL);"; break;
                //  左 底部
                case RTGUI_ALIGN.BottomLeft: tempStr = "->setTextAlign(RTGUI_ALIGN_LEFT | RTGUI_ALIGN_BOTTOM);"; break;
                //  右 底部
                case RTGUI_ALIGN.BottomRight: tempStr = "->setTextAlign(RTGUI_ALIGN_RIGHT | RTGUI_ALIGN_BOTTOM);"; break;

            }
            return tempStr;
        }

        /// <summary>
        /// 背景色和字体色
        /// </summary>
        /// <param name="c"></param>
        /// <param name="IsBgCol"></param>
        /// <returns></returns>
        private static string Cpp_returnStrBg_FrColor(System.Drawing.Color c, bool IsBgCol)
        {

            string tempStr = string.Empty;
            // Color's == operator also compares the known-colour identity, so this matches only a
            // colour built from exactly these ARGB values; the black test below compares the ARGB
            // integers alone.
            if (c == System.Drawing.Color.FromArgb(255, 212, 208, 200))//控件默认背景色
            {
                return tempStr;
            }
            // Opaque black is skipped as well, so neither a black background nor a black
            // foreground produces a line.
            if (c.ToArgb() == System.Drawing.Color.Black.ToArgb())
            {
                return tempStr;
            }
            // The flag chooses between setBackground and setForeground; the output ends with a
            // space before the newline.
            if (IsBgCol)
            {
                tempStr = string.Format(CtrlName + "->setBackground({0}); ", Cpp_RTGUI_ARGB(c));
            }
            else
            {
                tempStr = string.Format(CtrlName + "->setForeground({0}); ", Cpp_RTGUI_ARGB(c));
            }

            return Cpp_Indent + tempStr + Environment.NewLine;

        }

        /// <summary>
        /// 颜色的参数代码
        /// </summary>
        /// <param name="c">颜色</param>
        /// <returns>c++参数风格代码 A R G B（不和windows的颜色参数顺序相同）</returns>
        public static string Cpp_RTGUI_ARGB(System.Drawing.Color c)
        {
            // Alpha comes first: Color.FromArgb(128,255,0,0) becomes "RTGUI_ARGB(128,255,0,0)".
            return string.Format("RTGUI_ARGB({0},{1},{2},{3})", c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// 设置字体代码
        /// </summary>
        /// <param name="fontNm">字体名称</param>
        /// <param name="fontSz">字体大小</param>
        /// <returns></returns>
        private static string Cpp_SetFont(string fontNm, int fontSz)
        {
            // For example, a control named btn1 with font "f" and size 16 gives
            // btn1->setFont(rtgui_font_refer("f", 16)); without indent or newline, which the
            // caller adds.
            return string.Format("{0}->setFont(rtgui_font_refer(\"{1}\", {2}));", CtrlName, fontNm, fontSz);
        }

        /// <summary>
        /// 背景为透明色
        /// </summary>
        /// <param name="bgPath">背景路径</param>
        /// <returns>透明色</returns>
        private static string Cpp_setTransparentBackgroundByBackColor(string bgPath)
        {
            return string.Format("{0}->setTransparentBackground({1});", CtrlName, Cpp_setCppImgStr(bgPath));
        }

        /// <summary>
        /// 背景图片参数
        /// </summary>
        /// <param name="pathNm">图片路径</param>
        /// <returns></returns>
        public static string Cpp_BgImg(string pathNm)
        {
            // Keeps only the text after the first backslash: "images\bg.png" gives
            // getImage("bg.png"), "a\b\c.png" keeps "b\c.png", and a path with no backslash
            // (IndexOf is -1) is kept whole.
            return CtrlName + "->setBackground(getImage(\"" + pathNm.Substring(pathNm.IndexOf("\\") + 1) + "\"));";
        }

        /// <summary>
        /// cpp imgpath or null
        /// </summary>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        public static string Cpp_ImgPathOrNULL(string imgPath)
        {
            // A non-empty path becomes a quoted C string; null or empty becomes the NULL macro.
            if (imgPath != null && imgPath.Length > 0)
            {
                return "\"" + imgPath + "\"";
            }
            return "NULL";
        }

        /// <summary>
        /// 特别注意
        /// </summary>
        /// <param name="strImg"></param>
        /// <returns></returns>
        public static string Cpp_setCppImgStr(string strImg)
        {
            // Like Cpp_ImgPathOrNULL, but wraps the path in getImage(...); null and empty both
            // give NULL.
            string tempStr = "getImage(\"{0}\")";
            if (strImg == null)
            {
                return "NULL";
            }
            else if (strImg.Length > 0)
            {
                tempStr = string.Format(tempStr, strImg);
            }
            else
            {
                tempStr = "NULL";
            }
            return tempStr;
        }

        /// <summary>
        /// AddWidget的字符串
        /// </summary>
        /// <param name="ParentType"></param>
        /// <param name="ParentName"></param>
        /// <param name="MyName"></param>
        /// <returns></returns>
        public static string Cpp_returnStrAddWidget(string ParentType, string ParentName, string MyName)
        {
            string tempStr = string.Empty;
            // Everything up to and including the first dot is dropped, so "rtgui.card" becomes
            // "card" and a name without a dot is kept whole; the comparisons that follow are
            // case-sensitive.
            ParentType = ParentType.Substring(ParentType.IndexOf(".") + 1);
            if ("page".Equals(ParentType))
            {
                // A page parent gets a bare addChild call with no receiver, unlike the other
                // parents.
                tempStr = string.Format("addChild({0});", MyName) + Environment.NewLine;
            }
            else
            {
                // container and card parents use addChild, groupbox uses addCheckbox, and every
                // other parent type uses addItem.
                switch (ParentType)
                {
                    case ("container"):
                    case ("card"): tempStr = string.Format("{0}->addChild({1});", ParentName, MyName) + Environment.NewLine; break;
                    case ("groupbox"): tempStr = string.Format("{0}->addCheckbox({1});", ParentName, MyName) + Environment.NewLine; break;
                    default: tempStr = string.Format("{0}->addItem({1});", ParentName, MyName) + Environment.NewLine; break;
                }
            }
            return Cpp_Indent + tempStr;
        }
        #endregion

        /// <summary>
        /// Shared by all the static helpers and written only by CppBaseProperty.
        /// </summary>
        private static string CtrlName = string.Empty;
    }
}
