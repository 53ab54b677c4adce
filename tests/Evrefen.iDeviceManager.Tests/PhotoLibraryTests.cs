using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.MobileDevice;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The EF6 databases of the WPF manager: the photo cache as the photos page fills it (DevicePhotoProvider over the
    /// phone's Photos.sqlite) and the voice memo list.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class PhotoLibraryTests
    {
        /// <summary>
        /// MainViewModel on Notification.DeviceSelected: the device is registered and the photo cache migrated before any
        /// page opens a database (Entity Framework keeps the first SQLite connection's provider settings for all).
        /// </summary>
        internal static async Task<IUnityContainer> SelectDeviceAsync()
        {
            var container = ContainerTests.Register();
            // Later resolutions of DeviceInfo get this instance. Single requires exactly one phone
            // under the root.
            container.RegisterInstance(new Connector().GetDevices(new ConnectivityOptions()).Single());
            await container.Resolve<IDatabaseMaintenance>().MigrateAsync(CancellationToken.None);
            return container;
        }

        internal static void Sql(string file, string sql, params object[] values)
        {
            // Opens a new connection for each call. Pooled handles are released by ClearAllPools
            // in the tests' finally before the files are deleted.
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = file }.ConnectionString))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                // The values bind as @p0, @p1 and so on, in order, to the placeholders in the SQL.
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public async Task DevicePhotoProvider_MergesThePhoneLibraryIntoThePhotoCache()
        {
            var root = Path.Combine(Path.GetTempPath(), "idm-photos-" + Guid.NewGuid().ToString("N"));
            var media = Path.Combine(root, "var", "mobile", "Media");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(media, "DCIM", "100APPLE")).FullName, "IMG_0001.JPG"), "jpeg");
            var library = Path.Combine(Directory.CreateDirectory(Path.Combine(media, "PhotoData")).FullName, "Photos.sqlite");
            // ZHEIGHT 3024 and ZWIDTH 4032 become Height and Width. ZADDITIONALATTRIBUTES 1 links
            // to the row whose ZORIGINALFILESIZE 2500000 becomes Length.
            Sql(library, "CREATE TABLE ZGENERICASSET (Z_PK INTEGER PRIMARY KEY, ZDIRECTORY VARCHAR, ZFILENAME VARCHAR, ZLATITUDE FLOAT, ZLONGITUDE FLOAT, ZDURATION FLOAT, ZHEIGHT INTEGER, ZWIDTH INTEGER, ZORIENTATION INTEGER, ZUNIFORMTYPEIDENTIFIER VARCHAR, ZTRASHEDSTATE INTEGER, ZDATECREATED TIMESTAMP, ZMODIFICATIONDATE TIMESTAMP, ZADDITIONALATTRIBUTES INTEGER, ZLOCALRESOURCESSTATE INTEGER);"
                + "CREATE TABLE ZADDITIONALASSETATTRIBUTES (Z_PK INTEGER PRIMARY KEY, Z_ENT INTEGER, ZORIGINALFILESIZE INTEGER);"
                + "INSERT INTO ZGENERICASSET VALUES (1, @p0, @p1, 48.2, 16.4, 0, 3024, 4032, 1, 'public.jpeg', 0, 600000000, 600000000, 1, 1);"
                + "INSERT INTO ZADDITIONALASSETATTRIBUTES VALUES (1, 30, 2500000);", "DCIM/100APPLE", "IMG_0001.JPG");
            var previous = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            var container = await SelectDeviceAsync();
            var cacheFolder = container.Resolve<IDatabaseFactory>().DatabasePath();
            using (var cancellation = new CancellationTokenSource())
            {
                try
                {
                    // The cache knows the photo (copied to the PC before) and one that has left the phone since.
                    var copied = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc);
                    // Ids are the ToGuid of the full device path, so the phone's photo matches its
                    // cache row by path.
                    await container.Resolve<IPhotoRepository>().SaveAsync(new[]
                    {
                        new PhotoFileInfo { Id = "/DCIM/100APPLE/IMG_0001.JPG".ToGuid(), Name = "IMG_0001.JPG", Path = "/DCIM/100APPLE", CreateDate = copied, ModifiedDate = copied, CopiedDate = copied, Thumbnail = new Data.FileInfo { Path = "/PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0001.JPG", Name = "5005.JPG" } },
                        new PhotoFileInfo { Id = "/DCIM/100APPLE/IMG_0002.JPG".ToGuid(), Name = "IMG_0002.JPG", Path = "/DCIM/100APPLE", CreateDate = copied, ModifiedDate = copied, Thumbnail = new Data.FileInfo { Path = "/PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0002.JPG", Name = "5005.JPG" } }
                    });

                    // PhotosViewModel: the page's provider loads the phone's photos, then updates the cache.
                    var provider = container.Resolve<DevicePhotoProvider>();
                    var loaded = 0;
                    provider.FileImportProgress += (s, e) => loaded++;
                    await provider.LoadAsync(cancellation.Token);

                    var cached = (await container.Resolve<IPhotoRepository>().LoadAsync()).Single();
                    // Only the one photo on the phone is imported. IMG_0002 is gone from the cache
                    // because it is no longer on the phone.
                    Assert.Equal(1, loaded);
                    Assert.Equal("IMG_0001.JPG", cached.Name);
                    // CopiedDate must survive the merge. It is compared in UTC because it may come
                    // back in local time.
                    Assert.Equal(copied, cached.CopiedDate.Value.ToUniversalTime());
                    Assert.Equal(4032, cached.Width);
                    Assert.Equal(3024, cached.Height);
                    Assert.Equal(2500000UL, cached.Length);
                }
                finally
                {
                    // Cancelled first, so nothing still running on the token touches the folders
                    // removed below.
                    cancellation.Cancel();
                    Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", previous);
                    // Releases the pooled SQLite handles so the database files can be deleted.
                    SQLiteConnection.ClearAllPools();
                    Directory.Delete(root, true);
                    // The cache folder lies outside root, so it is removed on its own.
                    Directory.Delete(cacheFolder, true);
                }
            }
        }

        [Fact]
        public async Task DevicePhotoProvider_KeepsTheCachedPhotoWhoseThumbnailFolderCannotBeMade()
        {
            var root = Path.Combine(Path.GetTempPath(), "idm-photos-" + Guid.NewGuid().ToString("N"));
            var media = Path.Combine(root, "var", "mobile", "Media");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(media, "DCIM", "100APPLE")).FullName, "IMG_0001.JPG"), "jpeg");
            var previous = Environment.GetEnvironmentVariable("EVREFEN_PHONE_ROOT");
            Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", root);
            var container = await SelectDeviceAsync();
            var cacheFolder = container.Resolve<IDatabaseFactory>().DatabasePath();
            // A file where the photo's thumbnail folder path begins, so the folder cannot be created.
            var thumbnails = await container.Resolve<PhotosPageSettings>().GetOrCreateThumbnailFolderAsync(container.Resolve<DeviceInfo>().UUID);
            // A plain file named PhotoData blocks creating /PhotoData/Thumbnails/... below the
            // thumbnail folder.
            File.WriteAllText(Path.Combine(thumbnails.Path, "PhotoData"), "");
            using (var cancellation = new CancellationTokenSource())
            {
                try
                {
                    var copied = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc);
                    await container.Resolve<IPhotoRepository>().SaveAsync(new[]
                    {
                        new PhotoFileInfo { Id = "/DCIM/100APPLE/IMG_0001.JPG".ToGuid(), Name = "IMG_0001.JPG", Path = "/DCIM/100APPLE", CreateDate = copied, ModifiedDate = copied, CopiedDate = copied, Thumbnail = new Data.FileInfo { Path = "/PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0001.JPG", Name = "5005.JPG" } }
                    });

                    await container.Resolve<DevicePhotoProvider>().LoadAsync(cancellation.Token);

                    var cached = (await container.Resolve<IPhotoRepository>().LoadAsync()).Single();
                    Assert.Equal("IMG_0001.JPG", cached.Name);
                    // The cached photo and its CopiedDate must survive even though its thumbnail
                    // folder cannot be made.
                    Assert.Equal(copied, cached.CopiedDate.Value.ToUniversalTime());
                }
                finally
                {
                    cancellation.Cancel();
                    Environment.SetEnvironmentVariable("EVREFEN_PHONE_ROOT", previous);
                    SQLiteConnection.ClearAllPools();
                    Directory.Delete(root, true);
                    Directory.Delete(cacheFolder, true);
                    // The thumbnail folder is a separate location, so it is removed here as well.
                    Directory.Delete(thumbnails.Path, true);
                }
            }
        }
    }

    /// <summary>
    /// Tests that set the phone folder (EVREFEN_PHONE_ROOT) or use the shared container (whose first Register builds
    /// it without a lock) run one after another.
    /// </summary>
    [CollectionDefinition(Name)]
    public class PhoneCollection
    {
        /// <summary>
        /// Every test class that names this collection runs one test at a time, never in parallel
        /// with the others.
        /// </summary>
        public const string Name = "Phone and container";
    }
}
