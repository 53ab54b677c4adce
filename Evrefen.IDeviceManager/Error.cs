namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// Why connecting to the device failed (Frame.ConnectingFailed).
    /// </summary>
    public enum Error
    {
        Unknown,
        NoAccess,
        MissingPermission,
    }
}
