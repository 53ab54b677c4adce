using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Translations;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup log messages related to the Find My iPhone feature.
    /// </summary>
    internal sealed class FindMyiPhoneParser
    {
        /// <summary>
        /// Parses a log message to determine if an error related to Find My iPhone exists.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>Errors regarding Find My iPhone.</returns>
        internal FinishResult Parse(string message)
        {
            // Every path returns a result; when the phrase is absent it stays not completed, with
            // no errors and the default status.
            var result = new FinishResult();

            // A plain ordinal, case-sensitive match, so the phrase must appear exactly as written,
            // anywhere in the line.
            if (message != null && message.Contains("Find My iPhone must be disabled before restoring"))
            {
                // The raw message is the dictionary key, so one result holds at most one entry for
                // a given line.
                result.Errors.Add(
                    message,
                    Errors.Error_DisableFindMyiPhone);

                result.Completed = true;
                result.Status = ParseResult.DisableFindMyiPhone;
            }

            return result;
        }
    }
}
