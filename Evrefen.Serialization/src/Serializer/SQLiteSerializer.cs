/*
 * Implements the serializer operations with generated SQL text: every query goes through
 * GetDataRowsExecuteSQL, so a tag acts as an exclude tag for the analyzer rather than naming a
 * stored procedure. Reads fetch the rows, call Dispose and map them through the base class. Writes
 * gather parameters in DataAccess.Store, let the analyzer build an INSERT, UPDATE or DELETE
 * statement, run it and then call Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrefen.Serialization.Analyzer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Util;

namespace Evrefen.Serialization.Serializer
{
    public sealed class SQLiteSerializer : AbstractSerializer
    {
        #region Constructor

        public SQLiteSerializer(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        #endregion

        public override T Deserialize<T>(params Filter[] filters)
        {
            return Deserialize<T>(null, filters);
        }

        public override T Deserialize<T>(string tag, params Filter[] filters)
        {
            Type type = typeof(T);

            var dataRows = GetDataRowsExecuteSQL(type, tag, filters);

            // Dispose runs right after the fetch, before the single row is mapped.
            Dispose();
            // No row gives null; more than one is an error listing each filter's name, type and
            // value, so the filters must identify a single row.
            if (dataRows == null || dataRows.Length == 0)
            {
                return null;
            }
            if (dataRows.Length > 1)
            {
                string filterInfo = filters.Aggregate<Filter, string>(null, (current, filter) => "{0}\r\n{1} {2} {3}\r\n".FormatPlaceHolders(current, filter.FilterName, filter.FilterType, filter.FilterValue));

                throw new DBException("The stored procedure with the selected filter params, returns more that one result.\r\nFilter:{0}".FormatPlaceHolders(filterInfo));
            }

            return DeserializeInternal<T>(dataRows[0]);
        }

        public override bool Exists<T>(params Filter[] filters)
        {
            return Exists<T>(null, filters);
        }

        public override bool Exists<T>(string tag, params Filter[] filters)
        {
            Type type = typeof(T);

            // Existence is decided by running the full SELECT and counting its rows, not through
            // IsExistsBySQL.
            var dataRows = GetDataRowsExecuteSQL(type, tag, filters);

            Dispose();
            return dataRows != null && dataRows.Length != 0;
        }

        public override List<T> DeserializeList<T>(params Filter[] filters)
        {
            T[] tArray = DeserializeArray<T>(filters);
            return tArray == null ? null : tArray.ToList();
        }

        public override List<T> DeserializeList<T>(string tag, params Filter[] filters)
        {
            T[] tArray = DeserializeArray<T>(tag, filters);
            return tArray == null ? null : tArray.ToList();
        }

        public override List<T> DeserializeList<T>(DataSet dataSet)
        {
            // Only this overload can get a null array, when the data set is null; the list is then
            // null too.
            T[] tArray = DeserializeArray<T>(dataSet);
            return tArray == null ? null : tArray.ToList();
        }

        public override T[] DeserializeArray<T>(params Filter[] filters)
        {
            return DeserializeArray<T>(null, filters);
        }

        public override T[] DeserializeArray<T>(string tag, params Filter[] filters)
        {
            var dataRows = GetDataRowsExecuteSQL(typeof(T), tag, filters);

            return DeserializeArrayInternal<T>(dataRows);
        }

        public override T[] DeserializeArray<T>(DataSet dataSet)
        {
            // A null set gives null, while a set without rows gives an empty array.
            if (dataSet == null)
            {
                return null;
            }

            var dataRows = GetDataRowsFromDataSet(dataSet);

            return DeserializeArrayInternal<T>(dataRows);

        }

        public override void Serialize<T>(T classObject)
        {
            Serialize(classObject, SerializationMode.Auto);
        }

        public override void Serialize<T>(T classObject, string tag)
        {
            Serialize(classObject, tag, SerializationMode.Auto);
        }

        public override void Serialize<T>(T classObject, SerializationMode mode)
        {
            Serialize(classObject, null, mode);
        }

        public override void Serialize<T>(T classObject, string tag, SerializationMode mode)
        {
            Type type = typeof(T);

            var properties = DataAccess.Analyzer.AnalyseProperties(type);
            var primaryProperties = new List<Filter>();
            Property identity = null;
            if (properties == null)
            {
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(type));
            }

            // The PreSerialization hook runs before the insert or update decision, so it can
            // change the key that CheckIfInsert inspects.
            Invoker.InvokeMethod(classObject, typeof(PreSerializationAttribute));
            
            // Auto decides from the key value through CheckIfInsert; otherwise only the Insert
            // mode inserts and every other mode updates.
            bool isInsert = mode == SerializationMode.Auto 
                ? CheckIfInsert(classObject)
                : mode == SerializationMode.Insert;

            // Clears parameters left in the store by earlier calls before this object's values are
            // added.
            DataAccess.Store.ClearParameter();

            foreach (Property property in properties)
            {
                if (property == null)
                {
                    continue;
                }

                // Key values are collected before the identity check, so an identity key still
                // serves as an update filter.
                if (property.IsPrimaryKey)
                {
                    primaryProperties.Add(new Filter(property.DBFieldName, property.PropertyInfo.GetValue(classObject, null)));
                }

                // On insert the identity column is not sent, and its value is filled in
                // afterwards; on update it goes through the normal checks below.
                if (isInsert && property.IsIdentity)
                {
                    identity = property;
                    continue;
                }

                // Fields marked OnlyDeserialize, aggregated objects and tag-excluded fields are
                // never written.
                if (property.OnlyDeserialize 
                    || property.AggregationObject 
                    || AbstractAnalyzer.IsExcludeField(property, tag))
                {
                    continue;
                }

                DataAccess.Store.AddParameter(property.DBFieldName, property.PropertyInfo.PropertyType, property.PropertyInfo.GetValue(classObject, null));
            }

            if (isInsert)
            {
                // The collected key filters serve only the update path, so they are dropped on
                // insert.
                primaryProperties.Clear();
                string sqlStatement = DataAccess.Analyzer.CreateInsert(type, properties, tag);

                object insertId;
                DataAccess.Store.Insert<object>(sqlStatement, out insertId);

                // The id returned by the insert is converted to the identity property's type and
                // written back, e.g. a new Customer with Id 0 holds its generated Id after the
                // call.
                if (identity != null)
                {
                    identity.PropertyInfo.SetValue(
                        classObject, 
                        ValueConverter.Convert(identity, insertId), 
                        null);
                }
            }
            else
            {
                // The key filters go to both CreateUpdate and Update, so the statement targets the
                // row with the object's current key values.
                string sqlStatement = DataAccess.Analyzer.CreateUpdate(type, properties, primaryProperties, tag);

                DataAccess.Store.Update(sqlStatement, primaryProperties);
            }

            Invoker.InvokeMethod(classObject, typeof(PostSerializationAttribute));
            Dispose();
        }

        /// <summary>
        /// Deletes by every primary key column, so with a composite key only the row holding all
        /// of the entity's key values is removed.
        /// </summary>
        public override void Destroy<T>(T classObject)
        {
            Type type = typeof (T);
            
            var properties = DataAccess.Analyzer.AnalyseProperties(type);
            if (properties == null)
            {
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(type));
            }
            
            var filters = new List<Filter>();
            foreach (Property property in properties)
            {
                if (property == null || !property.IsPrimaryKey)
                {
                    continue;
                }

                // Key values come from the object's current state, not from the values it was
                // loaded with.
                filters.Add(new Filter(property.DBFieldName, property.PropertyInfo.GetValue(classObject, null)));
            }

            string sqlStatement = DataAccess.Analyzer.CreateDelete(type, filters);

            DataAccess.Store.Delete(sqlStatement, filters);
            
            Dispose();
        }
    }
}
