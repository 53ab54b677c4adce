namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options every backup command takes: the backup folder (null or empty: the iTunes backup folder).
    /// </summary>
    public class DefaultOptions
    {
        public string CustomBackupPath { get; set; }
    }
}
