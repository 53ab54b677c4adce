/*
 * Switches backup encryption on or off for one device by running the Backup2 command with an
 * encryption argument and the quoted password. SetEncryptionAsync first checks the device, the
 * password and that a backup already exists. It then raises a Start status, builds the command
 * through CreateCommand and awaits CommandExecutor, which hands each output line to
 * EncryptionParser. Any non-success parse status becomes a CommandNotExecuted error, and the
 * finally block raises a final Succeeded or Failed status.
 */
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Parser;

namespace Evrefen.MobileDevice.Backup
{
    public sealed class EncryptionService : ServiceBase, IEncryptionService
    {
        private readonly ILogging _logging;
        private readonly EncryptionParser _encryptionParser;
        private readonly CommandExecutor _commandExecutor;

        public EncryptionService(ILogging logging)
        {
            _logging = logging;
            _encryptionParser = new EncryptionParser();
            _commandExecutor = new CommandExecutor(logging);
        }

        async Task<ServiceResult> IEncryptionService.SetEncryptionAsync(DeviceInfo device, BackupEncryptionOptions options)
        {
            var result = new ServiceResult();
            // The device check sits outside the try block, so a null device returns without
            // raising any Status event, while every return inside the try raises Succeeded or
            // Failed through finally.
            if (device == null)
            {
                _logging.Error("EncryptionService.SetEncryptionAsync: The argument device is null.");
                result.AddError(ServiceErrors.SettingsFail, "The argument device is null.");
                return result;
            }

            try
            {
                // Password must not contains spaces
                if (string.IsNullOrWhiteSpace(options.Password) || options.Password.IndexOf(' ') > -1)
                {
                    _logging.Debug("EncryptionService: Password can not be null or empty and may not contains spaces.");
                    result.AddError(ServiceErrors.WrongOption, "Password can not be null or empty and may not contains spaces.");
                    return result;
                }

                // backup must exists
                if (!BackupExists(device.UUID, options.CustomBackupPath))
                {
                    // This return is inside the try, so finally raises Failed although Start was
                    // never raised.
                    var backupPath = BackupPathCommandOption(options.CustomBackupPath);
                    var message = "No backup for device " + device.Name + " (" + device.UUID + ") found at " + backupPath;
                    _logging.Debug("EncryptionService: " + message);
                    result.AddError(ServiceErrors.BackupFilesMissing, message);
                    return result;
                }

                OnStatus(new StatusEventArgs(BackupStatus.Start));
                var command = CreateCommand(device, options);
                if (command != null)
                {
                    // Only ParseResult.Success counts as done; for any other status, the status
                    // name itself becomes the error text.
                    var myCommandResult = await _commandExecutor.StartAsync(command, t => _encryptionParser.Parse(t));

                    if (myCommandResult.Status != ParseResult.Success)
                    {
                        result.AddError(ServiceErrors.CommandNotExecuted, myCommandResult.Status.ToString());
                    }
                }
                else
                {
                    _logging.Warning($"EncryptionService.SetEncryptionAsync: No arguments created. Source:{options}");
                    result.AddError(ServiceErrors.CommandNotExecuted, $"No arguments created. Source:{options}");
                }
            }
            finally
            {
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Succeeded : BackupStatus.Failed));
            }

            return result;
        }
        
        /// <summary>
        /// Returns null only when device or options is null, which SetEncryptionAsync reports as no
        /// arguments created.
        /// </summary>
        private Command CreateCommand(DeviceInfo device, BackupEncryptionOptions options)
        {
            if (device == null || options == null)
            {
                return null;
            }

            // Both the on and the off form pass the quoted password, giving for example: -u <UUID>
            // encryption on "pw" "<backup path>".
            var encryption = options.Enable ? "on " + QuoteArgument(options.Password) : "off " + QuoteArgument(options.Password);
            return new Command { Service = CommandService.Backup2, Arguments = DeviceId(device) + " encryption " + encryption + " " + BackupPathCommandOption(options.CustomBackupPath) };
        }
    }
}
