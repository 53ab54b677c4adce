/*
 * Recognises an error line in backup output and turns it into a completed FinishResult with
 * BackupReadError status; any other line, or null, yields an incomplete result with Reading
 * status.
 */
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup.Parser
{
    internal sealed class BackupInfoErrorParser
    {
        /// <summary>
        /// There are two forms: "ErrorCode 105: Some text" fills both groups, while "Error: text"
        /// fills only ErrorMessage; the captured message stops at the first character outside its
        /// allowed set.
        /// </summary>
        private static readonly Regex ErrorRegex = new Regex(@"(ErrorCode (?<ErrorCode>\d{1,5}): (?<ErrorMessage>[\s\w]*))|(Error: (?<ErrorMessage>[\s\w\\"":]*))", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        internal FinishResult Parse(string message)
        {
            if (message == null)
            {
                return new FinishResult { Status = ParseResult.Reading };
            }

            message = message.Trim();

            var result = new FinishResult { Status = ParseResult.Reading };

            var match = ErrorRegex.Match(message);
            if (match.Success)
            {
                string errorCode = null;
                string errorMessage = null;

                if (match.Groups["ErrorCode"].Success)
                {
                    errorCode = match.Groups["ErrorCode"].Value;
                }
                if (match.Groups["ErrorMessage"].Success)
                {
                    errorMessage = match.Groups["ErrorMessage"].Value;
                }

                // When the second form matched there is no code, so the entry is keyed "4".
                result.Errors.Add(errorCode ?? "4", errorMessage);
                result.Completed = true;
                result.Status = ParseResult.BackupReadError;

                return result;
            }

            return result;
        }
    }
}
