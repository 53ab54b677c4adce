/*
 * Opens an Entity Framework 6 context over a SQLite file whose path comes from IDatabaseFactory,
 * exposing the photo and migration-history tables. OnModelCreating applies the table configuration
 * and registers a drop-and-recreate initializer. MigrateAsync uses both of these, making EF build
 * the model again and then run that initializer.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Data.Sqlite.Migrations;
using Evrefen.iDeviceManager.Data.Sqlite.Tables;

namespace Evrefen.iDeviceManager.Data.Sqlite
{
    public sealed class DatabaseContext : DbContext, IDbModelCacheKeyProvider
    {
        public string CacheKey { get; private set; }
        public DbSet<PhotoTable> LocalPhotos { get; set; }
        public DbSet<MigrationHistoryTable> MigrationHistory { get; set; }

        /// <summary>
        /// The second base argument hands ownership of the new connection to the context, so
        /// disposing the context also disposes the connection.
        /// </summary>
        public DatabaseContext(IDatabaseFactory database) : base(GetConnection(database), true)
        {
            Configure();
        }

        private void Configure()
        {
            // With automatic detection off, EF does not notice edits to tracked entities on its
            // own; callers must set entity state or call DetectChanges before saving.
            Configuration.AutoDetectChangesEnabled = false;
        }

        private static DbConnection GetConnection(IDatabaseFactory factory)
        {
            return new SQLiteConnection
            {
                ConnectionString = new SQLiteConnectionStringBuilder()
                {
                    DataSource = factory.DatabaseFilePath(),
                    ForeignKeys = true,
                    CacheSize = 1000000,
                    BinaryGUID = true
                }.ConnectionString
            };
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            TableConfiguration.Configure(modelBuilder);
            Database.SetInitializer(new IdmDatabaseInitializer(modelBuilder));
            base.OnModelCreating(modelBuilder);
        }

        public async Task MigrateAsync(CancellationToken token)
        {
            // A cache key EF has not seen before stops it from reusing a cached model, so
            // OnModelCreating runs again. The query below then touches the database, which
            // triggers initialization and lets the initializer run.
            CacheKey = DateTime.UtcNow.Ticks.ToString();

            await MigrationHistory.AnyAsync(token);
        }
    }
}
