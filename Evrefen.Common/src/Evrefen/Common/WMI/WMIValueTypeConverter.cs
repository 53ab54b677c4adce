using System;
using System.ComponentModel;
using System.Globalization;

namespace Evrefen.Common.WMI
{
    /// <summary>
    /// Type converter the generated WMI wrapper classes put on their properties: converts
    /// to and from the property type through its base converter and shows a null value as
    /// an empty string.
    /// </summary>
    public class WMIValueTypeConverter : TypeConverter
    {
        private readonly TypeConverter baseConverter;
        private readonly Type baseType;

        public WMIValueTypeConverter(Type inBaseType)
        {
            // The base converter is chosen once, from the property type passed in.
            baseConverter = TypeDescriptor.GetConverter(inBaseType);
            baseType = inBaseType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return baseConverter.CanConvertFrom(context, srcType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return baseConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Unlike ConvertTo, there is no null handling here; the value goes straight to the
            // base converter.
            return baseConverter.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValuesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return baseConverter.GetStandardValues(context);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null, and a value the descriptor would not serialize (one equal to its default),
            // both show as an empty string. This string is returned whatever destinationType asks
            // for.
            if (value == null || (context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
            {
                return string.Empty;
            }
            return baseConverter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
