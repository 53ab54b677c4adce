using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Evrefen.iDeviceManager.Data.Sqlite
{
    /// <summary>
    /// Registers the System.Data.SQLite provider with Entity Framework (in code, so no App.config is needed).
    /// The contexts of this assembly find it by themselves; contexts elsewhere name it with DbConfigurationType.
    /// </summary>
    public sealed class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        /// <summary>
        /// System.Data.SQLite's .NET Standard 2.0 build (the one served for Mono) does not name its factory on the
        /// connection (DbConnection.DbProviderFactory), so Entity Framework is told it here.
        /// </summary>
        private sealed class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection) =>
                connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
