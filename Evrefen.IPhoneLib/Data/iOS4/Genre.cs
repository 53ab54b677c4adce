/*
 * Maps rows of the genre_map table to Genre objects and writes them back through the data access
 * object's serializer. Every read and write first asks DeviceManager for the device's major
 * version. It passes FIRMWARE_3_EXCLUDE_TAG below version 4 and FIRMWARE_4_EXCLUDE_TAG otherwise.
 * Cloning lets a caller copy an existing genre into a new object that carries no key.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName = "genre_map")]
    internal class Genre : DataBase, ICloneable, IGenre, ISerialize
	{
		#region IGenre Members


		/// <summary>
		/// Outside this class ID is read-only; CreateNewFromClone is the one place here that clears
		/// it to null.
		/// </summary>
		[MappingField(IsPrimaryKey=true)]
		public long? ID
		{
			get;
			private set;
		}

		[MappingField(FieldName = "genre")]
        public string Name
        {
            get;
            set;
        }

        [MappingField(FieldName = "genre_order")]
        public int Order
        {
            get;
            set;
        }
        #endregion

		internal Genre(IDataAccess manager) : base(manager)
		{
		}

        /// <summary>
        /// Deserializes the genres.
        /// </summary>
        /// <param name="manager">The data access object.</param>
        /// <returns>Returns the genres.</returns>
        internal static Genre[] Deserialize(IDataAccess manager)
        {
            var deviceManager = DeviceManager.GetInstance();
            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.DeserializeArray<Genre>(FIRMWARE_3_EXCLUDE_TAG);
            else
                return manager.Serializer.DeserializeArray<Genre>(FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Looks up a single genre by its id column, choosing the tag from the device version in
        /// the same way.
        /// </summary>
        internal static Genre Deserialize(IDataAccess manager, Int64 genreID)
        {
            var deviceManager = DeviceManager.GetInstance();
            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.Deserialize<Genre>(FIRMWARE_3_EXCLUDE_TAG, new Filter("id", genreID));
            else
                return manager.Serializer.Deserialize<Genre>(FIRMWARE_4_EXCLUDE_TAG, new Filter("id", genreID));
        }

        /// <summary>
        /// Tries an exact name match first and returns it as a one-element array. Only when no
        /// exact match is found does it fall back to a substring match. For example, "Rock" returns
        /// just the "Rock" row if one exists, and otherwise rows such as "Hard Rock". The fallback
        /// call is made without a version tag.
        /// </summary>
        internal static Genre[] Deserialize(IDataAccess manager, String genreName)
        {
            Genre genre;
            var deviceManager = DeviceManager.GetInstance();
            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                genre = manager.Serializer.Deserialize<Genre>(FIRMWARE_3_EXCLUDE_TAG, new Filter("genre", genreName));
            else
                genre = manager.Serializer.Deserialize<Genre>(FIRMWARE_4_EXCLUDE_TAG, new Filter("genre", genreName));

            if (genre != null)
                return new[] { genre };

            return manager.Serializer.DeserializeArray<Genre>(new Filter("genre", genreName, FilterType.PartOf));
        }

        /// <summary>
        /// Writes this genre using the same version-based tag that the readers use.
        /// </summary>
        public override void Serialize()
        {
            var deviceManager = DeviceManager.GetInstance();
            this.Manager.Serializer.Serialize(this, deviceManager.SystemVersion.ProductVersion.Major < 4 ? FIRMWARE_3_EXCLUDE_TAG : FIRMWARE_4_EXCLUDE_TAG);
        }

        #region ICloneable Members

        /// <summary>
        ///  Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Makes a shallow copy whose ID is reset to null, so the copy no longer carries the source
        /// row's key; Name and Order are kept.
        /// </summary>
        public Genre CreateNewFromClone()
        {
            Genre ph = (Genre)this.Clone();
            ph.ID = default(long?);
            return ph;
        }

        #endregion
    }
}
