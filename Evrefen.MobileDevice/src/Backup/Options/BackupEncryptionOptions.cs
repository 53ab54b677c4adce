namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for IEncryptionService. Enable chooses on or off, and Password goes with the change.
    /// </summary>
    public sealed class BackupEncryptionOptions : DefaultOptions
    {
        public bool Enable { get; set; }

        public string Password { get; set; }
    }
}
