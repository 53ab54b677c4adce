/*
 * Formats a byte count as readable size text. ConvertBack keeps only the first space-separated
 * word of such text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Evrefen.App;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.Converters
{
    public class FileSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object invert, CultureInfo language)
        {
            if (value == null)
            {
                return null;
            }

            // A value that does not parse as a non-negative whole number leaves size at 0, and 0
            // is what gets formatted.
            ulong.TryParse(value.ToString(), out ulong size);

            return size.ToFileSizeFormat();
        }

        public object ConvertBack(object value, Type targetType, object invert, CultureInfo language)
        {
            // Given "12 KB", this yields the string "12"; the unit is dropped and the number is
            // not scaled back to bytes.
            var convertedValue = value?.ToString().Split(new [] {' '}, StringSplitOptions.RemoveEmptyEntries);

            if (convertedValue == null || convertedValue.Length == 0)
            {
                return null;
            }

            return convertedValue[0];
        }
    }
}
