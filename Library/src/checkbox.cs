/*
 * A WinForms user control that previews a checkbox widget in a designer. It holds encoded image
 * bytes for its selected and normal states and paints one of them centred, depending on Checked.
 * It also writes C++ creation code. Setting either image path reloads that image's stream when the
 * path is rooted, keeps the path returned by _widget.saveBgResource, and resizes the control to
 * the image. The constructor seeds both streams and paths from embedded resources. getCreateCode
 * then reads the current paths and Checked to emit setNormalImg, setSelectedImg and enableSelected
 * calls, followed by the parent's add-widget code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Library
{
[Serializable]
[ToolboxBitmap(typeof(CheckBox))]
public class checkbox : UserControl, RTGUIBase.rtgui_widget
{
    /// <summary>
    /// An empty stream (Length 0) means no image, and OnPaint uses that to skip drawing.
    /// </summary>
    System.IO.MemoryStream pressed_image = new System.IO.MemoryStream();
    System.IO.MemoryStream unpressed_image = new System.IO.MemoryStream();
    private string _bindchange = string.Empty;

    #region 图片属性
    /// <summary>
    /// pressed时的图片
    /// </summary>
    public System.IO.MemoryStream Pressed_image
    {
        get { return pressed_image; }
        set { pressed_image = value; }
    }

    /// <summary>
    /// unpressed时的图片
    /// </summary>
    public System.IO.MemoryStream Unpressed_image
    {
        get { return unpressed_image; }
        set { unpressed_image = value; }
    }

    #endregion

    #region  属性设置
    private string pathUnpressed;
    private string pathPressed;
    
    [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(FileNameConverter))]
    [System.ComponentModel.Category("外观")]
    [Description("选择时的图片")]
    public string PathPressed_image
    {
        get
        {
            return pathPressed;
        }
        set
        {
            // The value is stored before the checks run, so the getter returns it even when the
            // image is rejected and the stream is reset to empty.
            pathPressed=value;
            if (AddWidgetStr.Ctrl_haveRec(pathPressed))
            {
                // Only a rooted path is reloaded from disk. A non-rooted path keeps the earlier
                // stream bytes but is still passed through saveBgResource.
                if (AddWidgetStr.Ctrl_IsPathRooted(pathPressed))
                {
                    this.Pressed_image = AddWidgetStr.SetImageMemory(pathPressed, false);
                }
                pathPressed = _widget.saveBgResource(pathPressed);
                // The control takes the pressed image's size, so whichever path setter ran last
                // decides the control size.
                this.Size = AddWidgetStr.GetImgFrmStream(Pressed_image).Size;            
            }
            else
            {
                // With an empty pressed stream and Checked true, OnPaint falls through to the else
                // branch and draws the unpressed image instead.
                this.Pressed_image=new System.IO.MemoryStream(); 
            }
        this.Invalidate();
        }
    }

    [Editor(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(FileNameConverter))]
    [System.ComponentModel.Category("外观")]
    [Description("正常状态时图片")]
    public string PathUnpressed_image
    {
        get
        {
            return pathUnpressed;
        }
        set
        {
            pathUnpressed=value;
            if (AddWidgetStr.Ctrl_haveRec(pathUnpressed)) 
            {
                if (AddWidgetStr.Ctrl_IsPathRooted(pathUnpressed)) 
                {
                    this.Unpressed_image = AddWidgetStr.SetImageMemory(pathUnpressed, false);
                }
                // This works the same as the pressed setter. The Size below comes from the
                // unpressed stream.
                pathUnpressed = _widget.saveBgResource(pathUnpressed);
                this.Size = AddWidgetStr.GetImgFrmStream(Unpressed_image).Size;                
            }
            else
            {
                this.Unpressed_image=new System.IO.MemoryStream(); 
            }
        this.Invalidate();
        }
    }

    [System.ComponentModel.Category("调用属性")]
    [System.ComponentModel.Description("bindchange")]
    public string BindChange
    {
        get
        {
            return _bindchange;
        }
        set
        {
            _bindchange = value;
        }
    }

    #endregion

    private bool _checked;
    [System.ComponentModel.Category("外观")]
    [Description("是否初始选中")]
    public bool Checked
    {
        get
        {
            return _checked;
        }
        set
        {
            _checked = value;
            // Invalidate triggers a repaint so the other state's image is shown.
            Invalidate();
        }
    }
            
    #region Construction
    public checkbox()
    {
        InitializeComponent();


        // This must run before any path setter, since the setters call _widget.saveBgResource.
        _widget = new rtgui_PmWidget(this);

        this.Size = new Size(50, 50);
        Library.Properties.Resources.checkbox_maru_sel.Save(pressed_image, System.Drawing.Imaging.ImageFormat.Png);
        Library.Properties.Resources.checkbox_maru_nor.Save(unpressed_image, System.Drawing.Imaging.ImageFormat.Png);
        // The fields are assigned directly, bypassing the setters, so the default paths are not
        // passed through saveBgResource.
        pathPressed = RTGUIBase.GlobalSetting.Settings.DefaultPictureRecPath + "checkbox_maru_sel.png";
        pathUnpressed = RTGUIBase.GlobalSetting.Settings.DefaultPictureRecPath + "checkbox_maru_nor.png";
        // This replaces the 50x50 set above with the default unpressed image's size.
        this.Size = AddWidgetStr.GetImgFrmStream(Unpressed_image).Size;


        // UserPaint with double buffering lets OnPaint draw the whole control without flicker.
        this.SetStyle(ControlStyles.UserPaint |
                  ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.OptimizedDoubleBuffer,
                  true);
    }
    #endregion



    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        base.OnPaint(e);

        // For example, a 40x40 image in a 50x50 control is drawn at (50-40)/2-1 = 4, giving (4,4).
        if (Checked && Pressed_image.Length>0)
        {
            Image pressedImg = AddWidgetStr.GetImgFrmStream(Pressed_image);
            Dot9Png.DrawImgWithImgFormat(e, pressedImg, PathPressed_image,
                new Point((this.Width - pressedImg.Width) / 2 - 1, (this.Height - pressedImg.Height) / 2 - 1), this);
            // A new Image is decoded from the stream on every paint, so it is disposed once drawn.
            pressedImg.Dispose();
        }
        else 
        {
            if(Unpressed_image.Length>0)
            {
            Image unpressedImg = AddWidgetStr.GetImgFrmStream(Unpressed_image);
            Dot9Png.DrawImgWithImgFormat(e, unpressedImg, PathUnpressed_image,
                new Point((this.Width - unpressedImg.Width) / 2 - 1, (this.Height - unpressedImg.Height) / 2 - 1), this);  
            unpressedImg.Dispose();
            }
        }

    }


    private rtgui_PmWidget _widget;
    public rtgui_PmWidget PmWidget
    {
        get
        {
            return _widget;
        }
        set
        {
            // The incoming value and the current widget both go to SetPmWidget, and its result
            // replaces _widget.
            _widget = AddWidgetStr.SetPmWidget(value, _widget);
        }
    }

    public System.Text.StringBuilder  getCreateCode()
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string line = string.Empty;
        strBuilder.Append(BaseProperty.CppBaseProperty(this, PmWidget));

        // The control's Name is used as the C++ variable name, and each generated line is indented
        // four spaces.
        line = this.Name + "->setNormalImg(" + BaseProperty.Cpp_setCppImgStr(this.PathUnpressed_image) +");" + System.Environment.NewLine;
         strBuilder.Append("    " + line);
        line = this.Name + "->setSelectedImg(" + BaseProperty.Cpp_setCppImgStr(PathPressed_image) + ");" + System.Environment.NewLine;
         strBuilder.Append("    " + line);
         // The initial checked state is written as the C++ literal true or false.
         strBuilder.Append("    " + this.Name + "->enableSelected(" + (this._checked ? "true" : "false") + ");" + System.Environment.NewLine);

         // This reads Parent's type and name, so it needs the control to have a Parent.
         strBuilder.Append(BaseProperty.Cpp_returnStrAddWidget(this.Parent.GetType().ToString(), this.Parent.Name, this.Name));
        return strBuilder;
    }

    public string getName
    {
        get
        {
            return this.Name;
        }
    }

    public string getType
    {
        get
        {
            // The type string is fixed and does not depend on the control's name or state.
            return "Checkbox";
        }
    }


    #region 代码自动生成部分

    /// <summary> 
    /// Required designer variable.
    /// </summary>

    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    } 
    #endregion

    #endregion
}
}
