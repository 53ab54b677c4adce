/*
 * Maps one row of the item_artist table. It reuses AlbumArtist's key, name and sort columns and
 * adds eleven has_ flags marked with ExcludeTag "Firmware4". Its static Deserialize methods are
 * declared new, so calls made through the Artist type return Artist rows, chosen by the same
 * below-4 firmware test. SetArtist(IID3, MediaType) fills the name through the base class and
 * merges the media flags. Album.SetArtist(Artist) later reads these flags to merge them onto an
 * album.
 */
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    using Device = Evrefen.IDeviceLib.Device;

    [Table(TableName = "item_artist")]
    internal class Artist : AlbumArtist, IHasValue, IArtist
    {
        [MappingField(FieldName = "has_song", ExcludeTag = "Firmware4")]
        public bool HasSong { get; set; }

        [MappingField(FieldName = "has_rental", ExcludeTag = "Firmware4")]
        public bool HasRental { get; set; }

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

        [MappingField(FieldName = "has_podcast", ExcludeTag = "Firmware4")]
        public bool HasPodCast { get; set; }

        [MappingField(FieldName = "has_audible_audio_book", ExcludeTag = "Firmware4")]
        public bool HasAudibleAudioBook { get; set; }

        [MappingField(FieldName = "has_compilation", ExcludeTag = "Firmware4")]
        public bool HasCompilation { get; set; }

        /// <summary>
        /// Starts the name as empty so that Name and SortName are never null on a fresh object.
        /// </summary>
        internal Artist(IDataAccess manager) : base(manager)
        {
            Name = string.Empty;
        }

        /// <summary>
        /// Order matters here. The base constructor already sets Name from the tag, this body
        /// clears it, and SetArtist then sets it again from the same tag. Name and SortName
        /// therefore end as the tag's artist, or as empty.
        /// </summary>
        internal Artist(IDataAccess manager, IID3 id3Object, MediaType mediaType) : base(manager, id3Object)
        {
            Name = string.Empty;
            SetArtist(id3Object, mediaType);
        }

        /// <summary>
        /// Declared new over AlbumArtist.Deserialize. A call made through the AlbumArtist type
        /// still runs the base method, not this one.
        /// </summary>
        internal new static Artist[] Deserialize(IDataAccess manager)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<Artist>(FIRMWARE_3_EXCLUDE_TAG)
                       : manager.Serializer.DeserializeArray<Artist>(FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Looks up one artist by its pid column, choosing the tag the same way as the other
        /// overloads.
        /// </summary>
        internal new static Artist Deserialize(IDataAccess manager, long id)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.Deserialize<Artist>(FIRMWARE_3_EXCLUDE_TAG, new Filter("pid", id))
                       : manager.Serializer.Deserialize<Artist>(FIRMWARE_4_EXCLUDE_TAG, new Filter("pid", id));
        }

        /// <summary>
        /// Partial match on the name column, returning Artist objects.
        /// </summary>
        internal new static Artist[] Deserialize(IDataAccess manager, string name)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<Artist>(FIRMWARE_3_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf))
                       : manager.Serializer.DeserializeArray<Artist>(FIRMWARE_4_EXCLUDE_TAG, new Filter("name", name, FilterType.PartOf));
        }

        /// <summary>
        /// Uses the same below-4 tag choice as the base method, but passes this from within Artist.
        /// </summary>
        public override void Serialize()
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                Manager.Serializer.Serialize(this, FIRMWARE_3_EXCLUDE_TAG);
            }
            else
            {
                Manager.Serializer.Serialize(this, FIRMWARE_4_EXCLUDE_TAG);
            }
        }

        /// <summary>
        /// The base call sets Name and SortName first. Each flag is then raised but never cleared,
        /// so repeated calls with different media types accumulate. AudioBook raises both audio
        /// book flags, and HasCompilation is never turned on here.
        /// </summary>
        internal virtual void SetArtist(IID3 id3Object, MediaType mediaType)
        {
            base.SetArtist(id3Object);

            if (!HasAudibleAudioBook)
            {
                HasAudibleAudioBook = mediaType == MediaType.AudioBook;
            }

            if (!HasAudioBook)
            {
                HasAudioBook = mediaType == MediaType.AudioBook;
            }

            if (!HasCompilation)
            {
                HasCompilation = false;
            }

            if (!HasMovie)
            {
                HasMovie = mediaType == MediaType.Movie;
            }

            if (!HasMusicVideo)
            {
                HasMusicVideo = mediaType == MediaType.MusicVideo;
            }

            if (!HasPodCast)
            {
                HasPodCast = mediaType == MediaType.PodCast;
            }

            if (!HasRental)
            {
                HasRental = mediaType == MediaType.Rental;
            }

            if (!HasRingtone)
            {
                HasRingtone = mediaType == MediaType.Ringtone;
            }

            if (!HasSong)
            {
                HasSong = mediaType == MediaType.Song;
            }

            if (!HasTVShow)
            {
                HasTVShow = mediaType == MediaType.TVShow;
            }

            if (!HasVoiceMemo)
            {
                HasVoiceMemo = mediaType == MediaType.VoiceMemo;
            }
        }

        /// <summary>
        /// Overrides the base shallow copy, so the clone is still an Artist.
        /// </summary>
        public override object Clone() => MemberwiseClone();

        /// <summary>
        /// Returns the copy typed as Artist, with its ID cleared through the protected internal
        /// setter. The inherited CreateNewFromClone does the same but is typed as AlbumArtist.
        /// </summary>
        public virtual Artist CreateNewArtistFromClone()
        {
            var newObj = (Artist)Clone();
            newObj.ID = null;
            return newObj;
        }
    }
}
