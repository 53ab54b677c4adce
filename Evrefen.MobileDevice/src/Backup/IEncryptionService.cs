using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Switches backup encryption on or off, using the settings in BackupEncryptionOptions.
    /// </summary>
    public interface IEncryptionService
    {
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> SetEncryptionAsync(DeviceInfo device, BackupEncryptionOptions options);
    }
}
