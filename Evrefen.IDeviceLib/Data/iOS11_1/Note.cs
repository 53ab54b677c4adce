using System;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;


namespace Evrefen.IDeviceLib.Data.iOS11_1
{
    /// <summary>
    /// Represents note data structure.
    /// </summary>
    [Serializable]
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    internal class Note : Notes11CacheBase, INote
    {
        private INoteContent _noteContent;
        private INoteAttachment[] _attachments;



        /// <summary>
        /// Gets the id of the note.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }




        /// <summary>
        /// Gets the title of the note.
        /// </summary>
        [MappingField(FieldName = "ZTitle1")]
        public string Title { get; set; }

        /// <summary>
        /// Gets the content of the note.
        /// </summary>
        public string Content => _noteContent == null ? 
            string.Empty :
            ((NoteContent) _noteContent).GetContent(this);

        /// <summary>
        /// Gets a value indicating if the <see cref="Content"/> is Html encoded.
        /// </summary>
        public bool IsHtmlContent => false;



        /// <summary>
        /// Gets the account id of the note.
        /// </summary>
        [MappingField(FieldName = "ZACCOUNT")]
        public uint? AccountId { get; set; }

        /// <summary>
        /// Gets the id of the note content.
        /// </summary>
        [MappingField(FieldName = "ZNOTEDATA")]
        public uint? ContentId { get; set; }

        /// <summary>
        /// Gets the creation date of the note.
        /// </summary>
        [MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
        internal double? CreationDateInternal { get; set; }
        /// <summary>
        /// Gets the creation date of the note.
        /// </summary>
        public DateTime? CreationDate
        {
            // The stored value is read as a Unix time and then moved forward 31 years, so the
            // stored number is taken to count from a later epoch than 1970. The setter subtracts
            // the same 31 years so that a value round-trips.
            get => 
                CreationDateInternal?.FromUnixDateTime().AddYears(31);
            set
            {
                var time = value == null ? 
                    (double?) null :
                    value.Value.AddYears(-31).ToUnixDateTime();
                CreationDateInternal = time;
            }
        }

        /// <summary>
        /// Gets the last modification date of the note.
        /// </summary>
        [MappingField(FieldName = "ZMODIFICATIONDATE", CastToSQLType = "real")]
        internal double? ModificationDateInternal { get; set; }
        /// <summary>
        /// Gets the last modification date of the note.
        /// </summary>
        public DateTime? ModificationDate
        {
            get =>
                ModificationDateInternal?.FromUnixDateTime().AddYears(31);
            set
            {
                var time = value == null ?
                    (double?)null :
                    value.Value.AddYears(-31).ToUnixDateTime();
                ModificationDateInternal = time;
            }
        }

        /// <summary>
        /// Gets the server record of the note.
        /// </summary>
        [MappingField(FieldName = "ZSERVERRECORDDATA")]
        public byte[] ServerRecord { get; set; }

        /// <summary>
        /// Gets the folder id of the note.
        /// </summary>
        [MappingField(FieldName = "ZFOLDER")]
        public uint? Folder { get; set; }



        /// <summary>
        /// Gets all attachments of the note.
        /// </summary>
        public INoteAttachment[] Attachments
        {
            // Never returns null. An empty array is created on first read and then kept.
            get => _attachments ?? (_attachments = new INoteAttachment[0]);
            set => _attachments = value;
        }




        internal Note(IDataAccess access)
            : base(access)
        {
        }



        /// <summary>
        /// The shared cache has to be filled before the lookup, because the content is resolved
        /// from NoteContents by ZNOTEDATA. If no entry is found, _noteContent stays null and
        /// Content returns an empty string.
        /// </summary>
        [PostDeserialization]
        private new void OnPostDeserialize()
        {
            InitOrUpdateCache();

            if (ContentId != null)
            {
                NoteContents.TryGetValue(ContentId.Value, out _noteContent);
            }
        }

        internal static Note[] GetAll(IDataAccess access)
        {
            // Rows in this table with no ZATTACHMENT and no ZATTACHMENT1 are taken as notes; rows
            // with either link are read as attachments.
            return access.Serializer.DeserializeArray<Note>(new Filter("ZATTACHMENT", null), new Filter("ZATTACHMENT1", null));
        }
    }
}
