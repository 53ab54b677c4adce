/*
 * Maps database result rows onto objects through reflection and builds the names of per-table
 * stored procedures, leaving the concrete query and write operations to derived serializers. Rows
 * are fetched by GetDataRowsInternal, or checked by IsExists, and both record the current tag in
 * shared fields. DeserializeInternal then reads those fields through IncludesTag and ExcludesTag
 * to decide which properties to fill, so a fetch must come before the mapping of its rows. Each
 * mapped column is converted by ValueConverter and written to its property, and aggregated objects
 * are rebuilt recursively from prefixed columns of the same row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Evrefen.Serialization.Analyzer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Util;

namespace Evrefen.Serialization.Serializer
{
    public abstract class AbstractSerializer : IDisposable
    {
        #region Fields and Properties

        /// <summary>
        /// Suffixes appended to the table name from AnalyseTableAttribute, optionally with a tag in
        /// between, e.g. table Customer and tag Web give Customer_Web_GetProperties.
        /// </summary>
        private const string INSERT_SP_POSTFIX = "_Insert";
        private const string UPDATE_SP_POSTFIX = "_Update";
        private const string DELETE_SP_POSTFIX = "_Delete";
        private const string SELECT_SP_POSTFIX = "_GetProperties";
        private const string EXISTS_SP_POSTFIX = "_Exists";
        private const string SELECT_LIST_SP_POSTFIX = "_List_GetProperties";

        private readonly IDataAccess _dataAccess;

        /// <summary>
        /// StoredProcedureTag is used to select the attributes with the selected tag
        /// </summary>
        private string _storedProcedureTag;

        /// <summary>
        /// ExcludeTag is used to exclude attributes from the select statement with the selected tag
        /// </summary>
        private string _excludeTag;

        protected IDataAccess DataAccess
        {
            get { return _dataAccess; }
        }

        #endregion

        #region Constructor

        protected AbstractSerializer(IDataAccess dataAccess)
        {
            // Every name, query and row mapping goes through the Analyzer and Store of this
            // object, so a serializer cannot work without it.
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess", "The parameter dataAccess cannot be null");
            }

            _dataAccess = dataAccess;
        }

        #endregion

        #region InnerOperations

        /// <summary>
        /// Decides insert versus update from the first primary key property only, returning as soon
        /// as that one is checked. A key still holding its type's default (0 for an int, null for a
        /// reference type) means insert, so Id = 0 gives true and Id = 42 gives false. A type with
        /// no primary key returns false and is treated as an update.
        /// </summary>
        protected internal bool CheckIfInsert<T>(T classObject)
        {
            foreach (Property primaryProperty in
                _dataAccess.Analyzer.AnalyseProperties(typeof (T)).Where(prop1 => prop1.IsPrimaryKey))
            {
                object currentValue = primaryProperty.PropertyInfo.GetValue(classObject, null);
                object defaultValue = DefaultValue(primaryProperty);

                if (currentValue != null && defaultValue != null)
                {
                    return currentValue.Equals(defaultValue);
                }
                if (currentValue == null && defaultValue == null)
                {
                    return true;
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// Value types get their zero-initialized instance, e.g. 0 or DateTime.MinValue; reference
        /// types and missing metadata give null.
        /// </summary>
        private static object DefaultValue(Property property)
        {
            return property == null || property.PropertyInfo == null || !property.PropertyInfo.PropertyType.IsValueType
                       ? null
                       : Activator.CreateInstance(property.PropertyInfo.PropertyType);
        }

        public string GetInsertStoredProcedureName(Type targetType)
        {
            return GetInsertStoredProcedureName(targetType, null);
        }

        /// <summary>
        /// A tag for which IsNullOrTrimmedEmpty holds yields Table_Insert; any other tag is placed
        /// between table name and suffix, so Customer with tag Web gives Customer_Web_Insert.
        /// </summary>
        public string GetInsertStoredProcedureName(Type targetType, string tag)
        {
            return tag.IsNullOrTrimmedEmpty()
                       ? _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + INSERT_SP_POSTFIX
                       : string.Format("{0}_{1}{2}", _dataAccess.Analyzer.AnalyseTableAttribute(targetType), tag, INSERT_SP_POSTFIX);
        }

        public string GetUpdateStoredProcedureName(Type targetType)
        {
            return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + UPDATE_SP_POSTFIX;
        }

        public string GetUpdateStoredProcedureName(Type targetType, string tag)
        {
            return tag.IsNullOrTrimmedEmpty()
                       ? _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + UPDATE_SP_POSTFIX
                       : string.Format("{0}_{1}{2}", _dataAccess.Analyzer.AnalyseTableAttribute(targetType), tag, UPDATE_SP_POSTFIX);
        }

        public string GetDeleteStoredProcedureName(Type targetType)
        {
            return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + DELETE_SP_POSTFIX;
        }

        /// <summary>
        /// Besides building the name, this stores the tag in _storedProcedureTag, which later
        /// decides the IncludesTag and ExcludesTag results during mapping. Only a null or empty tag
        /// gives the untagged form; unlike the insert and update builders, a whitespace tag is
        /// inserted as it stands.
        /// </summary>
        public string GetSelectStoredProcedureName(Type targetType, string storedProcedureTag)
        {
            _storedProcedureTag = storedProcedureTag;

            if (storedProcedureTag == null || string.IsNullOrEmpty(storedProcedureTag))
            {
                return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + SELECT_SP_POSTFIX;
            }

            return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + "_" + storedProcedureTag + SELECT_SP_POSTFIX;
        }

        public string GetExistsStoredProcedureName(Type targetType, string storedProcedureTag)
        {
            _storedProcedureTag = storedProcedureTag;

            if (storedProcedureTag == null || string.IsNullOrEmpty(storedProcedureTag))
            {
                return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + EXISTS_SP_POSTFIX;
            }

            return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + "_" + storedProcedureTag + EXISTS_SP_POSTFIX;
        }

        /// <summary>
        /// Stores the tag in the same way; the list procedure gets the _List_GetProperties suffix,
        /// e.g. Customer_List_GetProperties or Customer_Web_List_GetProperties.
        /// </summary>
        public string GetListSelectStoredProcedureName(Type targetType, string storedProcedureTag)
        {
            _storedProcedureTag = storedProcedureTag;

            if (storedProcedureTag == null || string.IsNullOrEmpty(storedProcedureTag))
            {
                return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + SELECT_LIST_SP_POSTFIX;
            }

            return _dataAccess.Analyzer.AnalyseTableAttribute(targetType) + "_" + storedProcedureTag + SELECT_LIST_SP_POSTFIX;
        }

        /// <summary>
        /// A null row array yields an empty array rather than null. On the non-null path Dispose
        /// runs once, after every row is mapped.
        /// </summary>
        protected internal T[] DeserializeArrayInternal<T>(DataRow[] dataRows)
        {
            if (dataRows == null)
            {
                return new T[0];
            }

            var returnArray = new T[dataRows.Length];
            for (int i = 0; i < dataRows.Length; i++)
            {
                returnArray[i] = DeserializeInternal<T>(dataRows[i]);
            }

            Dispose();
            return returnArray;
        }

        /// <summary>
        /// The row is mapped with no column prefix, so top-level properties read columns named
        /// exactly as their DBFieldName.
        /// </summary>
        protected internal T DeserializeInternal<T>(DataRow dataRow)
        {
            return (T)DeserializeInternal(typeof(T), dataRow, null);
        }

        private object DeserializeInternal(Type objectType, DataRow dataRow, string paramPrefix)
        {
            // A null row returns a bare object, not an instance of objectType.
            if (dataRow == null)
            {
                return new object();
            }

            // The mapped type must have a constructor taking an IDataAccess, which receives this
            // serializer's DataAccess; a null result from Invoker is reported as a missing
            // constructor.
            object[] @params = { DataAccess };
            object classObject = Invoker.InvokeConstructor(objectType, @params);
            if (classObject == null)
            {
                throw new TargetParameterCountException(
                    "The class {0} cannot be initializing. The class must contains a constructor with IDataAccess object as param.".FormatPlaceHolders(objectType));
            }

            // The PreDeserialization hook runs before any property is set and the
            // PostDeserialization hook after all of them.
            Invoker.InvokeMethod<object>(classObject, typeof(PreDeserializationAttribute));

            foreach (Property property in DataAccess.Analyzer.AnalyseProperties(objectType))
            {
                // Properties not selected by the current tag state keep whatever value the
                // constructor gave them.
                if (property == null || !IncludesTag(property) || ExcludesTag(property))
                {
                    continue;
                }
                
                string paramName;
                if (property.DBFieldName != null)
                {
                    // An aliased field maps to the text after the last "as ": "c.Name AS CustName"
                    // is lowercased to "c.name as custname", split into "c.name " and "custname",
                    // and the column read is the prefix plus "custname".
                    if (property.DBFieldName.Contains(" as ") || property.DBFieldName.Contains(" AS "))
                    {
                        string[] parsPrefix = property.DBFieldName.ToLower().Split(new [] { "as " }, StringSplitOptions.None);
                        paramName = "{0}{1}".FormatPlaceHolders(paramPrefix, parsPrefix[parsPrefix.Length - 1]);
                    }
                    else
                    {
                        paramName = "{0}{1}".FormatPlaceHolders(paramPrefix, property.DBFieldName);
                    }
                }
                else
                {
                    paramName = "{0}{1}".FormatPlaceHolders(paramPrefix, property.DBFieldName);
                }

                // Aggregated objects are not read from one column; they are rebuilt from the same
                // row using columns prefixed with this property's column name and a $.
                if (property.AggregationObject)
                {
                    // The row must carry a paramName$$Exists column; any value that does not parse
                    // to the integer 1 (null, DBNull, 0) leaves the property unset.
                    string paramNameExists = "{0}$$Exists".FormatPlaceHolders(paramName);
                    if (!dataRow.Table.Columns.Contains(paramNameExists))
                    {
                        throw new MissingFieldException("The stored procedure returns not the {0}$$Exists value".FormatPlaceHolders(property.DBFieldName));
                    }

                    object objectExists = dataRow[paramNameExists];
                    
                    int exists;
                    if (objectExists == null || !int.TryParse(objectExists.ToString(), out exists) || exists != 1)
                    {
                        continue;
                    }

                    var maskingDataTable = new DataTable();
                    maskingDataTable.ImportRow(dataRow);
                    for (int i = 0; i < maskingDataTable.Columns.Count; i++)
                    {
                        DataColumn maskingColumn = maskingDataTable.Columns[i];
                        if (maskingColumn.ColumnName != null 
                            && !maskingColumn.ColumnName.Equals(paramName, StringComparison.InvariantCultureIgnoreCase)
                            && maskingColumn.ColumnName.StartsWith(paramName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        maskingDataTable.Columns.Remove(maskingColumn);
                    }

                    // Recurses with the prefix paramName$, so the Street field of an Address
                    // aggregate is read from column Address$Street, and deeper levels stack
                    // further prefixes.
                    object propertyValue = DeserializeInternal(property.PropertyInfo.PropertyType, dataRow, "{0}$".FormatPlaceHolders(paramName));
                    try
                    {
                        property.PropertyInfo.SetValue(classObject, propertyValue, null);
                    }
                    catch (Exception exception)
                    {
                        throw new TargetException("The value '{0}' can not be set in target '{1}' of class '{2}'".FormatPlaceHolders(propertyValue, property.Name, classObject), exception);
                    }

                    continue;
                }

                // Every selected scalar property must find its column in the result; a missing one
                // aborts with an exception carrying transaction and row error state for diagnosis.
                if (!dataRow.Table.Columns.Contains(paramName))
                {
                    throw new DBException("The serializer will be create the object '{0}' with values of the data table '{1}', but the mapping field '{2}' were not found in the data row. IDataAccess info: Transaction open: {3}; DataRowHasErrors: {4}; DataRowError: {5}; DataTableHasErrors: {6}".FormatPlaceHolders(objectType, dataRow.Table.TableName, paramName, DataAccess.Store.IsTransactionStarted, dataRow.HasErrors, dataRow.RowError, dataRow.Table.HasErrors));
                }

                object value = dataRow[paramName];
                object convertedValue;
                try
                {
                    // Overflow during conversion is rethrown with the raw value and target named;
                    // other conversion exceptions pass through unchanged.
                    convertedValue = ValueConverter.Convert(property, value);
                }
                catch (OverflowException exception)
                {
                    throw new OverflowException("The value '{0}' is to large or to small for the target '{1}' in class '{2}'".FormatPlaceHolders(value, property.Name, classObject), exception);
                }

                try
                {
                    property.PropertyInfo.SetValue(classObject, convertedValue, null);
                }
                catch (Exception exception)
                {
                    throw new TargetException("The value '{0}' can not be set in target '{1}' of class '{2}'".FormatPlaceHolders(value, property.Name, classObject), exception);
                }
            }

            Invoker.InvokeMethod<object>(classObject, typeof(PostDeserializationAttribute));
            return classObject;
        }

        protected internal DataRow[] GetDataRowsExecuteSQL(Type targetType, params Filter[] filters)
        {
            return GetDataRowsExecuteSQL(targetType, null, filters);
        }

        /// <summary>
        /// Here the string is passed on as an exclude tag for the generated SELECT, not as a stored
        /// procedure tag.
        /// </summary>
        protected internal DataRow[] GetDataRowsExecuteSQL(Type targetType, string excludeTag, params Filter[] filters)
        {
            return GetDataRowsInternal(targetType, excludeTag, false, CommandType.Text, filters);
        }

        protected internal DataRow[] GetDataRowsExecuteSP(Type targetType, bool listRequired, params Filter[] filters)
        {
            return GetDataRowsInternal(targetType, null, listRequired, CommandType.StoredProcedure, filters);
        }

        protected internal DataRow[] GetDataRowsExecuteSP(Type targetType, string storedProcedureTag, bool listRequired, params Filter[] filters)
        {
            return GetDataRowsInternal(targetType, storedProcedureTag, listRequired, CommandType.StoredProcedure, filters);
        }

        /// <summary>
        /// The tag's meaning depends on commandType. For stored procedures it selects a tagged
        /// procedure name and drives IncludesTag; for text commands it becomes the exclude tag and
        /// the procedure tag is cleared, so only exclude tags filter properties.
        /// </summary>
        private DataRow[] GetDataRowsInternal(Type targetType, string tag, bool listRequired, CommandType commandType, params Filter[] filters)
        {
            if (DataAccess.Analyzer.AnalyseProperties(targetType) == null)
            {
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(targetType));
            }

            DataSet dataSet;
            if (commandType == CommandType.StoredProcedure)
            {
                _storedProcedureTag = tag;
                // listRequired picks the _List_GetProperties procedure over _GetProperties; the
                // filters go to the store together with the name.
                dataSet = listRequired
                              ? DataAccess.Store.ExecuteStoredProcedure(GetListSelectStoredProcedureName(targetType, tag), filters)
                              : DataAccess.Store.ExecuteStoredProcedure(GetSelectStoredProcedureName(targetType, tag), filters);
            }
            else
            {
                _excludeTag = tag;
                _storedProcedureTag = null;
                ICollection<Property> properties = DataAccess.Analyzer.AnalyseProperties(targetType);
                string sqlStatement = DataAccess.Analyzer.CreateSelect(targetType, tag, properties, filters);

                // This empty check runs after CreateSelect has already been called with the empty
                // collection.
                if (properties.Count == 0)
                {
                    throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(targetType));
                }

                dataSet = DataAccess.Store.ExecuteSQL(sqlStatement, filters);
            }

            if(dataSet != null)
            {
                // With CaseSensitive false, string comparisons within the result's tables ignore
                // case.
                dataSet.CaseSensitive = false;
            }

            return GetDataRowsFromDataSet(dataSet);
        }

        protected internal bool IsExistsBySP(Type targetType, string tag, params Filter[] filters)
        {
            return IsExists(targetType, tag, CommandType.StoredProcedure, filters);
        }

        protected internal bool IsExistsBySQL(Type targetType, string tag, params Filter[] filters)
        {
            return IsExists(targetType, tag, CommandType.Text, filters);
        }

        /// <summary>
        /// Tag handling matches GetDataRowsInternal, except that the text path leaves
        /// _storedProcedureTag as it was. The result is a scalar converted to bool by the store,
        /// from either the _Exists procedure or the generated SELECT.
        /// </summary>
        private bool IsExists(Type targetType, string tag, CommandType commandType, params Filter[] filters)
        {
            if (DataAccess.Analyzer.AnalyseProperties(targetType) == null)
            {
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(targetType));
            }

            bool exists;
            if (commandType == CommandType.StoredProcedure)
            {
                _storedProcedureTag = tag;
                exists = DataAccess.Store.ExecuteScalarStoredProcedure<bool>(GetExistsStoredProcedureName(targetType, tag), filters);
            }
            else
            {
                _excludeTag = tag;
                ICollection<Property> properties = DataAccess.Analyzer.AnalyseProperties(targetType);
                string sqlStatement = DataAccess.Analyzer.CreateSelect(targetType, tag, properties, filters);

                if (properties.Count == 0)
                {
                    throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(targetType));
                }

                exists = DataAccess.Store.ExecuteScalarSQL<bool>(sqlStatement, filters);
            }

            return exists;
        }

        /// <summary>
        /// Only the first table of the set is read; a null set, no tables or no rows give an empty
        /// array, never null. The rows are copied into a new array, which holds the same DataRow
        /// objects.
        /// </summary>
        protected internal DataRow[] GetDataRowsFromDataSet(DataSet dataSet)
        {
            if (dataSet == null || dataSet.Tables.Count == 0
                || dataSet.Tables[0].Rows == null || dataSet.Tables[0].Rows.Count == 0)
            {
                return new DataRow[0];
            }

            var dataRows = new DataRow[dataSet.Tables[0].Rows.Count];
            dataSet.Tables[0].Rows.CopyTo(dataRows, 0);

            return dataRows;
        }

        /// <summary>
        /// A property with no include tags is always included. Otherwise one of its tags must equal
        /// _storedProcedureTag, ignoring case; with no procedure tag set, string.Equals matches
        /// only a null entry. So a property tagged Web is skipped on an untagged fetch and filled
        /// when the tag is web.
        /// </summary>
        private bool IncludesTag(Property property)
        {
            return property == null
                       || property.IncludeTags == null
                       || property.IncludeTags.Length == 0
                       || Array.Exists(property.IncludeTags, tag => string.Equals(tag, _storedProcedureTag, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// A set procedure tag takes precedence: only it is matched and _excludeTag is ignored.
        /// Without one, the property is excluded when one of its exclude tags equals _excludeTag
        /// ignoring case, and properties without exclude tags are never excluded here.
        /// </summary>
        private bool ExcludesTag(Property property)
        {
            if (property == null
                || property.ExcludeTags == null
                || property.ExcludeTags.Length == 0)
            {
                return false;
            }

            if (!_storedProcedureTag.IsNullOrTrimmedEmpty())
            {
                return Array.Exists(property.ExcludeTags, tag => string.Equals(tag, _storedProcedureTag, StringComparison.InvariantCultureIgnoreCase));
            }

            return !_excludeTag.IsNullOrTrimmedEmpty()
                   && Array.Exists(property.ExcludeTags, tag => string.Equals(tag, _excludeTag, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion

        #region Operations

        public abstract T Deserialize<T>(params Filter[] filters) where T : class;

        public abstract T Deserialize<T>(string tag, params Filter[] filters) where T : class;

        public abstract bool Exists<T>(params Filter[] filters);

        public abstract bool Exists<T>(string tag, params Filter[] filters);

        public abstract List<T> DeserializeList<T>(params Filter[] filters) where T : class;

        public abstract List<T> DeserializeList<T>(string tag, params Filter[] filters) where T : class;

        public abstract T[] DeserializeArray<T>(params Filter[] filters) where T : class;

        public abstract T[] DeserializeArray<T>(string tag, params Filter[] filters) where T : class;

        public abstract T[] DeserializeArray<T>(DataSet dataSet) where T : class;

        public abstract List<T> DeserializeList<T>(DataSet dataSet) where T : class;

        public abstract void Serialize<T>(T classObject) where T : class;

        public abstract void Serialize<T>(T classObject, string tag) where T : class;

        public abstract void Serialize<T>(T classObject, string tag, SerializationMode mode) where T : class;

        public abstract void Serialize<T>(T classObject, SerializationMode mode) where T : class;

        public abstract void Destroy<T>(T classObject) where T : class;

        #endregion

        #region Destructor

        /// <summary>
        /// DeserializeArrayInternal and the derived operations call this after a query or write, so
        /// an override runs after each such operation, not only when the owner disposes the
        /// serializer.
        /// </summary>
        public virtual void Dispose()
        {
            //Only that derived classes use this method
        }

        #endregion
    }
}
