/*
 * Maps rows of the location_kind table, each a kind string with an id, and loads them through the
 * manager's serializer: all rows, one row by id, or the rows whose Kind contains any of several
 * fragments. CreateNewFromClone gives a copy without an id.
 */
using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "location_kind")]
    internal class MediaFileKind : DataBase, IMediaFileKind, ICloneable
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [MappingField(IsPrimaryKey = true, FieldName = "location_kind_id")]
        public long? ID { get; private set; }
        [MappingField]
        public string Kind { get; set; }

        internal MediaFileKind(IDataAccess manager)
            : base(manager)
        {
        }

        #region Deserialization

        /// <summary>
        /// Deserializes this instance.
        /// </summary>
        /// <returns>Data.MediaFileKind[].</returns>
        internal static MediaFileKind[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaFileKind>();
        }

        /// <summary>
        /// Deserializes the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Data.MediaFileKind.</returns>
        internal static MediaFileKind Deserialize(IDataAccess manager, long id)
        {
            return
                manager.Serializer.Deserialize<MediaFileKind>(new Filter("location_kind_id", id));
        }

        internal static MediaFileKind[] DeserializeByPartOfPath(IDataAccess manager, params string[] partOfPath)
        {
            // One filter per fragment, each a partial match joined with OR, so a kind matching any
            // fragment is returned; a null array throws NullReferenceException here.
            Filter[] filters = new Filter[partOfPath.Length];
            for (int i = 0; i < partOfPath.Length; i++)
            {
                filters[i] = new Filter("Kind", partOfPath[i], FilterType.PartOf, OperatorType.OR);
            }

            return manager.Serializer.DeserializeArray<MediaFileKind>(filters);
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            return MemberwiseClone();
        }

        public MediaFileKind CreateNewFromClone()
        {
            MediaFileKind newClone = (MediaFileKind)Clone();
            // ID has a private setter, so only code inside this class, such as this line, can
            // clear it; the copy then carries no primary key.
            newClone.ID = null;

            return newClone;
        }

        #endregion
    }
}
