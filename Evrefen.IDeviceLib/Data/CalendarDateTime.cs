using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// The calendar database keeps dates as seconds from an offset date (2001-01-01, CalendarOffset).
    /// Timed dates are stored in UTC and shown in local time unless local is set (the value is local
    /// already); without considerTime (full-day items) only the date counts and no zone is applied.
    /// </summary>
    internal static class CalendarDateTime
    {
        public static DateTime FromUnixDateTime(this double dateTime, DateTime offset, bool local, bool considerTime)
        {
            var value = offset.AddSeconds(dateTime);
            if (!considerTime)
                return value.Date;
            return local ? value : DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        }

        public static double ToUnixDateTime(this DateTime dateTime, DateTime offset, bool local, bool considerTime)
        {
            var value = !considerTime ? dateTime.Date : local ? dateTime : dateTime.ToUniversalTime();
            return (DateTime.SpecifyKind(value, DateTimeKind.Unspecified) - offset).TotalSeconds;
        }
    }
}
