/*
 * A label that serves as an entry in a font combo box and carries a FontStream, a memory stream
 * that starts empty. Its only other state is a component container, which is disposed along with
 * the label.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RTGUIBase;


namespace Library
{
    /// <summary>
    /// Font Item for FontComboBox
    /// </summary>
    public class rtgui_FontItem : System.Windows.Forms.Label
    {
        private System.ComponentModel.IContainer components = null;

        public MemoryStream FontStream { get; set; } = new MemoryStream();

        /// <summary>
        /// 构造函数
        /// </summary>
        public rtgui_FontItem()
        {
            InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
