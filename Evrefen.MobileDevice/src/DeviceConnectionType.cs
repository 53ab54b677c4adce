namespace Evrefen.MobileDevice
{
    /// <summary>
    /// How a device is reached: by USB cable or over Wi-Fi.
    /// </summary>
    public enum DeviceConnectionType
    {
        USB,
        WiFi
    }
}
