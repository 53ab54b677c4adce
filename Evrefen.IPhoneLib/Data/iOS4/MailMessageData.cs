using System;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;
using Evrefen.IPhoneLib.Data;
using System.Net.Mail;
using Evrefen.IPhoneLib.Data.iOS5;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    /// <summary>
    /// Klasse <c>MailMessageData</c>
    /// </summary>
    [Serializable]
    [Table(TableName="message_data")]
    internal class MailMessageData : DataBase, IMailMessageData
    {
        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Eindeutige Id des E-Mail-Inhaltes.
        /// </summary>
        [MappingField(FieldName="rowid", IsPrimaryKey = true, ExcludeTag="Firmware3")]
        public int? ID { get; private set; }

        /// <summary>
        /// Id der Nachricht.
        /// </summary>
        [MappingField(FieldName="message_id")]
        public int MessageID { get; private set; }

        /// <summary>
        /// Teil der Nachricht:
        ///     Wenn weitere Teile vorhanden sind...
        ///  synopsis:
        ///  */html porition of the message*/
        ///  partial:
        ///  */text portion of the message*/
        /// wenn nur text Teil vorhanden...
        ///  body text:
        /// wichtig: wird als Note (Icon) bei E-Mails angezeigt
        ///  synopsis:
        ///  */text portion of the message*/
        /// </summary>
        [MappingField]
        public string Part { get; private set; }

        /// <summary>
        /// Property <c>Partial</c>
        /// </summary>
        [MappingField]
        public int? Partial { get; set; }

        /// <summary>
        /// Property <c>Complete</c>
        /// </summary>
        [MappingField]
        public int? Complete { get; set; }

        /// <summary>
        /// Property <c>Length</c>
        /// </summary>
        [MappingField]
        public int? Length { get; set; }

        /// <summary>
        /// Property <c>Data</c> = Blob des Mail-Inhaltes
        /// </summary>
        [MappingField(ExcludeTag = "Firmware4")]
        public object Data { get; set; }

        /// <summary>
        /// Property <c>Body</c> = decodierter Mail-Inhalt
        /// </summary>
        public string Body
        {
            // Body decodes Data as UTF-8 on every read and caches nothing, so each read repeats
            // the conversion.
            get { return EncodingConverter.ConvertAppleToWindows(Data, ContentEncoding.UTF8, true); }
        }

        /// <summary>
        /// private Initializes a new instance of the <see cref="MailMessageData" /> class.
        /// wg. Serialisierung
        /// </summary>
        /// <param name="manager">The manager.</param>
        private MailMessageData(IDataAccess manager)
            : base(manager)
        { }


        /// <summary>
        /// Deserialize MailMessageData.
        /// </summary>
        /// <param name="manager">IManager</param>
        /// <param name="id">MessageID</param>
        /// <returns></returns>
        internal static MailMessageData Deserialize(IDataAccess manager, int id)
        {
            // Several message_data rows can share one message_id, and this overload returns only
            // one of them.
            MailMessageData[] data;
            // ID carries ExcludeTag Firmware3 and Data carries Firmware4, so the chosen tag
            // decides which of the two the serializer maps.
            byte dbVersion = GetMessageDatabaseVersionNr(manager);

            // Version numbers below 17 use the firmware 3 layout, and 17 and above use the
            // firmware 4 layout.
            if (dbVersion < 17)//<=Firmware3
                data = manager.Serializer.DeserializeArray<MailMessageData>(FIRMWARE_3_EXCLUDE_TAG, new Filter("message_id", id));
            else
                data = manager.Serializer.DeserializeArray<MailMessageData>(FIRMWARE_4_EXCLUDE_TAG, new Filter("message_id", id));

            // When no rows match, the result is null rather than an empty result.
            if (data == null || data.Length == 0)
                return null;

            // A single row is returned as it is, even when its Part is "summary".
            if (data.Length == 1)
                return data[0];

            //Es können mehrere Mails für die MessageID geliefert werden, hier nur die echte MailNachlicht zurückgeben
            MailMessageData data1 = Array.Find(data, (mail) => !string.Equals(mail.Part, "summary", StringComparison.InvariantCultureIgnoreCase));
            // This is the first row, in delivered order, whose Part is not "summary" in any letter
            // case.
            if (data1 != null)
                return data1;

            // Every row is a summary part, so the first row is returned instead of null.
            return data[0];
        }

        /// <summary>
        /// Looks up one row by message id and part. Here id is uint, while the other overloads take
        /// int.
        /// </summary>
        internal static MailMessageData Deserialize(IDataAccess manager, uint id, string part)
        {
            // Uses the same version split as above, with below 17 taking the firmware 3 exclude
            // tag.
            byte dbVersion = GetMessageDatabaseVersionNr(manager);

            if (dbVersion < 17)//<=Firmware3
                return manager.Serializer.Deserialize<MailMessageData>(FIRMWARE_3_EXCLUDE_TAG, new Filter("message_id", id), new Filter("part", part));

            return manager.Serializer.Deserialize<MailMessageData>(FIRMWARE_4_EXCLUDE_TAG, new Filter("message_id", id), new Filter("part", part));
        }

        /// <summary>
        /// Deserialize only the decoded body.
        /// </summary>
        /// <param name="manager">IManager</param>
        /// <param name="versionNr">Version of the message database</param>
        /// <param name="id">MessageID or message data ID</param>
        /// <returns></returns>
        internal static string DeserializeBodyOnly(IDataAccess manager, byte versionNr, int id)
        {
            // The meaning of id depends on versionNr: it is message_id below 17 and
            // message_data_id from 17 on. The caller passes the version, so it must match the
            // store being queried.
            object data;

            // Only the DATA column is selected, so no other field of the row is loaded.
            if (versionNr < 17)//<=Firmware3
                data = manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_id = @message_id", new Filter("message_id", id));
            else
                data = manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_data_id = @message_data_id", new Filter("message_data_id", id));

            // Uses the same UTF-8 decoding as the Body property.
            return EncodingConverter.ConvertAppleToWindows(data, ContentEncoding.UTF8, true);
        }


        /// <summary>
        /// Deserialize <see cref="T:MailMessageData" />[]
        /// </summary>
        /// <param name="manager">DataManager</param>
        /// <returns></returns>
        internal static MailMessageData[] Deserialize(IDataAccess manager)
        {
            // Returns every message_data row, with no filter and no exclude tag.
            return manager.Serializer.DeserializeArray<MailMessageData>();
        }
    }
}
