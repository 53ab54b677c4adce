/*
 * Maps one row of the item_artist table to an object whose properties are bound to columns by
 * MappingField attributes. Rows are loaded through the static Deserialize overloads and saved
 * through Serialize, both on the manager's Serializer. The name can come from an ID3 tag, and
 * CreateNewArtistFromClone copies an instance without its primary key.
 */
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Table(TableName = "item_artist")]
	internal class Artist : DataBase, IArtist, ISerialize
	{
		private string _name;

		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "item_artist_pid")]
		public long? ID { get; private set; }
		[MappingField(FieldName = "item_artist")]
		public string Name {
			get => _name;
			// Null is stored as empty, and SortName is overwritten on every assignment, so
			// SortName must be set after Name to keep a different value.
			set {
				if (value == null)
					value = string.Empty;

				_name = value;

				SortName = value;
			}
		}
		[MappingField(FieldName = "sort_item_artist")]
		public string SortName { get; set; }
		[MappingField(FieldName = "series_name")]
		public string SeriesName { get; set; }
		[MappingField(FieldName = "sort_series_name")]
		public string SortSeriesName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }

		internal Artist(IDataAccess manager) : base(manager) {
			// Going through the setter makes both Name and SortName start as empty strings rather
			// than null.
			Name = string.Empty;
		}
		internal Artist(IDataAccess manager, IID3 id3Object) : this(manager)
		{
			SetArtist(id3Object);
		}

		internal static Artist[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<Artist>();
		}
		internal static Artist Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<Artist>(new Filter("item_artist_pid", id));
		}
		internal static Artist[] Deserialize(IDataAccess manager, string name)
		{
			return manager.Serializer.DeserializeArray<Artist>(new Filter("item_artist", name, FilterType.PartOf));
		}

		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		internal void SetArtist(IID3 id3Object)
		{
			Name = id3Object.Artist ?? string.Empty;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual Artist CreateNewArtistFromClone()
		{
			var artist = (Artist)Clone();
			// The copy is shallow and shares GroupingKey with the original. Clearing ID leaves the
			// copy without the original's primary key.
			artist.ID = null;

			return artist;
		}
	}
}
