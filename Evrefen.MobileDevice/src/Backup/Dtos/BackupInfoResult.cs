/*
 * A finish result carrying a backup's creation date, state texts, full-backup flag and size. The
 * constructor ensures that Size starts non-null.
 */
using System;

namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class BackupInfoResult : FinishResult
    {
        internal DateTimeOffset CreateDate { get; set; }

        internal string State { get; set; }

        internal string SnapshotState { get; set; }

        internal bool IsFullBackup { get; set; }

        public Size Size { get; set; }

        public BackupInfoResult()
        {
            this.Size = new Size();
        }
    }
}
