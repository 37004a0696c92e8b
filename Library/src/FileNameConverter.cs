/*
 * Type converter that accepts any type whose simple name is String or Color, ignoring case. It
 * passes string and System.Drawing.Color values through unchanged in both directions and leaves
 * every other case to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using RTGUIBase;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Windows.Forms;
namespace Library
{
    public class FileNameConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Matching uses Type.Name only, so a type named Color from any namespace passes here,
            // while ConvertTo handles only System.Drawing.Color itself and sends anything else to
            // the base class.
            string typeName = destinationType.Name.ToUpper();
            if (typeName == "STRING" || typeName == "COLOR")
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string)
            {
                string s = (string)value;
                if (s == null)
                {
                    return "";
                }
                else
                    return s;
            }
            else if (destinationType == typeof(System.Drawing.Color) && value is System.Drawing.Color)
            {
                return (System.Drawing.Color)value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            string typeName = sourceType.Name.ToUpper();
            if (typeName == "STRING" || typeName == "COLOR")
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The same string object is returned without parsing, and a Color is unboxed and boxed
            // again unchanged.
            if (value is string)
            {
                return value;
            }
            else if (value is System.Drawing.Color)
            {
                return (System.Drawing.Color)value;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
