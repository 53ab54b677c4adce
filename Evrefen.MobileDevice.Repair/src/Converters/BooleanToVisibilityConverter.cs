/*
 * Maps a value whose text parses as a boolean to Visibility and back; a parameter whose text
 * parses as true swaps which state means Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Evrefen.MobileDevice.Repair.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? invert, CultureInfo language)
        {
            // Anything whose ToString does not parse as a boolean, null included, counts as false;
            // for example the string "True" gives true, so the result is Visible.
            bool isHidden = bool.TryParse(value?.ToString() ?? "false", out bool hidden) && hidden;
            bool isInverted = bool.TryParse(invert?.ToString() ?? "false", out bool inverted) && inverted;
            if (isInverted)
                return isHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            return isHidden ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }


        /// <summary>
        /// The inequality acts as an XOR: Visible with no invert gives true, Visible with invert
        /// "true" gives false, and Hidden and Collapsed both count as not Visible.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? invert, CultureInfo language) => (value is Visibility visibility && visibility == Visibility.Visible) != (bool.TryParse(invert?.ToString() ?? "false", out bool inverted) && inverted);

    }
}
