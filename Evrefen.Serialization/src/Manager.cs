using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;

using Evrefen.Serialization.Analyzer;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Stores;
using Evrefen.Serialization.Util;

namespace Evrefen.Serialization
{
    /// <summary>
    /// Contains the management class
    /// </summary>
    public class Manager : IDataAccess, IDisposable
    {
        #region Properties

        /// <summary>
        /// Holds only the builder made by the last call of the string overload of
        /// ConfigureForSQLite; it is shared by every Manager and replaced on each such call.
        /// </summary>
        private static SQLiteConnectionStringBuilder _builder;

        /// <summary>
        /// Gets or sets the analyzer.
        /// </summary>
        /// <value>
        /// The analyzer.
        /// </value>
        public AbstractAnalyzer Analyzer { get; private set; }

        /// <summary>
        /// Gets or sets the store.
        /// </summary>
        /// <value>
        /// The store.
        /// </value>
        public AbstractStore Store { get; private set; }

        /// <summary>
        /// Gets or sets the serializer.
        /// </summary>
        /// <value>
        /// The serializer.
        /// </value>
        public AbstractSerializer Serializer { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="Manager" /> class from being created.
        /// </summary>
        private Manager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Manager" /> class.
        /// </summary>
        /// <param name="store">The store.</param>
        /// <param name="analyzer">The analyzer.</param>
        /// <param name="serializer">The serializer.</param>
        public Manager(AbstractStore store, AbstractAnalyzer analyzer, AbstractSerializer serializer)
        {
            // This constructor stores the given parts as they are, so the serializer is not built
            // around this Manager the way Configure builds it.
            Store = store;
            Analyzer = analyzer;
            Serializer = serializer;
        }

        #endregion Constructors

        #region "Destructors"

        /// <summary>
        /// Disposes the IDisposable objects.
        /// </summary>
        ~Manager()
        {
            // A finalizer must not let an exception escape, so any failure from Dispose is
            // swallowed here.
            try
            {
                Dispose();
            }
            catch
            {
                // Don't throw while finalizing.
            }
        }

        /// <summary>
        /// Performs the defined clean up.
        /// </summary>
        public void Dispose( )
        {
            // Each part is disposed in its own try block so that a failure in one still lets the
            // others be disposed and cleared.
            try
            {
                if( Analyzer != null )
                {
                    Analyzer.Dispose();
                }

                // Clearing the reference makes a second Dispose call, such as the one from the
                // finalizer, skip this part.
                Analyzer = null;
            }
            catch
            {
            }

            try
            {
                if( Store != null )
                {
                    Store.Dispose();
                }

                Store = null;
            }
            catch
            {
            }

            try
            {
                if( Serializer != null )
                {
                    Serializer.Dispose();
                }

                Serializer = null;
            }
            catch
            {
            }
        }

        #endregion Destructor

        #region Static Methods

        /// <summary>
        /// Configures the specified store.
        /// </summary>
        /// <param name="connectionStringBuilder">The ConnectionStringBuilder.</param>
        /// <param name="store">The store.</param>
        /// <param name="analyzer">The analyser.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager Configure(DbConnectionStringBuilder connectionStringBuilder, Type store, Type analyzer, Type serializer)
        {
            // The private constructor is used so the parts can be assigned one by one; the
            // serializer must come last because it receives the Manager itself.
            Manager result = new Manager();
            // The store type must have a constructor whose parameter type matches the runtime type
            // of the builder; a failed cast leaves Store null instead of throwing.
            result.Store = Invoker.InvokeConstructor(store, connectionStringBuilder) as AbstractStore;
            result.Analyzer = Invoker.InvokeConstructor(analyzer) as AbstractAnalyzer;
            // Passing the half-built Manager lets the serializer reach Store and Analyzer, which
            // are already set at this point.
            result.Serializer = Invoker.InvokeConstructor(serializer, result) as AbstractSerializer;

            return result;
        }

        /// <summary>
        /// Configures the specified store.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="store">The store.</param>
        /// <param name="analyzer">The analyser.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager Configure(string connectionString, Type store, Type analyzer, Type serializer)
        {
            Manager result = new Manager();
            // Here the store type needs a constructor taking a string rather than a builder.
            result.Store = Invoker.InvokeConstructor(store, connectionString) as AbstractStore;
            result.Analyzer = Invoker.InvokeConstructor(analyzer) as AbstractAnalyzer;
            result.Serializer = Invoker.InvokeConstructor(serializer, result) as AbstractSerializer;

            return result;
        }

        /// <summary>
        /// Configures for SQLite.
        /// </summary>
        /// <param name="sqliteConnectionStringBuilder">The connectionStringBuilder.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager ConfigureForSQLite(SQLiteConnectionStringBuilder sqliteConnectionStringBuilder)
        {
            return Configure(sqliteConnectionStringBuilder, typeof(SQLiteStore), typeof(SQLiteAnalyser), typeof(SQLiteSerializer));
        }

        /// <summary>
        /// Configures for SQLite.
        /// </summary>
        /// <param name="dataBaseName">The data base name.</param>
        /// <param name="readOnly">if set to <c>true</c> the connection is read-only.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager ConfigureForSQLite(string dataBaseName, bool readOnly = false)
        {
            // A fresh builder is made on every call, but it is kept in the shared static field, so
            // concurrent calls can overwrite each other's builder.
            _builder = new SQLiteConnectionStringBuilder();
            _builder.Version = 3;
            _builder.ReadOnly = readOnly;
            // With UTF-16 encoding, a new database file stores its text as UTF-16; an existing
            // file keeps the encoding it was created with.
            // Under Mono the Linux SQLite.Interop returns UTF-16 column names of odd length with a
            // trailing NUL, so there the connection stays UTF-8.
            _builder.UseUTF16Encoding = Type.GetType("Mono.Runtime") == null;
            _builder.DataSource = dataBaseName;
            // Synchronization off makes writes faster, but recent commits can be lost if the
            // machine fails before the data reaches disk.
            _builder.SyncMode = SynchronizationModes.Off;
            _builder.CacheSize = 3000;
            _builder.DefaultTimeout = 5000;
            // With FailIfMissing false, a missing file is created instead of raising an error.
            _builder.FailIfMissing = false;
            // WAL journaling lets readers work alongside a single writer.
            _builder.JournalMode = SQLiteJournalModeEnum.Wal;
            _builder.Pooling = true;
            // There is no typed property for this setting, so the raw key is added to the
            // connection string.
            _builder.Add("Max Pool Size", 100);

            return ConfigureForSQLite(_builder);
        }

        /// <summary>
        /// Configures for MS SQL Server.
        /// </summary>
        /// <param name="sqlConnectionStringBuilder">The IConnectionStringBuilder.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager ConfigureForMSSQL(SqlConnectionStringBuilder sqlConnectionStringBuilder)
        {
            return Configure(sqlConnectionStringBuilder, typeof(MSSQLStore), typeof(SQLAnalyzer), typeof(SQLSerializer));
        }

        /// <summary>
        /// Configures for MS SQL Server.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>An instance of Manager.</returns>
        public static Manager ConfigureForMSSQL(string connectionString)
        {
            // An invalid connection string throws here, from the SqlConnectionStringBuilder
            // constructor, before any store is built.
            return ConfigureForMSSQL(new SqlConnectionStringBuilder(connectionString));
        }

        #endregion Static Methods

        #region Methods

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ExecuteSQL(string queryString)
        {
            Store.ExecuteNonReturnSQL(queryString);
        }

        /// <summary>
        /// Executes the in transaction.
        /// </summary>
        /// <param name="action">The action.</param>
        public void ExecuteInTransaction(Action action)
        {
            // StartTransaction is inside the try, so a failure while starting also reaches
            // Rollback.
            try
            {
                Store.StartTransaction();
                action();
                Store.Commit();
            }
            catch(Exception)
            {
                // Rollback runs for any exception; if Rollback itself throws, that exception
                // replaces the original one.
                Store.Rollback();
                // A bare throw rethrows the original exception and keeps its stack trace.
                throw;
            }
        }

        #endregion Methods
    }
}
