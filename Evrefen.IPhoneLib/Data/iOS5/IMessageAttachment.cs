/*
 * Maps rows of the madrid_attachment table, which holds message attachments, to objects. Instances
 * are read by row id or by attachment GUID, and Serialize writes the current values back through
 * the same manager. Dates pass through Helpers fix-up calls in both directions. FileStream fetches
 * the file itself from the device path held in FilePath.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Common;
using System.IO;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Serializable]
    [Table( TableName = "madrid_attachment" )]
    internal class IMessageAttachment : DataBase, Data.IIMessageAttachment
    {
        /// <summary>
        /// rowid is an identity key, so the database assigns it and the setter stays private.
        /// </summary>
        [MappingField( FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true )]
        public uint ID { get; private set; }
        [MappingField( FieldName = "attachment_guid" )]
        public string AttachmentGUID { get; set; }
        [MappingField( FieldName = "created_date" )]
        private double CreatedDateInternal { get; set; }
        public DateTime CreatedDate
        {
            // The getter and the setter apply the Helpers and Unix conversions in mirror order, so
            // each undoes the other.
            get { return Helpers.FixFromUnixDateTime( CreatedDateInternal ).FromUnixDateTime(); }
            set { CreatedDateInternal = Helpers.FixToUnixDateTime( value.ToUnixDateTime() ); }
        }
        [MappingField( FieldName = "start_date" )]
        private double StartDateInternal { get; set; }
        public DateTime StartDate
        {
            get { return Helpers.FixFromUnixDateTime( StartDateInternal ).FromUnixDateTime(); }
            set { StartDateInternal = Helpers.FixToUnixDateTime( value.ToUnixDateTime() ); }
        }
        [MappingField( FieldName = "filename" )]
        public string FilePath { get; set; }
        public string FileName
        {
            get { return Path.GetFileName( FilePath ); }
        }
        public Stream FileStream
        {
            // Each read starts a new download from the device with no progress callback; nothing
            // is cached.
            get { return DeviceManager.Download( FilePath, (Action<string, ProgressEventArgs>)null ); }
        }
        [MappingField]
        public string UTI_Type { get; set; }
        [MappingField]
        public string MIME_Type { get; set; }
        [MappingField( FieldName = "transfer_state" )]
        public uint TransferState { get; set; }
        [MappingField( FieldName = "is_incoming" )]
        public bool IsIncoming { get; set; }
        [MappingField( FieldName = "message_id" )]
        public long MessageId { get; set; }

        /// <summary>
        /// Private, so outside this class instances come from the Deserialize methods.
        /// </summary>
        private IMessageAttachment( IDataAccess dataAccess )
            : base( dataAccess )
        {
        }

        public static IMessageAttachment Deserialize( IDataAccess dataAccess, uint id )
        {
            return dataAccess.Serializer.Deserialize<IMessageAttachment>( new Filter( "rowid", id ) );
        }

        /// <summary>
        /// One GUID can match several rows, so this returns an array.
        /// </summary>
        public static IMessageAttachment[] Deserialize( IDataAccess dataAccess, string attachmentInfoGUID )
        {
            return dataAccess.Serializer.DeserializeArray<IMessageAttachment>( new Filter( "attachment_guid", attachmentInfoGUID ) );
        }

        public override void Serialize()
        {
            Manager.Serializer.Serialize<IMessageAttachment>( this );
        }
    }
}
