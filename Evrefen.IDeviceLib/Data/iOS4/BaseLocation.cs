/*
 * Maps rows of the base_location table, each holding an ID and a path. It offers static lookups by
 * ID, by part of the path, or for all rows, and a scalar query that fetches only the path. Unlike
 * the media classes, it passes no firmware exclude tag to the serializer.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "base_location")]
    internal class BaseLocation : DataBase, ICloneable, ISerialize, IBaseLocation
    {
        [MappingField(IsPrimaryKey = true, IsIdentity = true)]
        public long? ID { get; private set; }

        [MappingField(FieldName = "path")]
        public string Path { get; set; }

        /// <summary>
        /// The constructor is private, so outside code gets instances only through these static
        /// methods or through reflection.
        /// </summary>
        private BaseLocation(IDataAccess manager) : base(manager) { }

        internal static BaseLocation Deserialize(IDataAccess manager, int id)
        {
            return manager.Serializer.Deserialize<BaseLocation>(new Filter("id", id));
        }

        internal static string DeserializeOnlyPath(IDataAccess manager, long id)
        {
            // Runs SQL directly, binding @id from the Filter named id, and returns just the path
            // column without building an object.
            return manager.Store.ExecuteScalarSQL<string>("SELECT path FROM base_location WHERE id = @id", new Filter("id", id));
        }

        internal static BaseLocation[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<BaseLocation>();
        }

        internal static BaseLocation[] DeserializeByPartOfPath(IDataAccess manager, string partOfPath)
        {
            // Matches rows whose Path contains the given text.
            return manager.Serializer.DeserializeArray<BaseLocation>(new Filter("Path", partOfPath, FilterType.PartOf));
        }

        public object Clone() => MemberwiseClone();

        /// <summary>
        /// The copy gets a null ID, while the original keeps its key.
        /// </summary>
        internal BaseLocation CreateNewFromClone()
        {
            var newObj = (BaseLocation)Clone();
            newObj.ID = null;
            return newObj;
        }
    }
}
