namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Which devices <see cref="IConnector.GetDevices"/> looks for.
    /// </summary>
    public sealed class ConnectivityOptions
    {
        /// <summary>
        /// Also devices connected over Wi-Fi.
        /// </summary>
        public bool AllowWireless { get; set; }
    }
}
