/*
 * Shows a modal list of font names and returns the one the user confirms. The constructor stores
 * the caller's list and the font to preselect. On load, an extra entry made from
 * Language.StringMatrix plus " 16" is put at the top of that list. Each font is then shown as a
 * numbered line, and a dictionary maps each line back to its font. OK or a double-click stores the
 * chosen font in selectedFont, which SelectedFont() returns.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Library
{
    public partial class FontForm : Form
    {
        private List<string> fontlist;
        private string currentFont = string.Empty;
        private string selectedFont;
        private Dictionary<string, string> keyValues = new Dictionary<string, string>();
        public FontForm(List<string> Fontlist, string value)
        {
            InitializeComponent();
            fontlist = Fontlist;
            // The literal "点阵" is mapped to the same text that FontForm_Load inserts at index 0,
            // so it can be matched and preselected.
            currentFont = value == "点阵" ? Language.StringMatrix + " 16" : value;
        }

        /// <summary>
        /// Returns null until OK or a double-click confirms a selection.
        /// </summary>
        public string SelectedFont()
        {
            return selectedFont;
        }

        private void FontForm_Load(object sender, System.EventArgs e)
        {
            // Inserts into the caller's own list object, so the caller sees the added entry too.
            fontlist.Insert(0, Language.StringMatrix + " 16");

            listView.DoubleClick += new System.EventHandler(btnOk_Click);
            string lineFormat = Language.StringNo + "：{0}    {1}";
            string strDefaultSelected = string.Empty;
            foreach (string font in fontlist)
            {
                // Numbering starts at 1 and makes every line unique, so keyValues.Add does not
                // fail on repeated font names; for example, "Arial" twice becomes lines numbered 1
                // and 2.
                string value = string.Format(lineFormat, listView.Items.Count + 1, font);
                listView.Items.Add(value);
                keyValues.Add(value, font);
                // The match ignores case. If several fonts match, the last one wins.
                if (currentFont.ToUpper() == font.ToUpper())
                {
                    strDefaultSelected = listView.Items[listView.Items.Count - 1].ToString();
                }
            }
            listView.SelectedItem = strDefaultSelected;
            Language.SwitchLanguage(this);
        }


        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (fontlist == null || listView == null)
            {
                return;
            }
            if (listView.Items.Count == 0)
            {
                selectedFont = null;
                return;
            }
            if (listView.SelectedItem != null)
            {
                selectedFont = keyValues[listView.SelectedItem.ToString()];
                // Setting DialogResult closes the modal dialog. With nothing selected it stays
                // open.
                this.DialogResult = DialogResult.OK;
            }           
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }  
    }
}
