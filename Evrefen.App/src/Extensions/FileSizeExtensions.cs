using System;
using System.Globalization;

namespace Evrefen.App.Extensions
{
    public static class FileSizeExtensions
    {
        private static readonly string[] Units = { "Byte", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>
        /// Formats a size in bytes with the largest fitting unit (1 KB = 1024 bytes), e.g. "1.5 MB".
        /// </summary>
        public static string ToFileSizeFormat(this long size, int decimals = 0)
        {
            // Scales the magnitude and restores the sign afterwards, so -2048 gives "-2 KB".
            double value = Math.Abs((double)size);
            var unit = 0;
            // Stops at PB, so larger sizes show as a number above 1024 PB.
            while (value >= 1024 && unit < Units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            if (size < 0)
                value = -value;
            // With decimals 0 the format "0." prints no decimal point. 1536 with decimals 1 gives
            // "1.5 KB", with the current culture's separator.
            return Math.Round(value, decimals).ToString("0." + new string('#', decimals), CultureInfo.CurrentCulture) + " " + Units[unit];
        }

        /// <summary>
        /// Values above long.MaxValue turn negative in the cast.
        /// </summary>
        public static string ToFileSizeFormat(this ulong size, int decimals = 0) => ToFileSizeFormat((long)size, decimals);

        public static string ToFileSizeFormat(this uint size, int decimals = 0) => ToFileSizeFormat((long)size, decimals);

        /// <summary>
        /// The cast drops fractional bytes toward zero.
        /// </summary>
        public static string ToFileSizeFormat(this double size, int decimals = 0) => ToFileSizeFormat((long)size, decimals);
    }
}
