using Evrefen.MobileDevice.Backup.Dtos;
using System;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages related to encryption operations.
    /// </summary>
    internal sealed class EncryptionParser
    {
        /// <summary>
        /// Parses a log message to determine if an error relating to the encrypting exists.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>Errors regarding the encryption back-up.</returns>
        internal FinishResult Parse(string message)
        {
            // A null line returns this default result, which is not completed.
            var result = new FinishResult();

            if (message is null)
            {
                return result;
            }

            message = message.Trim();

            // Ordinal, case-sensitive prefix match, unlike the case-insensitive checks that
            // follow.
            if (message.StartsWith("ERROR: Backup encryption is already enabled"))
            {
                result.Completed = true;
                result.Status = ParseResult.BackupAlreadyEncrypted;
                return result;
            }

            result.Status = message.Contains("successful", System.StringComparison.CurrentCultureIgnoreCase) ? ParseResult.Success : ParseResult.Reading;
            // Completion depends only on the "Backup encryption has been" prefix; "successful"
            // alone does not finish it.
            result.Completed = message.StartsWith("Backup encryption has been", System.StringComparison.CurrentCultureIgnoreCase);

            if (result.Completed)
            {
                // Once completed, this replaces the Success or Reading status; any ending other
                // than "disabled" counts as enabled.
                result.Status = message.StartsWith("Backup encryption has been disabled", System.StringComparison.CurrentCultureIgnoreCase) ?
                    ParseResult.BackupEncryptionDisabled :
                    ParseResult.BackupEncryptionEnabled;
            }

            return result;
        }
    }
}
