using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Resets a device. Unlike backup and restore, Analyzing here carries TotalProgressEventArgs.
    /// </summary>
    public interface IFactoryResetService
    {
        event EventHandler<TotalProgressEventArgs> TotalProgress;
        event EventHandler<TotalProgressEventArgs> Analyzing;
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> StartAsync(DeviceInfo device, FactoryResetOptions options);
    }
}
