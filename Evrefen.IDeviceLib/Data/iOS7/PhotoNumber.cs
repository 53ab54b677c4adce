/*
 * Maps rows of Z_PRIMARYKEY, one for each Z_ENT value, each holding a name, a parent number and
 * the Z_MAX counter. Only LastPhotoNumber can be changed from outside; Serialize then writes the
 * row back.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Table(TableName = "Z_PRIMARYKEY")]
    [Serializable]
    internal class PhotoNumber : DataBase, ISerialize
    {
        [MappingField(FieldName = "Z_ENT", IsPrimaryKey = true, IsIdentity = true)]
        internal uint ID { get; private set; }

        [MappingField(FieldName = "Z_NAME")]
        internal String Name { get; private set; }

        [MappingField(FieldName = "Z_SUPER")]
        internal uint ParentAlbum { get; private set; }

        [MappingField(FieldName = "Z_MAX")]
        internal uint LastPhotoNumber { get; set; }

        /// <summary>
        /// Private, so instances come only from Deserialize through the serializer.
        /// </summary>
        private PhotoNumber(IDataAccess access)
            : base(access)
        {}

        public static PhotoNumber[] Deserialize(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<PhotoNumber>();
        }

        public void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }
    }
}
