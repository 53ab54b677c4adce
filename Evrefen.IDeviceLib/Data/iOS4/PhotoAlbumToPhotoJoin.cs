/*
 * Maps one row of the PhotoAlbumToPhotoJoin table, which links an album number (left column) to a
 * photo id (right column) with an ordering value. Rows are loaded by photo id and then written or
 * removed through the owning data access's serializer. The highest stored order can be read with a
 * raw scalar query.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
	[Serializable]
	[Table(TableName = "PhotoAlbumToPhotoJoin")]
	class PhotoAlbumToPhotoJoin: DataBase, ISerialize, IDestroy
	{
		public PhotoAlbumToPhotoJoin(IDataAccess dataAccess): base(dataAccess)
		{
		}

		#region ISerialize Members

		#region Serialization

		[MappingField(FieldName = "primaryKey", IsIdentity = true, IsPrimaryKey = true)]
		public uint? Id { get; private set; }

		[MappingField(FieldName = "left")]
		public uint AlbumNr { get; set; }
		[MappingField(FieldName = "right")]
		public uint PhotoId { get; set; }
		[MappingField]
		public uint RightOrder { get; set; }

		/// <summary>
		/// The filter is on the "right" column, so photoId is matched against the linked photo, not
		/// the link row's own key.
		/// </summary>
		public static PhotoAlbumToPhotoJoin Deserialize(IDataAccess dataAccess, uint photoId)
		{
			if(dataAccess == null)
				throw new ArgumentNullException("dataAccess");

			return dataAccess.Serializer.Deserialize<PhotoAlbumToPhotoJoin>(new Filter("right", photoId));
		}

		public void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		public void Destroy()
		{
			Manager.Serializer.Destroy(this);
		}

		public static uint GetLastOrder(IDataAccess dataAccess)
		{
			if(dataAccess == null)
				throw new ArgumentNullException("dataAccess");

			// The maximum is taken over the whole table, not per album, so it reflects the links
			// of every album.
			return dataAccess.Store.ExecuteScalarSQL<uint>("SELECT MAX(rightOrder) FROM PhotoAlbumToPhotoJoin");
		}

		#endregion

		#endregion
	}
}
