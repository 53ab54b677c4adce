/*
 * Maps rows of the madrid_chat table, one per chat, to objects. They can be read by row id or by
 * account and written back with Serialize.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Serializable]
    [Table( TableName = "madrid_chat" )]
    internal class IMessageChat : DataBase, Data.IIMessageChat
    {
        /// <summary>
        /// Identity key assigned by the database, hence the private setter.
        /// </summary>
        [MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
        public uint ID { get; private set; }
        [MappingField]
        public uint Style { get; set; }
        [MappingField]
        public uint State { get; set; }
        [MappingField( FieldName = "account_id" )]
        public string AccountID { get; set; }
        /// <summary>
        /// Properties and Participants keep the column bytes as stored, with no parsing here.
        /// </summary>
        [MappingField]
        public byte[] Properties { get; set; }
        [MappingField( FieldName = "chat_identifier" )]
        public string ChatIdentifier { get; set; }
        [MappingField( FieldName = "service_name" )]
        public string Service { get; set; }
        [MappingField]
        public string GUID { get; set; }
        [MappingField( FieldName = "room_name" )]
        public string RoomName { get; set; }
        [MappingField( FieldName = "account_login" )]
        public string AccountLogin { get; set; }
        [MappingField]
        public byte[] Participants { get; set; }

        /// <summary>
        /// Private, so outside this class instances come from the Deserialize methods.
        /// </summary>
        private IMessageChat( IDataAccess dataAccess )
            : base( dataAccess )
        {
        }

        public static IMessageChat Deserialize( IDataAccess dataAccess, uint id )
        {
            return dataAccess.Serializer.Deserialize<IMessageChat>( new Filter( "rowid", id ) );
        }

        /// <summary>
        /// Returns every chat whose account_id equals accountId. The uint overload instead returns
        /// one chat by rowid.
        /// </summary>
        public static IMessageChat[] Deserialize( IDataAccess dataAccess, string accountId )
        {
            return dataAccess.Serializer.DeserializeArray<IMessageChat>( new Filter( "account_id", accountId ) );
        }

        public override void Serialize()
        {
            Manager.Serializer.Serialize<IMessageChat>( this );
        }
    }
}
