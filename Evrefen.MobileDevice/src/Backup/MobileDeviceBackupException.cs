using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// A backup tool could not be run.
    /// </summary>
    public sealed class MobileDeviceBackupException : Exception
    {
        public MobileDeviceBackupError Error { get; }

        public MobileDeviceBackupException(MobileDeviceBackupError error, string message) : base(message)
        {
            Error = error;
        }
    }
}
