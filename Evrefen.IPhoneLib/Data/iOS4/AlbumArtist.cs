/*
 * Maps one row of the album_artist table onto an object that loads and saves itself through the
 * manager's Serializer. Every load and save asks the DeviceManager singleton for the device's
 * major version. It passes the firmware 3 exclude tag below version 4 and the firmware 4 tag
 * otherwise, and the serializer matches that tag against each field's ExcludeTag. Name can be
 * filled from an ID3 tag, and copies can be made with or without the primary key.
 */
using System;

using ID3Lib;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Table(TableName = "album_artist")]
	internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
	{
		[MappingField(IsPrimaryKey = true, FieldName = "pid")]
		public long? ID { get; protected internal set; }

		[MappingField(FieldName = "kind")]
		public int? KindID { get; set; }

		[MappingField(FieldName = "artwork_status")]
		public int? ArtworkStatus { get; set; }

		[MappingField(FieldName = "artwork_album_pid")]
		public long? ArtworkAlbumID { get; set; }

		private string _name;
		/// <summary>
		/// Setting Name also overwrites SortName, so a custom SortName must be assigned after Name.
		/// A null value is stored as an empty string in both: Name = null leaves Name and SortName
		/// both empty.
		/// </summary>
		[MappingField]
		public string Name 
		{
			get { return _name; }
			set 
			{
				if( value == null )
					value = string.Empty;
				_name = value;
				SortName = value;
			}
		}

		[MappingField(FieldName = "name_order")]
		public int? NameOrder { get; set; }

		[MappingField(FieldName = "sort_name")]
		public string SortName { get; set; }

		[MappingField(FieldName = "name_blank")]
		public bool NameBlank { get; set; }

		[MappingField(FieldName = "sort_name_section", ExcludeTag = "Firmware4")]
		public int SortNameSection { get; set; }

		internal AlbumArtist( IDataAccess manager )
			: base( manager )
		{ }

		internal AlbumArtist( IDataAccess manager, IID3 id3Object ) : this( manager )
		{
			SetArtist( id3Object );
		}

		internal static AlbumArtist[] Deserialize( IDataAccess manager )
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			// A device reporting 3.1 has Major 3 and takes the firmware 3 tag, while 4.0 and later
			// take the firmware 4 tag.
			return deviceManager.SystemVersion.ProductVersion.Major < 4 ? manager.Serializer.DeserializeArray<AlbumArtist>( FIRMWARE_3_EXCLUDE_TAG ) : manager.Serializer.DeserializeArray<AlbumArtist>( FIRMWARE_4_EXCLUDE_TAG );
		}

		internal static AlbumArtist[] Deserialize( IDataAccess manager, string artistName )
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			// Same version switch as above, narrowed to rows whose name column equals artistName.
			return deviceManager.SystemVersion.ProductVersion.Major < 4 ? manager.Serializer.DeserializeArray<AlbumArtist>( FIRMWARE_3_EXCLUDE_TAG, new Filter( "name", artistName, FilterType.Equal ) ) : manager.Serializer.DeserializeArray<AlbumArtist>( FIRMWARE_4_EXCLUDE_TAG, new Filter( "name", artistName, FilterType.Equal ) );
		}

		public override void Serialize()
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			if( deviceManager.SystemVersion.ProductVersion.Major < 4 )
				Manager.Serializer.Serialize<AlbumArtist>( this, FIRMWARE_3_EXCLUDE_TAG );
			else
				Manager.Serializer.Serialize<AlbumArtist>( this, FIRMWARE_4_EXCLUDE_TAG );
		}

		public virtual void SetArtist( IID3 id3Object )
		{
			if( id3Object == null )
				throw new System.ArgumentNullException( "id3Object", "The parameter 'id3Object' cannot be null." );
			// A tag with no Artist gives an empty Name, and through the Name setter an empty
			// SortName.
			Name = id3Object.Artist ?? string.Empty;
		}

		public virtual object Clone()
		{
			// Shallow copy: the clone shares the same Manager and string references as the source.
			return MemberwiseClone();
		}

		public virtual AlbumArtist CreateNewFromClone()
		{
			AlbumArtist clone = (AlbumArtist)Clone();
			// Clearing the primary key leaves the copy with no pid of its own while every other
			// field matches the source.
			clone.ID = null;
			return clone;
		}

	}
}
