/*
 * Maps one row of the item_artist table to an artist, loading by key, by name suffix or as a list,
 * and can be built from an ID3 tag's artist. Setting Name also resets SortName, so the two stay
 * equal unless SortName is assigned afterwards.
 */
using System;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
	[Table(TableName = "item_artist")]
	internal class Artist : DataBase, IArtist, ISerialize
	{
		private String _name = null;

        [MappingField(IsPrimaryKey = true, FieldName = "item_artist_pid")]
		public long? ID { get; private set; }

        [MappingField(FieldName = "item_artist")]
		public String Name
		{
			get
			{
				return _name;
			}
			// A null value is stored as an empty string. SortName is overwritten with the same
			// value each time, so a distinct sort name must be set after Name.
			set
			{
				if (value == null)
					value = String.Empty;
				_name = value;
				SortName = value;
			}
		}

        [MappingField(FieldName = "sort_item_artist")]
		public String SortName {get; set;}

        [MappingField(FieldName = "series_name")]
		public string SeriesName { get; set; }
                
        [MappingField(FieldName = "sort_series_name")]
		public string SortSeriesName { get; set; }
        
        [MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId {get; set;}
        
        [MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }

        [MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }

		#region constructor
        /// <summary>
        /// Setting Name through the property makes both Name and SortName empty strings rather than
        /// null.
        /// </summary>
        internal Artist(IDataAccess manager)
            : base(manager)
        {
			Name = String.Empty;
		}
        
        internal Artist(IDataAccess manager, IID3 id3Object)
			: this(manager)
		{
			SetArtist(id3Object);
        }
		#endregion constructor

		#region IDataBase
        internal static Artist[] Deserialize(IDataAccess manager)
		{
            return manager.Serializer.DeserializeArray<Artist>();
		}
        internal static Artist Deserialize(IDataAccess manager, long id)
		{
            return manager.Serializer.Deserialize<Artist>(new Filter("item_artist_pid", id));
		}
        internal static Artist[] Deserialize(IDataAccess manager, String name)
		{
            // The name filter uses FilterType.EndWith, so several artists can be returned for one
            // name.
            return manager.Serializer.DeserializeArray<Artist>(new Filter("item_artist", name, FilterType.EndWith));
		}
		public override void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
		#endregion IDataBase
		#region methods

        /// <summary>
        /// A missing ID3 artist becomes an empty name, which also resets SortName.
        /// </summary>
        internal void SetArtist(IID3 id3Object)
		{
			Name = id3Object.Artist ?? String.Empty;
		}
		#region ICloneable
		public virtual object Clone()
		{
			return MemberwiseClone();
		}
		#endregion ICloneable
        /// <summary>
        /// Clears the primary key on a shallow copy. The copy shares the GroupingKey byte array
        /// with the source.
        /// </summary>
        public virtual Artist CreateNewArtistFromClone()
		{
			Artist artist = (Artist)Clone();
			artist.ID = null;
			return artist;
		}
		#endregion methods
	}
}
