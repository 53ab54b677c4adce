/*
 * Maps one `message_data` row, whose Data column is converted from Apple encoding into a
 * Windows-1252 string. Rows can be loaded whole by id, or just the body can be read with a scalar
 * SQL query. The object is read-only, because Serialize always throws.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Table(TableName = "message_data"), System.Serializable]
    internal class MailMessageDataV4 : DataBase, IMailMessageDataV4, ISerialize
    {
        [MappingField(FieldName = "message_data_id", IsPrimaryKey = true)]
        public int? ID { get; private set; }

        [MappingField]
        public object Data { get; set; }

        public string Body
        {
            get
            {
                // Converts the raw Data on each access, so a changed Data is reflected in the next
                // read.
                return EncodingConverter.ConvertAppleToWindows(Data, ContentEncoding.Windows1252, true);
            }
        }
        private MailMessageDataV4(IDataAccess manager) : base(manager) { }

        internal static MailMessageDataV4 Deserialize(IDataAccess manager, int messageDataId)
        {
            return manager.Serializer.Deserialize<MailMessageDataV4>(new Filter("message_data_id", messageDataId));
        }

        internal static string DeserializeBodyOnly(IDataAccess manager, int id)
        {
            // Reads only the DATA column, with the id passed as a parameter, and skips building an
            // object. The conversion is the same as in Body.
            return EncodingConverter.ConvertAppleToWindows(manager.Store.ExecuteScalarSQL<object>("SELECT DATA FROM message_data WHERE message_data_id = @message_data_id", new Filter("message_data_id",id)), ContentEncoding.Windows1252, true);
        }

        public virtual void Serialize() { throw new System.NotSupportedException(); }
    }
}
