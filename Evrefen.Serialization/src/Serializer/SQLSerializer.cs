/*
 * Maps objects to stored procedure calls. Reads run a procedure chosen from the type and tag and
 * turn each returned row into an object through DeserializeInternal. Writes stage property values
 * as parameters on DataAccess.Store and then run an insert, update or delete procedure, wrapped by
 * the pre- and post-serialization hooks. Property metadata comes from DataAccess.Analyzer, and the
 * working methods call Dispose once their data has been fetched or stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Util;

namespace Evrefen.Serialization.Serializer
{
    public sealed class SQLSerializer : AbstractSerializer
    {
        public SQLSerializer(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// deserialize single object - prop name is the key
        /// </summary>
        public override T Deserialize<T>(params Filter[] filters)
        {
           return Deserialize<T>(null, filters);
        }

        public override T Deserialize<T>(string tag, params Filter[] filters)
        {
            var dataRows = GetDataRowsExecuteSP(typeof(T), tag, false, filters);

            // Dispose is called right after fetching, so the checks and the conversion below work
            // only on the array that was already returned.
            Dispose();

            // No rows gives default(T), which is null for classes and zero values for structs.
            if (dataRows == null || dataRows.Length == 0)
                return default(T);

            if (dataRows.Length > 1)
            {
                // Folds the filters into name=value lines for the error message, feeding each
                // step's text into the next, with null as the starting text.
                var message = filters.Aggregate((string) null,
                                                (current, filter) =>
                                                "{0}\r\n{1}={2}\r\n".FormatPlaceHolders(current, filter.FilterName,
                                                                                        filter.FilterValue));

                throw new DBException(
                    "The stored procedure with the selected filter params, returns more that one result.\r\nFilter:{0}"
                        .FormatPlaceHolders(message));
            }

            return DeserializeInternal<T>(dataRows[0]);
        }

        public override bool Exists<T>(params Filter[] filters)
        {
            return Exists<T>(null, filters);
        }

        public override bool Exists<T>(string tag, params Filter[] filters)
        {
            var type = typeof(T);
            var isExists = IsExistsBySP(type,tag, filters);

            Dispose();

            return isExists;
        }

        public override List<T> DeserializeList<T>(params Filter[] filters)
        {
            return DeserializeList<T>(null, filters);
        }

        public override List<T> DeserializeList<T>(string tag, params Filter[] filters)
        {
            // A null array from DeserializeArray becomes an empty list instead of null.
            return (DeserializeArray<T>(tag, filters) ?? new T[0]).ToList();
        }

        public override List<T> DeserializeList<T>(DataSet dataSet)
        {
            return (DeserializeArray<T>(dataSet) ?? new T[0]).ToList();
        }

        public override T[] DeserializeArray<T>(params Filter[] filters)
        {
            return DeserializeArray<T>(null, filters);
        }

        public override T[] DeserializeArray<T>(string tag, params Filter[] filters)
        {
            var type = typeof(T);

            var dataRows = GetDataRowsExecuteSP(type, tag, true, filters);

            // Rows are converted in order, so each array index matches the row's position in the
            // result.
            var dataSetArr = new T[dataRows.Length];

            for (int i = 0; i < dataRows.Length; i++)
                dataSetArr[i] = DeserializeInternal<T>(dataRows[i]);

            // Runs only after every row is converted, so an exception from DeserializeInternal
            // leaves this call skipped.
            Dispose();

            return dataSetArr;
        }

        /// <summary>
        /// deserialize array where passed dataset is from previous handlecall
        /// </summary>
        public override T[] DeserializeArray<T>(DataSet dataSet)
        {
            // Returns null here without calling Dispose, and DeserializeList turns that null into
            // an empty list.
            if (dataSet == null)
                return null;

            var dataRows = GetDataRowsFromDataSet(dataSet);

            var dataSetArr = new T[dataRows.Length];

            for (int i = 0; i < dataRows.Length; i++)
                dataSetArr[i] = DeserializeInternal<T>(dataRows[i]);

            Dispose();

            return dataSetArr;
        }


        public override void Serialize<T>(T classObject)
        {
            // These overloads default the mode to Upsert and the tag to null.
            Serialize(classObject, SerializationMode.Upsert);
        }

        public override void Serialize<T>(T classObject, string tag)
        {
            Serialize(classObject, tag, SerializationMode.Upsert);
        }

        public override void Serialize<T>(T classObject, SerializationMode mode)
        {
            Serialize(classObject, null, mode);
        }

        public override void Serialize<T>(T classObject, string tag, SerializationMode mode)
        {
            var type = typeof(T);

            var arrProps = DataAccess.Analyzer.AnalyseProperties(type);
            var propFilters = new List<Filter>();

            // A null property list fails the call before any hook runs or any parameter is staged.
            if (arrProps == null)
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(type));

            // The hook runs before any values are read, so changes it makes to the object are the
            // ones stored.
            Invoker.InvokeMethod(classObject, typeof(PreSerializationAttribute));

            var aEnumerator = arrProps.GetEnumerator();
            Property identityProperty = null;
            // Upsert lets CheckIfInsert decide from the object itself; otherwise Insert means
            // insert and any other mode means update.
            bool isInsert = mode == SerializationMode.Upsert ? CheckIfInsert(classObject) : mode == SerializationMode.Insert;

            while (aEnumerator.MoveNext())
            {
                Property prop = aEnumerator.Current;

                // Key values go into the filter list instead of being staged as parameters, and
                // the last key found becomes identityProperty.
                if (prop.IsPrimaryKey)
                {
                    identityProperty = prop;

                    propFilters.Add(new Filter(prop.Name, prop.PropertyInfo.GetValue(classObject, null)));
                }
                else if (!prop.OnlyDeserialize && !prop.AggregationObject && !Analyzer.AbstractAnalyzer.IsExcludeField(prop, tag))
                    DataAccess.Store.AddParameter(prop.DBFieldName, prop.PropertyInfo.PropertyType, prop.PropertyInfo.GetValue(classObject, null));
            }

            if (isInsert)
            {
                // A Guid key makes the identity come back as Guid; every other case, including
                // having no key at all, reads it back as int.
                if (identityProperty != null && identityProperty.PropertyInfo.PropertyType == typeof(Guid))
                    SerializeInternal<T, Guid>(propFilters, identityProperty, GetInsertStoredProcedureName(type, tag), classObject);
                else
                    SerializeInternal<T, int>(propFilters, identityProperty, GetInsertStoredProcedureName(type, tag), classObject);
            }
            else
                DataAccess.Store.ExecuteStoredProcedure(GetUpdateStoredProcedureName(type, tag), propFilters);

            // Runs after the store call, so on insert the new identity is already set on the
            // object.
            Invoker.InvokeMethod(classObject, typeof(PostSerializationAttribute));

            Dispose();
        }

        private void SerializeInternal<T1,T2>(IList<Filter> filters, Property identityProperty, string storedProcedure, T1 classObject)
        {
            // The key filters are dropped for insert, so only the staged parameters are sent; the
            // new key comes back through the out value.
            filters.Clear();

            T2 identityValue;

            DataAccess.Store.ExecuteStoredProcedure(storedProcedure, filters, true, out identityValue);

            // With no key property the returned identity value is simply discarded.
            if (identityProperty != null)
                identityProperty.PropertyInfo.SetValue(classObject, identityValue, null);
        }

        public override void Destroy<T>(T classObject)
        {
            var type = typeof (T);
            var arrProps = DataAccess.Analyzer.AnalyseProperties(type);
            var propFilters = new List<Filter>();

            if (arrProps == null)
                throw new DBException("None properties with serialization attributes in {0} found.".FormatPlaceHolders(type));

            var aEnumerator = arrProps.GetEnumerator();

            while (aEnumerator.MoveNext())
            {
                Property prop = aEnumerator.Current;

                // The loop stops at the first primary key, so with several keys only the first one
                // becomes a delete filter.
                if (prop.IsPrimaryKey)
                {
                    propFilters.Add(new Filter(prop.Name, prop.PropertyInfo.GetValue(classObject, null)));
                    break;
                }
            }

            // With no key property the delete procedure gets an empty filter list; unlike insert
            // and update, the name here is resolved without a tag.
            DataAccess.Store.ExecuteStoredProcedure(GetDeleteStoredProcedureName(type), propFilters);

            Dispose();
        }
    }
}
