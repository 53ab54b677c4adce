using System;
using Evrefen.Common;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// Display texts of values, e.g. "1.5 MB" for a file size.
    /// </summary>
    public static class Format
    {
        public static string FileSize(ulong size)
        {
            return RegHive.FormatSize((long)Math.Min(size, long.MaxValue), true);
        }
    }
}
