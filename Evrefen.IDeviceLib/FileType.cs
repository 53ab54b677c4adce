namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// What a device file is used as.
    /// </summary>
    public enum FileType : byte
    {
        File,
        Media,
        Photo,
        Attachment,
        BackupFilePath,
        FILE = File,
        Multimedia = Media,
        iOSMedia = Media
    }
}
