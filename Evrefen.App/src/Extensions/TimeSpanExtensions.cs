using System;
using System.Globalization;

namespace Evrefen.App.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// A remaining time as short as it can be: "0:42", "12:05", "1:02:03" (hours only when there are any).
        /// </summary>
        public static string ToDynamicString(this TimeSpan value, CultureInfo culture)
        {
            return value.ToString(value.TotalHours >= 1 ? @"h\:mm\:ss" : @"m\:ss", culture);
        }
    }
}
