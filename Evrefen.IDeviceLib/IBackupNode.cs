namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A file or folder found in the device's backup; Path is the local copy of a file.
    /// </summary>
    public interface IBackupNode
    {
        string Domain { get; }
        string PathOnDevice { get; }
        string Path { get; }
        string Name { get; }
        bool IsFolder { get; }
        bool HasChildren { get; }
        IBackupNode[] Children { get; }
    }
}
