/*
 * Supplies the shared machinery for the SQL statement builders: reflection over a business type's
 * TableAttribute, MemberTypeAttribute and MappingFieldAttribute properties, plus WHERE-clause text
 * built from Filter lists. Reflection results go into static per-type caches that every analyzer
 * instance shares, each guarded by its own lock. Derived builders resolve the table name through
 * AnalyseTableAttribute, write their column lists, and then append CreateWhereClause, which writes
 * OR groups first and AND filters after them. The exclude tag is instance state, so the filter
 * checks in a WHERE clause use whatever tag the instance last stored. Building a LIKE or CONTAINS
 * condition rewrites the Filter's value in place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;

namespace Evrefen.Serialization.Analyzer
{
    /// <summary>
    /// Derived classes implement the four abstract Create methods, and the overloads near the end
    /// forward to them with a null exclude tag.
    /// </summary>
    public abstract class AbstractAnalyzer : IDisposable
    {
        #region Member fields

        /// <summary>
        /// Tag for the statement being built. Columns and filters whose ExcludeTags contain it,
        /// ignoring case, are left out, and a null or blank value turns exclusion off.
        /// </summary>
        protected internal string _excludeTag;
        /// <summary>
        /// The caches are static, so all analyzer instances share them. Each cache is read and
        /// filled only under its matching lock object below, and entries are only added, never
        /// removed.
        /// </summary>
        private static readonly Dictionary<Type, MemberTypeAttribute> _memberAttribCache =
            new Dictionary<Type, MemberTypeAttribute>();
        private static readonly Dictionary<Type, List<Property>> _propertiesCache =
            new Dictionary<Type, List<Property>>();
        private static readonly Dictionary<Type, TableAttribute> _tableAttribCache =
            new Dictionary<Type, TableAttribute>();

        private static readonly object _memberLockObject = new object();
        private static readonly object _propertiesLockObject = new object();
        private static readonly object _tableLockObject = new object();

        #endregion

        #region Public methodes

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum löschen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="filters">Die Filter von der die zu löschenden Datestätze entsprechen sollen.</param>
        /// <returns>Geb den SQL-Befehl zum löschen von Datestätzen zurück.</returns>
        public abstract string CreateDelete(Type type, IEnumerable<Filter> filters);

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum einfügen von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="properties">Die Liste Properties von dennen die SQL-Befehl generiert werden soll.</param>
        /// <param name="excludeTag">Der Name des Tag wo aus der SQL-Befehl zum einfügen ausgeschlossen werden sollen.</param>
        public abstract string CreateInsert(Type type, IEnumerable<Property> properties, string excludeTag);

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
        public abstract string CreateSelect(Type type, string excludeTag, ICollection<Property> properties,
                                            IEnumerable<Filter> filters);

        /// <summary>
        /// 	Erstellt den SQL-Befehl zum aktualisieren von Datensätzen.
        /// </summary>
        /// <param name="type">Die Klasse Type des Business Objektes.</param>
        /// <param name="properties">Die Liste Properties von dennen die SQL-Befehl generiert werden soll.</param>
        /// <param name="filters">Die Filter von der die zu aktualisierenden Datestätze entsprechen sollen.</param>
        /// <param name="excludeTag">Der Name des Tag wo aus der SQL-Befehl zum aktualisieren ausgeschlossen werden sollen.</param>
        public abstract string CreateUpdate(Type type, IEnumerable<Property> properties, IEnumerable<Filter> filters,
                                            string excludeTag);

        #endregion

        #region Destructor

        /// <summary>
        /// The finalizer calls the virtual Dispose, so a subclass override also runs on the
        /// finalizer thread.
        /// </summary>
        ~AbstractAnalyzer()
        {
            Dispose();
        }

        #endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            // Nothing, to clean here
        }

        #endregion

        #region Analyse

        /// <summary>
        /// Returns the Member type named by the type's own MemberTypeAttribute and caches the
        /// attribute on the first lookup. Inherited attributes are ignored because inherit is
        /// false, and a type without one reaches the DBException below.
        /// </summary>
        internal Type AnalyseMemberTypeAttribute(Type type)
        {
            lock (_memberLockObject)
            {
                if (_memberAttribCache.ContainsKey(type))
                {
                    return _memberAttribCache[type].Member;
                }

                var attribs = type.GetCustomAttributes(typeof(MemberTypeAttribute), false);
                if (attribs.Length > 0)
                {
                    var attrib = attribs[0] as MemberTypeAttribute;
                    if (attrib != null)
                    {
                        _memberAttribCache.Add(type, attrib);
                        return attrib.Member;
                    }
                }
            }

            throw new DBException("No member attributes find");
        }

        /// <summary>
        /// Returns the mapped properties of a type, filled once per type and then served from the
        /// cache, so callers receive the same list instance.
        /// </summary>
        internal List<Property> AnalyseProperties(Type type)
        {
            lock (_propertiesLockObject)
            {
                if (_propertiesCache.ContainsKey(type))
                {
                    return _propertiesCache[type];
                }

                // Static and non-public properties are scanned as well. Only properties with
                // exactly one MappingFieldAttribute are mapped, so a type whose properties are all
                // unmapped yields an empty list, while a type with no properties at all throws.
                var props = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (props.Length == 0)
                {
                    throw new DBException("None public or private properties in class {0} found".FormatPlaceHolders(type.FullName));
                }

                var result = new List<Property>();
                foreach (var propertyInfo in props)
                {
                    var mapAttribute = propertyInfo.GetCustomAttributes(typeof(MappingFieldAttribute), false);
                    if (mapAttribute.Length == 1)
                    {
                        if (!(mapAttribute[0] is MappingFieldAttribute))
                            throw new DBException("None public or private properties with MappingField attribute in class {0} found".FormatPlaceHolders(type.FullName));

                        // AnalyseProperty takes the same lock again, which works because a C# lock
                        // is reentrant on the owning thread. The type is not cached yet at this
                        // point, so a fresh Property is built.
                        result.Add(AnalyseProperty(type, propertyInfo));
                    }
                }

                // The list is cached before any base-type properties are appended. The AddRange
                // below therefore extends the cached entry as well.
                _propertiesCache.Add(type, result);

                // The type must carry a TableAttribute, or this call throws a DBException.
                AnalyseTableAttribute(type);

                if (_tableAttribCache.ContainsKey(type) && _tableAttribCache[type].IncludeBaseTypes)
                {
                    // The recursion needs a TableAttribute on the base type too. If
                    // IncludeBaseTypes is set again there, the levels chain, with the derived
                    // type's properties first and each ancestor's after them.
                    result.AddRange(AnalyseProperties(type.BaseType));
                }

                return result;
            }
        }

        /// <summary>
        /// A filter first resolves against the cached list by DBFieldName, ignoring case, so it may
        /// name the column. Otherwise reflection looks up a property with that exact name. For
        /// example, a property CustomerName mapped to column cust_name matches filter "CUST_NAME"
        /// once cached, but only "CustomerName" before that.
        /// </summary>
        internal Property AnalyseProperty(Type type, Filter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter", "The argument 'filter' can not be null.");

            lock (_propertiesLockObject)
            {
                if (_propertiesCache.ContainsKey(type))
                {
                    var tmpProperty = _propertiesCache[type].Find(prop => string.Equals(prop.DBFieldName, filter.FilterName, StringComparison.InvariantCultureIgnoreCase));
                    if (tmpProperty != null)
                        return tmpProperty;
                }
            }

            // If no property has that name, info is null and the overload below throws
            // ArgumentNullException.
            var info = type.GetProperty(filter.FilterName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return AnalyseProperty(type, info);
        }

        internal Property AnalyseProperty(Type type, PropertyInfo propertyInfo)
        {
            var property = new Property();
            if (propertyInfo == null)
                throw new ArgumentNullException("propertyInfo", "The argument 'propertyInfo' can not be null.");

            lock (_propertiesLockObject)
            {
                if (_propertiesCache.ContainsKey(type))
                {
                    // Property names are matched case-sensitively. When the type is cached but the
                    // name is missing, property becomes null here.
                    property = _propertiesCache[type].Find(prop => string.Equals(prop.PropertyInfo.Name, propertyInfo.Name));
                    if (property != null)
                        return property;
                }
            }

            var mapAttribute = propertyInfo.GetCustomAttributes(typeof(MappingFieldAttribute), false);
            // Without exactly one MappingFieldAttribute, the result is an empty Property if the
            // type was uncached, or null after a cache miss.
            if (mapAttribute.Length == 1)
            {
                var mapAttrib = mapAttribute[0] as MappingFieldAttribute;
                if (mapAttrib == null)
                    throw new DBException("None public or private properties with MappingField attribute in class {0} found".FormatPlaceHolders(type.FullName));

                if (property == null)
                    property = new Property();

                property.Name = propertyInfo.Name;
                // A blank FieldName falls back to the property name, so a property Amount with no
                // FieldName maps to column Amount.
                property.DBFieldName = (mapAttrib.FieldName.IsNullOrTrimmedEmpty()) ? propertyInfo.Name : mapAttrib.FieldName;
                property.PropertyInfo = propertyInfo;
                property.IsPrimaryKey = mapAttrib.IsPrimaryKey;
                property.OnlyDeserialize = mapAttrib.OnlyDeserialize;
                property.AggregationObject = mapAttrib.AggregationObject;
                // The tags are split on commas without trimming. An IncludeTag of "List, Edit"
                // yields "List" and " Edit", and the second does not equal "Edit".
                property.IncludeTags = (mapAttrib.IncludeTag.IsNullOrTrimmedEmpty()) ? null : mapAttrib.IncludeTag.Split(',');
                property.ExcludeTags = (mapAttrib.ExcludeTag.IsNullOrTrimmedEmpty()) ? null : mapAttrib.ExcludeTag.Split(',');
                property.IsIdentity = mapAttrib.IsIdentity;
                property.CastToSQLType = mapAttrib.CastToSQLType;
            }

            return property;
        }

        /// <summary>
        /// Returns the table name, caching the attribute on the first lookup. A type without a
        /// TableAttribute reaches the DBException below.
        /// </summary>
        internal string AnalyseTableAttribute(Type type)
        {
            lock (_tableLockObject)
            {
                if (_tableAttribCache.ContainsKey(type))
                {
                    return _tableAttribCache[type].TableName;
                }

                var attribs = type.GetCustomAttributes(typeof(TableAttribute), false);
                if (attribs.Length > 0)
                {
                    var attrib = (TableAttribute)attribs[0];
                    if (string.IsNullOrEmpty(attrib.TableName))
                    {
                        // The blank name is replaced on the attribute instance itself, so the
                        // cached entry and all later reads see the class name.
                        attrib.TableName = type.Name;
                    }
                    _tableAttribCache.Add(type, attrib);
                    return attrib.TableName;
                }
            }

            throw new DBException("None TableAttribute defined");
        }

        #endregion

        #region Manipulating of SQL statements

        protected internal string GetFilteringCondition(Filter filter)
        {
            if (filter == null)
                return null;

            switch (filter.FilterType)
            {
                case FilterType.Contains:
                    // The callers write the column name ahead of the condition, so the full-text
                    // predicate on that column follows an IS NOT NULL test of it. The value is
                    // bound as one phrase in double quotes.
                    filter.FilterValue = "\"{0}\"".FormatPlaceHolders(filter.FilterValue);
                    return " IS NOT NULL AND CONTAINS({0}, @{1})".FormatPlaceHolders(filter.FilterName, filter.FilterWhereName);
                case FilterType.Greater:
                    return " > @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.GreaterEqual:
                    return " >= @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.Lesser:
                    return " < @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.LesserEqual:
                    return " <= @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.PartOf:
                    // The wrapping is written back into the Filter, so building a condition twice
                    // from the same Filter wraps it twice. For example, PartOf with "abc" binds
                    // "%abc%" and returns " LIKE @p".
                    filter.FilterValue = "%{0}%".FormatPlaceHolders(filter.FilterValue);
                    return " LIKE @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.StartWith:
                    filter.FilterValue = "{0}%".FormatPlaceHolders(filter.FilterValue);
                    return " LIKE @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.EndWith:
                    filter.FilterValue = "%{0}".FormatPlaceHolders(filter.FilterValue);
                    return " LIKE @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.Not:
                    // A null value cannot be compared with <> or =, so Not and Equal turn into IS
                    // NOT NULL and IS NULL, and no parameter is referenced.
                    if (filter.FilterValue == null)
                    {
                        return " IS NOT NULL";
                    }
                    return " <> @{0}".FormatPlaceHolders(filter.FilterWhereName);
                case FilterType.Equal:
                    if (filter.FilterValue == null)
                    {
                        return " IS NULL";
                    }
                    return " = @{0}".FormatPlaceHolders(filter.FilterWhereName);
                default:
                    // Any other filter type falls back to plain equality.
                    return " = @{0}".FormatPlaceHolders(filter.FilterWhereName);
            }
        }

        protected internal string CreateWhereClause(Type classType, IEnumerable<Filter> filters)
        {
            if (filters == null)
                return null;

            // This runs on the filters before any condition text is built from them.
            Filter.MakeParamsUnique(filters);

            var builder = new StringBuilder();

			// The filters are materialised once, so the two Where passes below do not enumerate
			// the source twice.
			var enumerable = filters as Filter[] ?? filters.ToArray();
	        ORWhereClause(classType, enumerable.Where(filter => filter.Operator == OperatorType.OR), builder);
            ANDWhereClause(classType, enumerable.Where(filter => filter.Operator == OperatorType.AND), builder);
           
            return builder.ToString();
        }

        /// <summary>
        /// Filters sharing an OperatorGroupName are joined by OR inside parentheses, and groups are
        /// joined by AND.
        /// </summary>
        private void ORWhereClause(Type classType, IEnumerable<Filter> filters, StringBuilder queryString)
        {
            if (filters == null)
                return;

            if (queryString == null)
                queryString = new StringBuilder();

            // The builder is checked for existing WHERE text, so that the first written filter
            // either opens the clause or continues it.
            bool inWhereMode = queryString.Length > 0 && queryString.Contains("WHERE");

            var filterGrouped = filters.GroupBy(filter => filter.OperatorGroupName);
            bool firstGroupMode = true;
            foreach (var grp in filterGrouped)
            {
                // A group whose filters are all excluded writes nothing, not even its AND or
                // parentheses.
                if (grp.All(filter => IsExcludeField(classType, filter)))
                    continue;
                // No AND is written before the first non-empty group, because that group opens the
                // WHERE clause.
                if (false == firstGroupMode)
                {
                    queryString.Append(" AND");
                }
                bool firstItemMode = true;
                foreach (var filter in grp)
                {
                    if (!IsExcludeField(classType ,filter))
                    {
                        // The first filter overall opens " WHERE (", and that parenthesis is
                        // closed by the ")" after the loop.
                        if (!inWhereMode)
                        {
                            queryString.Append(" WHERE (");
                            inWhereMode = true;
                            queryString.Append(string.Concat(filter.FilterName, GetFilteringCondition(filter)));
                            firstItemMode = false;
                        }
                        else
                        {
                            // Later groups open their own parenthesis at their first written
                            // filter, and the null first argument leaves out the " OR ".
                            if (firstItemMode)
                            {
                                queryString.Append(" (");
                            }
                            queryString.Append(string.Concat((!firstItemMode) ? " OR " : null, filter.FilterName, GetFilteringCondition(filter)));
                            firstItemMode = false;
                        }
                    }
                }
                queryString.Append(")");
                firstGroupMode = false;
            }
        }

        /// <summary>
        /// Joins every non-excluded AND filter with " AND ". The first one opens the WHERE clause
        /// when the OR pass wrote none.
        /// </summary>
        private void ANDWhereClause(Type classType, IEnumerable<Filter> filters, StringBuilder queryString)
        {
            if (filters == null)
                return;

            bool inWhereMode = queryString.Length > 0 && queryString.Contains("WHERE");

            foreach (var filter in filters)
            {
                if (!IsExcludeField(classType, filter))
                {
                    if (!inWhereMode)
                    {
                        queryString.Append(" WHERE ");
                        inWhereMode = true;
                        queryString.Append(string.Concat(filter.FilterName, GetFilteringCondition(filter)));
                    }
                    else
                    {
                        queryString.Append(string.Concat(" AND ", filter.FilterName, GetFilteringCondition(filter)));
                    }
                }
            }
        }

        protected internal bool IsExcludeField(Property filterProperty)
        {
            return IsExcludeField(filterProperty, _excludeTag);
        }

        /// <summary>
        /// Returns true only for a non-null property with ExcludeTags and a non-blank tag, when any
        /// of its tags equals the tag ignoring case. For example, tags ["Insert","List"] with
        /// "insert" gives true.
        /// </summary>
        public static bool IsExcludeField(Property filterProperty, string excludeTag)
        {
            if (filterProperty == null || filterProperty.ExcludeTags == null || filterProperty.ExcludeTags.Length == 0 || excludeTag.IsNullOrTrimmedEmpty())
                return false;

            return Array.Exists(filterProperty.ExcludeTags, tag => string.Equals(tag, excludeTag, StringComparison.InvariantCultureIgnoreCase));
        }

        protected internal bool IsExcludeField(Type classType, Filter filter)
        {
            // Without an exclude tag the filter is not resolved at all. With one, AnalyseProperty
            // runs and throws when the filter names neither a cached column nor a property.
            if (filter == null || _excludeTag.IsNullOrTrimmedEmpty())
                return false;

            return IsExcludeField(AnalyseProperty(classType, filter));
        }

        #endregion

        #region Create methodes (with default values)

        /// <summary>
        /// The null exclude tag reaches the derived builders, and those that store it into
        /// _excludeTag switch exclusion off for this instance.
        /// </summary>
        public virtual string CreateInsert(Type type, IEnumerable<Property> properties)
        {
            return CreateInsert(type, properties, null);
        }

        public virtual string CreateSelect(Type type, ICollection<Property> properties, IEnumerable<Filter> filters)
        {
            return CreateSelect(type, null, properties, filters);
        }

        public virtual string CreateUpdate(Type type, IEnumerable<Property> properties, IEnumerable<Filter> filters)
        {
            return CreateUpdate(type, properties, filters, null);
        }

        #endregion
    }
}
