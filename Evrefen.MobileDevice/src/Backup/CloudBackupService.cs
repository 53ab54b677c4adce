/*
 * Switches a device's cloud backup on or off by running the backup tool with a cloud argument
 * through CommandExecutor, whose output lines are read by CloudBackupParser. SetCloudBackupAsync
 * raises a Started status, builds the command, and maps the final parsed result to a service
 * error. Its finally block then raises Success or Error, depending on whether any error was
 * recorded. BackupService calls it with Enable false before a local backup and tolerates
 * DeviceNotConnected errors from it.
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
    public sealed class CloudBackupService : ServiceBase, ICloudBackupService
    {
        private readonly ILogging _logging;
        private readonly CloudBackupParser _cloudBackupParser;        
        /// <summary>
        /// Each instance has its own executor, but the executor's static lock still lets only one
        /// tool run at a time across this and the other services.
        /// </summary>
        private readonly CommandExecutor _commandExecutor;

        #region Constructor

        public CloudBackupService(ILogging logging)
        {
            _logging = logging;
            _cloudBackupParser = new CloudBackupParser();
            _commandExecutor = new CommandExecutor(logging);
        }
        #endregion

        async Task<ServiceResult> ICloudBackupService.SetCloudBackupAsync(DeviceInfo device, CloudBackupOptions options)
        {
            ServiceResult result = new ServiceResult();
            if (device == null)
            {
                _logging.Error($"{nameof(CloudBackupService)}.{nameof(ICloudBackupService.SetCloudBackupAsync)}: The argument device is null.");
                result.AddError(ServiceErrors.InvalidArguments, "The argument device is null.");
                return result;
            }
            
            try
            {
                OnStatus(new StatusEventArgs(BackupStatus.Started));
                // CreateCommand only returns null for a null device, which was rejected above.
                var command = CreateCommand(device, options.Enable);
                if (command != null)
                {
                    var cmdResult = await _commandExecutor.StartAsync(command, _cloudBackupParser.Parse);
                    // Any status other than Success becomes an error. UnexpectedProcessExit, set
                    // for exit codes outside the valid list, and Failed, set on timeout or lock
                    // wait, both land in the ExceptionOccured branch under their enum names.
                    if (cmdResult.Status != ParseResult.Success)
                    {
                        if (cmdResult.Status == ParseResult.BackupDeviceNotFound)
                        {   
                            // Assumes the parser put at least one error in the list; First throws
                            // on an empty list.
                            result.AddError(ServiceErrors.DeviceNotConnected, cmdResult.Errors.First().Value);
                        }
                        else
                        {
                            result.AddError(ServiceErrors.ExceptionOccured, cmdResult.Status.ToString());
                        }
                    }                    
                }
                else
                {
                    _logging.Warning($"{nameof(CloudBackupService)}.{nameof(ICloudBackupService.SetCloudBackupAsync)}: No arguments created. Source:{options.Enable}");
                    result.AddError(ServiceErrors.ExceptionOccured, "No create command for SetCloudBackup.");
                }
            }
            catch (Exception ex)
            {
                result.AddError(ServiceErrors.ExceptionOccured, ex.Message);
                // The error recorded before rethrowing makes the finally block report Error
                // status.
                throw;
            }
            finally
            {
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Success : BackupStatus.Error));
            }
            return result;
        }

        #region private methods

        private static Command CreateCommand(DeviceInfo device, bool enable)
        {
            if (device == null)
            {
                return null;
            }            
            return new Command
            {
                Service = CommandService.Backup2,
                Arguments = $"{DeviceId(device)} backup {CloudBackupCommandOption(enable)}",
                ValidErrorCodes = new[] {-212, -1, 0, -4}
            };
        }

        private static string CloudBackupCommandOption(bool enable)
        {
            return enable ? "cloud on" : "cloud off";
        }
        #endregion
    }
}
