namespace Evrefen.IPhoneLib.Data.iOS5
{
    using System;

    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;

    /// <summary>
    /// Represent the all information about a composer.
    /// </summary>
    [Serializable()]
    [Table(TableName = "composer")]
    internal class Composer : DataBase, ICloneable, IComposer
    {
        /// <summary>
        /// Holds current value of <see cref="Composer.Name"/>.
        /// </summary>
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="Composer"/> class.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        internal Composer(IDataAccess manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Gets the unique ID of the data.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "composer_pid", IsIdentity = true)]
        public long? ID { get; private set; }

        /// <summary>
        /// Gets or sets the name of the composer.
        /// </summary>
        [MappingField(FieldName = "composer")]
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                // Null is stored as an empty string, so Name is never null once it has been set.
                if (value == null)
                {
                    value = string.Empty;
                }

                this._name = value;
                // Setting Name always overwrites SortName. To give a different sort name, set
                // SortName after Name.
                this.SortName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the composer for sorting.
        /// </summary>
        [MappingField(FieldName = "sort_composer")]
        public string SortName { get; set; }

        /// <summary>
        /// Gets or sets the representative song pid of the composer.
        /// </summary>
        [MappingField(FieldName = "representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        /// <summary>
        /// Gets or sets the grouping key of the composer.
        /// </summary>
        [MappingField(FieldName = "grouping_key")]
        public byte[] GroupingKey { get; set; }

        /// <summary>
        /// Gets or sets the cloud status of the composer.
        /// </summary>
        [MappingField(FieldName = "cloud_status")]
        public long CloudStatus { get; set; }

        /// <summary>
        /// Deserializes all composers from the database.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        /// <returns><see cref="Array"/> with <see cref="Composer"/></returns>
        internal static Composer[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Composer>();
        }

        /// <summary>
        /// Deserialize a composers from the database with the specified <paramref name="id"/>.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        /// <param name="id">Id of the target composer.</param>
        /// <returns>Instance of <see cref="Composer"/>.</returns>
        internal static Composer Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Composer>(new Filter("composer_pid", id));
        }

        /// <summary>
        /// Deserializes all composers from the database with the specified filter.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        /// <param name="name">Name of the target composer.</param>
        /// <returns><see cref="Array"/> with <see cref="Composer"/></returns>
        internal static Composer[] Deserialize(IDataAccess manager, string name)
        {
            // This matches with the serializer's Like filter, so more than one composer may be
            // returned.
            return manager.Serializer.DeserializeArray<Composer>(new Filter("composer", name, FilterType.PartOf));
        }

        /// <summary>
        /// Serializes the current instance of the class.
        /// </summary>
        public override void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns>Real clone of current instance.</returns>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Clone current instance and erase the value of ID, so we has a new instance with just one change.
        /// </summary>
        /// <returns>New instance with ID = null and the Message is equal.</returns>
        public Composer CreateNewFromClone()
        {
            var mes = (Composer)this.Clone();
            // GroupingKey is an array, so the copy shares it with the source.
            mes.ID = null;
            return mes;
        }
    }
}
