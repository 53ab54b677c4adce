/*
 * Exposes rows of SQLite's sqlite_sequence table, where each row pairs a table name with the last
 * AUTOINCREMENT value issued for it, mapped here to Count. Deserialize loads every row through the
 * manager's serializer, and Serialize writes one row back.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "sqlite_sequence")]
    internal class PhotoSequence : DataBase, IPhotoSequence, ISerialize
    {
        [MappingField(IsPrimaryKey = true)]
        public string Name { get; private set; }

        /// <summary>
        /// Writing a changed Count back sets the base from which SQLite issues the named table's
        /// next AUTOINCREMENT key.
        /// </summary>
        [MappingField(FieldName = "Seq")]
        public int Count { get; set; }

        #region Constructor

        private PhotoSequence(IDataAccess manager) : base(manager) { }

        #endregion Constructor

        #region Deserializers

        internal static PhotoSequence[] Deserialize(IDataAccess manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager can not be null.");

            return manager.Serializer.DeserializeArray<PhotoSequence>();
        }

        #endregion Deserializers

        #region Serializers

        public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        #endregion Serializers
    }
}
