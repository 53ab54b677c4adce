/*
 * Maps rows of Z_PRIMARYKEY, one per entity keyed by Z_ENT, with Z_MAX read as LastPhotoNumber.
 * The constructor is private, so instances come only from Deserialize. LastPhotoNumber is the one
 * property with a non-private setter, and Serialize writes it back.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using System;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "Z_PRIMARYKEY")]
    internal class PhotoNumber : DataBase, ISerialize
    {
        [MappingField(FieldName = "Z_ENT", IsIdentity = true, IsPrimaryKey = true)]
        internal uint ID { get; private set; }

        [MappingField(FieldName = "Z_NAME")]
        internal string Name { get; private set; }

        [MappingField(FieldName = "Z_SUPER")]
        internal uint ParentAlbum { get; private set; }

        [MappingField(FieldName = "Z_MAX")]
        internal uint LastPhotoNumber { get; set; }

        private PhotoNumber(IDataAccess access)
            : base(access)
        { }

        public new static PhotoNumber[] Deserialize(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<PhotoNumber>();
        }

        public new void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
    }
}
