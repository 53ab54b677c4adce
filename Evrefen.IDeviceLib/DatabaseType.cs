namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Which device database a <see cref="DeviceDataAccess"/> holds a local copy of.
    /// </summary>
    public enum DatabaseType
    {
        Calendar,
        Contact,
        Music,
        MusicDynamic,
        MusicLocation,
        Note,
        Photo,
        Recording,
        ShortMessage,
        WhatsAppMessage,
        IManager
    }
}
