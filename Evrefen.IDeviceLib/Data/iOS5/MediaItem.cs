/*
 * Maps one row of the item table, which holds a media item's type, disc and track numbers, the ids
 * of its genre, album, artist and composer rows, sort orders and order sections, and its location
 * kind and base location ids. Its item_pid key is the same value as the MediaData id, which is how
 * Deserialize(manager, mediaData) finds it. BaseLocationId is the link MediaFile uses to find its
 * file row. The location kind is loaded lazily from LocationKindId and cached, and writes go
 * through the owning data access's serializer.
 */
using System;
using System.Deployment;
using System.Web;
using Evrefen.Serialization;
using Serializer = Evrefen.Serialization.Serializer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System.Linq;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable]
	[Table(TableName = "item")]
	class MediaItem : DataBase, IMediaItem 
	{
		/// <summary>
		/// Cache for GetLocationKind; it is not refreshed when LocationKindId is assigned directly,
		/// so the two can drift apart.
		/// </summary>
		private MediaFileKind _locationKind = null;

		internal MediaItem(IDataAccess manager): base(manager)
		{
			// New items start on disc 1 rather than 0.
			DiscNumber = 1;
		}

		/// <summary>
		/// Takes its key from a media data id, which matches the lookup in Deserialize(manager,
		/// mediaData).
		/// </summary>
		internal MediaItem(IDataAccess manager, long mediaDataId): base(manager)
		{
			DiscNumber = 1;
			ID = mediaDataId;
		}

		#region Serialization

		internal static MediaItem[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<MediaItem>();
		}

		internal static MediaItem Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", id));
		}

		internal static MediaItem Deserialize(IDataAccess manager, MediaData mediaData)
		{
			if(mediaData == null)
				throw new ArgumentNullException("mediaData", "The argument 'mediaData' can not be null.");

			return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", mediaData.ID));
		}

		public MediaFileKind GetLocationKind()
		{
			// The first call queries location_kind by LocationKindId and later calls return the
			// cached object. A null result is not cached, so a missing kind is queried again on
			// each call.
			return _locationKind ?? (_locationKind = MediaFileKind.Deserialize(Manager, LocationKindId));
		}

		public void SetLocationKind(MediaFileKind mediaFileKind)
		{
			_locationKind = mediaFileKind;
			// A kind without an id is cached but leaves LocationKindId unchanged, so a later
			// serialize writes the previous id.
			if (mediaFileKind != null && mediaFileKind.ID != null)
				LocationKindId = mediaFileKind.ID.Value;
		}

		public virtual void Serialize()
		{
			// MediaFile defaults to update mode, but items default to Auto.
			Serialize(Serializer.SerializationMode.Auto);
		}

		public virtual void Serialize(Serializer.SerializationMode mode)
		{
			Manager.Serializer.Serialize(this, mode);
		}

		public void Destroy()
		{
			Manager.Serializer.Destroy(this);
		}

		#endregion

		#region IMediaItem Members

		[MappingField(IsPrimaryKey = true, FieldName = "item_pid")]
		public long ID { get; set; }

		public MediaType MediaType
		{
			get
			{
				//	HACK: Songs are stored with the internal code 0x8, as the plain song code conflicts
				//	with other data-base media types. To be assigned a media item data base number, the internally used media
				//	types differ from the API.
				if(MediaTypeInternal == 0x8)
					return MediaType.Song;

				return (MediaType)MediaTypeInternal;
			}
			set
			{
				// Song is written as 8 and read back as Song; every other type is cast to and from
				// its numeric value unchanged.
				if(value == MediaType.Song)
				{
					MediaTypeInternal = 0x8;
					return;
				}

				MediaTypeInternal = (uint)value;
			}
		}

		/// <summary>
		/// This property is private but mapped, so the stored media_type is reachable only through
		/// MediaType.
		/// </summary>
		[MappingField(FieldName = "media_type")]
		private uint MediaTypeInternal { get; set; }

		[MappingField(FieldName = "disc_number")]
		public int DiscNumber { get; set; }

		[MappingField(FieldName = "track_number")]
		public byte TrackNumber { get; set; }

		[MappingField(FieldName = "genre_id")]
		public long GenreID { get; set; }

		[MappingField(FieldName = "category_id")]
		public long CategoryID { get; set; }

		[MappingField(FieldName = "album_pid")]
		public long AlbumID { get; set; }

		[MappingField(FieldName = "item_artist_pid")]
		public long ArtistID { get; set; }

		[MappingField(FieldName = "album_artist_pid")]
		public long AlbumArtistID { get; set; }

		[MappingField(FieldName = "composer_pid")]
		public long ComposerID { get; set; }

		[MappingField(FieldName = "title_order")]
		public long TitleOrder { get; set; }

		[MappingField(FieldName = "item_artist_order")]
		public long ArtistOrder { get; set; }

		[MappingField(FieldName = "album_order")]
		public long AlbumOrder { get; set; }

		[MappingField(FieldName = "genre_order")]
		public long GenreOrder { get; set; }

		[MappingField(FieldName = "composer_order")]
		public long ComposerOrder { get; set; }

		[MappingField(FieldName = "album_artist_order")]
		public long AlbumArtistOrder { get; set; }


		[MappingField(FieldName = "series_name_order")]
		public long SeriesNameOrder { get; set; }

		[MappingField(FieldName = "title_order_section")]
		public long TitleOrderSection { get; set; }

		[MappingField(FieldName = "item_artist_order_section")]
		public long ArtistOrderSection { get; set; }

		[MappingField(FieldName = "album_order_section")]
		public long AlbumOrderSection { get; set; }

		[MappingField(FieldName = "album_artist_order_section")]
		public long AlbumArtistOrderSection { get; set; }

		[MappingField(FieldName = "composer_order_section")]
		public long ComposerOrderSection { get; set; }

		[MappingField(FieldName = "genre_order_section")]
		public long GenreOrderSection { get; set; }

		[MappingField(FieldName = "series_name_order_section")]
		public long SeriesNameOrderSection { get; set; }

		[MappingField(FieldName = "location_kind_id")]
		public long LocationKindId { get; set; }

		[MappingField(FieldName = "episode_sort_id")]
		public long EpisodeSortId { get; set; }

		[MappingField(FieldName = "store_link_id")]
		public long StoreLinkId { get; set; }

		[MappingField(FieldName = "base_location_id")]
		public long BaseLocationId { get; set; }

		#endregion
	}
}
