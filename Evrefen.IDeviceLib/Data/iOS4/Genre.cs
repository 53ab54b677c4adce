using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Represents a music genre.
    /// </summary>
    [Serializable]
    [Table(TableName = "genre_map")]
    internal class Genre : DataBase, ICloneable, IGenre, ISerialize
    {
        /// <summary>
        /// Returns the ID of the genre. 
        /// </summary>
        [MappingField(IsPrimaryKey = true)]
        public long? ID { get; private set; }

        /// <summary>
        /// Gets the Name of the Genre
        /// </summary>
        [MappingField(FieldName = "genre")]
        public string Name { get; set; }

        /// <summary>
        /// Gets the Order of the Genre. 
        /// </summary>
        [MappingField(FieldName = "genre_order")]
        public int Order { get; set; }

        #region Constructors

        internal Genre(IDataAccess manager) : base(manager) { }

        #endregion Constructors

        #region Deserializers

        internal static Genre[] Deserialize(IDataAccess manager)
        {
            // The tag passed to the serializer depends on the device's major version: below 4 uses
            // the firmware 3 tag, otherwise the firmware 4 tag.
            Device device = Device.GetInstance(null);

            return device.ProductVersion.Major < 4 ? manager.Serializer.DeserializeArray<Genre>(FIRMWARE_3_EXCLUDE_TAG) : manager.Serializer.DeserializeArray<Genre>(FIRMWARE_4_EXCLUDE_TAG);
        }

        internal static Genre Deserialize(IDataAccess manager, long genreID)
        {
            Device device = Device.GetInstance(null);

            return device.ProductVersion.Major < 4 ? manager.Serializer.Deserialize<Genre>(FIRMWARE_3_EXCLUDE_TAG, new Filter("id", genreID)) : manager.Serializer.Deserialize<Genre>(FIRMWARE_4_EXCLUDE_TAG, new Filter("id", genreID));
        }

        /// <summary>
        /// An exact name match wins and is returned alone; only when it finds nothing does this
        /// fall back to a substring match, which may return several genres.
        /// </summary>
        internal static Genre[] Deserialize(IDataAccess manager, string genreName)
        {
            Genre genre;

            Device device = Device.GetInstance(null);
            if (device.ProductVersion.Major < 4)
                genre = manager.Serializer.Deserialize<Genre>(FIRMWARE_3_EXCLUDE_TAG, new Filter("genre", genreName));
            else
                genre = manager.Serializer.Deserialize<Genre>(FIRMWARE_4_EXCLUDE_TAG, new Filter("genre", genreName));

            if (genre != null)
                return new[] { genre };

            // This fallback passes no firmware tag, unlike the exact lookup above.
            return manager.Serializer.DeserializeArray<Genre>(new Filter("genre", genreName, FilterType.PartOf));
        }

        #endregion Deserializers

        #region Serializers

        public virtual void Serialize()
        {
            Device device = Device.GetInstance(null);

            // Uses the same version rule as the readers so the written fields match those read for
            // this device.
            Manager.Serializer.Serialize(this, device.ProductVersion.Major < 4 ? FIRMWARE_3_EXCLUDE_TAG : FIRMWARE_4_EXCLUDE_TAG);
        }

        #endregion Serializers

        #region Methods

        /// <summary>
        /// Clones this Genre.
        /// </summary>
        /// <returns>A new instance of type <see cref="Genre"/>, which is a shallow copy of this instance.</returns>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Creates a clone from the current instance and resets the ID..
        /// </summary>
        /// <returns>A new cloned genre with ID = null</returns>
        public Genre CreateNewFromClone()
        {
            // The copy is shallow, so reference-typed members are shared with the original.
            Genre result = (Genre)Clone();
            // Clearing the ID makes the copy count as a new row rather than an update of the
            // source.
            result.ID = null;

            return result;
        }

        #endregion Methods
    }
}
