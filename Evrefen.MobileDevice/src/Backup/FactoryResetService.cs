/*
 * Runs the restore tool for a device and reports its progress. StartAsync builds a Restore Command
 * from FactoryResetOptions, runs it through CommandExecutor with ParseOutput as the line handler,
 * and maps any non-success status to RestoreFailed. ParseOutput sorts output lines three ways:
 * Analyzing events for device and firmware checks, TotalProgress events for the firmware download
 * and the IPSW file name, and completed failures for ERROR lines. Status events mark the start and
 * end of every call that passes the device check.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Parser;
using Evrefen.MobileDevice.Backup.Translations;

namespace Evrefen.MobileDevice.Backup
{
    public sealed class FactoryResetService : ServiceBase, IFactoryResetService
    {
        private readonly ILogging _logging;
        private readonly CommandExecutor _commandExecutor;
        private readonly DownloadIPSWFileParser _downloadIpswFileParser;        
        private readonly RestoreStatusParser _restoreStatusParser;
        private readonly DownloadProgressParser _downloadProgressParser;        
        
        public event EventHandler<TotalProgressEventArgs> TotalProgress;
        /// <summary>
        /// Analyzing carries the raw status line in Transferred, with a percentage of 0.
        /// </summary>
        public event EventHandler<TotalProgressEventArgs> Analyzing;
        
        public FactoryResetService(ILogging logging)
        {
            _logging = logging;
            _downloadProgressParser = new DownloadProgressParser();
            _downloadIpswFileParser = new DownloadIPSWFileParser();
            _restoreStatusParser = new RestoreStatusParser();
            _commandExecutor = new CommandExecutor(logging);
        }

        private void OnTotalProgress(TotalProgressEventArgs e)
        {
            TotalProgress?.Invoke(this, e);
        }

        private void OnAnalyzing(TotalProgressEventArgs e)
        {
            Analyzing?.Invoke(this, e);
        }

        async Task<ServiceResult> IFactoryResetService.StartAsync(DeviceInfo device, FactoryResetOptions options)
       {
            ServiceResult result = new ServiceResult();
            if (device == null)
            {
                _logging.Error($"{nameof(RestoreService)}.{nameof(IFactoryResetService.StartAsync)}: The argument device is null.");
                result.AddError(ServiceErrors.InvalidArguments, "The argument device is null.");
                return result;
            }
            try
            {
                OnStatus(new StatusEventArgs(BackupStatus.Started));
                // The command keeps Command's defaults: accepted exit codes 0 and -4 and a
                // 20-minute timeout.
                Command command = CreateCommand(device, options);
                if (command != null)
                {
                    var finishResult = await _commandExecutor.StartAsync(command, ParseOutput);
                    if (finishResult.Status != ParseResult.Success)
                    {
                        // The first error's value is reported; a status that failed without any
                        // errors gives the default pair's Value.
                        var kvp = finishResult.Errors.FirstOrDefault();
                        result.AddError(ServiceErrors.RestoreFailed, kvp.Value);
                    }
                }
                else
                {
                    // Only a null options object leads here, since the device was already checked.
                    _logging.Warning($"{nameof(RestoreService)}.{nameof(IFactoryResetService.StartAsync)}: No arguments created. Source:{options}");                   
                    result.AddError(ServiceErrors.ExceptionOccured, $"No arguments created. Source:{options}");
                }
            }
            finally
            {
                // There is no catch block, so exceptions reach the caller after this end status is
                // raised.
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Success : BackupStatus.Error));
            }
            return result;
       }
        
        private FinishResult ParseOutput(string message)
        {
            // A completed restore status is returned at once, and the executor then ignores all
            // later output.
            FinishResult finishResult = _restoreStatusParser.Parse(message);
            if (finishResult != null && finishResult.Completed)
            {
                return finishResult;
            }
            FinishResult result = new FinishResult();
            // Lines about device identification, firmware selection, verification and NOTE raise
            // Analyzing and return an empty result without reaching the other parsers. Only the
            // NOTE match ignores case.
            if (message.StartsWith("Identified device") || message.StartsWith("Selected firmware") || message.StartsWith("Verifying") || message.StartsWith("NOTE", StringComparison.InvariantCultureIgnoreCase))
            {
                TotalProgressEventArgs args = new TotalProgressEventArgs
                {
                    Percentage = 0,
                    Transferred = message
                };
                OnAnalyzing(args);
                return result;
            }
            var progressResult = _downloadProgressParser.Parse(message);
            if (progressResult != null)
            {
                if (progressResult.Percentage.HasValue)
                {
                    TotalProgressEventArgs args = new TotalProgressEventArgs
                    {
                        Percentage = progressResult.Percentage ?? 0,
                        Transferred = $"Download firmware {progressResult.Percentage ?? 0}%"
                    };                  
                    OnTotalProgress(args);
                    // A completed download also completes the result, so later output is no longer
                    // parsed.
                    result.Completed = progressResult.Completed;
                }
            }
            
            // Runs even after a progress match, so one line can raise two TotalProgress events.
            var fileNameResult = _downloadIpswFileParser.Parse(message);
            if (fileNameResult?.FileName != null)
            {
                TotalProgressEventArgs args = new TotalProgressEventArgs
                {
                    Percentage = 0,
                    Transferred = fileNameResult.FileName
                };
                OnTotalProgress(args);
            }

            if (message.StartsWith("ERROR:"))
            {
                result.Completed = true;
                // Checksum failures get the resource text as error value; other errors use the
                // line itself as both key and value.
                if (message.EndsWith("checksum verification"))
                {
                    result.Status = ParseResult.IPSWVerificationFailed;                                        
                    result.Errors.Add(message, Errors.Error_IPSWVerificationFailed);
                }
                else
                {
                    result.Status = ParseResult.Failed;
                    result.Errors.Add(message, message);
                }
            }
            return result;
       }
        
        private Command CreateCommand(DeviceInfo device, FactoryResetOptions options)
        {
            if (device == null || options == null)
            {
                return null;
            }
            return new Command
            {
                Service = CommandService.Restore,
                Arguments = $"{DeviceId(device)} {CreateCommandOptions(options)}"
            };
        }

        /// <summary>
        /// Each flag is appended with a trailing space and the result is trimmed, so ECID 123 with
        /// UseLatest on and interactive mode off gives -i 123 -l -y. The custom IPSW path is quoted
        /// and added only when the file exists and UseLatest is off.
        /// </summary>
        private static string CreateCommandOptions(FactoryResetOptions options)
        {
            if (options == null)
            {
                return null;    
            }
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(options.ECID))
            {
                sb.AppendFormat("-i {0} ", options.ECID);
            }
            if (options.UseLatest)
            {
                sb.Append("-l ");
            }
            if (options.Erase)
            {
                sb.Append("-e ");
            }
            if (!options.InteractiveMode)
            {
                sb.Append("-y ");                
            }
            if (options.SilentMode)
            {
                sb.Append("-n ");
            }
            if (!string.IsNullOrWhiteSpace(options.CustomIPSWFilePath))
            {
                if (File.Exists(options.CustomIPSWFilePath) && !options.UseLatest)
                {
                    sb.AppendFormat("\"{0}\"", options.CustomIPSWFilePath);
                }
            }
            return sb.ToString().Trim();
        }
    }
}
