/*
 * Serves the default widget pictures from pngs embedded in the assembly: every property passes its
 * own name to Load, so a picture is added by embedding Properties/Resources/<name>.png and adding
 * a property spelled exactly like the file.
 */
using System.Drawing;

namespace Library.Properties
{
    /// <summary>
    /// Default widget pictures, embedded from Properties/Resources/*.png. Each read gives a new
    /// Bitmap, as a designer-generated Resources class does.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Load(string name)
        {
            // Builds the manifest name from the fixed prefix, the name and .png; for circle that
            // is Library.Properties.Resources.circle.png. A name with no embedded file gives a
            // null stream, and the Bitmap constructor then throws.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Library.Properties.Resources." + name + ".png"));
        }

        /// <summary>
        /// Renaming a property changes the resource it loads.
        /// </summary>
        internal static Bitmap circle => Load(nameof(circle));
        internal static Bitmap imageErr => Load(nameof(imageErr));
        internal static Bitmap checkbox_maru_sel => Load(nameof(checkbox_maru_sel));
        internal static Bitmap checkbox_maru_nor => Load(nameof(checkbox_maru_nor));
        internal static Bitmap H => Load(nameof(H));
        internal static Bitmap M => Load(nameof(M));
        internal static Bitmap S => Load(nameof(S));
        internal static Bitmap C => Load(nameof(C));
        internal static Bitmap clock => Load(nameof(clock));
        internal static Bitmap dot_normal => Load(nameof(dot_normal));
        internal static Bitmap dot_selected => Load(nameof(dot_selected));
        internal static Bitmap radiobox_on => Load(nameof(radiobox_on));
        internal static Bitmap radiobox_off => Load(nameof(radiobox_off));
        internal static Bitmap barcode => Load(nameof(barcode));
        internal static Bitmap slider_nor_noA => Load(nameof(slider_nor_noA));
        internal static Bitmap slider_slider_01 => Load(nameof(slider_slider_01));
        internal static Bitmap slider_bar_noA => Load(nameof(slider_bar_noA));
        internal static Bitmap switch_on => Load(nameof(switch_on));
        internal static Bitmap switch_off => Load(nameof(switch_off));
    }
}
