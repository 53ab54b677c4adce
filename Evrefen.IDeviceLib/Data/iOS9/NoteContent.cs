namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using System.Text;
    using System.Linq;
    using System.IO.Compression;
    using System.IO;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Helper;
    using System.Collections.Generic;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.DataBase" />
    /// <seealso cref="Evrefen.IDeviceLib.INoteContent" />
    [Table(TableName = "ZICNOTEDATA")]
    [Serializable]
    internal class NoteContent : DataBase, INoteContent
    {        
        #region Properties

        /// <summary>
        /// Gets the primary key of this instance.
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32 Id { get; private set; }

        /// <summary>
        /// Gets or sets the data inside the cache file.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        [MappingField(FieldName = "ZDATA")]
        private Byte[] Data { get; set; }        

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="NoteContent" /> class.
        /// </summary>
        /// <param name="access">The access.</param>
        internal NoteContent(IDataAccess access)
            : base(access)
        {
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="access">The access.</param>
        internal static NoteContent[] GetAll(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteContent>();
        }

        #endregion Private Methods

        #region Methods

        /// <summary>
        /// Gets the content of the note and removes the metadata.
        /// </summary>
        /// <param name="note">The note.</param>
        /// <returns>The note text.</returns>
        public String GetContent(INote note)
        {
            // Without a title there is nothing to find in the data, and without data there is
            // nothing to decompress, so both cases return an empty string.
            if (String.IsNullOrWhiteSpace(note?.Title) || Data == null) return string.Empty;

            Byte[] cacheData;

            using (MemoryStream ms = new MemoryStream(Data))
            {
                using (MemoryStream wo = new MemoryStream())
                {
                    // ZDATA is stored as a gzip stream; data that is not gzip makes this throw
                    // instead of returning text.
                    using (GZipStream ds = new GZipStream(ms, CompressionMode.Decompress))
                        ds.CopyTo(wo);

                    cacheData = wo.ToArray();
                }
            }

            String input = Encoding.UTF8.GetString(cacheData);

            // Only the first ten characters of the title at most are searched, which still matches
            // when the full title is cut short in the stored text.
            Int32 titleLength = 10;

            if (note.Title.Length < titleLength) titleLength = note.Title.Length;

            if (titleLength == 0) return string.Empty;

            String noteTitle = note.Title.Substring(0, titleLength);

            Int32 index = input.IndexOf(noteTitle, StringComparison.Ordinal);

            // A result of zero or less, meaning the title was not found or sits at offset zero,
            // falls back to returning the title alone.
            if (index <= 0) return note.Title;

            // binary content before title must be removed
            String body = input.Remove(0, index);

            // The bytes are re-encoded so the body can be cut off at the first byte 26, the
            // control character that ends the text part of the data.
            List<Byte> binary = new List<Byte>();

            foreach (Byte ch in Encoding.UTF8.GetBytes(body))
            {
                if (ch == 26) break;

                binary.Add(ch);
            }

            // Cutting at a byte boundary could split a multi-byte UTF-8 character; decoding then
            // yields a replacement character instead of throwing.
            body = Encoding.UTF8.GetString(binary.ToArray()).TrimEnd();

            return body;
        }

        #endregion Methods
    }
}
