using System;

namespace Evrefen.App
{
    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// The clock time as stored (no conversion to local time); null stays null.
        /// </summary>
        public static DateTime? ToDateTime(this DateTimeOffset? source)
        {
            return source?.DateTime;
        }
    }
}
