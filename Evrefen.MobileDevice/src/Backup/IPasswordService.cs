using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Changes the backup password, with the old and new values taken from ChangePasswordOptions.
    /// </summary>
    public interface IPasswordService
    {
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> ChangePasswordAsync(DeviceInfo device, ChangePasswordOptions options);
    }
}
