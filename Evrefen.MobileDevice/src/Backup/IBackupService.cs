using System;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Backs up a device, raising events for per-file progress, total progress, analysis and
    /// status.
    /// </summary>
    public interface IBackupService
    {
        event EventHandler<FileProgressEventArgs> FileProgress;
        event EventHandler<TotalProgressEventArgs> TotalProgress;
        event EventHandler Analyzing;
        event EventHandler<StatusEventArgs> Status;

        Task<ServiceResult> StartAsync(DeviceInfo device, BackupOptions options);
    }
}
