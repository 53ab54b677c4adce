/*
 * Maps rows of the PhotoExtras table, each attaching an identifier, a sequence number and a value
 * to one photo through its foreign key. The static Deserialize methods check the given manager for
 * null and then use its serializer to load one row by primary key, all rows of a photo, or the
 * single row for a photo and identifier. Serialize and Destroy write or delete the instance
 * through the Manager it was built with.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "PhotoExtras")]
    internal class PhotoExtras : DataBase, IPhotoExtras, ISerialize, IDestroy
    {
        [MappingField(FieldName = "PrimaryKey", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "foreignKey")]
        public uint PhotoId { get; set; }

        [MappingField]
        public PhotoExtrasIdentifier Identifier { get; set; }

        [MappingField]
        public int Sequence { get; set; }

        [MappingField]
        public object Value { get; set; }

        internal PhotoExtras(IDataAccess manager) : base(manager)
        {
            // New instances start with Sequence -1 until a real value is assigned.
            Sequence = -1;
        }

        #region Deserializers

        internal static PhotoExtras Deserialize(IDataAccess manager, uint id)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            return manager.Serializer.Deserialize<PhotoExtras>(new Filter("PrimaryKey", id));
        }

        internal static PhotoExtras[] DeserializeByPhoto(IDataAccess manager, uint photoId)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            return manager.Serializer.DeserializeArray<PhotoExtras>(new Filter("ForeignKey", photoId));
        }

        internal static PhotoExtras Deserialize(IDataAccess manager, uint photoId, PhotoExtrasIdentifier identifier)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
            // Only identifiers declared in PhotoExtrasIdentifier pass, so any other cast integer
            // is rejected before a query is built.
            if (!Enum.IsDefined(typeof(PhotoExtrasIdentifier), identifier))
                throw new ArgumentOutOfRangeException("identifier", "The argument 'identifier' must be between 1 and int.Max");

            // Both filters are passed together, so the returned row must belong to this photo and
            // carry this identifier.
            return manager.Serializer.Deserialize<PhotoExtras>(
                new Filter("ForeignKey", photoId),
                new Filter("identifier", identifier)
            );
        }

        #endregion Deserializers

        #region PhotoMetaData

        public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }

        #endregion PhotoMetaData
    }
}
