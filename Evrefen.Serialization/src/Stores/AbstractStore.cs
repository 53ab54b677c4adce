using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

using Evrefen.Serialization.Helper;

namespace Evrefen.Serialization.Stores
{
	/// <summary>
	/// Defines the properties and the methods to be executed.
	/// </summary>
	public abstract class AbstractStore : IDisposable
	{
		#region Properties

		/// <summary>
		/// Gets the connection string from ConnectionStringBuilder.
		/// </summary>
		/// <value>
		/// The connection string.
		/// </value>
		public virtual string ConnectionString
	    {
		    get
		    {
		        // A store built without a builder reports a null connection string instead of
		        // throwing.
		        if (ConnectionStringBuilder == null)
		        {
		            return null;
		        }

		        return ConnectionStringBuilder.ConnectionString;
		    }
	    }

	    /// <summary>
		/// Gets the connection state.
		/// </summary>
		/// <value>
		/// The connection state.
		/// </value>
		public abstract ConnectionState ConnectionState { get; }

		/// <summary>
		/// Filters Collection to be used on the execution
		/// </summary>
		/// <value>
		/// The parameters.
		/// </value>
		private List<Filter> _parameters;

		/// <summary>
		/// Filters Collection to be used on the execution
		/// </summary>
		/// <value>
		/// The parameters.
		/// </value>
		protected virtual List<Filter> Parameters
		{
			get
			{
				// The list is created on first use; Dispose sets it back to null, so a later
				// access builds a new, empty list.
				return _parameters ?? (_parameters = new List<Filter>());
			}
		}

		/// <summary>
		/// Gets the connection string builder.
		/// </summary>
		/// <value>
		/// The connection string builder.
		/// </value>
		public virtual DbConnectionStringBuilder ConnectionStringBuilder { get; protected set; }

		/// <summary>
		/// Gets the name of the attach DB filename.
		/// </summary>
		/// <value>
		/// The name of the attach DB filename.
		/// </value>
		public virtual string AttachDBFilename
		{
			get
			{
				// The typed builders are tested first. The "Data Source" key is only a fallback
				// for other builders, so SQL Server still returns AttachDBFilename even when that
				// is empty.
				if (ConnectionStringBuilder is SqlConnectionStringBuilder)
				{
					return (ConnectionStringBuilder as SqlConnectionStringBuilder).AttachDBFilename;
				}

				if (ConnectionStringBuilder is SQLiteConnectionStringBuilder)
				{
					return (ConnectionStringBuilder as SQLiteConnectionStringBuilder).DataSource;
				}

				if (ConnectionStringBuilder != null && ConnectionStringBuilder.ContainsKey("Data Source"))
				{
					return ConnectionStringBuilder["Data Source"].ToString();
				}

				if (ConnectionStringBuilder != null && ConnectionStringBuilder.ContainsKey("Database"))
				{
					return ConnectionStringBuilder["Database"].ToString();
				}
				return null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has transaction started.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance transaction started; otherwise, <c>false</c>.
		/// </value>
		public bool IsTransactionStarted { get; protected internal set; }
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AbstractStore" /> class.
		/// </summary>
		/// <param name="connectionStringBuilder">The build.</param>
		protected AbstractStore(DbConnectionStringBuilder connectionStringBuilder)
		{
			ConnectionStringBuilder = connectionStringBuilder;
			IsTransactionStarted = false;
		}

		#endregion Constructors

		#region "Destructors"

		/// <summary>
		/// Disposes the IDisposable objects.
		/// </summary>
		~AbstractStore()
		{
			// The finalizer calls the virtual Dispose, so an override in a derived class also runs
			// during finalization.
			Dispose();
		}

		/// <summary>
		/// Performs the defined clean up.
		/// </summary>
		public virtual void Dispose()
		{
			// Clearing and releasing the list is the only cleanup here; derived stores must
			// release their own connections in an override.
			if (_parameters != null)
			{
				_parameters.Clear();
				_parameters = null;
			}
		}

		#endregion Destructor

		#region Methods

		#region Generic Methods

		/// <summary>
		/// Begins the transaction.
		/// </summary>
		/// <returns>The data base transaction.</returns>
		public abstract DbTransaction StartTransaction();

		/// <summary>
		/// Commit current transaction.
		/// </summary>
		public abstract void Commit();

		/// <summary>
		/// Rollback current transaction.
		/// </summary>
		public abstract void Rollback();

		#endregion Generic Methods

		#region Query Execution Methods

		/// <summary>
		/// Executes T SQL to update information.
		/// </summary>
		/// <param name="queryString">The T SQL.</param>
		public abstract void ExecuteNonReturnSQL(string queryString);

		/// <summary>
		/// Executes T SQL to update information with the specified filters.
		/// </summary>
		/// <param name="queryString">The T SQL.</param>
		/// <param name="filters">The filters.</param>
		public abstract void ExecuteNonReturnSQL(string queryString, IEnumerable<Filter> filters);

		/// <summary>
		/// Executes T SQL and returns a DataSet with the result.
		/// </summary>
		/// <param name="queryString">The T SQL.</param>
		/// <param name="filters">Parameter collection.</param>
		public abstract DataSet ExecuteSQL(string queryString, IEnumerable<Filter> filters);

		/// <summary>
		/// Executes a T SQL and return the first value.
		/// </summary>
		/// <typeparam name="T">The type of the object.</typeparam>
		/// <param name="queryString">The query string.</param>
		/// <param name="filters">The filters.</param>
		/// <returns>The scalar value.</returns>
		public abstract T ExecuteScalarSQL<T>(string queryString, params Filter[] filters);

		/// <summary>
		/// Executes stored procedure.
		/// </summary>
		/// <param name="storedProcedureName">Name of the stored procedure.</param>
		/// <param name="filters">Parameter collection.</param>
		public abstract DataSet ExecuteStoredProcedure(string storedProcedureName, IEnumerable<Filter> filters);

		/// <summary>
		/// Executes a stored procedures and retrieve the return.
		/// </summary>
		/// <typeparam name="T">The primary key type.</typeparam>
		/// <param name="storedProcedureName">Name of the stored procedure.</param>
		/// <param name="filters">The filters.</param>
		/// <param name="retrievePrimaryKey">if set to <c>true</c> [retrieve primary key].</param>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns>A Dataset.</returns>
		public abstract DataSet ExecuteStoredProcedure<T>(string storedProcedureName, IEnumerable<Filter> filters, bool retrievePrimaryKey, out T primaryKey);

		/// <summary>
		/// Executes a stored procedure and return the first occurence of the return.
		/// </summary>
		/// <typeparam name="T">The type of the object.</typeparam>
		/// <param name="storedProcedureName">Name of the stored procedure.</param>
		/// <param name="filters">The filters.</param>
		/// <returns>The scalar value.</returns>
		public abstract T ExecuteScalarStoredProcedure<T>(string storedProcedureName, params Filter[] filters);

		#endregion Query Execution Methods

		#region SQL Query Execution Method

		/// <summary>
		/// Adds the parameter.
		/// </summary>
		/// <param name="parameterName">Name of the parameter.</param>
		/// <param name="valueType">Value type.</param>
		/// <param name="parameterValue">Value of parameter</param>
		public abstract void AddParameter(string parameterName, Type valueType, object parameterValue);

		/// <summary>
		/// Clears the parameter.
		/// </summary>
		public virtual void ClearParameter()
		{
			// This only empties the list and leaves the reference in place; nothing happens if the
			// list was never created.
			if (_parameters != null)
			{
				_parameters.Clear();
			}
		}

		#endregion SQL Query Execution Method

		#region Crud

		/// <summary>
		/// Inserts the specified query string.
		/// </summary>
		/// <typeparam name="T">The primary key type.</typeparam>
		/// <param name="queryString">The query string.</param>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns>Returns the number of records inserted. Can be zero.</returns>
		public abstract int Insert<T>(string queryString, out T primaryKey);

		/// <summary>
		/// Updates the specified query string.
		/// </summary>
		/// <param name="queryString">The query string.</param>
		/// <param name="filters">The filters.</param>
		public abstract void Update(string queryString, IEnumerable<Filter> filters);

		/// <summary>
		/// Deletes the specified query string.
		/// </summary>
		/// <param name="queryString">The query string.</param>
		/// <param name="filters">The filters.</param>
		public abstract void Delete(string queryString, IEnumerable<Filter> filters);

		/// <summary>
		/// Opens the connection.
		/// </summary>
		public abstract void OpenConnection();

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public abstract void CloseConnection();
		#endregion Crud

		#endregion Methods
	}
}
