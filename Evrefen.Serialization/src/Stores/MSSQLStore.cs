/*
 * Runs SQL Server commands for the store. Each query or command method gets a SqlCommand from
 * CreateCommand, binds call-supplied filters through PrepareParams (some also bind values queued
 * by AddParameter), executes it, and in a finally block clears the queued values and calls
 * Dispose. Outside a transaction that Dispose closes and drops the connection, and the Connection
 * getter opens a fresh one for the next command, so each call stands alone. Once StartTransaction
 * sets IsTransactionStarted, Dispose leaves the connection and transaction alone and later
 * commands join them until Commit or Rollback clears the flag and releases both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using System.Data.Common;
using System.Data.SqlClient;

namespace Evrefen.Serialization.Stores
{
    /// <summary>
    /// Keeps one connection and one transaction per instance in plain fields that every member
    /// reads and replaces directly. The IsTransactionStarted flag from the base class decides
    /// whether they survive a Dispose.
    /// </summary>
    public sealed class MSSQLStore : AbstractStore
    {

        #region Private Fields

        /// <summary>
        /// Current connection. It is replaced on each Connection read outside a transaction and
        /// nulled by Dispose, so it may be null between calls.
        /// </summary>
        private SqlConnection _connection;

        /// <summary>
        /// Transaction begun by StartTransaction on _connection. It is released by Dispose once
        /// Commit or Rollback has cleared the transaction flag.
        /// </summary>
        private SqlTransaction _transaction;

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// Outside a transaction every read disposes the previous SqlConnection, then builds and
        /// opens a new one and replaces the field. Inside a
        /// transaction the existing connection is kept so commands stay on the one holding the
        /// transaction.
        /// </summary>
        private SqlConnection Connection
        {
            get
            {
                if (!IsTransactionStarted)
                {
                    if (_connection != null)
                    {
                        _connection.Dispose();
                    }
                    _connection = new SqlConnection(ConnectionString);
                    if (_connection.State != ConnectionState.Closed)
                    {
                        _connection.Close();
                    }
                    _connection.Open();
                }
                else if (IsTransactionStarted)
                {
                    // Inside a transaction the connection is rebuilt only if it is missing or its
                    // connection string is blank, and a rebuilt one is not opened here.
                    if (_connection == null || _connection.ConnectionString.IsNullOrTrimmedEmpty())
                        _connection = new SqlConnection(ConnectionString);
                }

                return _connection;
            }
        }

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Reads the field rather than the Connection getter, because that getter would open a new
        /// connection outside a transaction. When no connection object exists, as after Dispose,
        /// this reports Closed.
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

        #endregion Public Properties

        #region Constructors

        public MSSQLStore(SqlConnectionStringBuilder sqlConnectionStringBuilder)
            : base(sqlConnectionStringBuilder)
        { }

        /// <summary>
        /// Parses the string into a SqlConnectionStringBuilder and hands it to the other
        /// constructor.
        /// </summary>
        public MSSQLStore(string connectionString)
            : this(new SqlConnectionStringBuilder(connectionString))
        { }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Cleans up only when no transaction is running. With IsTransactionStarted true the first
        /// block is skipped, which lets every operation call Dispose in its finally without ending
        /// an open transaction. InvalidOperationException from closing or disposing is swallowed,
        /// and so is any exception from base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (!IsTransactionStarted)
                {
                    if (_transaction != null)
                    {
                        _transaction.Dispose();
                    }
                    _transaction = null;
                    IsTransactionStarted = false;
                    if (_connection != null)
                    {
                        // Closed through CloseConnection, which checks the flag and current state
                        // again, then disposed and nulled so ConnectionState reports Closed.
                        CloseConnection();
                        _connection.Dispose();
                        _connection = null;
                    }

                }
            }
            catch (InvalidOperationException)
            { }

            // Up to the Store
            try
            {
                base.Dispose();
            }
            catch
            { }
        }

        #endregion Public Methods

        #region Public Methods

        public override void AddParameter(string parameterName, Type valueType, object parameterValue)
        {
            this.Parameters.Add(new Filter(parameterName, valueType, parameterValue));
        }

        /// <summary>
        /// Does nothing when no transaction exists. Otherwise the flag is cleared in finally even
        /// if Commit throws, so the following Dispose really releases the transaction and
        /// connection. With the flag still set, Dispose would skip them.
        /// </summary>
        public override void Commit()
        {
            if (_transaction != null)
            {
                try
                {
                    _transaction.Commit();
                }
                finally
                {
                    IsTransactionStarted = false;
                    Dispose();
                }
            }
        }

        public override void Delete(string queryString, IEnumerable<Filter> filters)
        {
            try
            {
                using (SqlCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, filters, true, false);

                    // Execute command
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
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
        /// Passes null filters, which PrepareParams treats as nothing to bind.
        /// </summary>
        public override void ExecuteNonReturnSQL(string queryString)
        {
            this.ExecuteNonReturnSQL(queryString, null);
        }

        public override void ExecuteNonReturnSQL(string queryString, IEnumerable<Filter> filters)
        {
            try
            {
                using (SqlCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, this.Parameters, false, false);
                    // Queued values and filters get different suffixes. A value and a filter on
                    // the same column Name therefore bind as @Name_parameter and @Name_filter
                    // without clashing.
                    this.PrepareParams(command, filters, true, false);

                    // Execute command
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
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
        /// Fills a DataSet with every result set the text returns, binding only the filters. A
        /// SqlException becomes a DBException whose message holds the query text and the server
        /// message.
        /// </summary>
        public override DataSet ExecuteSQL(string queryString, IEnumerable<Filter> filters)
        {
            DataSet result;

            try
            {
                using (SqlCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, filters, true, false);

                    // Execute sql
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
                    result = new DataSet();
                    result.Clear();
                    dataAdapter.Fill(result);
                    dataAdapter.Dispose();
                    command.Parameters.Clear();
                }
            }
            catch (SqlException sqlException)
            {
                throw new DBException("DataSet ExecuteSQL: {0}\r\n{1}".FormatPlaceHolders(queryString, sqlException.Message), sqlException);
            }
            finally
            {
                if (this.Parameters != null)
                {
                    this.Parameters.Clear();
                }

                Dispose();
            }

            // Reached only when the try completed, because every failure path rethrows. Dispose
            // has already run by this point.
            return result;
        }

        public override DataSet ExecuteStoredProcedure(string storedProcedureName, IEnumerable<Filter> filters)
        {
            object primaryKey;
            // Calls the generic overload with object as the key type and retrievePrimaryKey false,
            // then discards the key it yields.
            return this.ExecuteStoredProcedure<object>(storedProcedureName, filters, false, out primaryKey);
        }

        public override DataSet ExecuteStoredProcedure<T>(string storedProcedureName, IEnumerable<Filter> filters, bool retrievePrimaryKey, out T primaryKey)
        {
            primaryKey = default(T);

            DataSet result;
            try
            {
                using (SqlCommand command = this.CreateCommand(storedProcedureName, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // Parameters
                    this.PrepareParams(command, this.Parameters, false, true);
                    this.PrepareParams(command, filters, true, true);

                    // Execute stored procedure
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
                    result = new DataSet();
                    result.Clear();
                    dataAdapter.Fill(result);
                    dataAdapter.Dispose();

                    if (result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
                    {
                        // The key is taken from the first cell of the first row of the first table
                        // whenever such a row exists. If the procedure returns no rows, primaryKey
                        // stays default(T), for example 0 for int.
                        primaryKey = result.Tables[0].Rows[0][0].ChangeType<T>();
                    }
                    command.Parameters.Clear();
                }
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
        /// Returns the row count from ExecuteNonQuery. The generated key comes back through an
        /// output parameter that a SET statement, appended to the query, fills in the same batch
        /// and scope as the insert.
        /// </summary>
        public override int Insert<T>(string queryString, out T primaryKey)
        {
            primaryKey = default(T);

            int result;

            try
            {
                using (SqlCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, this.Parameters, false, false);

                    // Execute sql
                    SqlParameter identityParameter = new SqlParameter("@scope_identity", SqlDbType.Decimal);
                    // Precision 38 and scale 0 match the numeric(38,0) type that SCOPE_IDENTITY()
                    // returns, so wide keys arrive intact before ChangeType converts them to T.
                    identityParameter.Precision = 38;
                    identityParameter.Scale = 0;
                    identityParameter.Direction = ParameterDirection.Output;
                    command.Parameters.Add(identityParameter);
                    // Replaces the text set by CreateCommand. For example, INSERT INTO T (A)
                    // VALUES (@A_parameter) runs as that statement followed on a new line by the
                    // SET, as one batch.
                    command.CommandText = queryString + "\r\nSET @scope_identity = SCOPE_IDENTITY()";
                    result = command.ExecuteNonQuery();

                    // Does the server generate a key? The output parameter holds SCOPE_IDENTITY();
                    // a NULL from it, as after an insert into a table with no identity column, is
                    // passed to ChangeType as DBNull.
                    primaryKey = identityParameter.Value.ChangeType<T>();

                    command.Parameters.Clear();
                }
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
        /// Does nothing when no transaction exists. Any rollback failure is rethrown as
        /// DBException, and the finally still clears the flag and calls Dispose, so the transaction
        /// and connection are released either way.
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
        /// Returns the running transaction when the flag is set, so nested callers share one.
        /// Otherwise Connection is read while the flag is still false, which disposes any old
        /// connection and opens a new one, and only then is the flag set. With the flag set first,
        /// the getter could hand back an unopened connection and BeginTransaction would fail.
        /// </summary>
        public override DbTransaction StartTransaction()
        {
            // Already started?
            if (IsTransactionStarted)
            {
                return _transaction;
            }

            // Start
            try
            {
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
                using (SqlCommand command = this.CreateCommand(queryString, this.IsTransactionStarted))
                {
                    command.CommandType = CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, this.Parameters, false, false);
                    this.PrepareParams(command, filters, true, false);

                    // Execute command
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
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
        /// With no connection, reading Connection creates one, and it opens it only outside a
        /// transaction. An existing connection that is not open is reopened only outside a
        /// transaction.
        /// </summary>
        public override void OpenConnection()
        {
            if (_connection == null)
            {
                _connection = this.Connection;

            }
            else if (!IsTransactionStarted && _connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// Never closes while a transaction runs, since closing the connection would end it.
        /// Outside a transaction it closes the connection but leaves the object for Dispose to
        /// release.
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
            return this.ExecuteScalar<T>(queryString, false, filters);
        }

        public override T ExecuteScalarStoredProcedure<T>(string storedProcedureName, params Filter[] filters)
        {
            return this.ExecuteScalar<T>(storedProcedureName, true, filters);
        }

        #endregion Public Methods

        #region Private Methods

        private void PrepareParams(SqlCommand command, IEnumerable<Filter> filters, bool isFilter, bool isStoredProcedure)
        {
            // Check state
            if (command == null)
            {
                throw new ArgumentNullException("command", "The parameter command cannot be null.");
            }
            if (filters == null)
                return;

            Filter.MakeParamsUnique(filters);

            var enumerator = filters.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var filter = enumerator.Current;
                if (filter != null)
                {
                    SqlParameter parameter;

                    if (!isStoredProcedure)
                    {
                        if (isFilter)
                        {
                            parameter = new SqlParameter("@{0}_filter".FormatPlaceHolders(filter.FilterWhereName), filter.FilterValue);
                        }
                        else
                        {
                            parameter = new SqlParameter("@{0}_parameter".FormatPlaceHolders(filter.FilterWhereName), filter.FilterValue);
                        }
                    }
                    else
                    {
                        parameter = new SqlParameter("@{0}".FormatPlaceHolders(filter.FilterWhereName), filter.FilterValue);
                    }

                    // NULL
                    parameter.IsNullable = filter.ValueType != null || (filter.ValueType != null && filter.ValueType.IsGenericType && filter.ValueType.GetGenericArguments().Length > 0);

                    // NVARCHAR
                    if (filter.FilterValue is string)
                        parameter.SqlDbType = SqlDbType.NVarChar;

                    // Add
                    command.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Arguments are evaluated left to right, so Connection is read before StartTransaction.
        /// Callers pass IsTransactionStarted, so this branch runs only when a transaction is
        /// already active. The getter then returns the connection holding it, and StartTransaction
        /// returns the same transaction. Otherwise the getter yields a freshly opened connection
        /// for this one command.
        /// </summary>
        private SqlCommand CreateCommand(string queryString, bool useTransaction)
        {
            if (useTransaction)
            {
                return new SqlCommand(queryString, Connection, (SqlTransaction)this.StartTransaction());
            }
            else
            {
                return new SqlCommand(queryString, Connection);
            }
        }

        /// <summary>
        /// Binds only the filters, runs the command and takes the first column of the first row.
        /// ChangeType runs after the finally, so Dispose has already happened and a conversion
        /// error is not wrapped in DBException.
        /// </summary>
        private T ExecuteScalar<T>(string sqlQueryOrStoredProcedureName, bool useStoredProcedure, params Filter[] filters)
        {
            object result;

            try
            {
                using (SqlCommand command = this.CreateCommand(sqlQueryOrStoredProcedureName, this.IsTransactionStarted))
                {
                    // Either SQL or SP
                    command.CommandType = useStoredProcedure ? CommandType.StoredProcedure : CommandType.Text;

                    // Parameters
                    this.PrepareParams(command, filters, true, useStoredProcedure);

                    // Execute command
                    result = command.ExecuteScalar();
                    command.Parameters.Clear();
                }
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

            return result.ChangeType<T>();
        }

        #endregion Private Methods

    }
}
