using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Carries a BackupStatus to handlers of the backup services' Status events.
    /// </summary>
    public sealed class StatusEventArgs : EventArgs
    {
        public BackupStatus Status { get; }

        public StatusEventArgs(BackupStatus status)
        {
            Status = status;
        }
    }
}
