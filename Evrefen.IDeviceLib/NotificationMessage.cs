namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Device life cycle messages of the native notification (notify_type_t).
    /// </summary>
    public enum NotificationMessage
    {
        Connected = 1,
        Disconnected = 2,
        Unknown = 3
    }
}
