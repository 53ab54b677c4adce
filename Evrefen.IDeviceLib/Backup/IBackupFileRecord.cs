namespace Evrefen.IDeviceLib.Backup
{
    /// <summary>
    /// One file of an iTunes backup: its domain and path on the device, and where the backup keeps
    /// it on this computer.
    /// </summary>
    internal interface IBackupFileRecord
    {
        string Key { get; }
        string Domain { get; }
        string PathOnDevice { get; }
        long FileLength { get; }
        string LocalPath { get; }
    }
}
