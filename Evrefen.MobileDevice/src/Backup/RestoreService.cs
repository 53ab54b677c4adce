/*
 * Restores a device from a backup by running the Backup2 restore command and turning its text
 * output into progress and status events. StartAsync checks that a backup exists and that the
 * password has no spaces, counts the files under the backup root, then awaits CommandExecutor with
 * ParseOutput as the per-line parser. ParseOutput returns the parser result for completion,
 * disk-full and FindMyiPhoneParser lines. For other lines it raises Analyzing, FileProgress and
 * TotalProgress events and counts sent files in _restoreFileCounter. After a successful safe
 * restore, folders in the backup root named after the UUID plus a dash are deleted, and finally
 * raises a Succeeded or Failed status.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Parser;

namespace Evrefen.MobileDevice.Backup
{
    public sealed class RestoreService : ServiceBase, IRestoreService
    {
        private readonly ILogging _logging;
        private readonly CommandExecutor _commandExecutor;
        private readonly TotalProgressParser _totalProgressParser;
        private readonly RestoreStatusParser _restoreStatusParser;
        private readonly RestoreFileProgressParser _fileProgressParser;
        private readonly DiskFullParser _diskFullParser;
        private readonly FindMyiPhoneParser _findMyiPhoneParser;
        /// <summary>
        /// Counts the Sending lines seen in the current restore. StartAsync resets it, and every
        /// call on this instance shares it, so it only holds a meaningful value for one restore at
        /// a time.
        /// </summary>
        private int _restoreFileCounter;

        public event EventHandler<FileProgressEventArgs> FileProgress;

        public event EventHandler<TotalProgressEventArgs> TotalProgress;

        public event EventHandler Analyzing;

        public RestoreService(ILogging logging)
        {
            _logging = logging;
            _fileProgressParser = new RestoreFileProgressParser();
            _totalProgressParser = new TotalProgressParser();
            _restoreStatusParser = new RestoreStatusParser();
            _diskFullParser = new DiskFullParser();
            _findMyiPhoneParser = new FindMyiPhoneParser();
            _commandExecutor = new CommandExecutor(logging);
        }

        private void OnTotalProgress(TotalProgressEventArgs e)
        {
            if (TotalProgress == null)
            {
                return;
            }

            TotalProgress(this, e);
        }

        private void OnFileProgress(FileProgressEventArgs e)
        {
            if (FileProgress == null)
            {
                return;
            }

            FileProgress(this, e);
        }

        private void OnAnalyzing(EventArgs e)
        {
            if (Analyzing == null)
            {
                return;
            }

            Analyzing(this, e);
        }

        async Task<ServiceResult> IRestoreService.StartAsync(DeviceInfo device, RestoreOptions options)
        {
            _restoreFileCounter = 0;
            var result = new ServiceResult();

            // A null device returns before the try block, so no Status event is raised for it.
            if (device == null)
            {
                _logging.Error("RestoreService.StartAsync: The argument device is null.");
                result.AddError(ServiceErrors.SettingsFail, "The argument device is null.");
                return result;
            }

            try
            {
                // backup must exists
                if (!BackupExists(device.UUID, options.CustomBackupPath))
                {
                    // This return is inside the try, so finally raises Failed without a preceding
                    // Start.
                    var backupPath = BackupPathCommandOption(options.CustomBackupPath);
                    var message = "No backup for device " + device.Name + " (" + device.UUID + ") found at " + backupPath;
                    _logging.Debug("RestoreService: " + message);
                    result.AddError(ServiceErrors.BackupFilesMissing, message);
                    return result;
                }

                // Password must not contains spaces
                if (options.BackupPassword != null && options.BackupPassword.IndexOf(' ') > -1)
                {
                    // A null or empty password passes this check; only an embedded space rejects
                    // the call.
                    _logging.Debug("RestoreService: Password may not contains spaces.");
                    result.AddError(ServiceErrors.WrongOption, "Password may not contains spaces.");
                    return result;
                }

                OnStatus(new StatusEventArgs(BackupStatus.Start));
                var command = CreateCommand(device, options);
                if (command != null)
                {
                    // Files are counted recursively under the whole backup root, not only the
                    // device's folder; this total is the denominator of the per-file percentage in
                    // ParseOutput.
                    var numberOfFiles = GetNumberOfFiles(BackupPath(options.CustomBackupPath));

                    // commands to restore backup to a device can take long to process (more than a hour)
                    // therefore progress events are fired and the GUI can inform the user about the progress.
                    var myCommandResult = await _commandExecutor.StartAsync(command, (message) => ParseOutput(message, numberOfFiles));

                    if (myCommandResult.Status != ParseResult.Success)
                    {
                        // these arguments are always set, if the command returns a failure code
                        if (myCommandResult.Status == ParseResult.NotEnoughDiskSpace)
                        {
                            // Each mapped status reports the text of the first error the parser
                            // stored; only BackupDeviceNotFound maps to BackupDeviceFail, and
                            // everything else maps to RestoreFail.
                            result.AddError(ServiceErrors.RestoreFail, myCommandResult.Errors.First().Value);
                        }
                        else if (myCommandResult.Status == ParseResult.DisableFindMyiPhone)
                        {
                            result.AddError(ServiceErrors.RestoreFail, myCommandResult.Errors.First().Value);
                        }
                        else if (myCommandResult.Status == ParseResult.RestoreFailed)
                        {
                            result.AddError(ServiceErrors.RestoreFail, myCommandResult.Errors.First().Value);
                        }
                        else if (myCommandResult.Status == ParseResult.BackupDeviceNotFound)
                        {
                            result.AddError(ServiceErrors.BackupDeviceFail, myCommandResult.Errors.First().Value);
                        }
                        else
                        {
                            // Any other non-success status is reported by its name.
                            result.AddError(ServiceErrors.RestoreFail, "Restore failed with status " + myCommandResult.Status);
                        }
                    }
                }
                else
                {
                    _logging.Warning($"RestoreService.StartAsync: No arguments created. Source:{options}");
                    result.AddError(ServiceErrors.CommandNotExecuted, $"No arguments created. Source:{options}");
                }

                if (result.Success && options.SafeRestore)
                {
                    // Backup is fully restored, now delete back files created for safe restore proccess
                    var backupPath = BackupPath(options.CustomBackupPath);
                    var deviceBackupDir = Path.Combine(backupPath, device.UUID);
                    // Removes sibling folders whose path starts with the device folder plus a
                    // dash: for UUID abc, the folders abc-1 and abc-old are deleted, while abc
                    // itself is kept.
                    var directories = Directory.EnumerateDirectories(backupPath).Where(d => d.StartsWith(deviceBackupDir + "-"));
                    foreach (var directory in directories)
                    {
                        try
                        {
                            // Deletes recursively; only IOException is caught and logged, so one
                            // locked folder does not stop the loop over the others.
                            Directory.Delete(directory, true);
                        }
                        catch (IOException ex)
                        {
                            _logging.Error(ex);
                        }
                    }
                }
            }
            finally
            {
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Succeeded : BackupStatus.Failed));
            }

            return result;
        }

        /// <summary>
        /// Handles one output line and returns the result the executor is to use. The checks run in
        /// a fixed order, so completion, disk-full and FindMyiPhoneParser lines return before any
        /// progress event fires. One line can raise both FileProgress and TotalProgress, and every
        /// other line returns a new, empty FinishResult.
        /// </summary>
        private FinishResult ParseOutput(string message, int numberOfFiles)
        {
            // The restore status parser goes first, so a finished or failed restore is returned as
            // soon as that parser reports Completed.
            var restoreStatusResult = _restoreStatusParser.Parse(message);
            if (restoreStatusResult != null && restoreStatusResult.Completed)
            {
                return restoreStatusResult;
            }

            // iMobile Device device to command line tools 'Backup2' provides no explicit information about the restore process.
            // Therefore we parse the whole output text and fire progress events to inform the GUI about process.
            FinishResult emptyResult = new FinishResult();

            // The Info.plist line only signals the analysis phase; it raises Analyzing and
            // produces no progress.
            if (message.StartsWith("Reading Info.plist"))
            {
                OnAnalyzing(EventArgs.Empty);
                return emptyResult;
            }

            var diskFullResult = _diskFullParser.Parse(message);
            // The warning logs the raw line; the returned result carries the formatted error that
            // StartAsync later reads with Errors.First().
            if (diskFullResult != null && diskFullResult.Status == ParseResult.NotEnoughDiskSpace)
            {
                _logging.Warning(message);
                return diskFullResult;
            }

            var findMyiPhoneResult = _findMyiPhoneParser.Parse(message);
            if (findMyiPhoneResult != null && findMyiPhoneResult.Status == ParseResult.DisableFindMyiPhone)
            {
                _logging.Warning(message);
                return findMyiPhoneResult;
            }

            // Holds the RestoreFileProgressParser result; a non-null Name means the line matched a
            // Sending line.
            var totalProgressResult = _fileProgressParser.Parse(message);
            if (totalProgressResult?.Name != null)
            {
                _restoreFileCounter++;

                // Percentage is the integer division of files seen by files counted: the 50th
                // Sending line with 250 files on disk gives 50 * 100 / 250 = 20.
                var eventargs = new FileProgressEventArgs
                {
                    Percentage = (_restoreFileCounter * 100) / numberOfFiles,
                    ToTransfer = $"{totalProgressResult.Total.Value} {totalProgressResult.Total.Unit}",
                    Transferred = $"{totalProgressResult.Name} ({totalProgressResult.Transferred.Value} {totalProgressResult.Transferred.Unit})"
                };

                OnFileProgress(eventargs);
            }

            var totalparseResult = _totalProgressParser.Parse(message);
            if (totalparseResult != null)
            {
                // A TotalProgressParser result without a percentage raises no event.
                if (totalparseResult.Percentage.HasValue)
                {
                    var eventargs = new TotalProgressEventArgs
                    {
                        Percentage = totalparseResult.Percentage.GetValueOrDefault(),
                        Transferred = $"{totalparseResult.Transferred.Value} {totalparseResult.Transferred.Unit}"
                    };

                    OnTotalProgress(eventargs);
                }
            }

            return emptyResult;
        }

        private Command CreateCommand(DeviceInfo device, RestoreOptions options)
        {
            if (device == null || options == null)
            {
                return null;
            }

            // Arguments take the form -u <UUID> restore <options> "<backup path>", with the quoted
            // path always at the end.
            var command = new Command { Service = CommandService.Backup2, Arguments = DeviceId(device) + " restore " + CreateCommandOptions(options) + " " + BackupPathCommandOption(options.CustomBackupPath) };
            // These accepted exit codes travel with the command to CommandExecutor.
            command.ValidErrorCodes = new[] { 211, -211, 106, -106, 0, -1 };

            return command;
        }

        /// <summary>
        /// Builds the restore flags from the options in a fixed order, each followed by a space
        /// that the final Trim removes. With NoReboot and SafeRestore set and RestoreApps false, it
        /// yields "--no-reboot --copy --skip-apps"; with nothing set but RestoreApps true, it
        /// yields an empty string.
        /// </summary>
        private static string CreateCommandOptions(RestoreOptions options)
        {
            if (options == null)
            {
                return null;
            }

            var result = new System.Text.StringBuilder();
            if (options.NoReboot)
            {
                result.Append("--no-reboot ");
            }

            if (options.SafeRestore)
            {
                result.Append("--copy ");
            }

            // RestoreApps is inverted: the flag is added when apps are not to be restored.
            if (!options.RestoreApps)
            {
                result.Append("--skip-apps ");
            }

            if (options.RestoreSystem)
            {
                result.Append("--system ");
            }

            if (options.Settings)
            {
                result.Append("--settings ");
            }

            if (options.RemoveOld)
            {
                result.Append("--remove ");
            }

            // An empty password, which StartAsync lets through, adds no --password flag.
            if (!string.IsNullOrWhiteSpace(options.BackupPassword))
            {
                result.Append("--password " + QuoteArgument(options.BackupPassword) + " ");
            }

            return result.ToString().Trim();
        }

        /// <summary>
        /// Counts every file in all subfolders, walking the whole tree before the restore starts.
        /// </summary>
        private int GetNumberOfFiles(string path)
        {
            return Directory.EnumerateFiles(path, "*.*", SearchOption.AllDirectories).Count();
        }
    }
}
