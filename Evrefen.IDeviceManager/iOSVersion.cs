namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// The iOS major versions the views compare the device's ProductVersion.Major against.
    /// </summary>
    public enum iOSVersion
    {
        iOS6 = 6
    }
}
