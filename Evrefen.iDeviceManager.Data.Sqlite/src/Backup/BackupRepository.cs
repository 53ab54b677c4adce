using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.iDeviceManager.Data.Access;

namespace Evrefen.iDeviceManager.Data.Sqlite.Backup
{
    /// <summary>
    /// Reads the file list of an iTunes backup from its Manifest.db: one <see cref="BackupItem"/> per domain, holding
    /// the domain's files by their relative path; a file's local path is &lt;backup&gt;/&lt;first two letters of its id&gt;/&lt;id&gt;.
    /// </summary>
    public sealed class BackupRepository : IBackupRepository
    {
        private const string ManifestFileName = "Manifest.db";
        /// <summary>
        /// Only rows whose flags equal 1, the files, are read; other rows are skipped.
        /// </summary>
        private const int FileFlag = 1;

        public Task<IReadOnlyCollection<BackupItem>> GetAsync(string backupPath, CancellationToken token)
        {
            // The SQLite reader is synchronous, so it runs on the thread pool. A token cancelled
            // before the start keeps the work from running.
            return Task.Run(() =>
            {
                var manifest = Path.Combine(backupPath, ManifestFileName);
                if (!File.Exists(manifest))
                    throw new FileNotFoundException("The backup has no manifest database.", manifest);

                // Ordinal comparison keeps domains that differ only by case apart.
                var domains = new Dictionary<string, BackupItem>(StringComparer.Ordinal);
                var builder = new SQLiteConnectionStringBuilder { DataSource = manifest, ReadOnly = true };
                using (var connection = new SQLiteConnection(builder.ConnectionString))
                {
                    connection.Open();
                    // The ORDER BY adds each domain's files in relativePath order.
                    using (var command = new SQLiteCommand("SELECT fileID, domain, relativePath FROM Files WHERE flags = @flags ORDER BY domain, relativePath", connection))
                    {
                        command.Parameters.AddWithValue("@flags", FileFlag);
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Cancellation is checked per row; the exception leaves through
                                // the using blocks, which close the reader and the connection.
                                token.ThrowIfCancellationRequested();
                                var fileId = reader.GetString(0);
                                var domain = reader.GetString(1);
                                var relativePath = reader.GetString(2);
                                if (!domains.TryGetValue(domain, out var root))
                                {
                                    root = new BackupItem(domain, domain, true, backupPath);
                                    domains.Add(domain, root);
                                }

                                // The fileID "ab12cd…" gives "<backup>/ab/ab12cd…". A fileID
                                // shorter than two characters throws.
                                var localPath = Path.Combine(backupPath, fileId.Substring(0, 2), fileId);
                                root.AddFileChildWithPath(relativePath, localPath);
                            }
                        }
                    }
                }

                // The cast lets the lambda's return type match
                // Task<IReadOnlyCollection<BackupItem>>.
                return (IReadOnlyCollection<BackupItem>)new List<BackupItem>(domains.Values).AsReadOnly();
            }, token);
        }
    }
}
