/*
 * Maps rows of the message_data table to objects and picks the row that holds a message's body.
 * Every lookup first reads the message database version number: below 17 it passes
 * FIRMWARE_3_EXCLUDE_TAG to the serializer, otherwise FIRMWARE_4_EXCLUDE_TAG. These tags match the
 * ExcludeTag values on ID and Data. Body text is decoded from raw Data through EncodingConverter
 * as Windows-1252.
 */
namespace Evrefen.IDeviceLib.Data.iOS4
{
    using System;

    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;

    [Serializable]
    [Table(TableName = "message_data")]
    internal class MailMessageData : DataBase, IMailMessageData, ISerialize
    {
        /// <summary>
        /// Carries the tag used for databases below version 17, so whether this key is mapped
        /// depends on the schema version.
        /// </summary>
        [MappingField(FieldName = "rowid", IsPrimaryKey = true, ExcludeTag = FIRMWARE_3_EXCLUDE_TAG)] 
        public int? ID { get; private set; }

        [MappingField(FieldName = "message_id")]
        public int MessageID { get; private set; }

        [MappingField]
        public string Part { get; private set; }

        [MappingField]
        public int? Partial { get; set; }
        
        [MappingField]
        public int? Complete { get; set; }

        [MappingField]
        public int? Length { get; set; }

        /// <summary>
        /// Carries the tag used for version 17 and above, so whether the raw body is mapped depends
        /// on the schema version.
        /// </summary>
        [MappingField(ExcludeTag = FIRMWARE_4_EXCLUDE_TAG)]
        public object Data { get; set; }

        public string Body
        {
            // Converted again on every read; the decoded text is not stored.
            get { return EncodingConverter.ConvertAppleToWindows(this.Data, ContentEncoding.Windows1252, true); }
        }

        private MailMessageData(IDataAccess manager)
            : base(manager)
        {
        }

        internal static MailMessageData Deserialize(IDataAccess manager, long id)
        {
            MailMessageData[] mailDataItems;
            if (DataBase.GetMessageDatabaseVersionNr(manager) < 17)
            {
                mailDataItems = manager.Serializer.DeserializeArray<MailMessageData>(tag: FIRMWARE_3_EXCLUDE_TAG, filters: new Filter("message_id", id));
            }
            else
            {
                mailDataItems = manager.Serializer.DeserializeArray<MailMessageData>(tag: FIRMWARE_4_EXCLUDE_TAG, filters: new Filter("message_id", id));
            }

            // No matching rows, or a null array from the serializer, yields null rather than an
            // exception.
            if (mailDataItems == null || mailDataItems.Length == 0)
            {
                return null;
            }
            else if (mailDataItems.Length == 1)
            {
                return mailDataItems[0];
            }
            else
            {
                // With several parts, the first row whose Part is not "summary" (case-insensitive)
                // wins; for parts "Summary" and "1" the "1" row is returned.
                MailMessageData bodyPart = Array.Find(array: mailDataItems, match: delegate(MailMessageData mail)
                {
                    return !string.Equals(a: mail.Part, b: "summary", comparisonType: StringComparison.InvariantCultureIgnoreCase);
                });

                if (bodyPart != null)
                {
                    return bodyPart;
                }
                else
                {
                    // Every row is a summary, so the first one stands in as the body.
                    return mailDataItems[0];
                }
            }
        }

        /// <summary>
        /// Filters on both message_id and part, so one named part of the message is requested.
        /// </summary>
        internal static MailMessageData Deserialize(IDataAccess manager, long id, string part)
        {
            if (DataBase.GetMessageDatabaseVersionNr(manager) < 17)
            {
                return manager.Serializer.Deserialize<MailMessageData>(tag: FIRMWARE_3_EXCLUDE_TAG, filters: new[] { new Filter("message_id", id), new Filter("part", part) });
            }
            else
            {
                return manager.Serializer.Deserialize<MailMessageData>(tag: FIRMWARE_4_EXCLUDE_TAG, filters: new[] { new Filter("message_id", id), new Filter("part", part) });
            }
        }

        /// <summary>
        /// The caller supplies versionNr here instead of reading it from the database, and the
        /// meaning of id changes with it.
        /// </summary>
        internal static string DeserializeBodyOnly(IDataAccess manager, byte versionNr, long id)
        {
            object body;
            if (versionNr < 17)
            {
                body = manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_id = @message_id", filters: new Filter("message_id", id));
            }
            else
            {
                // From version 17 on, id is matched against message_data_id, not message_id.
                body = manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_data_id = @message_data_id", filters: new Filter("message_data_id", id));
            }

            return EncodingConverter.ConvertAppleToWindows(body, ContentEncoding.Windows1252, true);
        }

        /// <summary>
        /// Reads every row with no tag and no filter.
        /// </summary>
        internal static MailMessageData[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MailMessageData>();
        }
    }
}
