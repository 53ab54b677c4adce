/*
 * Maps rows of the participant table onto CalendarParticipant objects through attribute-driven
 * column mapping. Two static loaders hand the work to the IDataAccess serializer: one fetches a
 * single row by rowid, the other the whole table. Properties without a FieldName rely on the
 * serializer's own column naming.
 */
using Evrefen.IDeviceLib.Data.iOS7;
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "participant")]
    internal class CalendarParticipant : DataBase, ICalendarParticipant
    {
        #region Properties

        /// <summary>
        /// Identity primary key, nullable and privately set, so code outside this class cannot
        /// assign a row id.
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "entity_type")]
        public uint EntityType { get; set; }

        [MappingField(FieldName = "type")]
        public uint Type { get; set; }

        [MappingField]
        public uint Status { get; set; }

        [MappingField(FieldName = "pending_status")]
        public uint PendingStatus { get; set; }

        [MappingField]
        public uint Role { get; set; }

        [MappingField(FieldName = "identity_id")]
        public uint IdentityId { get; set; }

        [MappingField(FieldName = "owner_id")]
        public uint OwnerId { get; set; }

        [MappingField]
        public string UUId { get; set; }
        [MappingField]
        public string Email { get; set; }
        [MappingField(FieldName = "is_self")]
        public bool IsSelf { get; set; }

        #endregion

        #region ctor

        internal CalendarParticipant(IDataAccess dataAccess)
            : base(dataAccess)
        {

        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Builds a Filter on the rowid column with the given id and returns the serializer's
        /// single-object result.
        /// </summary>
        public static CalendarParticipant Deserialize(IDataAccess dataAccess, uint id)
        {
            return dataAccess.Serializer.Deserialize<CalendarParticipant>(new Filter("rowid", id));
        }

        /// <summary>
        /// Loads every participant row, with no filter applied.
        /// </summary>
        public static CalendarParticipant[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<CalendarParticipant>();
        }

        #endregion
    }
}
