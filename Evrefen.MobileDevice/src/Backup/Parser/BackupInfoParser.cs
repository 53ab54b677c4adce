/*
 * Reads backup status output one line per call and fills a single field of a new BackupInfoResult
 * per line: creation date, backup state, snapshot state, full-backup flag or total size. The
 * patterns are tried in that order and the first match returns, so each result carries at most one
 * of these values. Only the size line marks the result Completed with Success status; other lines
 * leave it incomplete.
 */
using System;
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup.Parser
{
    internal sealed class BackupInfoParser
    {
        private static readonly Regex CreateDateRegex = new Regex(@"^(?<Pre><MBStatus)(?<Version>.+)(?<CreateDate>\d{4}-\d{2}-\d{2}\s{1}\d{2}:\d{2}:\d{2}\s{1}\+\d{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private static readonly Regex StateRegex = new Regex(@"backupState=(?<State>\w{0,10})[,]{1}", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private static readonly Regex SnapshotStateRegex = new Regex(@"snapshotState=(?<SnapshotState>\w{0,10})[,]{1}", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private static readonly Regex FullBackupRegex = new Regex(@"fullBackup=(?<FullBackup>\d{1})>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private static readonly Regex EndLine = new Regex(@"(?<Size>\d+).Total$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        internal BackupInfoResult Parse(string message)
        {
            var result = new BackupInfoResult();

            // A null line, or one starting with "Error" in any letter case, returns null instead
            // of a result.
            if (message == null || message.StartsWith("Error", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            message = message.Trim();

            var match = CreateDateRegex.Match(message);
            // Checking the groups instead of match.Success still works, because the groups of a
            // failed match report Success as false.
            if (match.Groups["Pre"].Success && match.Groups["CreateDate"].Success)
            {
                DateTimeOffset dateTimeOffset;
                // If the captured text fails to parse, TryParse leaves the default DateTimeOffset,
                // and that default is stored.
                DateTimeOffset.TryParse(match.Groups["CreateDate"].Value, out dateTimeOffset);
                result.CreateDate = dateTimeOffset;

                return result;
            }

            match = StateRegex.Match(message);
            if (match.Groups["State"].Success)
            {
                result.State = match.Groups["State"].Value;

                return result;
            }

            match = SnapshotStateRegex.Match(message);
            if (match.Groups["SnapshotState"].Success)
            {
                result.SnapshotState = match.Groups["SnapshotState"].Value;

                return result;
            }

            match = FullBackupRegex.Match(message);
            if (match.Groups["FullBackup"].Success)
            {
                // "fullBackup=1>" gives true; any other single digit gives false.
                result.IsFullBackup = match.Groups["FullBackup"].Value == "1";

                return result;
            }

            match = EndLine.Match(message);
            if (match.Groups["Size"].Success)
            {
                decimal size;
                // For a line ending in "52341 Total" the size is 52341 Bytes; the dot in the
                // pattern accepts any single separator character.
                decimal.TryParse(match.Groups["Size"].Value, out size);

                result.Size = new Size { Value = size, Unit = "Bytes" };
                result.Completed = true;
                result.Status = ParseResult.Success;
            }

            return result;
        }
    }
}
