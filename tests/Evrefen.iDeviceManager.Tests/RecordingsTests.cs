using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.MobileDevice;
using Unity;
using Xunit;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The recordings page's list, loaded as RecordingsViewModel.LoadAsync loads it (the view model's WPF base cannot
    /// load under Mono): both databases downloaded from the phone's /Recordings, registered, read, mapped to rows.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class RecordingsTests
    {
        [Fact]
        public async Task RecordingsPage_ListsTheVoiceMemosOfThePhone()
        {
            // A fresh root per run keeps leftovers from earlier runs out of the phone image; the
            // finally block deletes it.
            var root = Path.Combine(Path.GetTempPath(), "idm-recordings-" + Guid.NewGuid().ToString("N"));
            // The phone's file system is laid out under the root, so the phone's /Recordings is
            // var/mobile/Media/Recordings here.
            var recordings = Directory.CreateDirectory(Path.Combine(root, "var", "mobile", "Media", "Recordings")).FullName;
            // Recordings.db stores an absolute ZPATH, and CloudRecordings.db a bare file name;
            // both must come out as /Recordings/<name>.
            PhotoLibraryTests.Sql(Path.Combine(recordings, "Recordings.db"), "CREATE TABLE ZRECORDING (Z_PK INTEGER PRIMARY KEY, ZPATH VARCHAR, ZCUSTOMLABEL VARCHAR, ZDURATION FLOAT);"
                + "INSERT INTO ZRECORDING VALUES (1, '/var/mobile/Media/Recordings/20240501 101010.m4a', 'Interview', 12.5);");
            // A ZDURATION of 75 seconds is shown as "0:01:15", and the name 20240502 090000 gives
            // 2024-05-02 09:00:00 as the creation time.
            PhotoLibraryTests.Sql(Path.Combine(recordings, "CloudRecordings.db"), "CREATE TABLE ZCLOUDRECORDING (Z_PK INTEGER PRIMARY KEY, ZPATH VARCHAR, ZCUSTOMLABEL VARCHAR, ZDURATION FLOAT);"
                + "INSERT INTO ZCLOUDRECORDING VALUES (3, '20240502 090000.m4a', 'Shopping list', 75);");
            // Releases pooled connections to the files just written before the device copies them.
            SQLiteConnection.ClearAllPools();
            // The variable is process-wide, so the previous value is kept and restored in finally.
            var previous = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            var container = await PhotoLibraryTests.SelectDeviceAsync();
            var device = container.Resolve<DeviceInfo>();
            try
            {
                var factory = container.Resolve<IMobileDeviceDatabaseFactory>();
                // Both databases are registered under these names before the facade is resolved,
                // as the page does.
                container.RegisterInstance(RegisteredNames.MobileRecordingsSqliteDatabaseFile, await factory.CreateAsync(device, MobileDeviceDatabaseName.Recordings, CancellationToken.None));
                container.RegisterInstance(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile, await factory.CreateAsync(device, MobileDeviceDatabaseName.CloudRecordings, CancellationToken.None));
                var rows = (await container.Resolve<IMobileRecordingFacade>().LoadAsync(CancellationToken.None))
                    .Select(r => container.Resolve<IMapper>().Map<Recording, RecordingModel>(r)).ToList();

                // Rows from Recordings.db come before those from CloudRecordings.db.
                Assert.Equal(new[] { "Interview", "Shopping list" }, rows.Select(r => r.DisplayName));
                Assert.Equal(new[] { "/Recordings/20240501 101010.m4a", "/Recordings/20240502 090000.m4a" }, rows.Select(r => r.FilePath));
                Assert.Equal("0:01:15", rows[1].Duration);
                Assert.Equal(new DateTime(2024, 5, 2, 9, 0, 0), rows[1].CreateDateTime);
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", previous);
                SQLiteConnection.ClearAllPools();
                Directory.Delete(root, true);
                // The factory's folder holds the copies taken from the phone and is removed as
                // well.
                Directory.Delete(container.Resolve<IDatabaseFactory>().DatabasePath(), true);
            }
        }
    }
}
