using System;
using System.Globalization;
using System.Windows.Data;

namespace Evrefen.iDeviceManager.Converters
{
    /// <summary>
    /// Formats the bound value with the format string given as converter parameter
    /// </summary>
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo language)
        {
            if (value == null)
            {
                return null;
            }

            if (parameter == null)
            {
                return value; // no format for converter
            }

            // The parameter is a composite format string, e.g. "{0} items" with 3 gives "3 items".
            // It is formatted with the current culture, not the binding's.
            return string.Format((string) parameter, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo language)
        {
            throw new NotImplementedException();
        }
    }
}
