using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using System.Data.SQLite;
using Evrefen.MobileDevice;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The collection keeps these tests from running alongside others that use the process-wide
    /// EVREFEN_PHONE_ROOT.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class DeviceDataTests
    {
        [Fact]
        public async Task FileSystemListsSearchesAndCopiesThePhoneFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "idm-phone-" + Guid.NewGuid().ToString("N"));
            // DCIM turns out to be the only entry at "/", so "/" is read from var/mobile/Media
            // under the root.
            var album = Directory.CreateDirectory(Path.Combine(root, "var", "mobile", "Media", "DCIM", "100APPLE"));
            File.WriteAllText(Path.Combine(album.FullName, "IMG_0001.JPG"), "jpeg");
            File.WriteAllText(Path.Combine(album.FullName, "notes.txt"), "text");
            // Environment variables are process-wide, so the old value is kept and restored in
            // finally.
            var previous = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            try
            {
                var device = new Connector().GetDevices(new ConnectivityOptions()).Single();
                Assert.Equal(ConnectivityState.None, new Connector().CheckConnectivityState(device));
                IFileSystem fileSystem = new FileSystem();

                var top = await fileSystem.GetDirectoriesAsync(device, new Evrefen.MobileDevice.DirectoryInfo { Name = "/" }, 1, CancellationToken.None);
                var dcim = top.Single();
                Assert.Equal("DCIM", dcim.Name);
                Assert.True(dcim.HasSubdirectories);

                // DevicePhotoProvider names the photo folders "/DCIM" without a parent path.
                var found = (await fileSystem.SearchFilesAsync(device, new Evrefen.MobileDevice.DirectoryInfo { Name = "/DCIM" }, new[] { ".jpg" }, CancellationToken.None)).Single();
                // The full path keeps the "/DCIM" prefix and the album folder; the .jpg filter
                // also matches ".JPG" and skips notes.txt.
                Assert.Equal("/DCIM/100APPLE/IMG_0001.JPG", found.GetAbsoluteFilePath());
                // "jpeg" is 4 bytes.
                Assert.Equal(4UL, found.Length);

                var copy = Path.Combine(root, "copy.jpg");
                await fileSystem.CopyFileToAsync(device, found, copy, CancellationToken.None);
                Assert.Equal("jpeg", File.ReadAllText(copy));
                // A file that is missing gives null rather than an exception.
                Assert.Null(await fileSystem.FindItemOfTypeAsync(device, "/DCIM/100APPLE/missing.jpg", typeof(PhotoFileInfo)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", previous);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public async Task BackupRepositoryReadsTheManifestOfABackup()
        {
            var backup = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "idm-backup-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = Path.Combine(backup, "Manifest.db") }.ConnectionString))
                {
                    connection.Open();
                    // The connection is disposed before the repository opens the same file.
                    new SQLiteCommand("CREATE TABLE Files (fileID TEXT PRIMARY KEY, domain TEXT, relativePath TEXT, flags INTEGER, file BLOB);" +
                                      "INSERT INTO Files VALUES ('ab01', 'CameraRollDomain', 'Media/DCIM/100APPLE/IMG_0001.HEIC', 1, NULL);" +
                                      "INSERT INTO Files VALUES ('cd02', 'CameraRollDomain', 'Media/DCIM', 2, NULL);" +
                                      "INSERT INTO Files VALUES ('ef03', 'HomeDomain', 'Library/Preferences/a.plist', 1, NULL);", connection).ExecuteNonQuery();
                }

                IBackupRepository repository = new Evrefen.iDeviceManager.Data.Sqlite.Backup.BackupRepository();
                var domains = await repository.GetAsync(backup, CancellationToken.None);

                // Domains are returned in the order "CameraRollDomain", "HomeDomain".
                Assert.Equal(new[] { "CameraRollDomain", "HomeDomain" }, domains.Select(d => d.Name));
                var media = domains.First().Children.Single();
                Assert.Equal("Media", media.Name);
                Assert.True(media.IsFolder);
                // The three levels are DCIM, 100APPLE and then the file.
                var photo = media.Children.Single().Children.Single().Children.Single();
                Assert.Equal("IMG_0001.HEIC", photo.Name);
                // A file lies under a subfolder named by the first two characters of its fileID:
                // "ab01" gives backup/ab/ab01.
                Assert.Equal(Path.Combine(backup, "ab", "ab01"), photo.Path);
            }
            finally
            {
                // Pooled connections keep Manifest.db open; clearing the pools lets
                // Directory.Delete remove it.
                SQLiteConnection.ClearAllPools();
                Directory.Delete(backup, true);
            }
        }
    }
}
