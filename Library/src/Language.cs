/*
 * Supplies user-interface text in Chinese or English, choosing by GlobalSetting.Settings.IsChinese
 * each time a value is read, so a change to that setting shows up on the next read. SwitchLanguage
 * relabels a form from an XML string kept in the settings. It finds the element under /Language
 * named after the form, sets the form caption from its cn or en attribute, then gives each child
 * element's text to the first control with that name. The remaining properties return fixed string
 * pairs, some holding format placeholders or pipe-separated option lists.
 */
using System;
using RTGUIBase;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
    /// <summary>
    /// 语言字符串处理类
    /// </summary>
    public class Language
    {
        public static bool Language_Chinese
        {
            // Read on every access with nothing cached, so callers always see the current setting.
            get { return (GlobalSetting.Settings.IsChinese); }
        }

        /// <summary>
        /// 刷新窗体语言字符串
        /// </summary>
        /// <param name="forms">设置了name的窗体，实现动态切换语言</param>
        public static void SwitchLanguage(Form forms)
        {
            // Without language XML the form keeps whatever texts it already has.
            if (GlobalSetting.Settings.LanguageXml == null)
            {
                return;
            }
            bool chinese = GlobalSetting.Settings.IsChinese;
            XmlDocument doc = new XmlDocument();
            // The XML is parsed again on every call, and malformed text makes LoadXml throw an
            // XmlException.
            doc.LoadXml(GlobalSetting.Settings.LanguageXml);                           
            // The form's Name selects the element, so a form named MainForm reads
            // /Language/MainForm.
            XmlNode node = doc.SelectSingleNode("/Language/" + forms.Name);
            // A form with no entry in the XML is left unchanged.
            if (node == null)
            {
                return;
            }
            if (chinese == true)
            {
                // A missing cn attribute makes the ?. chain yield null, and that null is what gets
                // assigned to the caption.
                forms.Text = node.Attributes["cn"]?.Value;
                // Only direct children are visited, and each child's element name must equal a
                // control's Name.
                foreach (XmlNode xmln in node.ChildNodes)
                {
                    // Passing true searches nested containers as well, and only the first match is
                    // relabelled.
                    Control[] ctl = forms.Controls.Find(xmln.Name, true);
                    if (ctl.Length!=0)
                    {
                        // Attributes is null for non-element children such as comments, so the
                        // extra ?. stops those from throwing.
                        ctl[0].Text = xmln.Attributes?["cn"]?.Value;
                    }
                }
            }
            else
            {
                // Same steps as the Chinese branch, reading the en attribute instead.
                forms.Text = node.Attributes["en"]?.Value;
                foreach (XmlNode xmln in node.ChildNodes)
                {
                    Control[] ctl = forms.Controls.Find(xmln.Name, true);
                    if (ctl.Length!=0)
                    {
                        ctl[0].Text = xmln.Attributes?["en"]?.Value;
                    }
                }
            }
        }

        public static string StringCurrentPage
        {
            get
            {
                // Each string property returns the English text when IsChinese is false and the
                // Chinese text otherwise.
                return GlobalSetting.Settings.IsChinese == false ? "CurrentPage" : "当前页";
            }
        }
        public static string StringMatrix
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Bitmap font" : "点阵";
            }
        }
        public static string StringNo
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "No" : "序号";
            }
        }
        public static string StringSuffixPrefix
        {
            get
            {
                // Holds three options joined by '|' in the same order in both languages, so
                // splitting either one gives matching positions.
                return GlobalSetting.Settings.IsChinese == false ? "prefix|suffix|middle" : "在前|在后|在中";
            }
        }
        public static string StringPrefix
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "prefix" : "字符串前缀";
            }
        }
        public static string StringSuffix
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "suffix" : "字符串后缀";
            }
        }
        public static string StringVersion
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Version" : "版本";
            }
        }
        public static string StringResourceSync
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Synchronizing" : "资源同步中";
            }
        }
        public static string StringResourceSynced
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Synchronization Completed" : "资源同步完成";
            }
        }
        public static string StringRefresh
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Refresh" : "刷新";
            }
        }
        public static string StringComponents
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Components" : "基础控件";
            }
        }
        public static string StringPointer
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Pointer" : "指针";
            }
        }
        public static string StringValueNotDigit
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Text values must be numeric types!" : "文本值不为数字类型！";
            }
        }
        public static string StringFileNameErr
        {
            get
            {
                // {0} is a placeholder for string.Format, for example filled with the file name
                // that was rejected.
                return GlobalSetting.Settings.IsChinese == false ? "File name error:{0}" : "文件名不正确:{0}";
            }
        }
        public static string StringNotSupportAlpha
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "Not support transparent background." : "控件不支持透明的背景色。";
            }
        }
        public static string StringHDC2Image
        {
            get
            {
                return GlobalSetting.Settings.IsChinese == false ? "hdc file to image error!" : "HDC文件转换图片错误！";
            }
        }
    }
}
