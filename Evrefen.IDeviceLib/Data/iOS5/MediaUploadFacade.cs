/*
 * Adds one song's tag data to the device music library database and sends the changed database
 * files back to the device. AddMediaData fills missing tag values, then runs one transaction on
 * the library data access. In it, the private helpers find or build the artist, album, composer,
 * album artist and media file records, and each is saved before the MediaData record that links
 * them. Each lookup reads rows by name and takes the first match, or returns a new unsaved object.
 * UploadDatabase runs after the records are written: it does the base upload, removes the audio
 * library lock file, then uploads the local database copy and its additional database files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Serialization;
using Trace = Evrefen.Common.Trace;

// ReSharper disable once CheckNamespace
namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Serializable]
    internal class MediaUploadFacade : MediaUploadBaseFacade
    {
        /// <summary>
        /// Data access opened on the local copy of the device database file. Every lookup, every
        /// new record and the transaction in AddMediaData go through it.
        /// </summary>
        private readonly IDataAccess _managerForLibraryDB;
        /// <summary>
        /// Supplies the local database copy, its path on the device and the additional database
        /// files that UploadDatabase sends back.
        /// </summary>
        private readonly DeviceDataAccess _deviceMedia;

        /// <summary>
        /// Handles iTunes Library and save tags to iTunesLibrary sqlite db
        /// </summary>
        /// <param name="device"></param>
        /// <param name="managerForLibraryDB"></param>
        private MediaUploadFacade(Device device, IDataAccess managerForLibraryDB)
            : base(device)
        {
            // The library data access is required because every helper method reads and writes
            // through it.
            if (managerForLibraryDB == null)
            {
                throw new ArgumentNullException("managerForLibraryDB", "The parameter 'managerForLibraryDB' cannot be null.");
            }

            _managerForLibraryDB = managerForLibraryDB;
        }

        /// <summary>
        /// Handles Media.sqlitedb and iTunesLibrary db
        /// </summary>
        /// <param name="device"></param>
        /// <param name="deviceMedia"></param>
        public MediaUploadFacade(
            Device device,
            DeviceDataAccess deviceMedia)
            : this(device, Manager.ConfigureForSQLite(deviceMedia.CopyOfDatabaseFile, false))
        {
            if (deviceMedia == null)
            {
                throw new ArgumentNullException("deviceMedia");
            }

            // Kept for UploadDatabase, which needs both the local copy path and the device path of
            // each database file.
            _deviceMedia = deviceMedia;
        }

        /// <summary>
        /// Only for iTunes Library save
        /// </summary>
        /// <param name="id3Object"></param>
        /// <param name="fileOnDevice"></param>
        /// <param name="fileSize"></param>
        /// <param name="mediaType"></param>
        /// <param name="createdMediaDataObject"></param>
        /// <returns></returns>
        internal override bool AddMediaData(ID3Lib.IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject)
        {
            // Stays false unless the transaction body reaches its end with a non-null MediaData.
            // Exceptions inside the try are caught, so the caller gets false rather than an
            // exception, apart from the two argument checks before it.
            var result = false;

            if (id3Object == null)
            {
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            }

            // An empty or whitespace-only path is rejected too, still as an ArgumentNullException.
            if (fileOnDevice.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("fileOnDevice", "The parameter 'fileOnDevice' cannot be null.");
            }

            // The out parameter must be assigned before the try. It stays null if the transaction
            // throws.
            createdMediaDataObject = null;

            try
            {
                // The order of these defaults matters. AlbumArtist is copied from Artist before
                // Artist gets its default, so if both are null, AlbumArtist stays null while
                // Artist becomes "<unknown>".
                if (id3Object.AlbumArtist == null)
                {
                    id3Object.AlbumArtist = id3Object.Artist;
                }

                if (id3Object.Artist == null)
                {
                    id3Object.Artist = "<unknown>";
                }

                // The default genre name is the one Genre.Deserialize later searches for, so an
                // untagged song links to an existing "Other" genre row if there is one.
                if (id3Object.Genre == null)
                {
                    id3Object.Genre = "Other";
                }

                Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS5 ->");
                Trace.WriteLine(null, TraceLevel.Verbose, "fileOnDevice '{0}'".FormatPlaceHolders(fileOnDevice));

                MediaData newMediaData = null;

                // All record writes in the lambda share one transaction. An exception thrown
                // inside leaves the lambda and reaches the catch below, which rolls back if a
                // transaction is still open.
                _managerForLibraryDB.ExecuteInTransaction(() =>
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction started");

                    var artist = GetOrCreateArtist(id3Object);
                    IAlbum album = null;

                    // The album is looked up and saved only when the artist object implements
                    // ISerialize. Otherwise album stays null, and the MediaData is later given a
                    // null album.
                    if (artist is ISerialize)
                    {
                        ((ISerialize)artist).Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "Artist serialized");

                        // The artist is saved before the album is looked up, so an album that
                        // needs an existing artist row can find it.
                        album = GetOrCreateAlbum(id3Object);

                        if (album != null)
                        {
                            ((ISerialize)album).Serialize();
                            Trace.WriteLine(null, TraceLevel.Verbose, "Album serialized");
                        }
                    }

                    // The composer is null when the Artist tag is empty or whitespace. Note that
                    // Artist was defaulted above only when it was null.
                    var composer = GetOrCreateComposer(id3Object);

                    if (composer is ISerialize)
                    {
                        ((ISerialize)composer).Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "Composer serialized");
                    }

                    var albumArtist = GetOrCreateAlbumArtist(id3Object);

                    if (albumArtist is ISerialize)
                    {
                        ((ISerialize) albumArtist).Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist serialized");
                    }

                    // The tags were checked for null above, so this returns an unsaved record. If
                    // it did return null, nothing else would be linked and result would stay
                    // false.
                    newMediaData = CreateMediaData(id3Object, mediaType, fileOnDevice, fileSize);

                    if (newMediaData != null)
                    {
                        // The links are set on the record before it is serialized, so its single
                        // save includes the album, album artist and artist.
                        newMediaData.SetAlbum(album);
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbum finished");

                        newMediaData.SetAlbumArtist(albumArtist);
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbumArtist finished");

                        newMediaData.SetArtist(artist);
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetArtist finished");

                        // The composer is linked only when it is a saveable object. A null
                        // composer from an empty Artist tag skips the link.
                        if (composer is ISerialize)
                        {
                            newMediaData.SetComposer(composer);
                            Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetComposer finished");
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "No composer exists");
                        }

                        // The genre is only looked up, never created. If no row matches the name,
                        // the record is saved without a genre; if several match, the first is
                        // used.
                        var genres = Genre.Deserialize(_managerForLibraryDB, id3Object.Genre);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Genres '{0}' for '{1}' deserialized".FormatPlaceHolders(genres?.Length ?? 0, id3Object.Genre));

                        if (genres != null && genres.Length > 0)
                        {
                            newMediaData.SetGenre(genres[0]);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Genre '{0}' selected".FormatPlaceHolders(genres[0].Name));
                        }

                        // The media file is built and attached before the MediaData is saved,
                        // because its ID becomes the record's BaseLocationId.
                        var mediaFile = GetOrCreateMediaFile(newMediaData, fileSize, mediaType, fileOnDevice);

                        if (mediaFile != null)
                        {
                            if (mediaFile.ID == null)
                            {
                                // The file is saved only when it has no ID yet, and saving gives
                                // it the ID read next. GetValueOrDefault turns a still-missing ID
                                // into 0.
                                mediaFile.Serialize(true);
                                Trace.WriteLine(null, TraceLevel.Verbose, "MediaFile serialized");
                            }

                            newMediaData.MediaItem.BaseLocationId = mediaFile.ID.GetValueOrDefault();
                        }

                        ((ISerialize)newMediaData).Serialize();
                        // The MediaData is saved after all links and the location ID are set on
                        // it.
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaData serialized");

                        // The statistic row is built from the MediaData after that record has been
                        // saved.
                        var statistics = CreateStatistic(newMediaData);

                        statistics.Serialize();

                        result = true;
                    }
                });

                // Reached only when the lambda returned without throwing.
                Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction commited");
                Trace.WriteLine(null, TraceLevel.Verbose, "Out IMediaData is null '{0}'".FormatPlaceHolders(newMediaData == null));

                createdMediaDataObject = newMediaData;

                // The record is added to TracksList under ITunesDB only after the transaction
                // returned normally; the catch skips this line.
                TracksList.Add(ITunesDB, newMediaData);

                Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS5 <-");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The rollback runs only if the store
                // still reports an open transaction. The method then returns false and the out
                // value stays null.
                Trace.WriteLine(null, TraceLevel.Verbose, ex, "managerForLibraryDB transaction rollback");

                if (_managerForLibraryDB.Store.IsTransactionStarted)
                {
                    _managerForLibraryDB.Store.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only when both the base upload and the main database upload succeed. The
        /// results of additional-file uploads are traced but do not change the return value.
        /// </summary>
        internal override bool UploadDatabase()
        {
            // Without device data there is nothing to upload, so the method returns before the
            // base upload starts.
            if (_deviceMedia == null)
            {
                Trace.WriteLine(null, TraceLevel.Warning, "DeviceMedia object is null.");
                return false;
            }

            // The local copy is checked first, so a missing file stops the method before anything
            // is sent to the device.
            if (!File.Exists(_deviceMedia.CopyOfDatabaseFile))
            {
                Trace.WriteLine(null, TraceLevel.Warning, "Database file '{0}' not found.".FormatPlaceHolders(_deviceMedia.CopyOfDatabaseFile));
                return false;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Start database upload ->");

            // The base upload runs before the lock file is removed and before the library database
            // is sent.
            var returnValue = base.UploadDatabase();

            // The lock file is deleted only when the base upload succeeded and the file exists on
            // the device.
            if (returnValue && Device.FileSystem.Exists(DeviceDirectories.GetAudioLibraryLockFilePath(Device)))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file ->");

                Device.FileSystem.DeleteFile(DeviceDirectories.GetAudioLibraryLockFilePath(Device));

                Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file <-");
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
            
            // The main library upload runs only when the base upload succeeded, and the return
            // value reflects both uploads.
            returnValue = returnValue && Device.FileSystem.Upload(_deviceMedia.CopyOfDatabaseFile, _deviceMedia.DatabaseFilePathOnDevice, DateTime.Now);

            Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished => upload: '{0}'".FormatPlaceHolders(returnValue));

            // Each additional file is uploaded only while every upload so far has succeeded and
            // its local copy path is non-empty and exists. In every other case the "not found"
            // trace is written.
            foreach (var additionalDatabaseFile in _deviceMedia.AdditionalDeviceDataAccess)
            {
                if (returnValue &&
                    !additionalDatabaseFile.CopyOfDatabaseFile.IsNullOrTrimmedEmpty() &&
                    File.Exists(additionalDatabaseFile.CopyOfDatabaseFile))
                {
                    // This result is only traced and does not affect returnValue.
                    var additionalReturnValue = Device.FileSystem.Upload(additionalDatabaseFile.CopyOfDatabaseFile, additionalDatabaseFile.DatabaseFilePathOnDevice, DateTime.Now);

                    Trace.WriteLine(null, TraceLevel.Verbose, "Update library database {0} finished => upload: '{1}'".FormatPlaceHolders(additionalDatabaseFile.CopyOfDatabaseFile, additionalReturnValue));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Database file '{0}' not found.".FormatPlaceHolders(additionalDatabaseFile.CopyOfDatabaseFile));
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "End database upload <-");

            return returnValue;
        }

        /// <summary>
        /// Creates a new MediaData object that represents an object in the device database.
        /// </summary>
        /// <param name="id3Object">An object that represents a songs ID3 tags.</param>
        /// <param name="mediaType">The media type of the temporary media data object.</param>
        /// <param name="fileNameOnDevice">A device absolute path</param>
        /// <param name="fileSize">The length of the file representing the media data object.</param>
        /// <returns>The newly created media data object.</returns>
        private MediaData CreateMediaData(ID3Lib.IID3 id3Object, MediaType mediaType, string fileNameOnDevice, ulong fileSize)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "CreateMediaData ->");

                Trace.WriteLine(null, TraceLevel.Verbose, "MediaType '{0}'".FormatPlaceHolders(mediaType));

                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No ID3 Tag found");
                    return null;
                }

                // Path.GetFileName returns null only for a null path, so the fallback name is used
                // only then.
                var fileName = Path.GetFileName(fileNameOnDevice) ?? "ABCD.mp3";

                // FileExtension is always 0 here. The file format is set separately by
                // GetOrCreateMediaFile from the path's extension.
                var mediaData = new MediaData(_managerForLibraryDB)
                {
                    FileName = fileName,
                    FileExtension = 0,
                    Size = fileSize
                };

                Trace.WriteLine(null, TraceLevel.Verbose, "Title '{0}'".FormatPlaceHolders(id3Object.Title));
                mediaData.Title = id3Object.Title;

                Trace.WriteLine(null, TraceLevel.Verbose, "AlbumName '{0}'".FormatPlaceHolders(id3Object.Album));
                mediaData.Album = id3Object.Album;

                Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist '{0}'".FormatPlaceHolders(id3Object.AlbumArtist));
                mediaData.AlbumArtist = id3Object.AlbumArtist;

                Trace.WriteLine(null, TraceLevel.Verbose, "Artist '{0}'".FormatPlaceHolders(id3Object.Artist));
                mediaData.Artist = id3Object.Artist;

                Trace.WriteLine(null, TraceLevel.Verbose, "Millisec '{0}'".FormatPlaceHolders(id3Object.TotalTime_Milliseconds));
                mediaData.TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds;

                Trace.WriteLine(null, TraceLevel.Verbose, "Year '{0}'".FormatPlaceHolders(id3Object.Year));
                mediaData.Year = id3Object.Year;
                // MediaType comes from the argument, not from the tags.
                mediaData.MediaType = mediaType;

                Trace.WriteLine(null, TraceLevel.Verbose, "Title '{0}'".FormatPlaceHolders(id3Object.Comment));
                mediaData.Comment = id3Object.Comment;

                // Returned unsaved. The caller sets its links and serializes it inside the
                // transaction.
                return mediaData;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "CreateMediaData <-");
            }
        }

        /// <summary>
        /// Creates a new artist object in the device database if the artist
        /// does not exist already.
        /// </summary>
        /// <param name="id3Object">An object that represents a songs ID3 tags.</param>
        /// <returns>An artist object representing the artist in the ID3 tags.</returns>
        private IArtist GetOrCreateArtist(ID3Lib.IID3 id3Object)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist ->");

                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No artist in ID3 Tags found");

                    return null;
                }

                // Rows are matched by the Artist tag value. When several rows match, the first is
                // used; when none match, a new unsaved Artist with that name is returned for the
                // caller to save.
                var artists = Artist.Deserialize(_managerForLibraryDB, id3Object.Artist);

                Trace.WriteLine(null, TraceLevel.Verbose, "Artists deserialized found '{0}'".FormatPlaceHolders(artists != null));

                if (artists != null && artists.Length > 0)
                {
                    var returnValue = artists[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "Artists count '{0}'".FormatPlaceHolders(artists.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected artist '{0}'".FormatPlaceHolders(returnValue.Name));

                    return returnValue;
                }

                return new Artist(_managerForLibraryDB) { Name = id3Object.Artist };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist <-");
            }
        }

        /// <summary>
        /// Create a new Album object in the device database representing the album in
        /// the song's ID3 tags if it does not already exist. If no album is found 
        /// null is returned.
        /// </summary>
        /// <param name="id3Object">The song's ID3 tags.</param>
        /// <returns>An Album object, or null if not such album exists.</returns>
        private IAlbum GetOrCreateAlbum(ID3Lib.IID3 id3Object)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum ->");

                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No album in ID3 Tags found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Get album '{0}'".FormatPlaceHolders(id3Object.Album));
                // Rows are matched by the Album tag value, and the first match wins.
                var albums = Album.Deserialize(_managerForLibraryDB, id3Object.Album);
                Trace.WriteLine(null, TraceLevel.Verbose, "Albums deserialized found '{0}'".FormatPlaceHolders(albums != null));

                if (albums != null && albums.Length > 0)
                {
                    var returnValue = albums[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "Albums count '{0}'".FormatPlaceHolders(albums.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected album '{0}'".FormatPlaceHolders(returnValue.Name));

                    return returnValue;
                }

                // The new album receives the whole tag object as well as the name. It is not saved
                // here; AddMediaData serializes it.
                return new Album(_managerForLibraryDB, id3Object) { Name = id3Object.Album };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum <-");
            }
        }

        /// <summary>
        /// Create a new Composer object in the device database representing the composer in
        /// the song's ID3 tags if it does not already exist. If no composer is found 
        /// null is returned.
        /// </summary>
        /// <param name="id3Object">The song's ID3 tags.</param>
        /// <returns>An Composer object, or null if not such composer exists.</returns>
        private IComposer GetOrCreateComposer(ID3Lib.IID3 id3Object)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer ->");

                string composerName = null;

                if (id3Object != null)
                {
                    // The composer name is taken from the tag's Artist value.
                    composerName = id3Object.Artist;
                }

                // A null or whitespace name returns null, so AddMediaData neither saves nor links
                // a composer.
                if (composerName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "no composer name found");

                    return null;
                }
 
                Trace.WriteLine(null, TraceLevel.Verbose, "composer name '{0}'".FormatPlaceHolders(composerName));

                var composers = Composer.Deserialize(_managerForLibraryDB, composerName);

                Trace.WriteLine(null, TraceLevel.Verbose, "Composers deserialized found '{0}'".FormatPlaceHolders(composers != null));

                if (composers != null && composers.Length > 0)
                {
                    var returnValue = composers[0];

                    Trace.WriteLine(null, TraceLevel.Verbose, "Composers count '{0}'".FormatPlaceHolders(composers.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected composer '{0}'".FormatPlaceHolders(returnValue.Name));

                    return returnValue;
                }
                
                // A new unsaved Composer is returned when no row matches the name.
                return new Composer(_managerForLibraryDB) { Name = composerName };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer <-");
            }
        }

        /// <summary>
        /// Creates a new AlbumArtist object in the device database if the album artist
        /// does not exist already.
        /// </summary>
        /// <param name="id3Object">An object that represents a songs ID3 tags.</param>
        /// <returns>An AlbumArtist object representing the artist in the ID3 tags.</returns>
        private IAlbumArtist GetOrCreateAlbumArtist(ID3Lib.IID3 id3Object)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist ->");

                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Album artist in ID3 tags not found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Get album artist '{0}'".FormatPlaceHolders(id3Object.AlbumArtist));
                // Rows are matched by the AlbumArtist tag value, which AddMediaData may have
                // copied from Artist.
                var artists = AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist);

                Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists deserialized found '{0}'".FormatPlaceHolders(artists != null));

                if (artists != null && artists.Length > 0)
                {
                    var returnValue = artists[0];

                    Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists count '{0}'".FormatPlaceHolders(artists.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected album artist '{0}'".FormatPlaceHolders(returnValue.Name));

                    return returnValue;
                }

                // The new album artist is built from the tag object; no Name is set here.
                return new AlbumArtist(_managerForLibraryDB, id3Object);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist <-");
            }
        }

        /// <summary>
        /// Creates a new MediaFile object in the device database.
        /// </summary>
        /// <param name="fileSize">The length in bytes of the song's file.</param>
        /// <param name="filePathOnDevice"></param>
        /// <returns>The newly created MediaFile object.</returns>
        private IMediaFile GetOrCreateMediaFile(MediaData mediaData, ulong fileSize, MediaType mediaType, string filePathOnDevice)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "CreateMediaFile ->");

                var extension = Path.GetExtension(filePathOnDevice);

                // No lookup happens here, so a new MediaFile is created on every call. Its
                // Location is the fixed music folder prefix plus the number from
                // GetRandomMediaFilePathNumber.
                var mediaFile =
                    new MediaFile(_managerForLibraryDB, mediaData)
                    {
                        Location = "iTunes_Control/Music/" + GetRandomMediaFilePathNumber()
                    };
                
                // Attaching the file to mediaData lets the rest of this method, and the caller,
                // reach it through mediaData.File.
                mediaData.File = mediaFile;

                Trace.WriteLine(null, TraceLevel.Verbose, "File size '{0}'".FormatPlaceHolders(fileSize));

                // The format is chosen in this order: no extension gives MPEG, then the Ringtone
                // media type gives Ringtone whatever the extension, then the lower-cased extension
                // decides. For example, "Song.M4A" uploaded as music becomes ".m4a", which gives
                // AppleLosslessAudioFile; "tone.mp3" uploaded as a ringtone gives Ringtone.
                if (extension.IsNullOrTrimmedEmpty())
                {
                    mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                }
                else if (mediaType == MediaType.Ringtone)
                {
                    mediaData.File.MediaFileFormat = MediaFileFormat.Ringtone;
                }
                else
                {
                    switch (extension.ToLower())
                    {
                        case ".aac":
                            mediaData.File.MediaFileFormat = MediaFileFormat.AAC_AudioFile;
                            break;
                        case ".m4a":
                            mediaData.File.MediaFileFormat = MediaFileFormat.AppleLosslessAudioFile;
                            break;
                        case ".m4r":
                            mediaData.File.MediaFileFormat = MediaFileFormat.Ringtone;
                            break;
                        // Any other extension, ".mp3" included, is stored as MPEG_AudioFile.
                        default:
                            mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                            break;
                    }
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "File extension '{0}' - MediaFileFormat '{1}'".FormatPlaceHolders(extension, mediaData.File.MediaFileFormat));

                return mediaData.File;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "CreateMediaFile <-");
            }
        }

        /// <summary>
        /// Built unsaved against the library data access for the given record. AddMediaData saves
        /// it after the MediaData itself has been saved.
        /// </summary>
        private Statistic CreateStatistic(MediaData mediaData)
        {
            return new Statistic(_managerForLibraryDB, mediaData);
        }
    }
}
