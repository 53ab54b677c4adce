namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using System.IO;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using System.Windows.Forms;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.iOS9.Notes9CacheBase" />
    /// <seealso cref="Evrefen.IDeviceLib.INoteAttachment" />     
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    [Serializable]
    internal class NoteAttachment : Notes9CacheBase, INoteAttachment
    {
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
        /// Gets the attachment id.
        /// </summary>
        /// <value>
        /// The attachment id.
        /// </value>
        [MappingField(FieldName = "ZATTACHMENT")]
        public UInt32? AttachmentId { get; set; }

        /// <summary>
        /// Gets the attachment1 id.
        /// </summary>
        /// <value>
        /// The attachment1 id.
        /// </value>
        [MappingField(FieldName = "ZATTACHMENT1")]
        public UInt32? Attachment1Id { get; set; }

        /// <summary>
        /// Gets the type of the media.
        /// </summary>
        /// <value>
        /// The type of the media.
        /// </value>
        [MappingField(FieldName = "ZTYPEUTI")]
        public String Type { get; set; }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        [MappingField(FieldName = "ZFILENAME")]
        public String FileName { get; set; }

        /// <summary>
        /// Gets the media relative path.
        /// </summary>
        /// <value>
        /// The media path.
        /// </value>
        internal String FilePath => Attachment1Id != null
                    ? $@"Media/{Identifier}/{FileName}"
                    : null;

        /// <summary>
        /// Gets the thumb relative path.
        /// </summary>
        /// <value>
        /// The thumbnail path.
        /// </value>
        internal String ThumbFilePath => Width != null
            ? $@"Previews/{Identifier}.png"
            : null;

        /// <summary>
        /// The file path info holder
        /// </summary>
        private FilePathInfo _filePathInfo;

        /// <summary>
        /// Gets the file path info.
        /// </summary>
        /// <value>
        /// The media.
        /// </value>
        public FilePathInfo FileInfo
        {
            // This is a plain holder filled by whoever resolves the file on the device; nothing in
            // this class sets it.
            get => _filePathInfo;
            set => _filePathInfo = value;
        }

        /// <summary>
        /// Gets the modification date.
        /// </summary>
        /// <value>
        /// The modification date.
        /// </value>
        [MappingField(FieldName = "ZMODIFIEDDATE", CastToSQLType = "real")]
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        /// <value>
        /// The creation date.
        /// </value>
        [MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [MappingField(FieldName = "ZHEIGHT")]
        public Int32? Height { get; set; }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [MappingField(FieldName = "ZWIDTH")]
        public Int32? Width { get; set; }

        /// <summary>
        /// Gets the original height.
        /// </summary>
        /// <value>
        /// The original height.
        /// </value>
        [MappingField(FieldName = "ZSIZEHEIGHT")]
        private Int32? OriginalHeight { get; set; }

        /// <summary>
        /// Gets the original width.
        /// </summary>
        /// <value>
        /// The original width.
        /// </value>
        [MappingField(FieldName = "ZSIZEWIDTH")]
        private Int32? OriginalWidth { get; set; }

        /// <summary>
        /// The orientation
        /// </summary>
        private Orientation? _orientation;

        /// <summary>
        /// Gets the orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        public Orientation? Orientation
        {
            get
            {
                // A value set explicitly, or one computed earlier, takes precedence over the
                // stored dimensions.
                if (_orientation != null) return _orientation;

                // Without both original dimensions no orientation can be derived, and nothing is
                // cached, so a later read tries again.
                if (OriginalHeight == null || OriginalWidth == null) return null;

                // Only a strictly taller size counts as vertical; a square such as 100 by 100 is
                // treated as horizontal.
                if (OriginalHeight > OriginalWidth)
                    return (_orientation = System.Windows.Forms.Orientation.Vertical);

                return (_orientation = System.Windows.Forms.Orientation.Horizontal);
            }
            set => _orientation = value;
        }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        [MappingField(FieldName = "ZFILESIZE")]
        public UInt64? FileSize { get; set; }

        /// <summary>
        /// Gets the media id.
        /// </summary>
        /// <value>
        /// The media id.
        /// </value>
        [MappingField(FieldName ="ZMEDIA")]
        internal UInt32? MediaId { get; set; }

        /// <summary>
        /// Gets the note id.
        /// </summary>
        /// <value>
        /// The note id.
        /// </value>
        [MappingField(FieldName = "ZNOTE")]
        internal UInt32? NoteId { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [MappingField(FieldName ="ZIDENTIFIER")]
        public String Identifier { get; set; }


        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="NoteAttachment" /> class.
        /// </summary>
        /// <param name="access">The access.</param>
        internal NoteAttachment(IDataAccess access)
            : base(access)
        {
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="access">The access.</param>
        internal static NoteAttachment[] GetAll(IDataAccess access)
        {
            // This reads every row of the shared table without a filter; telling attachment rows
            // apart from other rows is left to the caller.
            return access.Serializer.DeserializeArray<NoteAttachment>();
        }

        #endregion Private Methods
    }
}
