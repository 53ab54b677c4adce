using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// The full size picture of a person (AddressBookImages.sqlitedb); the small ones are the
    /// <see cref="PersonThumbnailImage"/> rows.
    /// </summary>
    [Table(TableName = "ABFullSizeImage")]
    internal class PersonImage : DataBase, IPersonImage, ISerialize, IDestroy
    {
        private PersonImage(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        [MappingField(FieldName = "ROWID", IsIdentity = true, IsPrimaryKey = true)]
        internal uint? Id { get; private set; }

        [MappingField(FieldName = "record_id")]
        public uint? PersonId { get; private set; }

        [MappingField(FieldName = "data")]
        private byte[] Data { get; set; }

        public Image Image
        {
            // Each access decodes a new Image. The MemoryStream is not disposed because GDI+ needs
            // the stream to stay open for the life of an Image made by FromStream. Null or empty
            // data gives null.
            get { return Data == null || Data.Length == 0 ? null : Image.FromStream(new MemoryStream(Data)); }
        }

        internal static PersonImage Deserialize(IDataAccess dataAccess, uint personId)
        {
            // Only the first row for the person is used. No row gives null.
            return dataAccess.Serializer.DeserializeArray<PersonImage>(new Filter("record_id", personId)).FirstOrDefault();
        }

        public override void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }

        public void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }
    }
}
