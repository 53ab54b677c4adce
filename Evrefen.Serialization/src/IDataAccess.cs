using System;
using Evrefen.Serialization.Analyzer;
using Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Stores;

namespace Evrefen.Serialization
{
    /// <summary>
    /// Groups the statement builder, the store and the serializer that work together on one data
    /// source.
    /// </summary>
    public interface IDataAccess :  IDisposable
    {
		/// <summary>
		/// Gets a sql statement analyser component
		/// </summary>
		/// <returns>The analyser componenten</returns>
		AbstractAnalyzer Analyzer { get; }

		/// <summary>
		/// Gets a data store access as Microsoft SQL Server or Microsoft SQL Server Compact Edition.
		/// </summary>
		/// <returns>An instance of andy class derived class from AbstractStore</returns>
		AbstractStore Store { get; }

		/// <summary>
		/// Gets a data serializer component.
		/// </summary>
		/// <returns>An instance of andy class derived class from AbstractSerializer</returns>
		AbstractSerializer Serializer { get; }

		/// <summary>
		/// Executes and operation as transaction.
		/// </summary>
		/// <param name="action">The operation to execute in transaction</param>
		void ExecuteInTransaction(Action action);
    }
}
