namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for one IBackupService run: FullBackup, Protected and BackupPassword.
    /// </summary>
    public sealed class BackupOptions : DefaultOptions
    {
        public bool FullBackup { get; set; }

        public bool Protected { get; set; }

        public string BackupPassword { get; set; }
    }
}
