namespace Evrefen.MobileDevice
{
    /// <summary>
    /// What happened to a device (the values of libimobiledevice's idevice_event_type).
    /// </summary>
    public enum DeviceActionType
    {
        Add = 1,
        Remove = 2,
        Paired = 3,
        Connected = Add,
        Disconnected = Remove
    }
}
