namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Marks the media library rows that stand for a file on the device.
    /// </summary>
    public interface IFileInfo
    {
    }
}
