using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    /// <summary>
    /// Database access class to the composer table; fields tagged Firmware4 are skipped on systems
    /// whose major version is 4 or above, and name_order_section is skipped below 4.
    /// </summary>
    [Serializable]
    [Evrefen.Serialization.Attributes.TableAttribute(TableName = "composer")]
    class Composer : DataBase, IHasValue, ICloneable, IComposer, ISerialize
    {
        #region Properties

        /// <summary>
        /// Primary key
        /// </summary>
        [MappingFieldAttribute(IsPrimaryKey=true, FieldName="pid", IsIdentity=true)]
        public long? ID
        {
            get; private set;
        }
        ///<summary>
        /// Composer name
        ///</summary>
        string _name;
        [MappingFieldAttribute]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Null is stored as an empty string, and the sort name is reset to match on every
                // assignment.
                if (value == null) value = string.Empty;

                _name = value;
                // Set SortName after Name when it must differ, since this line overwrites it.
                SortName = value;
            }
        }

        [MappingFieldAttribute(FieldName="name_order")]
        public int? NameOrder
        {
            get;
            set;
        }

        ///<summary>
        /// Sort name
        ///</summary>
        [MappingFieldAttribute(FieldName="sort_name")]
        public string SortName
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one song
        ///</summary>
        [MappingFieldAttribute(FieldName="has_song", ExcludeTag="Firmware4")]
        public bool HasSong
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one audioBook
        ///</summary>
        [MappingFieldAttribute(FieldName="has_audio_book", ExcludeTag="Firmware4")]
        public bool HasAudioBook
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one MusicVideo
        ///</summary>
        [MappingFieldAttribute(FieldName="has_music_video", ExcludeTag="Firmware4")]
        public bool HasMusicVideo
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one movie
        ///</summary>
        [MappingFieldAttribute(FieldName="has_movie", ExcludeTag="Firmware4")]
        public bool HasMovie
        {
            get;
            set;
        }

        [MappingFieldAttribute(FieldName="has_tv_show", ExcludeTag="Firmware4")]
        public bool HasTVShow
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one ringtone
        ///</summary>
        [MappingFieldAttribute(FieldName="has_ringtone", ExcludeTag="Firmware4")]
        public bool HasRingtone
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one voice memo
        ///</summary>
        [MappingFieldAttribute(FieldName="has_voice_memo", ExcludeTag="Firmware4")]
        public bool HasVoiceMemo
        {
            get;
            set;
        }

        [MappingFieldAttribute(FieldName="has_rental", ExcludeTag="Firmware4")]
        public bool HasRental
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one podcast
        ///</summary>
        [MappingFieldAttribute(FieldName="has_podcast", ExcludeTag="Firmware4")]
        public bool HasPodCast
        {
            get;
            set;
        }

        ///<summary>
        /// TRUE if composer has at least one Audible AudioBook
        ///</summary>
        [MappingFieldAttribute(FieldName="has_audible_audio_book", ExcludeTag="Firmware4")]
        public bool HasAudibleAudioBook
        {
            get;
            set;
        }

        /// <summary>
        /// TRUE if composer has at least one item marked as compilation
        /// </summary>
        [MappingFieldAttribute(FieldName="has_compilation", ExcludeTag="Firmware4")]
        public bool HasCompilation
        {
            get;
            set;
        }

        /// <summary>
        ///  true if (name IS NULL OR name = '')
        /// </summary>
        [MappingFieldAttribute(FieldName="name_blank")]
        public bool NameBlank
        {
            get;
            set;
        }

        /// <summary>
        /// (index of the letter in self.name_order, or 28 if not found (because it's a symbol or something)[
        /// </summary>
        [MappingFieldAttribute(FieldName="sort_name_section", ExcludeTag="Firmware4")]
        public int SortNameSection
        {
            get;
            set;
        }

        
		/// <summary>
		/// The index of the letter in name_order, or 28 if not found (because it's a symbol or something)
		/// </summary>
		[Evrefen.Serialization.Attributes.MappingField(FieldName = "name_order_section", ExcludeTag = "Firmware3")]
		private int NameOrderSection
		{
			// Maps the same value to the column name_order_section, so the newer schema and the
			// older sort_name_section column share one property.
			get
			{
				return SortNameSection;
			}
			set
			{
				SortNameSection = value;
			}
		}
		#endregion

        #region Construktors
        
        /// <summary>
        /// Default constructor
        /// </summary>
        internal Composer(IDataAccess manager)
            : base(manager)
        {

        }

        /// <summary>
        /// Create a composer object and initialize all properties with a given artist object
        /// </summary>
        /// <param name="manager">IDataAccess manager</param>
        /// <param name="artist">Artist object</param>
        internal Composer(IDataAccess manager, Artist artist)
            : this(manager)
        {
            // A null artist leaves every field at its default.
            SetArtist(artist);
        }

        #endregion

        #region Deserialization

        internal static Composer[] Deserialize(IDataAccess manager)
        {
            DeviceManager deviceManager = DeviceManager.GetInstance();

            // The major version picks which column set is read, so a mismatched tag would touch
            // columns the table lacks.
            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.DeserializeArray<Composer>(FIRMWARE_3_EXCLUDE_TAG);
            else
                return manager.Serializer.DeserializeArray<Composer>(FIRMWARE_4_EXCLUDE_TAG);
        }

        internal static Composer Deserialize(IDataAccess manager, long id )
        {
            DeviceManager deviceManager = DeviceManager.GetInstance();

            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.Deserialize<Composer>(FIRMWARE_3_EXCLUDE_TAG, new Filter("pid", id));
            else
                return manager.Serializer.Deserialize<Composer>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id));
        }

        /// <summary>
        /// Matches composers whose name contains the given text, so several rows can come back.
        /// </summary>
        internal static Composer[] Deserialize(IDataAccess manager, string name)
        {
            DeviceManager deviceManager = DeviceManager.GetInstance();

            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                return manager.Serializer.DeserializeArray<Composer>(FIRMWARE_3_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf));
            else
                return manager.Serializer.DeserializeArray<Composer>(FIRMWARE_4_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf));
        }

        #endregion

        #region DbAction

        public override void Serialize()
        {
            DeviceManager deviceManager = DeviceManager.GetInstance();

            // Writes use the same version split as reads to keep to the columns the current schema
            // has.
            if (deviceManager.SystemVersion.ProductVersion.Major < 4)
                Manager.Serializer.Serialize<Composer>(this, FIRMWARE_3_EXCLUDE_TAG);
            else
                Manager.Serializer.Serialize<Composer>(this, FIRMWARE_4_EXCLUDE_TAG);
        }
        #endregion

        internal void SetArtist( Artist artist )
        {
            if (artist == null) return;

            this.HasAudibleAudioBook = artist.HasAudibleAudioBook;
            this.HasAudioBook = artist.HasAudioBook;
            this.HasCompilation = artist.HasCompilation;
            this.HasMovie = artist.HasMovie;
            this.HasMusicVideo = artist.HasMusicVideo;
            this.HasPodCast = artist.HasPodCast;
            this.HasRental = artist.HasRental;
            this.HasRingtone = artist.HasRingtone;
            this.HasSong = artist.HasSong;
            this.HasTVShow = artist.HasTVShow;
            this.HasVoiceMemo = artist.HasVoiceMemo;
            // Name is assigned before SortName so the artist's own sort name wins over the copy
            // Name makes.
            this.Name = artist.Name;
            this.NameBlank = artist.NameBlank;
            this.NameOrder = artist.NameOrder;
            this.SortName = artist.SortName;
            this.SortNameSection = artist.SortNameSection;
        }

        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public Composer CreateNewFromClone()
        {
            var result = (Composer)this.Clone();

            // Clearing the key lets the identity column assign a new one on insert; the rest is a
            // shallow copy.
            result.ID = null;

            return result;
        }
        #endregion
    }
}
