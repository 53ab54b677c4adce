/*
 * Maps rows of the PhotoAlbum table to objects that the manager's serializer fills and saves. The
 * two static Deserialize methods read either every album or the single album whose PrimaryKey
 * column equals a given id. Serialize writes an instance back through the manager passed to its
 * constructor, so an album must be created with a manager before it is saved.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName = "PhotoAlbum")]
    internal class PhotoAlbum : DataBase, IPhotoAlbum, ISerialize
	{
        #region IPhotoAlbum Members

		/// <summary>
		/// The identity primary key is assigned by the database, which is why the setter is
		/// private.
		/// </summary>
		[MappingField(FieldName = "PrimaryKey", IsIdentity = true, IsPrimaryKey = true)]
		public int? Id
		{
			get;
			private set;
		}

        [MappingField]
        public int Kind
        {
            get;
            set;
        }

        [MappingField]
        public int ManualSortOrder
        {
            get;
            set;
        }

        [MappingField]
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Stored in the "uid" column instead of a column named after the property.
        /// </summary>
        [MappingField(FieldName="uid")]
        public string UniqueId
        {
            get;
            set;
        }

        [MappingField]
        public byte[] SlideShowSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Stored in the "objC_class" column.
        /// </summary>
        [MappingField(FieldName="objC_class")]
        public string C_Class
        {
            get;
            set;
        }
		#endregion

		internal PhotoAlbum(IDataAccess manager) : base(manager)
		{
		}

		/// <summary>
		/// Returns every album; manager must not be null.
		/// </summary>
		internal static PhotoAlbum[] Deserialize(IDataAccess manager)
		{
            if (manager == null)
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            // Reads every row with no filter.
            return manager.Serializer.DeserializeArray<PhotoAlbum>();
		}

        internal static PhotoAlbum Deserialize(IDataAccess manager, Int32 id)
		{
			if (manager == null)
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

			// Ids start at 1, so zero and negative values are rejected before any query.
			if (id < 1)
				throw new ArgumentOutOfRangeException("id", "The argument 'id' must be between 1 and int.Max");

			// The filter names the column "PrimaryKey", matching the FieldName on Id.
			return manager.Serializer.Deserialize<PhotoAlbum>(new Filter("PrimaryKey", id));
		}

        public override void Serialize()
        {
            // Goes through the same manager that loaded or created the album.
            this.Manager.Serializer.Serialize(this);
        }
	}
}
