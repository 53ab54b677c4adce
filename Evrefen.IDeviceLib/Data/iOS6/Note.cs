/*
 * Maps a ZNOTE row to a note and, after deserialization, resolves its body text through the shared
 * NoteContents cache. Dates are stored as seconds; reading shifts them forward 31 years and
 * writing shifts them back. A content type of 0 marks HTML.
 */
using System;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "ZNOTE")]
    internal class Note : NotesCacheBase, INote
    {
        private INoteContent _noteContent;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }

        [MappingField]
        public uint Z_Ent { get; set; }

        [MappingField]
        public uint Z_Opt { get; set; }

        [MappingField(FieldName = "ZTITLE")]
        public string Title { get; set; }

        [MappingField(FieldName = "ZBODY")]
        private uint ContentId { get; set; }

        public string Content
        {
            // Returns an empty string when OnPostDeserialize found no body for ContentId.
            get { return _noteContent == null ? string.Empty : _noteContent.GetContent(this); }
        }

        [MappingField(FieldName = "ZCONTENTTYPE")]
        private uint ContentType { get; set; }

        public bool IsHtmlContent
        {
            // A column value of 0 means HTML and any other value means plain text; setting false
            // writes 1.
            get { return ContentType == 0; }
            set { ContentType = value ? (uint)0 : 1; }
        }

        [MappingField(FieldName = "ZSTORE")]
        public uint? AccountId { get; set; }

        /// <summary>
        /// Folder has no mapping attribute, so the table never fills it.
        /// </summary>
        public uint? Folder { get; set; }

        [MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
        private double? CreationDateInternal { get; set; }

        public DateTime? CreationDate
        {
            // The stored seconds are moved forward 31 years after the Unix conversion,
            // and the setter undoes the same shift, so a value that is read and written back stays
            // the same.
            get { var v = CreationDateInternal == null ? null : (DateTime?)CreationDateInternal.Value.FromUnixDateTime(); return v == null ? null : (DateTime?)(v.Value.AddYears(31)); }
            private set { CreationDateInternal = value == null ? (double?)null : value.Value.AddYears(-31).ToUnixDateTime(); }
        }

        [MappingField(FieldName = "ZMODIFICATIONDATE", CastToSQLType = "real")]
        private double? ModificationDateInternal { get; set; }

        public DateTime? ModificationDate
        {
            // Uses the same 31-year shift as CreationDate: if FromUnixDateTime maps 0 to 1 January
            // 1970, a stored 0 reads as 1 January 2001. Unlike CreationDate, this setter is
            // public.
            get { var v = ModificationDateInternal == null ? null : (DateTime?)ModificationDateInternal.Value.FromUnixDateTime(); return v == null ? null : (DateTime?)(v.Value.AddYears(31)); }
            set { ModificationDateInternal = value == null ? (double?)null : value.Value.AddYears(-31).ToUnixDateTime(); }
        }

        private INoteAttachment[] _attachments;
        
        public INoteAttachment[] Attachments
        {
            // No attachments are loaded; the first read creates an empty array and keeps it.
            get { return _attachments ?? (_attachments = new INoteAttachment[0]); }
        }

        private Note(Serialization.IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static Note[] Deserialize(Serialization.IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<Note>();
        }

        [PostDeserialization]
        private void OnPostDeserialize()
        {
            // Refreshes the notes cache first so the ZBODY key can be found; a missing key leaves
            // _noteContent null.
            InitOrUpdateCache();
            NoteContents.TryGetValue(ContentId, out _noteContent);
        }
    }
}
