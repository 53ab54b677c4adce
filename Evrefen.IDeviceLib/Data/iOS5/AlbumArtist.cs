/*
 * Maps one row of the album_artist table onto an object through MappingField attributes on its
 * properties. The static Deserialize overloads load rows through the manager's Serializer, and
 * Serialize writes this instance back through the same Serializer. An ID3 tag can supply the name,
 * and CreateNewFromClone gives a copy with no primary key.
 */
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Table(TableName = "album_artist")]
	internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
	{
		private string _name;

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "album_artist_pid")]
		public long? ID { get; protected internal set; }
		[MappingField(FieldName = "album_artist")]
		public string Name {
			get => _name;
			// Null becomes empty, and every assignment also overwrites SortName, so a custom sort
			// name must be set after Name. Until Name is first assigned it returns null, since
			// _name has no initializer.
			set {
				if (value == null)
					value = string.Empty;

				_name = value;

				SortName = value;
			}
		}
		[MappingField(FieldName = "sort_album_artist")]
		public string SortName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }
		[MappingField(FieldName = "artwork_cache_id")]
		public long ArtworkCacheId { get; set; }

		internal AlbumArtist(IDataAccess manager) : base(manager) { }
		internal AlbumArtist(IDataAccess manager, IID3 id3Object) : this(manager)
		{
			SetArtist(id3Object);
		}

		internal static AlbumArtist[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<AlbumArtist>();
		}
		internal static AlbumArtist Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<AlbumArtist>(new Filter("album_artist_pid", id));
		}
		internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName)
		{
			return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter("album_artist", artistName, FilterType.PartOf));
		}

		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		public void SetArtist(IID3 id3Object)
		{
			if (id3Object is null)
				throw new ArgumentNullException(nameof(id3Object), "The parameter 'id3Object' cannot be null.");

			// A tag with no artist gives an empty name rather than null.
			Name = id3Object.Artist ?? string.Empty;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual AlbumArtist CreateNewFromClone()
		{
			// MemberwiseClone makes a shallow copy, so the copy shares the original's GroupingKey
			// array.
			var artist = (AlbumArtist)Clone();
			artist.ID = null;

			return artist;
		}
	}
}
