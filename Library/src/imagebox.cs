/*
 * Shows one image centered in the control and generates the C++ line that sets that image on the
 * runtime widget. The image bytes live in a memory stream. The constructor seeds the stream from
 * an embedded resource, and the ImagePath setter replaces or empties it. OnPaint draws only when
 * the stream holds data, passing the decoded image and ImagePath to Dot9Png.DrawImgWithImgFormat.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RTGUIBase;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Library
{
    [Serializable,ToolboxBitmap(typeof(PictureBox))]
    public class imagebox : UserControl, rtgui_widget
    {
        private rtgui_PmWidget _widget = null;
        private System.ComponentModel.IContainer components = null;
        [Description("设置显示的图片"), Category("外观")]
        private string _imagePath = string.Empty;
        private System.IO.MemoryStream msimg = new System.IO.MemoryStream();
        public imagebox()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // The default path is written straight to the field, so the setter's saveBgResource
            // step does not run for it. The control is sized to the embedded image, and that
            // image's bytes are put in the stream.
            _imagePath = GlobalSetting.Settings.DefaultPictureRecPath + "imageErr.png";
            this.Size = Library.Properties.Resources.imageErr.Size;
            Library.Properties.Resources.imageErr.Save(MSImage, System.Drawing.Imaging.ImageFormat.Png);
        }

        public rtgui_PmWidget PmWidget
        {
            get
            {
                return _widget;
            }
            set
            {
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }
        public System.IO.MemoryStream MSImage
        {
            get { return msimg; }
            set
            {
                msimg = value;
            }
        }

        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        [Description("选择控件显示图片"), Category("外观")]
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;

                // Only rooted paths are loaded and rewritten through saveBgResource. A non-rooted
                // path that Ctrl_haveRec accepts keeps the current stream and is stored exactly as
                // given.
                if (AddWidgetStr.Ctrl_haveRec(_imagePath))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(_imagePath))
                    {
                        MSImage = AddWidgetStr.SetImageMemory(ImagePath, false);
                        _imagePath = _widget.saveBgResource(_imagePath);
                    }
                }
                else
                {
                    MSImage = new System.IO.MemoryStream();
                }
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // An empty stream, as left by the setter when a path is rejected, draws nothing.
            if (MSImage.Length > 0)
            {
                Image img = AddWidgetStr.GetImgFrmStream(MSImage);
                // Centers the image; a 40x20 image in a 100x50 control lands at (30, 15). An image
                // larger than the control gets a negative offset.
                int x = (this.Width - img.Width) / 2;
                int y = (this.Height - img.Height) / 2;
                Dot9Png.DrawImgWithImgFormat(e, img, ImagePath, new Point(x, y),this);
                img.Dispose();
            }
            
        }
        /// <summary>
        /// Emits the base properties, then a setImage line built from ImagePath, then the
        /// add-widget line; the control must have a Parent.
        /// </summary>
        public System.Text.StringBuilder getCreateCode()
        {
            System.Text.StringBuilder cpp = new System.Text.StringBuilder();
            cpp.Append(BaseProperty.CppBaseProperty(this,PmWidget));
            cpp.AppendLine("    " + Name + "->setImage(getImage(" + BaseProperty.Cpp_ImgPathOrNULL(ImagePath) + "));");
            cpp.Append(BaseProperty.Cpp_returnStrAddWidget(Parent.GetType().ToString(), Parent.Name, Name));
            return cpp;
        }

        public string getName
        {
            get { return Name; }
        }

        public string getType
        {
            get { return "ImageBox"; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
