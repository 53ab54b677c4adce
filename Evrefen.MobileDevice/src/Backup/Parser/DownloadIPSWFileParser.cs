/*
 * Extracts a firmware file name from a line of tool output like the samples below. Parse returns
 * null for blank input, an empty result when nothing matches, and otherwise the captured name.
 */
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup.Parser
{
    // ***begin engine check for latest firmware (please wait)***
    // %((FreemangTrinket_5.3-9B176_Restore.ipsw)%
    // %((FreemangTrinket_5.3-9B176_Restore.ipsw)%
    // ***end engine check for latest firmware***
    internal sealed class DownloadIPSWFileParser
    {
        /// <summary>
        /// This matches one or more opening parentheses, then captures greedily up to the last
        /// closing one. Example: %((FreemangTrinket_5.3-9B176_Restore.ipsw)% yields
        /// FreemangTrinket_5.3-9B176_Restore.ipsw.
        /// </summary>
        private static readonly Regex PercentageRegex = new Regex(@"\(+(?<File>.*)\)", RegexOptions.Compiled | RegexOptions.Singleline);

        private const string File = "File";

        internal FileNameParseResult Parse(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            var result = new FileNameParseResult();

            var match = PercentageRegex.Match(message);
            if (!match.Success)
            {
                return result;
            }

            result.FileName = match.Groups[File].Value;

            return result;
        }
    }
}
