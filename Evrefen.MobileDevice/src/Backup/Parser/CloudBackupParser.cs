using Evrefen.MobileDevice.Backup.Dtos;
using System;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages for cloud-related operations.
    /// </summary>
    internal sealed class CloudBackupParser
    {
        /// <summary>
        /// Parses a log message to determine if an error related to cloud backup exists.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>Errors regarding cloud back-up.</returns>
        internal FinishResult Parse(string message)
        {
            // A null line returns this default result, which is not completed and has no errors.
            var result = new FinishResult();

            if (message is null)
            {
                return result;
            }

            message = message.Trim();

            // A missing account counts as a finished success rather than an error.
            if (message.Contains("No account exists", System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Status = ParseResult.Success;
                result.Completed = true;

                return result;
            }

            if (message.StartsWith("No device found with udid", System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Status = ParseResult.BackupDeviceNotFound;
                result.Completed = true;

                result.Errors.Add(
                    message,
                    message);

                return result;
            }

            // Any line containing "successful" reports Success, even while Completed stays false.
            result.Status = message.Contains("successful", System.StringComparison.InvariantCultureIgnoreCase) ?
                ParseResult.Success :
                ParseResult.Reading;

            // Only the "Cloud backup has been" line ends the operation; every other line keeps it
            // running.
            result.Completed = message.StartsWith("Cloud backup has been", System.StringComparison.InvariantCultureIgnoreCase);

            return result;
        }
    }
}
