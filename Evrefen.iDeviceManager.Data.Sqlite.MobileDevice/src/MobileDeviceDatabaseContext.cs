using System.Data.Entity;
using System.Data.SQLite;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice
{
    /// <summary>
    /// A database copied from the device (Photos.sqlite or Recordings.db), opened read-only. Its schema is the
    /// device's: the context never creates or changes it.
    /// </summary>
    [DbConfigurationType(typeof(SqliteConfiguration))]
    public sealed class MobileDeviceDatabaseContext : DbContext
    {
        static MobileDeviceDatabaseContext()
        {
            // A null initializer keeps Entity Framework from creating, migrating or checking the
            // device's schema.
            Database.SetInitializer<MobileDeviceDatabaseContext>(null);
        }

        public MobileDeviceDatabaseContext(DatabaseFile databaseFile, ILogging logging)
            : base(new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = databaseFile.FilePath, ReadOnly = true }.ConnectionString), true)
        {
            DatabaseFile = databaseFile;
            logging?.Debug($"MobileDeviceDatabaseContext: {databaseFile}");
            // The context only reads, so the scan for changes would be wasted work.
            Configuration.AutoDetectChangesEnabled = false;
        }

        public DatabaseFile DatabaseFile { get; }

        public DbSet<PhotoTable> Photos { get; set; }

        public DbSet<PhotoAdditionalTable> PhotoAdditionals { get; set; }

        public DbSet<PhotoAlbumTable> PhotoAlbums { get; set; }

        public DbSet<PhotoCloudTable> PhotoClouds { get; set; }

        public DbSet<RecordingTable> Recordings { get; set; }

        public DbSet<CloudRecordingTable> CloudRecordings { get; set; }
    }
}
