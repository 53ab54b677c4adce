using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrefen.Serialization.Helper;
using System.Collections;

namespace Evrefen.Serialization.Analyzer
{
    public sealed class SQLiteAnalyser : AbstractAnalyzer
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
            var statement = new StringBuilder("INSERT INTO ");
            statement.Append(AnalyseTableAttribute(type));
            statement.Append(" ( ");
            var values = new StringBuilder(" ) VALUES (");

			// properties must not be null. ToArray or the enumerator would throw on null.
			var enumerable = properties as Property[] ?? properties.ToArray();
			var enumerator = enumerable.GetEnumerator();
            bool firstMode = false;
	        // The tag is stored on the instance first, because IsExcludeField and
	        // CreateWhereClause read _excludeTag rather than the argument.
	        _excludeTag = excludeTag;
			while (enumerator.MoveNext())
            {
	            var property = (Property)enumerator.Current;
				// Identity columns are skipped here so the database assigns them, while primary
				// keys are kept. DBFieldName is used as is, without removing spaces.
				if (property != null && !property.IsIdentity && !property.OnlyDeserialize  && !IsExcludeField(property))
                {
					if (!firstMode)
					{
					    statement.Append((property).DBFieldName);
					    values.AppendFormat(" @{0}", (property).DBFieldName);
					    firstMode = true;
					}
					else
					{
					    statement.AppendFormat(", {0}", property.DBFieldName);
					    values.AppendFormat(", @{0}", property.DBFieldName);
					}
				}
            }

            statement.Append(values);
            statement.Append(")");

            return statement.ToString().Trim();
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
            var statement = new StringBuilder("SELECT ");
			IEnumerator enumerator = null;
	        // Set before the column loop and the where clause so both honour the same tag.
	        _excludeTag = excludeTag;

			if (properties != null && properties.Count > 0)
            {
                enumerator = properties.GetEnumerator();
                bool firstMode = false;
                while (enumerator.MoveNext())
                {
	                var element = (Property)enumerator.Current;
					if (element != null && !IsExcludeField(element))
	                {
						if (!firstMode)
						{
						    firstMode = true;
	                        statement.Append(element.CastToSQLType.IsNullOrTrimmedEmpty()
		                        ? element.DBFieldName
		                        : "CAST({0} AS {1}) AS {0}".FormatPlaceHolders(element.DBFieldName, element.CastToSQLType));
						}
						else
						{
						    if(element.CastToSQLType.IsNullOrTrimmedEmpty())
                            {
                                statement.AppendFormat(", {0}", element.DBFieldName);
                            }
                            else
                            {
                                statement.AppendFormat(", CAST({0} AS {1}) AS {0}", element.DBFieldName, element.CastToSQLType);
                            }
						}
					}
                }
            }

            statement.Append(" FROM ");
            statement.Append(AnalyseTableAttribute(type));
            statement.Append(CreateWhereClause(type, filters));

            return statement.ToString().Trim();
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
	        _excludeTag = excludeTag;
            var statement = new StringBuilder("UPDATE ");
            statement.Append(AnalyseTableAttribute(type));

	        // A null properties argument throws here.
	        var enumerator = properties.GetEnumerator();
			while (enumerator.MoveNext())
            {
	            var element = enumerator.Current;
				if (element != null && !element.IsPrimaryKey && !element.AggregationObject && !element.OnlyDeserialize && !IsExcludeField(element))
                {
					if (!firstMode)
					{
					    statement.Append(" SET ");
					    statement.Append(element.DBFieldName);
					    statement.Append(" = @");
					    statement.Append(element.DBFieldName);
					    firstMode = true;
					}
					else
					{
					    statement.Append(", ");
					    statement.Append(element.DBFieldName);
					    statement.Append(" = @");
					    statement.Append(element.DBFieldName);
					}
				}
            }

            statement.Append(CreateWhereClause(type, filters));

            return statement.ToString().Trim();
        }

        #endregion
    }
}
