using System;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice
{
    /// <summary>
    /// Dates of the device databases: seconds since 2001-01-01 UTC.
    /// </summary>
    internal static class CoreDataDate
    {
        private static readonly DateTime Reference = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal static DateTime ToDateTime(double? seconds) => seconds.HasValue ? Reference.AddSeconds(seconds.Value).ToLocalTime() : DateTime.MinValue;
    }
}
