namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.DataBase" />
    [Table(TableName = "Z_11NOTEs")]
    internal class NoteFolder : DataBase
    {
        /// <summary>
        /// Gets or sets the folder identifier.
        /// </summary>
        /// <value>
        /// The folder identifier.
        /// </value>
        [MappingField(FieldName = "Z_11FOLDERS")]
        public Int32 FolderId { get; set; }

        /// <summary>
        /// Gets or sets the note identifier.
        /// </summary>
        /// <value>
        /// The note identifier.
        /// </value>
        [MappingField(FieldName = "Z_8NOTES")]
        public UInt32? NoteId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoteFolder" /> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public NoteFolder(IDataAccess manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Gets all notefolders.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        public static NoteFolder[] GetAll(IDataAccess dataAccess)
        {
            // The link table has no key of its own here, and every note and folder pair comes back
            // as one instance.
            return dataAccess.Serializer.DeserializeArray<NoteFolder>();
        }
    }
}
