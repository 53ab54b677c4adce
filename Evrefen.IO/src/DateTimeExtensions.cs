using System;

namespace Evrefen.IO
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Converts the date; an unset date (default) falls back on the given date.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffset(this DateTime dateTime, DateTime fallback)
        {
            return new DateTimeOffset(dateTime == default ? fallback : dateTime);
        }
    }
}
