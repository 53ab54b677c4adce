/*
 * Runs SQLite commands for the store. Each query method builds its command through CreateCommand,
 * which opens the connection, binds parameters through the static PrepareParams, executes, then
 * clears queued values and calls Dispose in finally. Dispose releases the connection only when no
 * transaction is running, so commands between StartTransaction and Commit or Rollback share one
 * connection and transaction. The connection is created lazily, and its Commit, RollBack, Update,
 * StateChange and Disposed events are re-raised to public handler fields with the store as sender.
 * Both ExecuteStoredProcedure overloads always throw NotSupportedException, and SQLite errors are
 * rethrown as DBException with the query text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using System.Data.SQLite;
using System.Data.SqlClient;

namespace Evrefen.Serialization.Stores
{
    /// <summary>
    /// The connection and transaction are per instance, but both locks are static and shared by
    /// every instance in the process.
    /// </summary>
    public sealed class SQLiteStore : AbstractStore
    {
        /// <summary>
        /// Static, so Dispose calls from all instances are serialized against each other, not only
        /// calls within one store.
        /// </summary>
        private static readonly object _connectionLock = new object();

        #region Fields

        /// <summary>
        /// Shared by all instances. OpenConnection takes only its read lock, and read locks held by
        /// different threads do not block each other.
        /// </summary>
        private static ReaderWriterLockSlim _readerWriterLockSlim = new ReaderWriterLockSlim();
        /// <summary>
        /// Created lazily by Connection, and nulled by Dispose and by the Disposed event handler.
        /// </summary>
        private SQLiteConnection _connection;

        /// <summary>
        /// Set by StartTransaction and released by Dispose once the transaction flag is cleared.
        /// </summary>
        private SQLiteTransaction _transaction;

        #endregion

        #region Properties

        /// <summary>
        /// Creates the connection on first use and wires its five events, without opening it;
        /// OpenConnection does the opening. If an existing connection's string is empty, the
        /// store's string is assigned again so the object can be opened.
        /// </summary>
        private SQLiteConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    // Connection
                    _connection = new SQLiteConnection(ConnectionString);
                    _connection.Commit += Connection_Commit;
                    _connection.Disposed += Connection_Disposed;
                    _connection.RollBack += Connection_RollBack;
                    _connection.StateChange += Connection_StateChange;
                    _connection.Update += Connection_Update;
                }
                else if (string.IsNullOrEmpty(_connection.ConnectionString))
                {
                    // Update connectionstring settings
                    _connection.ConnectionString = ConnectionString;
                }

                return _connection;
            }
        }

        /// <summary>
        /// These are public delegate fields, not events, so callers can assign or invoke them
        /// directly. Each one is raised by its On method when the matching connection event fires.
        /// </summary>
        public EventHandler<UpdateEventArgs> ConnectionUpdate;

        public EventHandler<StateChangeEventArgs> ConnectionStateChange;

        public EventHandler ConnectionRollBack;

        public EventHandler ConnectionDisposed;

        public EventHandler<CommitEventArgs> ConnectionCommit;

        #endregion

        #region IDatabase Members

        /// <summary>
        /// Reads the field rather than Connection, so asking for the state never creates a
        /// connection. A missing connection reads as Closed.
        /// </summary>
        public override ConnectionState ConnectionState
        {
            get
            {
                if (_connection == null)
                {
                    return ConnectionState.Closed;
                }
                else
                {
                    return _connection.State;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each On method invokes its handler field only when one is assigned, passing the store
        /// rather than the connection as sender.
        /// </summary>
        void OnConnectionUpdate(UpdateEventArgs e)
        {
            if (ConnectionUpdate != null)
            {
                ConnectionUpdate(this, e);
            }
        }
        void OnConnectionStateChange(StateChangeEventArgs e)
        {
            if (ConnectionStateChange != null)
            {
                ConnectionStateChange(this, e);
            }
        }
        void OnConnectionRollBack(System.EventArgs e)
        {
            if (ConnectionRollBack != null)
            {
                ConnectionRollBack(this, e);
            }
        }
        void OnConnectionDisposed(System.EventArgs e)
        {
            if (ConnectionDisposed != null)
            {
                ConnectionDisposed(this, e);
            }
        }
        void OnConnectionCommit(CommitEventArgs e)
        {
            if (ConnectionCommit != null)
            {
                ConnectionCommit(this, e);
            }
        }

        #endregion

        #region Constructors

        public SQLiteStore(DbConnectionStringBuilder connectionStringBuilder) : base(connectionStringBuilder)
        { }

        /// <summary>
        /// Loads the string into an SQLiteConnectionStringBuilder for the base constructor.
        /// </summary>
        public SQLiteStore(string connectionString) : this(new SQLiteConnectionStringBuilder() { ConnectionString = connectionString })
        { }

        #endregion

        #region Public Methods

        #region IDisposable Members

        /// <summary>
        /// Skips all cleanup while a transaction is running, so the finally block of each operation
        /// keeps that transaction alive. Otherwise, under the static lock, it disposes any
        /// transaction and closes, disposes and nulls the connection. InvalidOperationException is
        /// swallowed, but exceptions from base.Dispose propagate.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Transaction running, don't dispose something
                if (!IsTransactionStarted)
                {
                    lock (_connectionLock)
                    {
                        if (_transaction != null)
                        {
                            _transaction.Dispose();
                        }
                        _transaction = null;
                        IsTransactionStarted = false;

                        if (_connection != null)
                        {
                            CloseConnection();
                            _connection.Dispose();
                            _connection = null;
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            { }

            // Up to the Store
            base.Dispose();
        }

        #endregion

        public override void AddParameter(string parameterName, Type valueType, object parameterValue)
        {
            this.Parameters.Add(new Filter(parameterName, valueType, parameterValue));
        }

        /// <summary>
        /// Commits only when both the flag and a transaction are present, but always clears the
        /// flag and calls Dispose. Calling it with no transaction therefore just releases the
        /// connection. A commit failure propagates before the flag is cleared, leaving the
        /// transaction and connection in place.
        /// </summary>
        public override void Commit()
        {
            if (IsTransactionStarted && _transaction != null)
            {
                _transaction.Commit();
            }
            IsTransactionStarted = false;
            Dispose();
        }

        /// <summary>
        /// Binds only the filters, so values queued by AddParameter are cleared unused. A
        /// SQLiteException is rethrown as DBException with the query text.
        /// </summary>
        public override void Delete(string queryString, IEnumerable<Filter> filters)
        {
            try
            {
                using (SQLiteCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    PrepareParams(command, filters);

                    // Execute command
                    command.ExecuteNonQuery();
                    if(command.Parameters != null)
                        command.Parameters.Clear();
                }
            }
            catch (SQLiteException sqLiteException)
            {
                throw new DBException("Delete: {0}\r\n{1}".FormatPlaceHolders(queryString, sqLiteException.Message), sqLiteException);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }
                Dispose();
            }
        }

        public override void ExecuteNonReturnSQL(string queryString)
        {
            this.ExecuteNonReturnSQL(queryString, null);
        }

        public override void ExecuteNonReturnSQL(string queryString, IEnumerable<Filter> filters)
        {
            try
            {
                using (SQLiteCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    PrepareParams(command, this.Parameters);
                    // Queued values and filters are both named @name here, with no suffix.
                    // PrepareParams runs MakeParamsUnique on each list separately.
                    PrepareParams(command, filters);

                    // Execute command
                    command.ExecuteNonQuery();
                    if (command.Parameters != null)
                        command.Parameters.Clear();
                }
            }
            catch (SQLiteException sqLiteException)
            {
                throw new DBException("ExecuteNonReturnSQL: {0}\r\n{1}".FormatPlaceHolders(queryString, sqLiteException.Message), sqLiteException);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }
                Dispose();
            }
        }

        /// <summary>
        /// Binds queued values and then filters, and fills the DataSet with every result set.
        /// SQLiteException and SqlException are each rethrown as DBException, with prefixes 1 and 2
        /// in the message to tell the two cases apart.
        /// </summary>
        public override DataSet ExecuteSQL(string queryString, IEnumerable<Filter> filters)
        {
            using (DataSet result = new DataSet())
            {
                try
                {
                    using (SQLiteCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                    {
                        command.CommandType = CommandType.Text;

                        // Parameters
                        PrepareParams(command, this.Parameters);
                        PrepareParams(command, filters);

                        // Execute sql
                        using (var dataAdapter = new SQLiteDataAdapter(command))
                        {
                            result.Clear();
                            dataAdapter.Fill(result);
                            if (command.Parameters != null)
                            {
                                command.Parameters.Clear();
                            }
                        }
                    }
                    // The finally below, which clears parameters and calls Dispose, runs before
                    // the caller receives this value.
                    return result;
                }
                catch (SQLiteException sqLiteException)
                {
                    throw new DBException("DataSet ExecuteSQL 1: {0}\r\n{1}".FormatPlaceHolders(queryString, sqLiteException.Message), sqLiteException);
                }
                catch (SqlException sqlException)
                {
                    throw new DBException("DataSet ExecuteSQL 2: {0}\r\n{1}".FormatPlaceHolders(queryString, sqlException.Message), sqlException);
                }
                finally
                {
                    if (this.Parameters != null)
                    {
                        this.Parameters.Clear();
                    }

                    Dispose();
                }
            }
        }

        public override DataSet ExecuteStoredProcedure(string storedProcedureName, IEnumerable<Filter> filters)
        {
            // Always throws; the generic overload below does the same, so its out parameter is
            // never observed.
            throw new NotSupportedException("SQLite3 does not support stored procedures.");
        }

        public override DataSet ExecuteStoredProcedure<T>(string storedProcedureName, IEnumerable<Filter> filters, bool retrievePrimaryKey, out T primaryKey)
        {
            throw new NotSupportedException("SQLite3 does not support stored procedures.");
        }

        /// <summary>
        /// Runs the insert, then reuses the same command on the same connection for SELECT
        /// last_insert_rowid(), which reports the rowid of the latest insert on that connection.
        /// The returned count comes from the insert alone.
        /// </summary>
        public override int Insert<T>(string queryString, out T primaryKey)
        {
            primaryKey = default(T);

            int result;

            try
            {
                using (SQLiteCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    PrepareParams(command, this.Parameters);

                    // Execute sql
                    result = command.ExecuteNonQuery();

                    // Does the server generate a key?
                    command.CommandText = "SELECT last_insert_rowid()";
                    // This must run before finally calls Dispose. Outside a transaction Dispose
                    // closes the connection, and the rowid belongs to the connection that did the
                    // insert.
                    primaryKey = command.ExecuteScalar().ChangeType<T>();

                    if (command.Parameters != null)
                    {
                        command.Parameters.Clear();
                    }
                }
            }
            catch (SQLiteException sqLiteException)
            {
                throw new DBException("Insert: {0}\r\n{1}".FormatPlaceHolders(queryString, sqLiteException.Message), sqLiteException);
            }
            catch (SqlException sqlException)
            {
                throw new DBException("Insert: {0}\r\n{1}".FormatPlaceHolders(queryString, sqlException.Message), sqlException);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }

                Dispose();
            }

            return result;
        }

        /// <summary>
        /// Does nothing when no transaction exists. Any rollback failure becomes DBException, and
        /// the finally still clears the flag and calls Dispose, so the transaction and connection
        /// are released either way.
        /// </summary>
        public override void Rollback()
        {
            if (_transaction != null)
            {
                try
                {
                    _transaction.Rollback();
                }
                catch (Exception exception)
                {
                    throw new DBException("Rollback: {0}".FormatPlaceHolders(exception.Message), exception);
                }
                finally
                {
                    IsTransactionStarted = false;
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the running transaction when both the flag and the object are set. Otherwise it
        /// opens the connection first, since BeginTransaction needs an open one, and begins a
        /// ReadCommitted transaction. An open failure swallowed by OpenConnection surfaces here;
        /// any failure resets the flag and becomes DBException.
        /// </summary>
        public override DbTransaction StartTransaction()
        {
            try
            {
                // Is Transaction Already Started?
                if (IsTransactionStarted && _transaction != null)
                {
                    return _transaction;
                }

                OpenConnection();

                // Start
                _transaction = this.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
                IsTransactionStarted = true;
            }
            catch (Exception exception)
            {
                IsTransactionStarted = false;
                throw new DBException("StartTransaction: {0}".FormatPlaceHolders(exception.Message), exception);
            }

            return _transaction;
        }

        public override void Update(string queryString, IEnumerable<Filter> filters)
        {
            try
            {
                using (SQLiteCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    PrepareParams(command, this.Parameters);
                    PrepareParams(command, filters);

                    // Execute command
                    command.ExecuteNonQuery();
                    if(command.Parameters != null)
                        command.Parameters.Clear();
                }
            }
            catch (SQLiteException sqLiteException)
            {
                throw new DBException("Update: {0}\r\n{1}".FormatPlaceHolders(queryString, sqLiteException.Message), sqLiteException);
            }
            catch (Exception exception) 
            {
                throw new DBException("Update: {0}\r\n{1}".FormatPlaceHolders(queryString, exception.Message), exception);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }

                Dispose();
            }
        }

        /// <summary>
        /// Takes the static read lock only if this thread does not already hold it, because a
        /// second EnterReadLock on the same thread would throw under the default no-recursion
        /// policy. Inside a transaction it opens nothing. Any exception from opening is swallowed,
        /// so a failure shows only when the connection is next used. The read lock is released in
        /// finally either way.
        /// </summary>
        public override void OpenConnection()
        {
            try
            {
                if (!_readerWriterLockSlim.IsReadLockHeld)
                {
                    _readerWriterLockSlim.EnterReadLock();
                }
                if (!IsTransactionStarted)
                {
                    if (_connection == null || (_connection != null && _connection.State != ConnectionState.Open))
                    {
                        // Reading Connection creates the object when the field is null, so this
                        // one call handles both a missing and an unopened connection.
                        this.Connection.Open();
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                if (_readerWriterLockSlim.IsReadLockHeld)
                {
                    _readerWriterLockSlim.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Leaves the connection open while a transaction runs, since closing it would end the
        /// transaction.
        /// </summary>
        public override void CloseConnection()
        {
            if (_connection != null && !IsTransactionStarted && _connection.State != ConnectionState.Closed)
            {
                _connection.Close();
            }
        }

        public override T ExecuteScalarSQL<T>(string queryString, params Filter[] filters)
        {
            // Runs the text through ExecuteScalar with CommandType.Text.
            return this.ExecuteScalar<T>(queryString, false, filters);
        }

        public override T ExecuteScalarStoredProcedure<T>(string storedProcedureName, params Filter[] filters)
        {
            // Routes to ExecuteScalar, which sets CommandType.StoredProcedure on the command.
            return this.ExecuteScalar<T>(storedProcedureName, true, filters);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Copies the filters into a list, so that MakeParamsUnique and the loop both work on that
        /// one copy instead of enumerating the caller's sequence again. Null entries are skipped, a
        /// null list binds nothing, and every parameter is named @ plus FilterWhereName.
        /// </summary>
        private static void PrepareParams(SQLiteCommand command, IEnumerable<Filter> filters)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command", "The parameter 'command' cannot be null.");
            }
            if (filters == null)
                return;

            var newFilters = filters.ToList();

            Filter.MakeParamsUnique(newFilters);

            var enumerator = newFilters.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var filter = enumerator.Current;
                if (filter != null)
                {
                    // PartOf filters wrap the value in percent signs for LIKE matching, so the
                    // value abc binds as %abc%. Other filter types bind the value unchanged.
                    SQLiteParameter parameter = filter.FilterType == FilterType.PartOf ?
                        new SQLiteParameter("@{0}".FormatPlaceHolders(filter.FilterWhereName), "%{0}%".FormatPlaceHolders(filter.FilterValue)) :
                            new SQLiteParameter("@{0}".FormatPlaceHolders(filter.FilterWhereName), filter.FilterValue);

                    // Marked nullable when the declared type is object or a generic type with type
                    // arguments, such as int?.
                    parameter.IsNullable = (filter.ValueType != null && filter.ValueType == typeof(object)) || (filter.ValueType != null && filter.ValueType.IsGenericType && filter.ValueType.GetGenericArguments().Length > 0);

                    // The type check reads the original FilterValue, so a PartOf filter over a
                    // string is typed String while binding the wrapped text.
                    if (filter.FilterValue is string)
                        parameter.DbType = DbType.String;
                    else if (filter.FilterValue is byte[])
                        parameter.DbType = DbType.Binary;

                    // Add
                    command.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Opens the connection before building the command. Callers pass IsTransactionStarted, so
        /// the transaction branch runs only when a transaction is already active, and
        /// StartTransaction then returns it for the command to join.
        /// </summary>
        private SQLiteCommand CreateCommand(string queryString, bool useTransaction)
        {
            OpenConnection();

            if (useTransaction)
            {
                return new SQLiteCommand(queryString, Connection, (SQLiteTransaction)this.StartTransaction());
            }
            else
            {
                return new SQLiteCommand(queryString, Connection);
            }
        }

        /// <summary>
        /// Binds only the filters and returns the first column of the first row, converted by
        /// ChangeType inside the try, so Dispose runs after the conversion. SQLite and SqlClient
        /// exceptions become DBException; any other exception, a conversion error among them,
        /// propagates unwrapped.
        /// </summary>
        T ExecuteScalar<T>(string sqlQueryOrStoredProcedureName, bool useStoredProcedure, params Filter[] filters)
        {
            try
            {
                object result;

                using (SQLiteCommand command = this.CreateCommand(sqlQueryOrStoredProcedureName, this.IsTransactionStarted))
                {
                    // Either SQL or SP
                    command.CommandType = useStoredProcedure ? CommandType.StoredProcedure : CommandType.Text;

                    // Parameters
                    PrepareParams(command, filters);

                    // Execute command
                    result = command.ExecuteScalar();
                    command.Parameters.Clear();
                }

                return result.ChangeType<T>();
            }
            catch (SQLiteException sqLiteException)
            {
                throw new DBException("ExecuteScalar: {0}\r\n{1}".FormatPlaceHolders(sqlQueryOrStoredProcedureName, sqLiteException.Message), sqLiteException);
            }
            catch (SqlException sqlException)
            {
                throw new DBException("ExecuteScalar: {0}\r\n{1}".FormatPlaceHolders(sqlQueryOrStoredProcedureName, sqlException.Message), sqlException);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }
                Dispose();
            }
        }

        #region Connection Events

        /// <summary>
        /// These handlers, attached in the Connection getter, forward each connection event to the
        /// matching On method.
        /// </summary>
        void Connection_Update(object sender, UpdateEventArgs e)
        {
            OnConnectionUpdate(e);
        }

        void Connection_StateChange(object sender, StateChangeEventArgs e)
        {
            OnConnectionStateChange(e);
        }

        void Connection_RollBack(object sender, System.EventArgs e)
        {
            OnConnectionRollBack(e);
        }

        void Connection_Disposed(object sender, System.EventArgs e)
        {
            // Clears the field before re-raising, so the next Connection read builds a new
            // connection instead of returning the disposed one.
            _connection = null;
            OnConnectionDisposed(e);
        }

        void Connection_Commit(object sender, CommitEventArgs e)
        {
            OnConnectionCommit(e);
        }

        #endregion

        #endregion Private Methods

    }
}
