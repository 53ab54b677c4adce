using Evrefen.MobileDevice.Backup.Dtos;
using System;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages related to password change operations.
    /// </summary>
    internal sealed class PasswordChangeParser
    {
        /// <summary>
        /// Parses a log message to determine if an error exists.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>The parsed log message.</returns>
        internal FinishResult Parse(string message)
        {
            // A null line returns this default result, which is not completed.
            var result = new FinishResult();

            if (message is null)
            {
                return result;
            }

            message = message.Trim();

            // Any line that matches nothing below stays as Reading and not completed.
            result.Status = ParseResult.Reading;

            // Ordinal, case-sensitive prefix matches; the wording must be exact.
            if (message.StartsWith("ERROR: Backup encryption is not enabled so can't change password"))
            {
                result.Completed = true;
                result.Status = ParseResult.BackupEncryptionDisabledPasswordChangeImpossible;

                return result;
            }

            if (message.StartsWith("ERROR: Could not start service com.apple.mobilebackup2."))
            {
                result.Completed = true;
                result.Status = ParseResult.CouldNotStartBackup2Service;

                return result;
            }

            // "successful" anywhere in the line, in any case, ends the operation as Success.
            if (message.Contains("successful", System.StringComparison.CurrentCultureIgnoreCase))
            {
                result.Completed = true;
                result.Status = ParseResult.Success;
            }

            return result;
        }
    }
}
