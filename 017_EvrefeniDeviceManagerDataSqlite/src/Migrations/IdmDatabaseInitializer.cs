using System.Data.Entity;

using Evrefen.iDeviceManager.Data.Sqlite.Tables;

using SQLite.CodeFirst;

namespace Evrefen.iDeviceManager.Data.Sqlite.Migrations
{
    /// <summary>
    /// When the model hash changes, the whole database is dropped and recreated, so all stored rows
    /// are lost.
    /// </summary>
    internal sealed class IdmDatabaseInitializer : SqliteDropCreateDatabaseWhenModelChanges<DatabaseContext>
    {
        public IdmDatabaseInitializer(DbModelBuilder modelBuilder)
            : base(modelBuilder, typeof(MigrationHistoryTable))
        {
        }

        /// <summary>
        /// Because this is async void, its exceptions cannot be awaited or caught by the caller,
        /// and initialization continues before the seeding finishes.
        /// </summary>
        protected override async void Seed(DatabaseContext context)
        {
            await context.LocalPhotos.AnyAsync();
            await context.SaveChangesAsync();
        }
    }
}
