/*
 * Changes the password of an existing encrypted backup. ChangePasswordAsync checks the device and
 * both passwords, and confirms that Status.plist exists under the device's backup folder. It then
 * raises Start, builds a Backup2 changepw command, and awaits CommandExecutor with
 * PasswordChangeParser reading the output. A parse status other than Success becomes a
 * CommandNotExecuted error. Except for a null device, every exit raises Succeeded or Failed
 * through Status from the finally block.
 */
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Parser;
using PasswordChangeParser = Evrefen.MobileDevice.Backup.Parser.PasswordChangeParser;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Changes the password of an encrypted backup through the Backup2 changepw command and reports
    /// status the same way EncryptionService does.
    /// </summary>
    public sealed class PasswordService : ServiceBase, IPasswordService
    {
        private readonly ILogging _logging;
        private readonly PasswordChangeParser _passwordChangeParser;
        private readonly Backup.CommandExecutor _commandExecutor;

        public PasswordService(ILogging logging)
        {
            _logging = logging;
            _passwordChangeParser = new PasswordChangeParser();
            _commandExecutor = new Backup.CommandExecutor(logging);
        }

        async Task<ServiceResult> IPasswordService.ChangePasswordAsync(DeviceInfo device, ChangePasswordOptions options)
        {
            var result = new ServiceResult();
            // This check sits outside the try block, so a null device returns without raising any
            // status event.
            if (device == null)
            {
                _logging.Error("PasswordService.ChangePasswordAsync: The argument device is null.");
                result.AddError(ServiceErrors.SettingsFail, "The argument device is null.");
                return result;
            }

            try
            {
                // Password must not contains spaces
                if (string.IsNullOrWhiteSpace(options.NewPassword) || options.NewPassword.IndexOf(' ') > -1)
                {
                    // The value is rejected if it is null, empty, whitespace only, or contains a
                    // space character.
                    var message = "New password can not be null or empty and may not contains spaces.";
                    _logging.Debug("PasswordService: " + message);
                    result.AddError(ServiceErrors.WrongOption, message);
                    return result;
                }

                // Old password must not be empty
                if (string.IsNullOrWhiteSpace(options.OldPassword))
                {
                    // Only emptiness is checked here, so the old password may contain spaces and
                    // is passed through QuoteArgument unchanged.
                    var message = "Old password can not be null or empty.";
                    _logging.Debug("PasswordService: " + message);
                    result.AddError(ServiceErrors.WrongOption, message);
                    return result;
                }

                // backup must exists
                if (!BackupExists(device.UUID, options.CustomBackupPath))
                {
                    // BackupPathCommandOption returns the quoted path and, through BackupPath,
                    // creates that folder if it is missing.
                    var backupPath = BackupPathCommandOption(options.CustomBackupPath);
                    var message = "No backup for device " + device.Name + " (" + device.UUID + ") found at " + backupPath;
                    _logging.Debug("PasswordService: " + message);
                    result.AddError(ServiceErrors.BackupFilesMissing, message);
                    return result;
                }

                // Start fires only for valid input. Failed still fires from the finally block on
                // the early returns above.
                OnStatus(new StatusEventArgs(BackupStatus.Start));
                // The device was already checked for null, so a null command here comes from null
                // options.
                var command = CreateCommand(device, options);
                if (command != null)
                {
                    // The parser callback decides the outcome status that is compared against
                    // Success below.
                    var myCommandResult = await _commandExecutor.StartAsync(command, t => _passwordChangeParser.Parse(t));

                    if (myCommandResult.Status != ParseResult.Success)
                    {
                        // The error text is only the name of the parse status, such as the enum
                        // value's ToString.
                        result.AddError(ServiceErrors.CommandNotExecuted, myCommandResult.Status.ToString());
                    }
                }
                else
                {
                    _logging.Warning($"PasswordService.ChangePasswordAsync: No arguments created. Source:{options}");
                    result.AddError(ServiceErrors.CommandNotExecuted, $"No arguments created. Source:{options}");
                }
            }
            finally
            {
                // The outcome follows result.Success, so a validation error added before returning
                // also reports Failed.
                OnStatus(new StatusEventArgs(result.Success ? BackupStatus.Succeeded : BackupStatus.Failed));
            }

            return result;
        }

        /// <summary>
        /// Example: UUID U, old abc, new x"y and path P give -u U changepw "abc" "x\"y" "P".
        /// </summary>
        private Command CreateCommand(DeviceInfo device, ChangePasswordOptions options)
        {
            if (device == null || options == null)
            {
                return null;
            }

            // The argument order is old password, then new password, then the backup path.
            // Swapping them would change the wrong password.
            return new Command { Service = CommandService.Backup2, Arguments = DeviceId(device) + " changepw " + QuoteArgument(options.OldPassword) + " " + QuoteArgument(options.NewPassword) + " " + BackupPathCommandOption(options.CustomBackupPath) };
        }
    }
}
