// Stand-in for the DevComponents.DotNetBar.Controls control suite, which no package registry
// serves. The widgets name these types only in ToolboxBitmap attributes, so empty controls do.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class Slider : Control { }
    public class SwitchButton : Control { }
    public class TextBoxX : Control { }
    public class GroupPanel : Control { }
    public class CollapsibleSplitContainer : Control { }
}
