namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.iOS9.Notes9CacheBase" />
    /// <seealso cref="Evrefen.IDeviceLib.INote" />   
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    [Serializable]
    internal class Note : Notes9CacheBase, INote
    {
        #region Fields

        /// <summary>
        /// The holder for the note content.
        /// </summary>
        private INoteContent _noteContent;

        /// <summary>
        /// The holder for the attachments.
        /// </summary>
        private INoteAttachment[] _attachments;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the primary key for this instance.
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32 Id { get; private set; }

        /// <summary>
        /// Gets the title of this note.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [MappingField(FieldName = "ZTitle1")]
        public String Title { get; set; }

        /// <summary>
        /// Gets the content of the note.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public String Content
        {
            get
            {
                // A note whose content row was not found in the cache yields an empty string
                // rather than null.
                if (_noteContent == null) return string.Empty;

                // The cast assumes the cache only holds NoteContent instances; any other
                // INoteContent would throw an InvalidCastException here.
                NoteContent content = (NoteContent)_noteContent;

                // The note is passed in because the content is located by searching for the note's
                // title inside the decompressed data.
                return content.GetContent(this);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is HTML content.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is HTML content; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsHtmlContent => false;

        /// <summary>
        /// Gets the account identifier.
        /// </summary>
        /// <value>
        /// The account identifier.
        /// </value>
        [MappingField(FieldName = "ZACCOUNT2")]
        public UInt32? AccountId { get; set; }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        public UInt32? Folder { get; set; }

        /// <summary>
        /// Gets the note content id.
        /// </summary>
        /// <value>
        /// The note content id.
        /// </value>
        [MappingField(FieldName = "ZNOTEDATA")]
        public UInt32? ContentId { get; set; }

        /// <summary>
        /// Creation date of this note item.
        /// </summary>
        /// <value>
        /// The creation date.
        /// </value>
        [MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
        internal Double? CreationDateInternal { get; set; }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        /// <value>
        /// The creation date.
        /// </value>
        public DateTime? CreationDate
        {
            get
            {
                if (CreationDateInternal == null) return null;

                // The stored value is read as Unix seconds and then moved forward by 31 years,
                // which places it on the 2001-01-01 epoch used by the device. For example, 0 reads
                // as 1970-01-01, which becomes 2001-01-01.
                DateTime creationDate = ((Double)CreationDateInternal).FromUnixDateTime();

                creationDate = creationDate.AddYears(31);

                return creationDate;
            }
            private set
            {
                if (value == null)
                {
                    CreationDateInternal = null;
                    return;
                }

                DateTime dt = value.Value;

                // This undoes the getter's shift. Changing the offset here without changing it in
                // the getter would move every stored date.
                dt = dt.AddYears(-31);

                CreationDateInternal = dt.ToUnixDateTime();
            }
        }

        /// <summary>
        /// Last modification date of the note item.
        /// </summary>
        /// <value>
        /// The modification date.
        /// </value>
        [MappingField(FieldName = "ZMODIFICATIONDATE", CastToSQLType = "real")]
        internal Double? ModificationDateInternal { get; set; }

        /// <summary>
        /// Gets the modification date.
        /// </summary>
        /// <value>
        /// The modification date.
        /// </value>
        public DateTime? ModificationDate
        {
            get
            {
                if (ModificationDateInternal == null) return null;

                // This uses the same 31 year shift as CreationDate, so both columns are read on
                // the same epoch.
                DateTime creationDate = ((Double)ModificationDateInternal).FromUnixDateTime();

                creationDate = creationDate.AddYears(31);

                return creationDate;
            }
            set
            {
                if (value == null)
                {
                    ModificationDateInternal = null;
                    return;
                }

                DateTime dt = value.Value;

                // This is the inverse of the getter's shift and keeps the modification column in
                // step with how creation dates are written.
                dt = dt.AddYears(-31);

                ModificationDateInternal = dt.ToUnixDateTime();
            }
        }

        /// <summary>
        /// Gets the attachments belonging to this note item. Can be 0 when there are no attachments.
        /// </summary>
        /// <value>
        /// The attachments.
        /// </value>
        public INoteAttachment[] Attachments
        {
            // The empty array is created on first read and kept, so callers never receive null
            // even when no attachments were assigned.
            get => _attachments ?? (_attachments = new INoteAttachment[0]);
            set => _attachments = value;
        }

        /// <summary>
        /// Gets or sets the server record.
        /// </summary>
        /// <value>
        /// The server record.
        /// </value>
        [MappingField(FieldName = "ZSERVERRECORD")]
        public Byte[] ServerRecord { get; set; }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Note" /> class.
        /// </summary>
        /// <param name="access">The access.</param>
        internal Note(IDataAccess access)
            : base(access)
        {
        }

        /// <summary>
        /// Gets all notes.
        /// </summary>
        /// <param name="access">The access.</param>
        internal static Note[] GetAll(IDataAccess access)
        {
            // Both attachment columns are required to be null, because the same table also holds
            // attachment rows; a row with either column set is not treated as a note.
            return access.Serializer.DeserializeArray<Note>(
                    new Evrefen.Serialization.Helper.Filter("ZATTACHMENT", null, Evrefen.Serialization.Helper.FilterType.Equal, Evrefen.Serialization.Helper.OperatorType.AND),
                    new Evrefen.Serialization.Helper.Filter("ZATTACHMENT1", null, Evrefen.Serialization.Helper.FilterType.Equal, Evrefen.Serialization.Helper.OperatorType.AND)
                );
        }

        /// <summary>
        /// Called when after the model has been deserialized.
        /// </summary>
        [PostDeserialization]
        private void OnPostDeserialize()
        {
            // The shared cache is filled before the lookup below, because the lookup reads from
            // NoteContents.
            InitOrUpdateCache(false);

            // When the content id is missing from the cache, TryGetValue leaves _noteContent null,
            // and Content then returns an empty string.
            if (ContentId != null) NoteContents.TryGetValue(ContentId.Value, out _noteContent);
        }

        #endregion Private Methods
    }
}
