/*
 * Keeps a single shared panel of font files (.ttf or .fnt), each shown as a numbered label in a
 * flow panel. Adding a font copies the file into a "temp" folder under the startup path, and the
 * double-click preview reads that copy. For .fnt files, the parsed header and a byte stream are
 * kept in the label's Tag. focusName holds the name of the highlighted label; FontItem_Click sets
 * it and btnDel_Click reads it. Adding, deleting and renumbering keep lblNum equal to the number
 * of labels.
 */
using RTGUIBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Text;

namespace Library
{
    public partial class FontResource : UserControl
    {
        private static FontResource uniqueInstance;
        private string focusName = string.Empty;
        private PrivateFontCollection fc = new PrivateFontCollection();
        private OpenFileDialog opd = new OpenFileDialog();
        private FontResource()
        {
            this.InitializeComponent();
            flpPic.AutoScroll = true;
            flpPic.HorizontalScroll.Visible = false;
            flpPic.HorizontalScroll.Enabled = false;
            this.Dock = DockStyle.Fill;
            // The panel is empty here, so the count starts at 0.
            lblNum.Text = flpPic.Controls.Count.ToString();
            Resize += new EventHandler(FontResource_Resize);
        }

        private void FontResource_Resize(object sender, EventArgs e)
        {
            // Keeps the panel filling the space below the add button, with a 10-pixel gap at the
            // bottom.
            flpPic.Height = this.Height - btnAdd.Bottom - 10;
        }

        /// <summary>
        /// The first call creates the instance. Later calls return that same control.
        /// </summary>
        public static FontResource GetInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new FontResource();
            }
            return uniqueInstance;
        }

        /// <summary>
        /// 检索当前列表字体文件
        /// </summary>
        public List<string> fontList()

        {
            // Returns each label's Name, which is the file name with its original case, in display
            // order.
            List<string> result = new List<string>();
            foreach (Control f in flpPic.Controls)
            {
                result.Add(f.Name);
            }
            return result;
        }

        private void Label_Scroll(object sender, ScrollEventArgs e)
        {
            flpPic.VerticalScroll.Value = e.NewValue;
        }

        /// <summary>
        /// 添加按钮事件
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new dialog is made for each click. Names containing Chinese characters are
            // rejected by throwing, and the catch below shows the message.
            btnAdd.BackColor = Color.Empty;
            opd = new OpenFileDialog();
            opd.Multiselect = false;
            opd.Filter = "TTF|*.ttf;*.fnt";
            opd.Title = "Select Font";
            opd.ValidateNames = false;
            if (opd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (AddWidgetStr.HasChinese(opd.SafeFileName))
                        throw new Exception(ErrorInfo.AddWidget.StringFileNoChinese);
                    // noInit is true here, so a large TTF triggers the size warning when added by
                    // hand.
                    SetFontByPath(opd.FileName, true);                  
                }
                catch (Exception ex)
                {
                    ErrorInfo.MessageBox.MsgSysInfo(ex.Message);
                }
            }

        }


        /// <summary>
        /// 根据路径设置字体
        /// </summary>
        /// <param name="fontPath"></param>
        public void SetFontByPath(string fontPath, bool noInit = false)
        {
            // If the file name is already listed, that label is highlighted and nothing is added.
            string name = Path.GetFileName(fontPath).ToUpper();
            Control[] existing = flpPic.Controls.Find(name, true);
            if (existing.Length > 0)
            {
                FontItem_Click(existing[0], null);
                return;
            }
            Label item = new rtgui_FontItem();
            item.AutoSize = false;
            item.Width = flpPic.Width - 23;
            item.Click += FontItem_Click;
            item.DoubleClick += FontItem_DoubleClick;
            item.FlatStyle = FlatStyle.Flat;
            item.TextAlign = ContentAlignment.MiddleLeft;
            item.Name = Path.GetFileName(fontPath);
            // Only names ending in .TTF are treated as TrueType. Every other name is parsed as
            // .fnt.
            if (name.EndsWith(".TTF"))
            {
                System.Threading.Thread.Sleep(10);
                int len = File.ReadAllBytes(fontPath).Length;

                // A file over 4194304 bytes (4 × 1024 × 1024) only gets a warning, and only when
                // noInit is true. The font is still added.
                if (len > 4194304 & noInit)
                {
                    ErrorInfo.MessageBox.MsgSysInfo(ErrorInfo.FontResource.StringFreeFlash);
                } 
            }
            else
            {
                // Tag holds an ArrayList: index 0 is the InfoFont header and index 1 is a
                // MemoryStream over the whole file.
                item.Tag = GetFntStreams(fontPath);
            }
            // The number is taken before the add, so numbering starts at 0; with two labels
            // already listed, the new one reads "2 -- name".
            item.Text = flpPic.Controls.Count.ToString() + " -- " + Path.GetFileName(fontPath);

            string homePath = Application.StartupPath + "/temp";
            if (!Directory.Exists(homePath))
            {
                Directory.CreateDirectory(homePath);
            }
            // An existing TTF copy in temp is kept as it is, but a .fnt copy is always
            // overwritten.
            if (!File.Exists(Path.Combine(homePath, Path.GetFileName(fontPath))) || fontPath.ToLower().EndsWith(".fnt"))
            {
                File.Copy(fontPath, Path.Combine(homePath, Path.GetFileName(fontPath)), true);
            }
            // FontItem_Click runs before Add, so its reset loop covers only the existing entries before
            // the new one is highlighted.
            FontItem_Click(item, null);
            flpPic.Controls.Add(item);
            lblNum.Text = flpPic.Controls.Count.ToString();
            return;
        }


        private ArrayList GetFntStreams(string fontPath)
        {
            // Reads the whole file into memory, then parses the InfoFont header from the start of
            // the bytes.
            FileStream fileStream = new FileStream(fontPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            Byte[] fonts = new Byte[fileStream.Length];
            fileStream.Read(fonts, 0, fonts.Length);  //将文件内容读入
            fileStream.Close(); //关闭文件流  

            Stream byteStream = new MemoryStream(fonts);                    //将fonts读入字节流  

            InfoFont info = (InfoFont)rtgui_font.BytesToStruct(fonts,typeof(InfoFont));

            // The font name is NameLen bytes starting at NameStart. The encoding name follows
            // straight after it, and both are decoded as GB2312.
            Byte[] name = fonts.Skip(info.NameStart).Take(info.NameLen).ToArray<Byte>();
            Byte[] encoding = fonts.Skip(info.NameStart + name.Length).Take((int)info.EncodeNameLen).ToArray<Byte>();
            string fontname = Encoding.GetEncoding("GB2312").GetString(name);
            string encodename = Encoding.GetEncoding("GB2312").GetString(encoding);
         
            // Writes the parsed header to the console. The returned value does not depend on this
            // output.
            Console.WriteLine("OFFSET :             " + info.DataOffset);  
            Console.WriteLine("INFOFONT SIZE :      " + Marshal.SizeOf(info));  
            Console.WriteLine("FONTNAME :           " + fontname);  
            Console.WriteLine("ENCODENM :           " + encodename);  
            Console.WriteLine("FONTSIZE W :     {0}  H : {1}", info.Width, info.Height);
            Console.WriteLine("---------------------");
            return new ArrayList() { info, byteStream };

        }


        /// <summary>
        /// 双击预览字体
        /// </summary>
        private void FontItem_DoubleClick(object sender, EventArgs e)
        {
            Label item = (Label)sender;
            // Only TTF labels open a preview. Double-clicking a .fnt label does nothing.
            if (!item.Name.ToUpper().EndsWith(".TTF"))
            {
                return;
            }
            using (Form f = new Form())
            {
                f.Text = "字体预览";
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = false;
                f.MaximizeBox = false;
                f.Size = new Size(600, 450);
                f.Padding = new System.Windows.Forms.Padding(20);
                f.ShowIcon = false;
                f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                GroupBox gb = new GroupBox();
                gb.Text = Path.GetFileName(item.Name);
                gb.Location = new Point(20, 20);
                // With the 600×450 form and the box at (20,20), the box is 540×370. The sample
                // label inside it is then 500×330.
                gb.Size = new System.Drawing.Size(f.Width - gb.Location.X * 3, f.Height - (gb.Location.Y*4));
                Label sample = new Label();
                sample.AutoSize = false;
                sample.Location = new Point(20, 20);
                sample.Text = " abcdefghijklmnopqrstuvwxyz \n "
                       + "ABCDEFGHIJKLMNOPQRSTUVWXYZ \n "
                       + "1234567890.:,;'\"(!?)+-*/=";
                fc = new PrivateFontCollection();
                // Loads the copy in the temp folder made by SetFontByPath, not the file the user
                // picked. The preview uses the first family in the collection.
                fc.AddFontFile(Path.Combine(Application.StartupPath + "/temp", item.Name));
                sample.Font = new Font(fc.Families[0], sample.Font.Size);
                sample.Size = new Size(gb.Width - (sample.Location.X * 2), gb.Height - (sample.Location.Y * 2));
                gb.Controls.Add(sample);
                gb.Controls[0].Location = new Point(20, 20);
                f.Controls.Add(gb);
                f.ShowDialog();
            }
        }

        /// <summary>
        /// 选择按钮实现
        /// </summary>
        private void FontItem_Click(object sender, EventArgs e)
        {
            // Clears the highlight from every label by casting each control to Label, then
            // highlights the sender.
            focusName = ((Label)sender).Name;
            foreach (Label f in flpPic.Controls)
            {
                f.BackColor = f.Parent.BackColor;
                f.ForeColor = Color.Black;
            }
            ((Label)sender).BackColor = Color.Blue;
            ((Label)sender).ForeColor = Color.White;
        }

        /// <summary>
        /// 删除按钮点击事件
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Does nothing when no label is highlighted.
            if (focusName.Length > 0)
            {
                FileInfo[] fileInfo;
                // Searches PictureRecPath and all its subfolders for files with the same extension
                // as the selected file. The first one whose name matches, ignoring case, is
                // deleted from disk.
                if (Path.GetExtension(focusName).ToLower().Equals(".ttf"))
                    fileInfo = new DirectoryInfo(GlobalSetting.Settings.PictureRecPath()).GetFiles("*.ttf", SearchOption.AllDirectories);
                else
                    fileInfo = new DirectoryInfo(GlobalSetting.Settings.PictureRecPath()).GetFiles("*.fnt", SearchOption.AllDirectories);
                if (fileInfo != null && fileInfo.Length > 0)
                {
                    var fInfo = fileInfo.Where(s => s.Name.ToUpper() == focusName.ToUpper());
                    if (fInfo.Count() > 0)
                        fInfo.First().Delete();
                }
                flpPic.Controls.RemoveByKey(focusName);
                int icount = 0;
                foreach (Label f in flpPic.Controls)
                {
                    // Renumbers from 0 so the labels stay in sequence; removing "1" from 0, 1, 2
                    // leaves 0 and 1.
                    f.Text = icount++ + " -- " + f.Name;
                }
                focusName = string.Empty;
                if (flpPic.Controls.Count > 0)
                {
                    // If labels remain, the first one is highlighted and focusName is set again.
                    // Otherwise focusName stays empty.
                    FontItem_Click(flpPic.Controls[0], null);
                }
                lblNum.Text = flpPic.Controls.Count.ToString();
            }
        }

    }


}
