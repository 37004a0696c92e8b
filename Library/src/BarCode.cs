/*
 * Shows a digit-only string as a Code 128B barcode in a WinForms control, scaled to the control's
 * size and centred in it. The Source setter keeps the last valid value and asks for a repaint.
 * OnPaint then builds a new barcode image, draws it and disposes it on every paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library.Properties;
using RTGUIBase;

namespace Library
{
    [Serializable]
    [ToolboxBitmap(typeof(BarCode), "rtgui_barcode.bmp")]
    public class BarCode : Control, rtgui_widget
    {
        private rtgui_PmWidget _widget;
        private IContainer components;
        private string _source = "0123456789";

        public BarCode()
        {
            InitializeComponent();
            DoubleBuffered = true;
            _widget =new rtgui_PmWidget(this);
            // The starting size comes from the barcode resource image, not from the content of
            // Source.
            Size = Resources.barcode.Size;
        }
        public rtgui_PmWidget PmWidget
        {
            get { return _widget; }

            // Assignments go through AddWidgetStr.SetPmWidget, which receives both the new widget
            // and the current one.
            set { _widget = AddWidgetStr.SetPmWidget(value, _widget); }
        }
        [Category("外观")]
        [DefaultValue("0123456789")]
        [Description("条形码内容，仅为数字")]
        public string Source
        {
            get { return _source; }
            set
            {
                // Input with a non-digit, such as "12a", is ignored and the old value kept; the
                // empty string matches ^[0-9]*$ and is accepted.
                _source = new Regex("^[0-9]*$").IsMatch(value) ? value : _source;
                Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Image codeImage = new BarCode128
            {
                Width = Width,
                Height = Height
            }.GetCodeImage(Source, BarCode128.Encode.Code128B);

            // Centring: a 200-wide control with a 180-wide image gives x = (200 - 180) / 2 = 10.
            pe.Graphics.DrawImage(
                codeImage,
                new Rectangle((Width - codeImage.Width) / 2,
                (Height - codeImage.Height) / 2,
                codeImage.Width,
                codeImage.Height));
            codeImage.Dispose();
        }
        public string getName
        {
            get { return Name; }
        }

        public string getType
        {
            get { return "BarCode"; }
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
