/*
 * Reads the single `properties` row with ROWID 1, whose value column holds the mail database
 * version as a byte. It can load the row as an object or read only the value through scalar SQL,
 * and writing is not supported.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Table(TableName = "properties"), Serializable]
    internal class MailMessageVersion : DataBase, ISerialize
    {
        [MappingField(FieldName = "ROWID")]
        public uint? ID { get; private set; }
        public string Key { get; private set; }
        [MappingField(FieldName = "value")]
        public byte Version { get; private set; }

        private MailMessageVersion(IDataAccess manager) : base(manager) { }

        internal static MailMessageVersion Deserialize(IDataAccess manager)
        {
            return manager.Serializer.Deserialize<MailMessageVersion>(new Filter("ROWID",1));
        }

        internal static byte GetMailMessageDatabaseVersion(IDataAccess manager)
        {
            // Reads the version without building an object. The query takes no parameters because
            // the row id is fixed.
            return manager.Store.ExecuteScalarSQL<byte>("SELECT [Value] FROM properties WHERE [RowId] = 1");
        }

        /// <summary>
        /// The type is read-only, so any attempt to save it throws.
        /// </summary>
        public virtual void Serialize() { throw new NotSupportedException(); }
    }
}
