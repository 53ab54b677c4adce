using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Evrefen.App.Extensions;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages.
    /// </summary>
    internal static class ValueParser
    {
        /// <summary>
        /// Converts string data to a percentage value.
        /// </summary>
        /// <param name="group">The result containing string data.</param>
        /// <returns>A value representing a percentage.</returns>
        internal static int? ParsePercentage(Group group)
        {
            // Returns null for a missing or unmatched group or non-numeric text. The regex limits
            // the value to at most three digits, up to 999.
            if (group == null
                || !group.Success
                || !int.TryParse(group.Value, out int percentage))
            {
                return null;
            }

            return percentage;
        }

        /// <summary>
        /// Converts string data to a numerical value representing a file size.
        /// </summary>
        /// <param name="group">The result containing string data.</param>
        /// <returns>A value representing the size of a file.</returns>
        internal static decimal? ParseSize(Group group)
        {
            // The invariant culture with a decimal point only, so "1.5" parses to 1.5 on any
            // machine. A comma, a sign or thousands separators make it return null.
            if (group == null
                || !group.Success
                || !decimal.TryParse(group.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal size))
            {
                return null;
            }

            return size;
        }

        /// <summary>
        /// Converts string data representing a file size to a numeric string format.
        /// </summary>
        /// <param name="group">The result containing string data.</param>
        /// <returns>A file length string.</returns>
        internal static string ParseFileLength(Group group)
        {
            // NumberStyles.Any with the invariant culture accepts signs and separators. Failure
            // gives the fixed text "0 Byte" instead of null.
            if (group == null
                || !group.Success
                || !long.TryParse(group.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out long size))
            {
                return "0 Byte";
            }

            // Two decimal places are requested from the formatting extension.
            string length = size.ToFileSizeFormat(2);

            return length;
        }

        /// <summary>
        /// Converts string data representing a unit of size.
        /// </summary>
        /// <param name="group">The result containing string data.</param>
        /// <returns>The file size unit.</returns>
        internal static string ParseUnit(Group group) => group is null || !group.Success ? null : group.Value;
    }
}
