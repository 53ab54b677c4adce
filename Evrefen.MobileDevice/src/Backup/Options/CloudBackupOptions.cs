namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for ICloudBackupService, where true turns cloud backup on and false turns it off.
    /// </summary>
    public sealed class CloudBackupOptions : DefaultOptions
    {
        public bool Enable { get; set; }
    }
}
