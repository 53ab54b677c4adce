using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    /// <summary>
    /// Class for the Z_PRIMARYKEY table
    /// </summary>
    [System.Serializable]
    [Table(TableName = "Z_PRIMARYKEY")]
    internal class PhotoNumber : DataBase
    {
        /// <summary>
        /// Z_ENT
        /// </summary>
        [MappingField(FieldName = "Z_ENT", IsPrimaryKey = true, IsIdentity = true)]
        internal uint ID { get; private set; }

        /// <summary>
        /// Z_NAME
        /// </summary>
        [MappingField(FieldName = "Z_NAME")]
        internal string Name { get; private set; }

        /// <summary>
        /// Z_SUPER
        /// </summary>
        [MappingField(FieldName = "Z_SUPER")]
        internal uint ParentAlbum { get; private set; }

        /// <summary>
        /// Z_MAX
        /// </summary>
        [MappingField(FieldName = "Z_MAX")]
        internal uint LastPhotoNumber { get; set; }

        /// <summary>
        /// Private Ctor
        /// </summary>
        /// <param name="access"></param>
        private PhotoNumber(IDataAccess access)
            : base(access)
        {
        }

        /// <summary>
        /// Returns an array of all next Photo number settings
        /// </summary>
        public static PhotoNumber[] Deserialize(IDataAccess access)
        {
            // An empty filter set returns every row of Z_PRIMARYKEY, one per entity.
            return access.Serializer.DeserializeArray<PhotoNumber>(new Helper.Filter[] { });
        }

        /// <summary>
        /// Serializes the beeing filled object
        /// </summary>
        public void Serialize()
        {
            // Only LastPhotoNumber has a non-private setter, so it is the only field callers can
            // change before this write.
            Manager.Serializer.Serialize<PhotoNumber>(this);
        }
    }
}
