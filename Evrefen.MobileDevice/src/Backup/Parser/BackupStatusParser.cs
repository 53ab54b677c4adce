/*
 * Turns one line of backup tool output into a FinishResult. It tests, in order, for a failure
 * prefix, a missing-device prefix, an unfinished-setup phrase and a success prefix, all ignoring
 * case. The first match wins. Failure and missing-device results also record the trimmed line as
 * both key and value in Errors.
 */
using Evrefen.MobileDevice.Backup.Dtos;
using System;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages.
    /// </summary>
    internal sealed class BackupStatusParser
    {
        /// <summary>
        /// Parses a log message to determine if an error relating to the backup exists.
        /// </summary>
        /// <param name="message">The log message to parse</param>
        /// <returns>Errors regarding the back-up.</returns>
        internal FinishResult Parse(string message)
        {
            // Null gives a fresh result with Completed false and Status at its default, Success.
            if (message is null)
            {
                return new FinishResult();
            }

            message = message.Trim();

            // For example, "Backup Successful" sets Completed true here and later Status Success.
            var result = new FinishResult
            {
                Completed = message.StartsWith("Backup Success", System.StringComparison.InvariantCultureIgnoreCase)
            };

            if (message.StartsWith("Backup Fail", System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Completed = true;
                // The dictionary is new, so this single Add cannot meet a duplicate key.
                result.Errors.Add(message, message);
                result.Status = ParseResult.BackupFailed;
                return result;
            }

            if (message.StartsWith("No device found with udid", System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Completed = true;
                result.Errors.Add(message, message);
                result.Status = ParseResult.BackupDeviceNotFound;
                return result;
            }

            // Matched anywhere in the line, and unlike the two checks above it adds no Errors
            // entry.
            if (message.Contains("Unable to backup until Setup is finished", StringComparison.InvariantCultureIgnoreCase))
            {
                result.Completed = true;
                result.Status = ParseResult.DeviceSetupNotFinished;
                return result;
            }

            if (result.Completed)
            {
                // last ditch attempt return failed.
                result.Status = message.StartsWith("Backup Success", System.StringComparison.InvariantCultureIgnoreCase) ? ParseResult.Success : ParseResult.BackupFailed;
            }

            // Any other line, such as a progress line, comes back with Completed false, so Status
            // means something only once Completed is true.
            return result;
        }
    }
}
