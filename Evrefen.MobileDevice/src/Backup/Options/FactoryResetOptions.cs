namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for IFactoryResetService.StartAsync, covering the firmware source, the target ECID
    /// and how interactive the run is.
    /// </summary>
    public sealed class FactoryResetOptions : DefaultOptions
    {
        public string CustomIPSWFilePath { get; set; }

        public string ECID { get; set; }

        public bool UseLatest { get; set; }

        public bool Erase { get; set; }

        public bool InteractiveMode { get; set; }

        public bool SilentMode { get; set; }
    }
}
