/*
 * Looks for existing backups of one device and reports each one through the ReadBackupInfo event
 * rather than in the returned result. GetAsync collects candidate parent folders from every
 * directory named after the device UUID under the custom backup path, plus the iTunes backup path.
 * It accepts a candidate only if it holds UUID\Status.plist. For each accepted backup it raises
 * one event with the folder, a time read from Status.plist and a size summed recursively by
 * GetDirectorySize. Status events frame the run: Started before the scan, and Success or Error in
 * the finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evrefen.Diagnostics;

namespace Evrefen.MobileDevice.Backup
{
    using DirectoryInfo = System.IO.DirectoryInfo;
    using FileInfo = System.IO.FileInfo;

    /// <summary>
    /// Checks all backup paths for the given device an creates a Backup info
    /// </summary>
    public sealed class BackupInfoService : ServiceBase, IBackupInfoService
    {
        private readonly ILogging _logging;
        /// <summary>
        /// Raised synchronously on the thread that calls GetAsync, once per backup found, because
        /// GetAsync never awaits.
        /// </summary>
        public event EventHandler<BackupInfoEventArgs> ReadBackupInfo;

        public BackupInfoService(ILogging logging)
        {
            _logging = logging;
        }

        private void OnReadBackupInfo(BackupInfo backupInfo)
        {
            ReadBackupInfo?.Invoke(this, new BackupInfoEventArgs(backupInfo));
        }
        
        Task<ServiceResult> IBackupInfoService.GetAsync(DeviceInfo device, DefaultOptions options)
        {
            ServiceResult result = new ServiceResult();
            if (device == null)
            {
                _logging.Error("BackupInfoService.GetAsync: The argument device is null.");
                result.AddError(ServiceErrors.InvalidArguments, "The argument device is null.");
                return Task.FromResult(result);
            }
            try
            {
                // Each found path ends with the UUID folder, so removing the UUID and any trailing
                // backslashes gives its parent: D:\Backups\ABC with UUID ABC becomes D:\Backups.
                // ToArray runs the lazy directory search here, inside the try block.
                var paths = GetCustomBackupPaths(options.CustomBackupPath, device.UUID)
                    .Concat(new[] {ITunesBackupPath})
                    .Select(p => p.Replace(device.UUID, null).TrimEnd(new[] {'\\'})).ToArray();
                
                if (!paths.Any())
                {
                    string backupPath = BackupPath(options.CustomBackupPath);
                    string message = "No backup for device " + device.Name + " (" + device.UUID + ") found at " +
                                     backupPath + " and " + ITunesBackupPath;
                    _logging.Debug(nameof(BackupInfoService) + ": " + message);

                    result.AddError(ServiceErrors.BackupNotFound, message);
                    return Task.FromResult(result);
                }

                OnStatus(new StatusEventArgs(BackupStatus.Started));
                foreach (string backupPath in paths)
                {
                    string fileName = Path.Combine(backupPath, device.UUID, "Status.plist");
                    if (File.Exists(fileName))
                    {
                        // CreateDate is filled from the last access time of Status.plist.
                        DateTime lastWrite = File.GetLastAccessTime(fileName);
                        string directoryPath = Path.Combine(backupPath, device.UUID);

                        long length = GetDirectorySize(directoryPath);
                        BackupInfo backupInfo = new BackupInfo
                        {
                            BackupPath = backupPath,
                            CreateDate = lastWrite,
                            TotalLength = Convert.ToUInt64(length),
                            UseITunesBackupPath = backupPath == ITunesBackupPath
                        };
                        OnReadBackupInfo(backupInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is recorded before rethrowing so that the finally block sees it when
                // it picks the end status; the caller still gets the exception, not the result.
                result.AddError(ServiceErrors.ExceptionOccured, ex.Message);
                throw;
            }
            finally
            {
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Success : BackupStatus.Error));
            }
            return Task.FromResult(result);
        }

        private IEnumerable<string> GetCustomBackupPaths(string customBackupPath, string uuid)
        {
            if (!string.IsNullOrWhiteSpace(customBackupPath) && Directory.Exists(customBackupPath))
            {
                // Matches directories whose name equals the UUID at any depth below the custom
                // path; an empty, blank or missing path yields no candidates.
                return Directory.EnumerateDirectories(customBackupPath, uuid, SearchOption.AllDirectories);
            }
            return Enumerable.Empty<string>();
        }

        private long GetDirectorySize(String dirPath)
        {
            // A missing folder counts as 0.
            if (!Directory.Exists(dirPath))
            {
                return 0;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
            long length = 0;
            foreach (FileInfo file in directoryInfo.EnumerateFiles())
            {
                // Each file's length is divided by 1.0777777 in decimal and rounded to a long, so
                // 10777777 bytes count as 10000000. Subfolders add their own scaled totals
                // recursively.
                length += Convert.ToInt64((decimal) file.Length / 1.0777777m);
            }
            foreach (DirectoryInfo di in directoryInfo.GetDirectories())
            {
                length += GetDirectorySize(di.FullName);
            }
            return length;
        }
    }
}
