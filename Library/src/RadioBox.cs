/*
 * A Windows Forms user control that draws a radio-button picture and exposes a normal image path,
 * a selected image path, a button group and a change-binding name in the designer property grid.
 * Setting either path loads the picture only when the path is rooted, then stores whatever the
 * shared rtgui_PmWidget's saveBgResource returns for it. Painting draws the normal picture, or the
 * selected one when there is no normal picture. The background adds a nine-patch image from the
 * widget when its path ends in ".9.png".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Library
{
    [Serializable]
    [ToolboxBitmapAttribute(typeof(System.Windows.Forms.RadioButton))]
    public class RadioBox : UserControl, RTGUIBase.rtgui_widget
    {
        /// <summary>
        /// Created in the constructor before any path setter can run, because both setters call
        /// saveBgResource on it.
        /// </summary>
        private rtgui_PmWidget _widget;

        #region 调用属性
        [Category("外观"), Description("按钮组")]
        public string ButtonGroup { get; set; } = string.Empty;

        [Category("调用属性"), Description("bindchange")]
        public string BindChange { get; set; } = string.Empty;
        #endregion
        public RadioBox()
        {
            InitializeComponent();
            _widget = new rtgui_PmWidget(this);
            // These assignments use the backing fields, not the setters, so no file is loaded and
            // saveBgResource is not called; the bundled resources stay as the pictures.
            this.SelIamge = Library.Properties.Resources.radiobox_on;
            this.NorIamge = Library.Properties.Resources.radiobox_off;
            selpathimage = "checkbox_maru_sel.png";
            norpathimage = "checkbox_maru_nor.png";
            // The control's size follows the normal picture.
            this.Size = NorIamge.Size;
            this.SetStyle(ControlStyles.StandardDoubleClick | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public rtgui_PmWidget PmWidget
        {
            get
            {
                return _widget;
            }
            set
            {
                // The incoming and current widgets both go to AddWidgetStr.SetPmWidget, and its
                // return value replaces _widget.
                _widget = AddWidgetStr.SetPmWidget(value, _widget);
            }
        }

        #region 背景图片
        public Image NorIamge { get; set; }

        private string norpathimage = string.Empty;

        [Category("外观"), Description("正常图片")]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        public string NorPathImage
        {
            get { return norpathimage; }
            set
            {
                norpathimage = value;
                // When Ctrl_haveRec returns false, the picture is cleared. A relative path keeps
                // the previous picture but is still passed through saveBgResource.
                if (AddWidgetStr.Ctrl_haveRec(norpathimage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(norpathimage))
                    {
                        this.NorIamge = AddWidgetStr.SetImage(norpathimage);
                    }
                    // The getter returns this stored result, which can differ from the string that
                    // was assigned.
                    norpathimage = _widget.saveBgResource(norpathimage);
                }
                else
                {
                    this.NorIamge = null;
                }
                // Forces a repaint so the new picture or the cleared state shows at once.
                this.Invalidate();
            }
        }

        private string selpathimage = string.Empty;

        [Category("外观"), Description("选择图片")]
        [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FileNameConverter))]
        public string SelPathImage
        {
            get { return selpathimage; }
            set
            {
                selpathimage = value;
                if (AddWidgetStr.Ctrl_haveRec(selpathimage))
                {
                    if (AddWidgetStr.Ctrl_IsPathRooted(selpathimage))
                    {
                        this.SelIamge = AddWidgetStr.SetImage(selpathimage);
                    }
                    selpathimage = _widget.saveBgResource(selpathimage);
                }
                else
                {
                    this.SelIamge = null;
                }
                this.Invalidate();
            }
        }

        public Image SelIamge { get; set; }
        #endregion
        #region 重写
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The normal picture takes priority, so when both are set only the normal one is drawn
            // here.
            if (NorIamge != null)
            {
                Dot9Png.DrawImgWithImgFormat(e, NorIamge, NorPathImage, new Point(0, 0), this);
            }
            else
            {
                if (SelIamge != null)
                {
                    Dot9Png.DrawImgWithImgFormat(e, SelIamge, SelPathImage, new Point(0, 0), this);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            // ToLower lets ".9.PNG" match too; ClientRectangle is passed as the bounds, so the
            // nine-patch stretches over the whole control.
            if (_widget.backImage != null && _widget.PathBackImage.ToLower().EndsWith(".9.png"))
            {
                Dot9Png.Draw9DotPng(_widget.backImage, new PaintEventArgs(pevent.Graphics, ClientRectangle));
            }
        }
        #endregion

        #region IWidget 成员

        public string getName
        {
            get { return this.Name; }
        }

        public string getType
        {
            // Fixed type tag reported through the rtgui_widget interface.
            get { return "RadioBox"; }
        }
        #endregion

        #region for dispose
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    } 
}
