using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Reads backup information for a device and reports it through the ReadBackupInfo and Status
    /// events.
    /// </summary>
    public interface IBackupInfoService
    {
        event EventHandler<BackupInfoEventArgs> ReadBackupInfo;
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> GetAsync(DeviceInfo device, DefaultOptions options);
    }
}
