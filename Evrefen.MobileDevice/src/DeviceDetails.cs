namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Model and storage of a device; the sizes are in bytes.
    /// </summary>
    public sealed class DeviceDetails
    {
        public string Model { get; set; }

        public long TotalSpace { get; set; }

        public long FreeSpace { get; set; }
    }
}
