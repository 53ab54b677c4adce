namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A connected device: its name, udid, iOS version, product type and how it is connected.
    /// </summary>
    public sealed class DeviceInfo
    {
        public string Name { get; set; }

        public string UUID { get; set; }

        public string OsVersion { get; set; }

        public string DeviceType { get; set; }

        public DeviceConnectionType ConnectionType { get; set; }
    }
}
