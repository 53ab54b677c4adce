namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A file found in the device's backup; Path is its local copy.
    /// </summary>
    public interface IBackupNode
    {
        string Domain { get; }
        string PathOnDevice { get; }
        string Path { get; }
    }
}
