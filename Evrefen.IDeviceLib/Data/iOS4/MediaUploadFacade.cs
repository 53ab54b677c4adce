/*
 * Adds one media item to the device library and sends the changed databases back. AddMediaData
 * runs inside two transactions, one per database. It finds or creates the artist, album, composer
 * and album artist rows, then stores the item. It then builds and stores the file row keyed by the
 * item's id before committing both. CreateMediaFile picks the format, extension, base location and
 * relative path from the file extension and media type, and may copy values from an item of the
 * same kind already stored. UploadDatabase sends the local database copies to the device once the
 * base upload succeeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using Evrefen.Common;
using Evrefen.Serialization;
using ID3Lib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Adds a track to the iOS 4 (and 3) library: the item and its artist, album, composer and
    /// album artist rows go to the library database, the file row goes to the location database.
    /// Ported from the iOS 4 branch of Evrefen.IPhoneLib.DeviceMediaDatabase.
    /// </summary>
    [Serializable]
    internal class MediaUploadFacade : MediaUploadBaseFacade
    {
        /// <summary>
        /// Kept for the local copy and device path of each database, which UploadDatabase needs;
        /// the two managers below are their Database objects, taken once in the constructor.
        /// </summary>
        private readonly DeviceDataAccess _deviceMedia;
        private readonly DeviceDataAccess _mediaLocation;
        private readonly IDataAccess _managerForLibraryDB;
        private readonly IDataAccess _managerForLocationDB;

        public MediaUploadFacade(Device device, DeviceDataAccess deviceMedia, DeviceDataAccess mediaLocation)
            : base(device)
        {
            // Both arguments are dereferenced for their Database below, so null is rejected up
            // front with a named exception.
            if (deviceMedia == null)
                throw new ArgumentNullException("deviceMedia");
            if (mediaLocation == null)
                throw new ArgumentNullException("mediaLocation");

            _deviceMedia = deviceMedia;
            _mediaLocation = mediaLocation;
            _managerForLibraryDB = deviceMedia.Database;
            _managerForLocationDB = mediaLocation.Database;
        }

        internal override bool AddMediaData(IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject)
        {
            // These checks throw before the try block, so they reach the caller instead of being
            // turned into a false return.
            if (id3Object == null)
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            if (fileOnDevice.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException("fileOnDevice", "The parameter 'fileOnDevice' cannot be null.");

            // Set before the try so that the out value is null on every false return.
            createdMediaDataObject = null;
            // AlbumArtist copies Artist before Artist gets its "<unknown>" default.
            if (id3Object.AlbumArtist == null)
                id3Object.AlbumArtist = id3Object.Artist;
            if (id3Object.Artist == null)
                id3Object.Artist = "<unknown>";
            // The defaults are written into the caller's id3Object, so they stay visible after the
            // call.
            if (id3Object.Genre == null)
                id3Object.Genre = "Other";

            Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS4 ->");
            try
            {
                // The library transaction opens first and is committed last; the location commit
                // and rollback both come before the library ones.
                _managerForLibraryDB.Store.StartTransaction();
                _managerForLocationDB.Store.StartTransaction();

                // Existing rows are reused by name; SetHasValues runs only on newly built rows,
                // but Serialize is called in both cases.
                Artist artist = Artist.Deserialize(_managerForLibraryDB, id3Object.Artist).FirstOrNull();
                if (artist == null)
                {
                    artist = new Artist(_managerForLibraryDB) { Name = id3Object.Artist };
                    SetHasValues(artist, mediaType);
                }
                artist.Serialize();

                // The album is matched on both album name and artist name, so the same album title
                // under another artist gets its own row.
                Album album = Album.Deserialize(_managerForLibraryDB, id3Object.Album, id3Object.Artist).FirstOrNull();
                if (album == null)
                {
                    album = new Album(_managerForLibraryDB, artist) { Name = id3Object.Album, KindID = 2 };
                    SetHasValues(album, mediaType);
                }
                album.Serialize();

                Composer composer = null;
                // Artist was defaulted above, so this branch is skipped only when Artist is empty
                // or whitespace; the composer row reuses the artist name.
                if (!id3Object.Artist.IsNullOrTrimmedEmpty())
                {
                    composer = Composer.Deserialize(_managerForLibraryDB, id3Object.Artist).FirstOrNull();
                    if (composer == null)
                    {
                        composer = new Composer(_managerForLibraryDB) { Name = id3Object.Artist };
                        SetHasValues(composer, mediaType);
                    }
                    composer.Serialize();
                }

                // When no album artist with that name exists, a new row is built from the whole
                // id3Object.
                AlbumArtist albumArtist = AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist).FirstOrNull() ?? new AlbumArtist(_managerForLibraryDB, id3Object);
                albumArtist.Serialize();

                // At most one Is flag is true; a media type not listed here leaves all of them
                // false.
                var mediaData = new MediaData(_managerForLibraryDB)
                {
                    IsAudioBook = mediaType == MediaType.AudioBook,
                    IsMovie = mediaType == MediaType.Movie,
                    IsMusicVideo = mediaType == MediaType.MusicVideo,
                    IsPodCast = mediaType == MediaType.PodCast,
                    IsRental = mediaType == MediaType.Rental,
                    IsRingtone = mediaType == MediaType.Ringtone,
                    IsSong = mediaType == MediaType.Song,
                    IsTVShow = mediaType == MediaType.TVShow,
                    IsVoiceMemo = mediaType == MediaType.VoiceMemo,
                    Title = id3Object.Title,
                    TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds,
                    Year = id3Object.Year,
                    MediaType = mediaType,
                    Comment = id3Object.Comment
                };
                mediaData.SetAlbum(album);
                mediaData.SetAlbumArtist(albumArtist);
                mediaData.SetArtist(artist);
                if (composer != null)
                    mediaData.SetComposer(composer);
                // A genre is linked only when one with that name already exists; no genre row is
                // created here.
                Genre genre = Genre.Deserialize(_managerForLibraryDB, id3Object.Genre).FirstOrNull();
                if (genre != null)
                    mediaData.SetGenre(genre);
                mediaData.Serialize();

                // The file row is keyed by the item's id, so the item is stored first.
                MediaFile mediaFile = CreateMediaFile(mediaData.ID ?? 0, fileSize, mediaType, fileOnDevice);
                // true marks the file row as new, which stamps its creation time and inserts it.
                mediaFile.Serialize(true);
                mediaData.File = mediaFile;

                _managerForLocationDB.Store.Commit();
                _managerForLibraryDB.Store.Commit();

                createdMediaDataObject = mediaData;
                // Reached only after both commits, so the track list holds only items whose rows
                // were stored.
                TracksList.Add(ITunesDB, mediaData);
                return true;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Error, exception);
                // Each rollback is guarded because the failure may come before the second
                // transaction started.
                if (_managerForLocationDB.Store.IsTransactionStarted)
                    _managerForLocationDB.Store.Rollback();
                if (_managerForLibraryDB.Store.IsTransactionStarted)
                    _managerForLibraryDB.Store.Rollback();
                return false;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS4 <-");
            }
        }

        /// <summary>
        /// Adds a ringtone (the file lies in the ringtone folder).
        /// </summary>
        internal bool AddRingtone(IID3 id3Object, string fileOnDevice, ulong fileSize, out IMediaData createdMediaDataObject)
        {
            return AddMediaData(id3Object, fileOnDevice, fileSize, MediaType.Ringtone, out createdMediaDataObject);
        }

        /// <summary>
        /// Uploads the library and the location database.
        /// </summary>
        internal override bool UploadDatabase()
        {
            // Both local copies must exist; the warning names only the library copy, even when the
            // location copy is the one missing.
            if (!File.Exists(_deviceMedia.CopyOfDatabaseFile) || !File.Exists(_mediaLocation.CopyOfDatabaseFile))
            {
                Trace.WriteLine(null, TraceLevel.Warning, "Database file '{0}' not found.".FormatPlaceHolders(_deviceMedia.CopyOfDatabaseFile));
                return false;
            }

            // The && chain stops at the first failed step: the library copy is sent only after the
            // base upload, and the location copy only after the library copy.
            return base.UploadDatabase()
                && Device.FileSystem.Upload(_deviceMedia.CopyOfDatabaseFile, _deviceMedia.DatabaseFilePathOnDevice, DateTime.Now)
                && Device.FileSystem.Upload(_mediaLocation.CopyOfDatabaseFile, _mediaLocation.DatabaseFilePathOnDevice, DateTime.Now);
        }

        private MediaFile CreateMediaFile(long mediaDataID, ulong fileSize, MediaType mediaType, string fileOnDevice)
        {
            // BaseLocationID is replaced by the switch below in every branch, and may be replaced
            // again by the lookup at the end.
            var mediaFile = new MediaFile(_managerForLocationDB)
            {
                ID = mediaDataID,
                Size = fileSize,
                BaseLocationID = 6,
                LocationType = 1179208773,
                SubID = 0
            };

            // Worked cases: no extension gives MPEG with MP3; any ringtone or an .m4r file gives
            // Ringtone with M4R; song.aac gives AAC with M4A; song.m4a gives Apple Lossless with
            // M4A; anything else, such as song.wav, gives MPEG with MP3.
            var fileExtension = Path.GetExtension(fileOnDevice);
            if (fileExtension.IsNullOrTrimmedEmpty())
            {
                mediaFile.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                mediaFile.ExtensionType = FileExtensionType.MP3;
            }
            else if (mediaType == MediaType.Ringtone || string.Equals(fileExtension, ".m4r", StringComparison.OrdinalIgnoreCase))
            {
                mediaFile.MediaFileFormat = MediaFileFormat.Ringtone;
                mediaFile.ExtensionType = FileExtensionType.M4R;
            }
            else if (string.Equals(fileExtension, ".aac", StringComparison.OrdinalIgnoreCase) || string.Equals(fileExtension, ".m4a", StringComparison.OrdinalIgnoreCase))
            {
                mediaFile.MediaFileFormat = string.Equals(fileExtension, ".aac", StringComparison.OrdinalIgnoreCase) ? MediaFileFormat.AAC_AudioFile : MediaFileFormat.AppleLosslessAudioFile;
                mediaFile.ExtensionType = FileExtensionType.M4A;
            }
            else
            {
                mediaFile.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                mediaFile.ExtensionType = FileExtensionType.MP3;
            }

            // Only the file name is kept; the directory part of fileOnDevice does not reach
            // Location.
            var fileName = Path.GetFileName(fileOnDevice);
            switch (mediaType)
            {
                case MediaType.PodCast:
                    mediaFile.BaseLocationID = 4;
                    mediaFile.Location = "PodCasts/{0}".FormatPlaceHolders(fileName);
                    break;
                case MediaType.Ringtone:
                    mediaFile.BaseLocationID = 6;
                    mediaFile.Location = fileName;
                    break;
                case MediaType.VoiceMemo:
                    mediaFile.BaseLocationID = 0;
                    mediaFile.Location = "Recordings/{0}".FormatPlaceHolders(fileName);
                    break;
                // Other types go into a subfolder from GetRandomMediaFilePathNumber, so Location
                // reads folder/fileName.
                default:
                    mediaFile.BaseLocationID = 1;
                    mediaFile.Location = "{0}/{1}".FormatPlaceHolders(GetRandomMediaFilePathNumber(), fileName);
                    break;
            }

            // A stored item of the same kind gives the base location and format; else the base
            // location is looked up by the name of the media type.
            MediaData first = GetFirstMediaData(mediaType);
            // A stored item whose File is not a MediaFile counts as none.
            MediaFile firstFile = first == null ? null : first.File as MediaFile;
            if (firstFile == null)
            {
                // Enum.GetName gives the member name, such as "PodCast", which is the text the
                // base locations are searched for; with no match the value set by the switch
                // stays.
                var baseLocations = BaseLocation.DeserializeByPartOfPath(_managerForLocationDB, Enum.GetName(typeof(MediaType), mediaType));
                if (baseLocations != null && baseLocations.Length > 0)
                    mediaFile.BaseLocationID = baseLocations[0].ID ?? 0;
            }
            else
            {
                // Copying from the stored file overrides the format chosen from the extension, and
                // the SubID as well; an .aac song added after a stored mp3 song takes the stored
                // file's format.
                mediaFile.BaseLocationID = firstFile.BaseLocationID;
                mediaFile.LocationType = firstFile.LocationType;
                mediaFile.MediaFileFormat = firstFile.MediaFileFormat;
                mediaFile.SubID = firstFile.SubID;
            }
            return mediaFile;
        }

        private MediaData GetFirstMediaData(MediaType mediaType)
        {
            switch (mediaType)
            {
                // Only these four types have a stored sample; every other type returns null and
                // falls back to the name lookup.
                case MediaType.Ringtone: return MediaData.DeserializeFirstRingtone(_managerForLibraryDB);
                case MediaType.Song: return MediaData.DeserializeFirstSong(_managerForLibraryDB);
                case MediaType.PodCast: return MediaData.DeserializeFirstPodCast(_managerForLibraryDB);
                case MediaType.VoiceMemo: return MediaData.DeserializeFirstVoiceMemo(_managerForLibraryDB);
            }
            return null;
        }

        private static void SetHasValues(IHasValue target, MediaType mediaType)
        {
            // Flags are OR-ed, so a flag already set is never cleared; an audio book sets two
            // flags.
            target.HasAudibleAudioBook |= mediaType == MediaType.AudioBook;
            target.HasAudioBook |= mediaType == MediaType.AudioBook;
            target.HasMovie |= mediaType == MediaType.Movie;
            target.HasMusicVideo |= mediaType == MediaType.MusicVideo;
            target.HasPodCast |= mediaType == MediaType.PodCast;
            target.HasRental |= mediaType == MediaType.Rental;
            target.HasRingtone |= mediaType == MediaType.Ringtone;
            target.HasSong |= mediaType == MediaType.Song;
            target.HasTVShow |= mediaType == MediaType.TVShow;
            target.HasVoiceMemo |= mediaType == MediaType.VoiceMemo;
        }
    }

    internal static class MediaUploadFacadeExtensions
    {
        /// <summary>
        /// Null and empty arrays both give null, so callers can test the result for null alone.
        /// </summary>
        internal static T FirstOrNull<T>(this T[] items) where T : class
        {
            return items != null && items.Length > 0 ? items[0] : null;
        }
    }
}
