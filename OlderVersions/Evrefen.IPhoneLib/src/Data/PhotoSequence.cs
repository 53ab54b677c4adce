namespace Evrefen.IPhoneLib.Data {
    using System;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;

    /// <summary>
    /// Represents the table sqlite_sequence entry
    /// </summary>
    [global::System.Serializable, Table(TableName = "sqlite_sequence")]
    public class PhotoSequence : DataBase {
        /// <summary>
        /// Gets the name of the id/sequence counter
        /// </summary>
        [MappingField(IsPrimaryKey = true)]
        public string Name { get; private set; }
        
        /// <summary>
        /// Gets or sets the internal generated counter
        /// </summary>
        [MappingField(FieldName = "Seq")]
        public int Count { get; set; }

        /// <summary>
        /// Private Constructor that initialized the base constructor
        /// </summary>
        /// <param name="manager">The data access object to get fresh data</param>
        private PhotoSequence(IDataAccess manager) : base(manager) { }

        /// <summary>
        /// Deserializes all data sets on the table sqlite_sequence
        /// </summary>
        /// <param name="manager">The data access data object to get fresh data</param>
        /// <returns>Returns all datasets in the table sqlite_sequence if available; otherwise empty</returns>
        public static PhotoSequence[]  Deserialize(IDataAccess manager) {
            // Checked before use, so a null manager fails here with an ArgumentNullException
            // rather than later as a NullReferenceException.
            if (manager == null) {
                throw new System.ArgumentNullException("manager", "The argument 'manager can not be null.");
            }
            // Reads every row of sqlite_sequence, one per named counter; an empty table gives an
            // empty array.
            return manager.Serializer.DeserializeArray<PhotoSequence>();
        }

        /// <summary>
        /// Serializes the current sequence objects back to the iPhone device
        /// </summary>
        public override void Serialize() {
            // Writes this row back keyed by Name, its primary key; Name has no public setter, so
            // only an existing counter can be written.
            this.Manager.Serializer.Serialize<PhotoSequence>(this);
        }
    }
}
