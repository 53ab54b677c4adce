/*
 * Serves as the common base for the backup services: it raises the Status event and resolves,
 * creates and quotes the backup folder used in command arguments. BackupPath falls back to the
 * default folder under ApplicationData when no custom path is given and creates the folder if it
 * is missing. As a result, BackupExists and BackupPathCommandOption also create it as a side
 * effect.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Translations;

namespace Evrefen.MobileDevice.Backup
{
    public abstract class ServiceBase
    {
        public event EventHandler<StatusEventArgs> Status;

        /// <summary>
        /// Gets the path to the iTunes backup folder.
        /// </summary>
        protected string ITunesBackupPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Apple Computer\MobileSync\Backup";
            }
        }

        protected virtual void OnStatus(StatusEventArgs e)
        {
            if (Status == null)
            {
                return;
            }

            Status(this, e);
        }

        protected bool BackupExists(string uuid, string customBackupPath)
        {
            string file = Path.Combine(BackupPath(customBackupPath), uuid, "Status.plist");
            bool exist = File.Exists(file);

            return exist;
        }

        protected string BackupPathCommandOption(string customBackupPath)
        {
            return QuoteArgument(BackupPath(customBackupPath));
        }

        protected string BackupPath(string customBackupPath)
        {
            var result = string.IsNullOrEmpty(customBackupPath) ? ITunesBackupPath : customBackupPath;
            CreateBackupPathIfNotExists(result);

            return result;
        }

        private static void CreateBackupPathIfNotExists(string backupPath)
        {
            // Surrounding spaces and quotes are stripped before the check, so a path passed in
            // already quoted still resolves to the real folder.
            backupPath = backupPath.Trim(new[] { ' ', '"' });
            if (!string.IsNullOrEmpty(backupPath))
            {
                if (!Directory.Exists(backupPath))
                {
                    Directory.CreateDirectory(backupPath);
                }
            }
        }

        protected static string DeviceId(DeviceInfo device)
        {
            if (device == null)
            {
                return null;
            }

            return "-u " + device.UUID;
        }

        /// <summary>
        /// Quotes a value for a command line: backslashes before a quote are doubled and the quote
        /// is escaped, and trailing backslashes are doubled so they cannot escape the closing
        /// quote. For example, a"b becomes "a\"b", and C:\dir\ becomes "C:\dir\\".
        /// </summary>
        protected static string QuoteArgument(string value)
        {
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }
    }
}
