using System.Data.Entity;
using System.Linq;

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
        /// Runs synchronously, so its exceptions reach the caller,
        /// and initialization continues only after the seeding finishes.
        /// </summary>
        protected override void Seed(DatabaseContext context)
        {
            context.LocalPhotos.Any();
            context.SaveChanges();
        }
    }
}
