/*
 * Runs a device backup through the idevicebackup2 tool and turns its console output into progress
 * events and a ServiceResult. StartAsync first switches cloud backup off, then builds a Backup2
 * Command and hands it to CommandExecutor together with ParseOutput. The executor calls
 * ParseOutput for every output line until the parsed result is completed. The final FinishResult
 * status is mapped to a ServiceErrors value. Only after a successful run is backup encryption
 * switched on, and only when a password is requested. Status events bracket the whole run, with
 * Success or Error chosen in the finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Parser;
using Evrefen.MobileDevice.Backup.Translations;

namespace Evrefen.MobileDevice.Backup
{
    public sealed class BackupService : ServiceBase, IBackupService
    {
        private readonly ILogging _logging;
        private readonly FileProgressParser _currentFileProgressParser;
        private readonly TotalProgressParser _totalProgressParser;
        private readonly BackupStatusParser _backupFinishStatusParser;
        private readonly IEncryptionService _encryptionService;
        private readonly ICloudBackupService _cloudBackupService;
        /// <summary>
        /// Each service instance has its own executor, but all executors share one static lock, so
        /// backup and restore commands never run at the same time.
        /// </summary>
        private readonly CommandExecutor _commandExecutor;
        
        public event EventHandler<FileProgressEventArgs> FileProgress;
        public event EventHandler<TotalProgressEventArgs> TotalProgress;
        /// <summary>
        /// Raised when a line starting with Incremental arrives; it carries no data.
        /// </summary>
        public event EventHandler Analyzing;

        public BackupService(ILogging logging)
        {
            _logging = logging;
            _currentFileProgressParser = new FileProgressParser();
            _totalProgressParser = new TotalProgressParser();
            _backupFinishStatusParser = new BackupStatusParser();
            _encryptionService = new EncryptionService(logging);
            _cloudBackupService = new CloudBackupService(logging);
            _commandExecutor = new CommandExecutor(logging);
        }

        #region events
        private void OnTotalProgress(TotalProgressEventArgs e)
        {
            TotalProgress?.Invoke(this, e);
        }

        private void OnFileProgress(FileProgressEventArgs e)
        {
            FileProgress?.Invoke(this, e);
        }

        private void OnAnalyzing(EventArgs e)
        {
            Analyzing?.Invoke(this, e);
        }
        #endregion

        async Task<ServiceResult> IBackupService.StartAsync(DeviceInfo device, BackupOptions options)
        {
            ServiceResult result = new ServiceResult();
            if (device == null)
            {
                _logging.Error($"{nameof(BackupService)}.{nameof(IBackupService.StartAsync)}: The argument device is null.");
                result.AddError(ServiceErrors.InvalidArguments, "The argument device is null.");
                return result;
            }
            try
            {
                OnStatus(new StatusEventArgs(BackupStatus.Started));
                // Cloud backup is disabled before the local backup starts, using the same custom
                // backup path.
                CloudBackupOptions cloudBackupOptions = new CloudBackupOptions
                {
                    CustomBackupPath = options.CustomBackupPath,
                    Enable = false
                };
                var cloudBackupResult = await _cloudBackupService.SetCloudBackupAsync(device, cloudBackupOptions);
                if (!cloudBackupResult.Success)
                {
                    // A missing cloud backup or a not connected device is tolerated; any other
                    // cloud failure aborts the backup.
                    if (!cloudBackupResult.Errors.ContainsKey(ServiceErrors.BackupNotFound) && !cloudBackupResult.Errors.ContainsKey(ServiceErrors.DeviceNotConnected))
                    {
                        _logging.Error($"{nameof(BackupService)}: Could not disable cloud backup: " + string.Join("; ", cloudBackupResult.Errors));
                        result.AddErrors(cloudBackupResult.Errors);
                        return result;                    
                    }
                }
                Command command = new Command
                {
                    Service = CommandService.Backup2,
                    Arguments = CreateBackupArguments(device, options),
                    ValidErrorCodes = new [] { -212, -1, 0 }
                };
                // A null argument string stops the run before any process is started.
                if (command.Arguments == null)
                {
                    result.AddError(ServiceErrors.ExceptionOccured, "BackupService: Could not create arguments for backup");
                    return result;
                }
                // The executor waits for the shared lock, kills running copies of the tool, starts
                // it and feeds each output line to ParseOutput. The returned status is the last
                // parser result, which a timeout or an unaccepted exit code can still override.
                var finishResult = await _commandExecutor.StartAsync(command, ParseOutput);
                if (finishResult.Status != ParseResult.Success)
                {
                    if (finishResult.Status == ParseResult.DeviceSetupNotFinished)
                    {
                        result.AddError(ServiceErrors.DeviceSetupNotFinished, finishResult.Status.ToString());
                    }
                    else if (finishResult.Status == ParseResult.BackupFailed)
                    {
                        // The first error's value becomes the message; with no errors,
                        // FirstOrDefault yields a default pair whose Value is the type's default.
                        var kvp = finishResult.Errors.FirstOrDefault();
                        result.AddError(ServiceErrors.BackupFailed, kvp.Value);
                    }
                    else if (finishResult.Status == ParseResult.BackupDeviceNotFound)
                    {
                        var kvp = finishResult.Errors.FirstOrDefault();
                        result.AddError(ServiceErrors.DeviceNotConnected, kvp.Value);
                    }
                    else
                    {
                        // Any other status, such as Failed after a timeout or
                        // UnexpectedProcessExit, is reported by its enum name.
                        result.AddError(ServiceErrors.ExceptionOccured, finishResult.Status.ToString());
                    }
                    return result;
                }                

                // Encryption is turned on only after a successful backup, and only when Protected
                // is set and a password is given. Its failure is recorded in the result without
                // undoing the finished backup.
                if (options.Protected && !string.IsNullOrEmpty(options.BackupPassword))
                {
                    BackupEncryptionOptions backupEncryptionOptions = new BackupEncryptionOptions
                    {
                        CustomBackupPath = options.CustomBackupPath,
                        Enable = true,
                        Password = options.BackupPassword
                    };
                    var encResult = await _encryptionService.SetEncryptionAsync(device, backupEncryptionOptions);
                    if (!encResult.Success)
                    {
                        _logging.Error($"{nameof(BackupService)}: Could not enable backup encryption");
                        result.AddErrors(encResult.Errors);                        
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddError(ServiceErrors.ExceptionOccured, ex.Message);
                throw;
            }
            finally
            {
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Success : BackupStatus.Error));
            }
            return result;
        }

        #region private methods        
       /// <summary>
       /// Called once per non-empty output line until a returned result is completed. A line
       /// starting with Incremental only raises Analyzing and returns an empty result that is not
       /// completed. Any other line is offered to the file and total progress parsers, each raising
       /// its event when it yields a percentage. The finish status parser then decides the returned
       /// result.
       /// </summary>
       private FinishResult ParseOutput(string message)
       {                              
            if (message != null && message.StartsWith("Incremental"))
            {
                OnAnalyzing(EventArgs.Empty);
                return new FinishResult();
            }            
            var fileResult = _currentFileProgressParser.Parse(message);
            if (fileResult != null)
            {
                if (fileResult.Percentage.HasValue)
                {
                    FileProgressEventArgs args = new FileProgressEventArgs
                    {
                        Percentage = fileResult.Percentage.GetValueOrDefault(),
                        ToTransfer = $"{fileResult.Total.Value} {fileResult.Total.Unit}",
                        Transferred = $"{fileResult.Transferred.Value} {fileResult.Transferred.Unit}"
                    };                  
                    OnFileProgress(args);
                }
            }

            var totalResult = _totalProgressParser.Parse(message);
            if (totalResult != null)
            {
                if (totalResult.Percentage.HasValue)
                {
                    TotalProgressEventArgs args = new TotalProgressEventArgs
                    {
                        Percentage = totalResult.Percentage.GetValueOrDefault(),
                        Transferred = $"{totalResult.Transferred.Value} {totalResult.Transferred.Unit}"
                    };                  
                    OnTotalProgress(args);
                }
            }

            return _backupFinishStatusParser.Parse(message);
       }       
        
        private string CreateBackupArguments(DeviceInfo device, BackupOptions options)
        {
            if (device == null)
            {
                return null;
            }
            if (options == null)
            {
                // Without options, only the device id and the backup verb are passed.
                return $"{DeviceId(device)} backup";
            }
            // Null parts become empty text, so a non-full backup gives "<id> backup  <path
            // option>" with two spaces. A full backup inserts " --full", which carries its own
            // leading space, between them.
            return $"{DeviceId(device)} backup {FullBackupCommandOption(options)} {BackupPathCommandOption(options.CustomBackupPath)}";
        }

        private static string FullBackupCommandOption(BackupOptions options)
        {
            if (options == null)
            {
                return null;
            }
            if (!options.FullBackup)
            {
                return null;
            }
            return " --full";
        }               
        #endregion
    }
}
