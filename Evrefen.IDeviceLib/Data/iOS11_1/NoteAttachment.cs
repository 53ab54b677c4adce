using System;
using System.Windows.Forms;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;


namespace Evrefen.IDeviceLib.Data.iOS11_1
{
    /// <summary>
    /// Represents note attachment data structure.
    /// </summary>
    [Serializable]
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    internal class NoteAttachment : Notes11CacheBase, INoteAttachment
    {
        private FilePathInfo _filePathInfo;
        private Orientation? _orientation;




        /// <summary>
        /// Gets the id of the attachment.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }

        /// <summary>
        /// Gets the attachment id of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZATTACHMENT")]
        public uint? AttachmentId { get; set; }

        /// <summary>
        /// Gets the attachment1 id of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZATTACHMENT1")]
        public uint? Attachment1Id { get; set; }

        /// <summary>
        /// Gets the UTI of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZTYPEUTI")]
        public string Type { get; set; }

        /// <summary>
        /// Gets the file name of the attachment if one is available.
        /// </summary>
        [MappingField(FieldName = "ZFILENAME")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets the relative path of the attachment.
        /// </summary>
        internal string FilePath => Attachment1Id == null ?
            null :
            $"Media/{Identifier}/{FileName}";

        /// <summary>
        /// Gets the relative path of the attachment thumbnail.
        /// </summary>
        internal string ThumbFilePath => Width == null ?
            null :
            $"Previews/{Identifier}.png";

        /// <summary>
        /// Gets the file path info of the attachment.
        /// </summary>
        public FilePathInfo FileInfo
        {
            get { return _filePathInfo; }
            set { _filePathInfo = value; }
        }

        /// <summary>
        /// Gets the modification date of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZMODIFIEDDATE", CastToSQLType = "real")]
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Gets the creation date of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Gets the height of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZHEIGHT")]
        public int? Height { get; set; }

        /// <summary>
        /// Gets the width of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZWIDTH")]
        public int? Width { get; set; }

        /// <summary>
        /// Gets the original height of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZSIZEHEIGHT")]
        private int? OriginalHeight { get; set; }

        /// <summary>
        /// Gets the original width of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZSIZEWIDTH")]
        private int? OriginalWidth { get; set; }

        /// <summary>
        /// Gets the orientation of the attachment.
        /// </summary>
        public Orientation? Orientation
        {
            // The value is computed once and then cached. It is null when either stored size is
            // missing. A square image counts as Horizontal, because only a greater height gives
            // Vertical. A value set from outside takes priority over the sizes.
            get
            {
                if (_orientation != null)
                    return _orientation;

                if (OriginalHeight == null || OriginalWidth == null)
                    return null;

                if (OriginalHeight > OriginalWidth)
                {
                    _orientation = System.Windows.Forms.Orientation.Vertical;
                    return _orientation;
                }
                _orientation = System.Windows.Forms.Orientation.Horizontal;
                return _orientation;
            }
            set { _orientation = value; }
        }

        /// <summary>
        /// Gets the filesize of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZFILESIZE")]
        public ulong? FileSize { get; set; }

        /// <summary>
        /// Gets the media id of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZMEDIA")]
        internal uint? MediaId { get; set; }

        /// <summary>
        /// Gets the note id of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZNOTE")]
        internal uint? NoteId { get; set; }

        /// <summary>
        /// Gets the identifier of the attachment.
        /// </summary>
        [MappingField(FieldName = "ZIDENTIFIER")]
        public string Identifier { get; set; }




        internal NoteAttachment(IDataAccess access)
            : base(access)
        {
        }



        internal static NoteAttachment[] GetAll(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteAttachment>();
        }
    }
}
