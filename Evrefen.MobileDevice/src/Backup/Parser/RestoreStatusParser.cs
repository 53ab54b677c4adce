/*
 * Turns one line of restore tool output into a FinishResult, the same way the backup status parser
 * does. It checks for a failure prefix, a missing-device prefix, an unfinished-setup phrase and a
 * success prefix, in that order, and the first match wins. The restore prefixes and the setup
 * phrase compare with the current culture; the device check uses the invariant culture.
 */
using Evrefen.MobileDevice.Backup.Dtos;
using System;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS restore log messages.
    /// </summary>
    internal sealed class RestoreStatusParser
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
            // Completed starts true only for lines beginning with "Restore Success", such as
            // "Restore Successful".
            var result = new FinishResult
                                      {
                Completed = message.StartsWith("Restore Success", System.StringComparison.CurrentCultureIgnoreCase)
            };

            // For example, "Restore Failed: x" yields RestoreFailed, and the whole trimmed line is
            // stored as both key and value in Errors.
            if (message.StartsWith("Restore Fail", System.StringComparison.CurrentCultureIgnoreCase))
            {
                result.Completed = true;
                result.Errors.Add(message, message);
                result.Status = ParseResult.RestoreFailed;
                return result;
            }

            if (message.StartsWith("No device found with udid", System.StringComparison.InvariantCultureIgnoreCase))
            {
                result.Completed = true;
                result.Errors.Add(message, message);
                result.Status = ParseResult.BackupDeviceNotFound;
                return result;
            }

            // The phrase checked is the backup wording, found anywhere in the line; no Errors
            // entry is added.
            if (message.Contains("Unable to backup until Setup is finished", System.StringComparison.CurrentCultureIgnoreCase))
            {
                result.Completed = true;
                result.Status = ParseResult.DeviceSetupNotFinished;
                return result;
            }

            if (result.Completed)
            {
                // last ditch attempt return failed.
                result.Status = message.StartsWith("Restore Success", System.StringComparison.CurrentCultureIgnoreCase) ? ParseResult.Success : ParseResult.BackupFailed;
            }

            // Lines matching none of the checks return Completed false.
            return result;
        }
    }
}
