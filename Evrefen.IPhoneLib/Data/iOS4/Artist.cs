/*
 * Extends the album artist mapping to the item_artist table, adding one flag per kind of media the
 * artist has items of. The flags are set from an ID3 tag plus a MediaType, and SetArtist only ever
 * switches them from false to true, so repeated calls for different items build up the union of
 * their media kinds. Loading and saving pick the firmware 3 or firmware 4 exclude tag from the
 * device's major version, as the base class does. Every flag carries the Firmware4 ExcludeTag.
 */
using ID3Lib;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Table(TableName = "item_artist")]
	internal class Artist : AlbumArtist, IHasValue, IArtist, ISerialize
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

		internal Artist( IDataAccess manager )
			: base( manager )
		{
			Name = string.Empty;
		}

		internal Artist( IDataAccess manager, IID3 id3Object, MediaType mediaType )
			: base( manager, id3Object )
		{
			// Name is cleared here, but SetArtist below runs the base SetArtist again. The final
			// Name therefore comes from id3Object.Artist, or is empty when that is null.
			Name = string.Empty;
			SetArtist( id3Object, mediaType );
		}

		internal static Artist[] Deserialize( IDataAccess manager )
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			return deviceManager.SystemVersion.ProductVersion.Major < 4 ? manager.Serializer.DeserializeArray<Artist>( FIRMWARE_3_EXCLUDE_TAG ) : manager.Serializer.DeserializeArray<Artist>( FIRMWARE_4_EXCLUDE_TAG );
		}

		internal static Artist Deserialize( IDataAccess manager, long id )
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			// Returns a single Artist matched by pid rather than an array, with no explicit
			// FilterType given.
			return deviceManager.SystemVersion.ProductVersion.Major < 4 ? manager.Serializer.Deserialize<Artist>( FIRMWARE_3_EXCLUDE_TAG, new Filter( "pid", id ) ) : manager.Serializer.Deserialize<Artist>( FIRMWARE_4_EXCLUDE_TAG, new Filter( "pid", id ) );
		}

		internal static Artist[] Deserialize( IDataAccess manager, string name )
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			return deviceManager.SystemVersion.ProductVersion.Major < 4 ? manager.Serializer.DeserializeArray<Artist>( FIRMWARE_3_EXCLUDE_TAG, new Filter( "name", name, FilterType.Equal ) ) : manager.Serializer.DeserializeArray<Artist>( FIRMWARE_4_EXCLUDE_TAG, new Filter( "name", name, FilterType.Equal ) );
		}

		public override void Serialize()
		{
			Evrefen.IPhoneLib.DeviceManager deviceManager = Evrefen.IPhoneLib.DeviceManager.GetInstance();
			if( deviceManager.SystemVersion.ProductVersion.Major < 4 )
				Manager.Serializer.Serialize<Artist>( this, FIRMWARE_3_EXCLUDE_TAG );
			else
				Manager.Serializer.Serialize<Artist>( this, FIRMWARE_4_EXCLUDE_TAG );
		}

		internal virtual void SetArtist( IID3 id3Object, MediaType mediaType )
		{
			base.SetArtist( id3Object );
			// Each flag is only written while it is still false, so a flag once set stays set. An
			// artist added first for a Song and then for a Movie ends with both HasSong and
			// HasMovie true.
			if( !HasAudibleAudioBook )
				HasAudibleAudioBook = ( mediaType == MediaType.AudioBook );
			if( !HasAudioBook )
				HasAudioBook = ( mediaType == MediaType.AudioBook );
			// HasCompilation is left false by this method whatever the media type; only a direct
			// assignment sets it.
			if( !HasCompilation )
				HasCompilation = false;
			if( !HasMovie )
				HasMovie = ( mediaType == MediaType.Movie );
			if( !HasMusicVideo )
				HasMusicVideo = ( mediaType == MediaType.MusicVideo );
			if( !HasPodCast )
				HasPodCast = ( mediaType == MediaType.PodCast );
			if( !HasRental )
				HasRental = ( mediaType == MediaType.Rental );
			if( !HasRingtone )
				HasRingtone = ( mediaType == MediaType.Ringtone );
			if( !HasSong )
				HasSong = ( mediaType == MediaType.Song );
			if( !HasTVShow )
				HasTVShow = ( mediaType == MediaType.TVShow );
			if( !HasVoiceMemo )
				HasVoiceMemo = ( mediaType == MediaType.VoiceMemo );
		}

		public override object Clone()
		{
			// Clones as the runtime Artist type, so all media flags are copied along with the base
			// fields.
			return MemberwiseClone();
		}

		public virtual Artist CreateNewArtistFromClone()
		{
			Artist clone = (Artist)Clone();
			// Same as CreateNewFromClone but typed as Artist, dropping only the pid.
			clone.ID = null;
			return clone;
		}
	}
}
