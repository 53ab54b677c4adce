namespace Evrefen.MobileDevice
{
    /// <summary>
    /// The databases of a device that <see cref="IDatabaseTransferFactory"/> knows by name.
    /// </summary>
    public enum DatabaseName
    {
        Photos,
        Recordings,
        Ringtones,
        ImageMetadata,
        Voicemail,
        Hfv,
        CloudRecordings
    }
}
