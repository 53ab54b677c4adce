/*
 * Represents a base_location row for a media entry and pairs it with a MediaData object that
 * supplies the file name, size and creator. A file is found from its MediaData through the item's
 * base location id, or by a partial match on a location string, which returns that MediaData's
 * File. Size and CreatorNr read and write straight through the attached MediaData, so one must be
 * attached before they are used. FullFilePath joins the device media directory, Location and Name.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System.Collections.Generic;
using Serializer = Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable]
	[Table(TableName = "base_location")]
	class MediaFile : MediaCacheBase, ICloneable, IMediaFile
	{
		#region CTORs

		public MediaFile(IDataAccess manager): base(manager)
		{
		}

		/// <summary>
		/// The link runs both ways: the media data's File points back at this instance.
		/// </summary>
		public MediaFile(IDataAccess manager, MediaData mediaData): this(manager)
		{
			_mediaData = mediaData;
			
			if(mediaData != null)
				mediaData.File = this;
		}

		#endregion

		#region Serialization

		internal static MediaFile[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<MediaFile>();
		}

		static MediaFile Deserialize(IDataAccess manager, long baseLocationId)
		{
			return manager.Serializer.Deserialize<MediaFile>(new Filter("base_location_id", baseLocationId));
		}

		/// <summary>
		/// Looks the row up by the base location id of the item behind mediaData and attaches
		/// mediaData only to the object found; mediaData.File is not set here.
		/// </summary>
		internal static MediaFile Deserialize(IDataAccess manager, MediaData mediaData)
		{
			if(mediaData == null)
				throw new ArgumentNullException("mediaData");

			var mf = Deserialize(manager, mediaData.MediaItem.BaseLocationId);

			if(mf != null)
				mf._mediaData = mediaData;

			return mf;
		}

		internal static IMediaFile Deserialize(IDataAccess manager, string fileName)
		{
			if(fileName == null)
				throw new ArgumentNullException("fileName");

			var md = manager.Serializer.Deserialize<MediaData>(new Filter("location", fileName, FilterType.PartOf));

			if(md == null)
				return null;

			return md.File;
		}

		internal static bool Exists(IDataAccess manager, string fileName)
		{
			// The PartOf filter feeds the LIKE parameter, so a non-null item_pid from the first
			// match means some item_extra location contains fileName.
			var exists = manager.Store.ExecuteScalarSQL<long?>("SELECT item_pid FROM item_extra WHERE location LIKE @location LIMIT 1", new Filter("location", fileName, FilterType.PartOf));
			return exists.HasValue;
		}

		public void Serialize(bool isNew)
		{
			Manager.Serializer.Serialize(this, isNew ? Serializer.SerializationMode.Insert : Serializer.SerializationMode.Update);
		}

		/// <summary>
		/// Defaults to update mode; call Serialize(true) to insert a new row.
		/// </summary>
		public virtual void Serialize()
		{
			Serialize(false);
		}

		public void Destroy()
		{
			Manager.Serializer.Destroy(this);
		}

		#endregion

		private MediaData _mediaData;

		#region IMediaFile Members

		[MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
		public long? ID { get; set; }

		[MappingField(FieldName = "path")]
		public string Location { get; set; }
		private string _name;
		public string Name
		{
			// A name set here wins; otherwise the attached media data's file name is used.
			get { return _name ?? _mediaData.FileName; }
			set 
			{
				_name = value;
				if(_mediaData != null)
					_mediaData.FileName = value;
			}
		}

		public FileExtensionType ExtensionType
		{
			get
			{
				// The comparisons ignore case, so "Song.MP3" yields MP3; any extension other than
				// these four gives Unknown.
				if(string.Equals(Extension, ".mp3", StringComparison.InvariantCultureIgnoreCase))
					return FileExtensionType.MP3;
				if(string.Equals(Extension, ".m4a", StringComparison.InvariantCultureIgnoreCase))
					return FileExtensionType.M4A;

				if(string.Equals(Extension, ".m4r", StringComparison.InvariantCultureIgnoreCase))
					return FileExtensionType.M4R;
				if(string.Equals(Extension, ".m4b", StringComparison.InvariantCultureIgnoreCase))
					return FileExtensionType.M4B;

				return FileExtensionType.Unknown;
			}
			set 
			{
			}
		}

		public string Extension
		{
			get { return System.IO.Path.GetExtension(Name); }
		}

		public MediaFileFormat MediaFileFormat { get; set; }
		public int? SubID { get; set; }

		/// <summary>
		/// Reads 0 when ID is null.
		/// </summary>
		public long BaseLocationID { get { return ID.GetValueOrDefault(); } set { ID = value; } }

		public int LocationType { get; set; }

		public ulong Size
		{
			get
			{
				return _mediaData.Size;
			}
			set
			{
				_mediaData.Size = value;
			}
		}

		public int CreatorNr
		{
			get
			{
				return _mediaData.CreatorNr;
			}
			set
			{
				_mediaData.CreatorNr = value;
			}
		}

		public string FullFilePath
		{
			get
			{
				// Ringtones are addressed by Location alone; other formats get the media directory
				// in front, e.g. Location "F01" and Name "a.m4a" give "<media dir>/F01/a.m4a".
				if(MediaFileFormat == Data.MediaFileFormat.Ringtone)
				{
					return string.Format(@"{0}/{1}", Location, Name);
				}
				
				return string.Format("{0}/{1}/{2}", DeviceDirectories.GetMediaDir(Device), Location, Name);
			}
		}

		public object Tag
		{
			get;
			set;
		}

		public FileType Type
		{ 
			get { return FileType.File; }
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return MemberwiseClone();
		}

		public MediaFile CreateNewFromClone()
		{
			// MemberwiseClone is shallow, so the copy shares the same MediaData reference; only
			// its key is cleared.
			var item = (MediaFile)Clone();

			item.ID = null;

			return item;
		}

		#endregion
	}
}
