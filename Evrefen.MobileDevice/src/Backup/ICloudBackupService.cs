using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Switches cloud backup for a device on or off, following CloudBackupOptions.Enable.
    /// </summary>
    public interface ICloudBackupService
    {
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> SetCloudBackupAsync(DeviceInfo device, CloudBackupOptions options);
    }
}
