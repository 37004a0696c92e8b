/*
 * Lets the property grid pick picture files and returns them in the shape of the edited property's
 * type. A string property gets one full path. Any other type gets the pictures copied into the
 * picture folder and keyed by their stored names, as an ArrayList, a dictionary of streams or a
 * dictionary of AnimData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// 一张图片的数据（WheelImage.BmpList 的值）
    /// </summary>
    [Serializable]
    public class AnimData
    {
        public MemoryStream ImgMemory { get; set; }
    }

    /// <summary>
    /// 属性框中选择图片文件的编辑器
    /// </summary>
    public class UIFilenameEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// 打开选择图片对话框，返回属性类型的值：字符串属性得到文件全路径，图片集属性得到所选图片（已复制到图片目录）
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Type type = context.PropertyDescriptor.PropertyType;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image|*.png;*.jpg;*.bmp;*.gif;*.hdc";
            // Only a string property is limited to one file.
            dlg.Multiselect = type != typeof(string);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return value;
            }
            try
            {
                // Chinese file names and extensions that do not match the content are refused here.
                Dictionary<string, MemoryStream> read = dlg.FileNames.ToDictionary(file => file, file => AddWidgetStr.SetImageMemory(file, true));
                // Every file is read before this returns, so a string property also refuses a file
                // that SetImageMemory rejects.
                if (type == typeof(string))
                {
                    return dlg.FileName;
                }
                // The edited object needs a public PmWidget property; without one, the null
                // reference is caught below.
                rtgui_PmWidget widget = (rtgui_PmWidget)context.Instance.GetType().GetProperty("PmWidget").GetValue(context.Instance, null);
                Dictionary<string, MemoryStream> streams = new Dictionary<string, MemoryStream>();
                // Files whose stored names match leave only the later picture.
                foreach (string file in dlg.FileNames)
                {
                    MemoryStream ms = read[file];
                    // .hdc pictures are decoded and kept as png, so the widgets can draw them.
                    if (Path.GetExtension(file).ToUpper() == ".HDC")
                    {
                        ms = new MemoryStream();
                        AddWidgetStr.SetImage(file).Save(ms, ImageFormat.Png);
                    }
                    // The key is the picture's name in the picture folder, used by getCreateCode.
                    streams[widget.saveBgResource(file)] = ms;
                }
                if (type == typeof(ArrayList))
                {
                    // The ArrayList has two items: a name-to-Image dictionary and the names as an
                    // array.
                    return new ArrayList { streams.ToDictionary(e => e.Key, e => AddWidgetStr.GetImgFrmStream(e.Value)), streams.Keys.ToArray() };
                }
                if (type == typeof(Dictionary<string, MemoryStream>))
                {
                    return streams;
                }
                return streams.ToDictionary(e => e.Key, e => new AnimData { ImgMemory = e.Value });
            }
            catch (Exception ex)
            {
                // The message is shown and the property keeps its old value, but any pictures
                // copied before the error stay in the folder.
                ErrorInfo.MessageBox.MsgSysInfo(ex.Message);
                return value;
            }
        }
    }
}
