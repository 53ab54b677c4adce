namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for IRestoreService.StartAsync. Each flag selects a part of the restore or how it
    /// runs.
    /// </summary>
    public sealed class RestoreOptions : DefaultOptions
    {
        public bool NoReboot { get; set; }

        public bool SafeRestore { get; set; }

        public bool RestoreApps { get; set; }

        public bool RestoreSystem { get; set; }

        public bool Settings { get; set; }

        public bool RemoveOld { get; set; }

        public string BackupPassword { get; set; }
    }
}
