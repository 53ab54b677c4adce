/*
 * Reports whether the bound value's text is non-empty; a parameter of "true" flips the answer.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Evrefen.iDeviceManager.Converters
{
    public class HasTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object invert, CultureInfo language)
        {
            return ConvertInternal(value, invert);
        }

        public object ConvertBack(object value, Type targetType, object invert, CultureInfo language)
        {
            // ConvertBack negates the forward result, e.g. "abc" with no parameter gives false.
            return !ConvertInternal(value, invert);
        }

        private bool ConvertInternal(object value, object invert)
        {
            // A parameter that does not parse as a boolean counts as false, meaning no inversion.
            bool.TryParse(invert?.ToString(), out bool invertedValue);

            bool hasContent = value != null && value.ToString().Length > 0;

            if (!invertedValue)
            {
                return hasContent;
            }

            return !hasContent;
        }
    }
}
