/*
 * Maps one row of the composer table to an object that is loaded, saved and copied through the
 * manager's serializer. Each load and save first reads the device's major product version and
 * passes one of two exclude tags, which the serializer matches against the ExcludeTag values on
 * the mapped properties. A composer can also be filled from an Artist, taking its media flags and
 * naming fields. Clone and CreateNewFromClone produce copies, and the second drops the primary key
 * so the copy no longer refers to the source row.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using TableAttribute = Evrefen.Serialization.Attributes.TableAttribute;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Serializable, TableAttribute(TableName = "composer")]
    internal class Composer : DataBase, IHasValue, ICloneable, IComposer, ISerialize
    {
        // Fields
        // ================================
        string _name;

        // Properties
        // ================================
        [MappingField(IsPrimaryKey = true, FieldName = "pid", IsIdentity = true)]
        public Int64? ID { get; private set; }

        /// <summary>
        /// Null is stored as an empty string, and every assignment also overwrites SortName with
        /// the same text, so SortName must be set after Name when the two are meant to differ.
        /// </summary>
        [MappingField]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (value == null)
                {
                    value = String.Empty;
                }

                this._name = value;
                this.SortName = value;
            }
        }

        [MappingField(FieldName = "name_order")]
        public Int32? NameOrder { get; set; }

        [MappingField(FieldName = "sort_name")]
        public string SortName { get; set; }

        /// <summary>
        /// Each has_* flag below carries ExcludeTag Firmware4, and SetArtist copies every one of
        /// them from an Artist.
        /// </summary>
        [MappingField(FieldName = "has_song", ExcludeTag = "Firmware4")]
        public bool HasSong { get; set; }

        [MappingField(FieldName = "has_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudioBook { get; set; }

        [MappingField(FieldName = "has_music_video", ExcludeTag = "Firmware4")]
        public bool HasMusicVideo { get; set; }

        [MappingField(FieldName = "has_movie", ExcludeTag = "Firmware4")]
        public bool HasMovie { get; set; }

        [MappingField(FieldName = "has_tv_show", ExcludeTag = "Firmware4")]
        public bool HasTVShow { get; set; }

        [MappingField(FieldName = "has_ringtone", ExcludeTag = "Firmware4")]
        public bool HasRingtone { get; set; }

        [MappingField(FieldName = "has_voice_memo", ExcludeTag = "Firmware4")]
        public bool HasVoiceMemo { get; set; }

        [MappingField(FieldName = "has_rental", ExcludeTag = "Firmware4")]
        public bool HasRental { get; set; }

        [MappingField(FieldName = "has_podcast", ExcludeTag = "Firmware4")]
        public bool HasPodCast { get; set; }

        [MappingField(FieldName = "has_audible_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudibleAudioBook { get; set; }

        [MappingField(FieldName = "has_compilation", ExcludeTag = "Firmware4")]
        public bool HasCompilation { get; set; }

        /// <summary>
        /// Unlike the flags around it, name_blank has no ExcludeTag, so it is mapped under either
        /// firmware tag.
        /// </summary>
        [MappingField(FieldName = "name_blank")]
        public bool NameBlank { get; set; }

        [MappingField(FieldName = "sort_name_section", ExcludeTag = "Firmware4")]
        public int SortNameSection { get; set; }

        /// <summary>
        /// Private alias that reads and writes SortNameSection, so name_order_section and
        /// sort_name_section always hold one value; the two columns carry different tags, Firmware3
        /// here and Firmware4 on SortNameSection.
        /// </summary>
        [MappingField(FieldName = "name_order_section", ExcludeTag = "Firmware3")]
        int NameOrderSection
        {
            get
            {
                return this.SortNameSection;
            }
            set
            {
                this.SortNameSection = value;
            }
        }

        // Constructors
        // ================================
        internal Composer(IDataAccess manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Starts from an empty composer and then copies the artist's fields; a null artist leaves
        /// every field at its default.
        /// </summary>
        internal Composer(IDataAccess manager, Artist artist) : this(manager)
        {
            this.SetArtist(artist);
        }

        // Static Methods
        // ================================
        internal static Composer[] Deserialize(IDataAccess manager)
        {
            // The tag follows the major version: for example major 3 picks FIRMWARE_3_EXCLUDE_TAG,
            // while major 4 or 5 picks FIRMWARE_4_EXCLUDE_TAG.
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                return (manager.Serializer.DeserializeArray<Composer>(FIRMWARE_3_EXCLUDE_TAG));
            }
            else
            {
                return (manager.Serializer.DeserializeArray<Composer>(FIRMWARE_4_EXCLUDE_TAG));
            }
        }

        /// <summary>
        /// Looks up a single composer by its pid primary key, using the same version-based tag
        /// choice as the other loaders.
        /// </summary>
        internal static Composer Deserialize(IDataAccess manager, long id)
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                return (manager.Serializer.Deserialize<Composer>(FIRMWARE_3_EXCLUDE_TAG, new Filter("pid", id)));
            }
            else
            {
                return (manager.Serializer.Deserialize<Composer>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id)));
            }
        }

        /// <summary>
        /// Matches the name column with FilterType.PartOf, so one search string can return several
        /// composers.
        /// </summary>
        internal static Composer[] Deserialize(IDataAccess manager, string name)
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                return (manager.Serializer.DeserializeArray<Composer>(FIRMWARE_3_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf)));
            }
            else
            {
                return (manager.Serializer.DeserializeArray<Composer>(FIRMWARE_4_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf)));
            }
        }

        // Methods
        // ================================
        public virtual void Serialize()
        {
            // Uses the same version test as the loaders, so saving and loading on one device pass
            // the same tag.
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                Manager.Serializer.Serialize<Composer>(this, FIRMWARE_3_EXCLUDE_TAG);
            }
            else
            {
                Manager.Serializer.Serialize<Composer>(this, FIRMWARE_4_EXCLUDE_TAG);
            }
        }
        internal void SetArtist(Artist artist)
        {
            if (artist == null)
            {
                return;
            }

            // The flags are copied first, then the name fields; Name is assigned before SortName
            // because the Name setter overwrites SortName, and the later line puts the artist's
            // own sort name back.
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
            this.Name = artist.Name;
            this.NameBlank = artist.NameBlank;
            this.NameOrder = artist.NameOrder;
            this.SortName = artist.SortName;
            this.SortNameSection = artist.SortNameSection;        
        }


        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy that keeps the ID and every other field, including
        /// those declared in the base class.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public Composer CreateNewFromClone()
        {
            // Clearing the identity key means the copy no longer carries the source row's pid.
            var retVal = (Composer)this.Clone();
            retVal.ID = null;
            return retVal;
        }


        #endregion
    }
}
