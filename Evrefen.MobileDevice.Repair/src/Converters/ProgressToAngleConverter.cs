/*
 * Turns a progress value and its ProgressBar into a sweep angle in degrees, for drawing a ring.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Evrefen.MobileDevice.Repair.Converters
{
	public class ProgressToAngleConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			double value = (double)values[0];
			ProgressBar bar = values[1] as ProgressBar;

			// Scales by the bar's range and stops just short of a full 360; for example, 50 on a 0
			// to 100 bar gives about 180.
			return (359.999) * (value / (bar.Maximum - bar.Minimum));
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
