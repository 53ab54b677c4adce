using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// A backup of a device found in a backup folder.
    /// </summary>
    public sealed class BackupInfo
    {
        public string BackupPath { get; set; }

        public DateTime CreateDate { get; set; }

        public ulong TotalLength { get; set; }

        public bool UseITunesBackupPath { get; set; }
    }
}
