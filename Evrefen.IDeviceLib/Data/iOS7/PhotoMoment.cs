/*
 * Maps one row of the ZMOMENT table to an ID and Title. It can only be loaded, either all rows at
 * once or one row by Z_PK.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Table(TableName = "ZMOMENT")]
    [Serializable]
    internal class PhotoMoment : DataBase, IPhotoMoment
    {
        [MappingField(FieldName = "Z_PK")]
        public uint? ID { get; private set; }

        [MappingField(FieldName = "ZTITLE")]
        public string Title { get; set; }

        internal PhotoMoment(IDataAccess dataAccess)
            : base(dataAccess)
        { }

        public static PhotoMoment[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.DeserializeArray<PhotoMoment>();
        }

        public static PhotoMoment Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            // Filters on Z_PK, which is mapped here without the primary-key flag.
            return dataAccess.Serializer.Deserialize<PhotoMoment>(new Filter("Z_PK", id));
        }
    }
}
