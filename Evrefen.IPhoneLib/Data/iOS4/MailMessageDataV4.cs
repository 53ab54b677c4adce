using System;
using System.Data.SQLite;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    [Serializable]
    [Table(TableName = "message_data")]
    class MailMessageDataV4 : DataBase, IMailMessageDataV4, ISerialize
    {
        #region Constructors
        private MailMessageDataV4(IDataAccess manager)
            : base(manager)
        {
        }
        #endregion // Constructors


        #region Properties
        /// <summary>
        /// The unique ID.
        /// </summary>
        [MappingField(FieldName = "message_data_id", IsPrimaryKey = true)]
        public int? ID
        {
            get;
            private set;
        }

        /// <summary>
        /// The body of the email message.
        /// </summary>
        [MappingField]
        public object Data
        {
            get;
            set;
        }

        /// <summary>
        /// The body of the email message, converted to a UTF8 encoded text.
        /// </summary>
        public string Body
        {
            // The conversion runs on every read; Body is not cached.
            get { return EncodingConverter.ConvertAppleToWindows(this.Data, ContentEncoding.UTF8, true); }
        }
        #endregion // Properties


        #region Methods
        /// <summary>
        /// Deserializes the message data by ID.
        /// </summary>
        internal static MailMessageDataV4 Deserialize(IDataAccess manager, int messageDataId)
        {
            return manager.Serializer.Deserialize<MailMessageDataV4>(new Filter("message_data_id", messageDataId));
        }

        /// <summary>
        /// Deserializes the message body by ID.
        /// </summary>
        internal static string DeserializeBodyOnly(IDataAccess manager, int id)
        {
            // Reads only the DATA column, avoiding materializing the whole row.
            object result = manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_data_id = @message_data_id", new Filter("message_data_id", id));

            return EncodingConverter.ConvertAppleToWindows(result, ContentEncoding.UTF8, true);
        }

        /// <summary>
        /// This class will never allow a incomming.
        /// </summary>
        public override void Serialize()
        {
            throw new NotSupportedException("Mail message data can not be written.");
        }
        #endregion // Methods
    }
}
