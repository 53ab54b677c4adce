/*
 * Maps a progress bar's value to a sweep angle just under 360 degrees, for drawing a circular arc.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Evrefen.iDeviceManager.Converters
{
    public class ProgressToAngleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double val = (double)values[0];
            var progressBar = values[1] as ProgressBar;
            // E.g. a value of 50 on a 0–100 bar gives 359.999 × 0.5 ≈ 180; Minimum is not
            // subtracted from the value.
            return 359.999 * (val / (progressBar.Maximum - progressBar.Minimum));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
