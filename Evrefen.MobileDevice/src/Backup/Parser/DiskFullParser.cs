/*
 * Detects the insufficient disk space message in command output and turns it into a completed
 * FinishResult with NotEnoughDiskSpace status and a translated error text; any other line gives a
 * plain new FinishResult.
 */
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;
using Evrefen.MobileDevice.Backup.Translations;

namespace Evrefen.MobileDevice.Backup.Parser
{
    internal sealed class DiskFullParser
    {
        // Example: Insufficient free disk space on device (5160098304 < 5218097155)!
        private static readonly Regex DiskSpaceRegEx = new Regex(@"(?<Message>.+)\((?<Free>\d+) < (?<Required>\d+)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private const string Free = "Free";
        private const string Required = "Required";
        private const string Message = "Message";

        internal FinishResult Parse(string message)
        {
            FinishResult result = new FinishResult();
            if (message != null && message.Contains("Insufficient free disk space on device"))
            {
                // Example: Insufficient free disk space on device (5160098304 < 5218097155)!
                var match = DiskSpaceRegEx.Match(message);
                if (match.Success)
                {
                    // The error is keyed by the group name "Message". For the sample line,
                    // Required 5218097155 fills the first format slot and Free 5160098304 the
                    // second, both passed through ValueParser.ParseFileLength.
                    result.Errors.Add(match.Groups[Message].Name, string.Format(Errors.Error_NotEnoughDiskSpace, ValueParser.ParseFileLength(match.Groups[Required]), ValueParser.ParseFileLength(match.Groups[Free])));
                    result.Completed = true;
                    result.Status = ParseResult.NotEnoughDiskSpace;
                }
            }

            return result;
        }
    }
}
