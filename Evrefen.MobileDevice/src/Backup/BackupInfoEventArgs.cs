using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Carries the BackupInfo for the ReadBackupInfo event of IBackupInfoService.
    /// </summary>
    public sealed class BackupInfoEventArgs : EventArgs
    {
        public BackupInfo BackupInfo { get; }

        public BackupInfoEventArgs(BackupInfo backupInfo)
        {
            BackupInfo = backupInfo;
        }
    }
}
