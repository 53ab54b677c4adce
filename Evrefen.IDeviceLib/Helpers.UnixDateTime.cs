namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The date conversions of Helpers (in a file of their own: the media part of Helpers.cs waits
    /// for the media rows).
    /// </summary>
    internal static partial class Helpers
    {
        /// <summary>
        /// Shifts seconds by the fixed offset of 978310800 between the Unix epoch and the device's
        /// reference epoch, so 0 device seconds becomes 978310800 Unix seconds.
        /// </summary>
        internal static double FixFromUnixDateTime(this double source)
        {
            return source + 978310800.0;
        }

        /// <summary>
        /// Inverse of FixFromUnixDateTime; applying both in turn returns the input unchanged.
        /// </summary>
        internal static double FixToUnixDateTime(this double source)
        {
            return source - 978310800.0;
        }
    }
}
