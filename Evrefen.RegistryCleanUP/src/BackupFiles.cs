using System;
using System.Collections.Generic;
using System.IO;
using Evrefen.Common;

namespace Evrefen.RegistryCleanUP
{
    /// <summary>
    /// The backup files of one folder; deletes those older than a number of days, to the recycle
    /// bin or for good.
    /// </summary>
    internal class BackupFiles : IDisposable
    {
        /// <summary>
        /// Kept until Dispose, which releases it once and sets it to null so a second Dispose does
        /// nothing.
        /// </summary>
        private readonly string _backupPath;
        private FileFunctions _fileFunctions;

        internal BackupFiles(string backupPath)
        {
            _backupPath = backupPath;
            _fileFunctions = new FileFunctions();
        }

        internal void DeleteAfterDays(int days, bool toRecycleBin)
        {
            if (!Directory.Exists(_backupPath))
                return;
            List<string> files = new List<string>();
            foreach (FileInfo fileInfo in new DirectoryInfo(_backupPath).GetFiles())
            {
                // TimeSpan.Days counts whole days only, so with days 7 a file created 7 days 23
                // hours ago counts as 7 and is deleted, and days 0 selects every file.
                if (DateTime.Now.Subtract(fileInfo.CreationTime).Days >= days)
                    files.Add(fileInfo.FullName);
            }
            // With no file old enough, Delete is never called.
            if (files.Count > 0)
                _fileFunctions.Delete(files.ToArray(), toRecycleBin);
        }

        public void Dispose()
        {
            if (_fileFunctions != null)
            {
                _fileFunctions.Dispose();
                _fileFunctions = null;
            }
        }
    }
}
