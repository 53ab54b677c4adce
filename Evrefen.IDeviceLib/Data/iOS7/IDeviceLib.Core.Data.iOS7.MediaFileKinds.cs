/*
 * Reads rows of the location_kind table as MediaFileKind objects but never writes them back,
 * because Serialize throws. The static Deserialize overloads fetch every kind, one kind by key, or
 * the kinds whose Kind matches any of several path fragments. CreateNewFromClone returns a shallow
 * copy with its key cleared.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Serializer;
using System;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "location_kind")]
    class MediaFileKind : DataBase, IMediaFileKind, ICloneable, ISerialize
    {
        [MappingField(IsPrimaryKey = true, FieldName = "location_kind_id")]
        public long? ID
        {
            get;
            private set;
        }

        [MappingField]
        public String Kind
        {
            get;
            set;
        }

        internal MediaFileKind(IDataAccess manager)
            : base(manager)
        {
        }

        internal static MediaFileKind[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaFileKind>();
        }

        internal static MediaFileKind Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<MediaFileKind>(
                new Filter("location_kind_id", id));
        }

        /// <summary>
        /// Builds one filter per fragment, each joined with OR, so a kind is returned if its Kind
        /// column matches any one fragment under the PartOf rule. Passing "a" and "b" sends two
        /// OR'd filters.
        /// </summary>
        internal static MediaFileKind[] DeserializeByPartOfPath(IDataAccess manager, params string[] partOfPath)
        {
            Filter[] filterArray = new Filter[partOfPath.Length];
            for (int i = 0; i < partOfPath.Length; i++)
            {
                filterArray[i] = new Filter("Kind", partOfPath[i], FilterType.PartOf, OperatorType.OR);
            }            

            return manager.Serializer.DeserializeArray<MediaFileKind>(filterArray);
        }

        public virtual void Serialize()
        {
            // Kinds can only be read through this class, so code that serializes generically must
            // expect this exception.
            throw new NotSupportedException("Location kinds can not be written.");
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The clone shares every reference field with its source. Only ID is reset to null, which
        /// works here because the private setter is reachable inside the class.
        /// </summary>
        public MediaFileKind CreateNewFromClone()
        {
            MediaFileKind kind = (MediaFileKind)Clone();
            kind.ID = null;
            return kind;
        }
    }
}
