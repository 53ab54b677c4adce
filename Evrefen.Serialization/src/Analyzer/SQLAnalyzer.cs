using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrefen.Serialization.Helper;
using System.Collections;

namespace Evrefen.Serialization.Analyzer
{
	public sealed class SQLAnalyzer : AbstractAnalyzer
    {
        #region Methodes

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum löschen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="filters">Die Filter von der die zu löschenden Datestätze entsprechen sollen.</param>
        /// <returns>Geb den SQL-Befehl zum löschen von Datestätzen zurück.</returns>
        public override string CreateDelete(Type type, IEnumerable<Filter> filters)
        {
            // With null filters the where clause is null and nothing is appended, so the statement
            // deletes every row of the table.
            var statement = new StringBuilder("DELETE FROM ");
            statement.Append(AnalyseTableAttribute(type));
            statement.Append(CreateWhereClause(type, filters));

            return statement.ToString().Trim();
        }

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum einfügen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="properties">Die Liste Properties von dennen die SQL-Befehl generiert werden soll.</param>
        /// <param name="excludeTag">Der Name des Tag wo aus der SQL-Befehl zum einfügen ausgeschlossen werden sollen.</param>
		public override string CreateInsert(Type type, IEnumerable<Property> properties, string excludeTag)
        {
            _excludeTag = excludeTag;
            var statement = new StringBuilder("INSERT INTO ");
            statement.Append(AnalyseTableAttribute(type));
            statement.Append(" ( ");
            var values = new StringBuilder(" ) VALUES (");

            bool firstMode = false;
			foreach (var property in properties as Property[] ?? properties.ToArray())
            {
                // Identity columns are left out of the insert column list so the database assigns
                // them, while keys supplied by the application are kept, as in the SQLite builder.
                if (!property.IsIdentity && !property.OnlyDeserialize && !IsExcludeField(property))
                {
                    // Spaces are removed from the column and parameter names, for example "First
                    // Name" becomes FirstName. Callers must name their parameters the same way.
                    string dbfieldname = property.DBFieldName.Replace(" ", null);

                    if (!firstMode)
                    {
                        statement.Append(dbfieldname);
                        values.AppendFormat(" @{0}", dbfieldname);
                        firstMode = true;
                    }
                    else
                    {
                        statement.AppendFormat(", {0}", dbfieldname);
                        values.AppendFormat(", @{0}", dbfieldname);
                    }
                }
            }

            // With no eligible property, the result is "INSERT INTO T (  ) VALUES ()".
            statement.Append(values);
            statement.Append(")");

            return statement.ToString().Trim();
        }

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum lesen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="properties">
        /// 	Die Liste Properties von dennen die Namen der Datenbank Felder in dem SQL-befehl selektiert werden soll,
        /// 	oder null
        /// </param>
        /// <param name="filters">Die Filter von der die zu selektieren Datestätzen entsprechen sollen.</param>
        public override string CreateSelect(Type type, ICollection<Property> properties, IEnumerable<Filter> filters)
        {
            return CreateSelect(type, null, properties, filters);
        }

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum lesen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="excludeTag">Der Name des Tag wo aus der SQL-Befehl zum lesen ausgeschlossen werden sollen.</param>
        /// <param name="properties">
        /// 	Die Liste Properties von dennen die Namen der Datenbank Felder in dem SQL-befehl selektiert werden soll,
        /// 	oder null
        /// </param>
        /// <param name="filters">Die Filter von der die zu selektieren Datestätzen entsprechen sollen.</param>
        public override string CreateSelect(Type type, string excludeTag, ICollection<Property> properties, IEnumerable<Filter> filters)
        {
            // This overload never sets _excludeTag and filters columns by the excludeTag argument
            // directly. Where-clause exclusion still uses whatever _excludeTag was left by an
            // earlier call.
            var sql = new StringBuilder("SELECT ");
            bool firstMode = false;

            // With null or empty properties no column list is written, which gives "SELECT  FROM
            // T".
            if(properties != null && properties.Count > 0)
            {
                foreach (var element in properties)
                {
                    if (!excludeTag.IsNullOrTrimmedEmpty() && element.ExcludeTags != null && Array.Exists(element.ExcludeTags, tag => string.Equals(tag, excludeTag, StringComparison.InvariantCultureIgnoreCase)))
                        continue;

                    if (!firstMode)
                    {
	                    firstMode = true;
	                    // A cast column is aliased back to its own name, for example CAST(Price AS
	                    // money) AS Price, so readers still find the original column name.
	                    sql.Append(element.CastToSQLType.IsNullOrTrimmedEmpty()
		                    ? element.DBFieldName
		                    : "CAST({0} AS {1}) AS {0}".FormatPlaceHolders(element.DBFieldName, element.CastToSQLType));
                    }
                    else
                    {
	                    if (element.CastToSQLType.IsNullOrTrimmedEmpty())
	                    {
							sql.AppendFormat(", {0}", element.DBFieldName);
		                }
	                    else
	                    {
		                    sql.AppendFormat(", CAST({0} AS {1}) AS {0}", element.DBFieldName, element.CastToSQLType);
	                    }
                    }
                }
            }

	        sql.Append(" FROM ");
	        sql.Append(AnalyseTableAttribute(type));
	        sql.Append(CreateWhereClause(type, filters));

	        return sql.ToString().Trim();
        }

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum aktualisieren von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="properties">Die Liste Properties von dennen die SQL-Befehl generiert werden soll.</param>
        /// <param name="filters">Die Filter von der die zu aktualisierenden Datestätze entsprechen sollen.</param>
        /// <param name="excludeTag">Der Name des Tag wo aus der SQL-Befehl zum aktualisieren ausgeschlossen werden sollen.</param>
        public override string CreateUpdate(Type type, IEnumerable<Property> properties, IEnumerable<Filter> filters, string excludeTag)
        {
            bool firstMode = false;

            var statement = new StringBuilder("UPDATE ");
            statement.Append(AnalyseTableAttribute(type));

            // Unlike CreateSelect, this stores the excludeTag argument in _excludeTag and excludes through it.
            _excludeTag = excludeTag;
            foreach (var property in properties)
            {
                // Aggregation objects, primary keys and read-only (OnlyDeserialize) properties are
                // never written into SET.
                if (property != null && !property.IsPrimaryKey && !property.AggregationObject && !property.OnlyDeserialize && !IsExcludeField(property))
                {
                    var dbfieldname = property.DBFieldName.Replace(" ", null);
                    if (!firstMode)
                    {
                        statement.Append(" SET ");
                        statement.Append(dbfieldname);
                        statement.Append(" = @");
                        statement.Append(dbfieldname);
                        firstMode = true;
                    }
                    else
                    {
                        statement.Append(", ");
                        statement.Append(dbfieldname);
                        statement.Append(" = @");
                        statement.Append(dbfieldname);
                    }
                }
            }

            // Without filters the update has no WHERE and changes every row.
            statement.Append(CreateWhereClause(type, filters));

            return statement.ToString().Trim();
        }

        #endregion
    }

}
