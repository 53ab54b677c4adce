namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Error codes that belong to backup commands only.
    /// </summary>
    public enum MobileDeviceBackupError
    {
        BackupCommandFailed
    }
}
