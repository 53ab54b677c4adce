namespace Evrefen.IDeviceLib.Data.iOS9
{
    #region Using directives.

    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;

    #endregion Using directives.

    /// <seealso cref="Evrefen.IDeviceLib.Data.iOS9.Notes9CacheBase" />
    /// <seealso cref="Evrefen.IDeviceLib.INoteAccount" />   
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    [Serializable]
    internal class NoteAccount : Notes9CacheBase, INoteAccount
    {
        #region Fields

        /// <summary>
        /// The note items.
        /// </summary>
        private INote[] _noteItems;

        #endregion Fields

        #region Properties        

        /// <summary>
        /// Gets the defaultstore id.
        /// </summary>
        /// <value>
        /// The defaultstore id.
        /// </value>
        public UInt32 DefaultStoreId => 0;

        /// <summary>
        /// Gets the primary key for this instance.
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32 Id { get; private set; }

        /// <summary>
        /// Gets the name of the account.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [MappingField(FieldName = "ZNAME")]
        public String Name { get; set; }

        /// <summary>
        /// Gets the title of the account.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [MappingField(FieldName = "ZTITLE2")]
        public String Title { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [MappingField(FieldName = "ZIDENTIFIER")]
        public String Identifier { get; set; }

        /// <summary>
        /// Gets the folder type.
        /// </summary>
        /// <value>
        /// The folder type.
        /// </value>
        [MappingField(FieldName = "ZFOLDERTYPE")]
        public Int32? FolderType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is trash.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is trash; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsTrash => FolderType == 1;

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public INote[] Items => _noteItems;

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Initializes a new instance of the <see cref="NoteAccount" /> class.
        /// </summary>
        /// <param name="access">The access.</param>
        internal NoteAccount(IDataAccess access)
            : base(access)
        {
            // The array starts empty so Items is never null, even when post-deserialization does
            // not run.
            _noteItems = new INote[] { };
        }

        /// <summary>
        /// Gets all visible accounts.
        /// </summary>
        /// <param name="access">The access.</param>
        internal static NoteAccount[] GetVisibleAll(IDataAccess access)
        {
            // Only rows with a name are treated as visible accounts; rows in the shared table
            // without ZNAME are skipped.
            return access.Serializer.DeserializeArray<NoteAccount>(
                new Evrefen.Serialization.Helper.Filter("ZNAME", (object)null, Evrefen.Serialization.Helper.FilterType.Not)
            );
        }

        /// <summary>
        /// Accounts are selected by having a value for the list-sorting name column rather than by
        /// ZNAME, so the result can differ from GetVisibleAll.
        /// </summary>
        internal static NoteAccount[] GetAll(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteAccount>(
                    new Evrefen.Serialization.Helper.Filter("ZACCOUNTNAMEFORACCOUNTLISTSORTING", (object)null, Evrefen.Serialization.Helper.FilterType.Not)
                );
        }

        /// <summary>
        /// Called when after the model has been deserialized.
        /// </summary>
        [PostDeserialization]
        private void OnPostDeserialize()
        {
            // The cache must be filled before the Notes lookup that follows.
            InitOrUpdateCache(false);

            // An account with no notes in the cache keeps an empty array instead of null.
            if (!Notes.TryGetValue(Id, out _noteItems)) _noteItems = new INote[] { };
        }

        #endregion Private methods
    }
}
