// iOS 7 keeps its albums like iOS 8.
using Album = Evrefen.IDeviceLib.Data.iOS8.Album;
namespace Evrefen.IDeviceLib.Data.iOS7
{
    #region using

    using ID3Lib;
    using Serialization;
    using Evrefen.Common;
    using System;
    using System.Diagnostics;
    using Trace = Evrefen.Common.Trace;
    using System.IO;

    #endregion

    /// <summary>
    /// Uploads to iOS 7 devices. Each new track is written into a local SQLite copy of the device's
    /// library database, and that copy is later pushed back to the device together with any
    /// additional databases.
    /// </summary>
    [Serializable]
    internal class MediaUploadFacade : MediaUploadBaseFacade
    {
        #region Constructors

        /// <summary>
        /// The chained constructor runs first and opens a SQLite manager on
        /// deviceMedia.CopyOfDatabaseFile. This constructor then keeps deviceMedia, because
        /// UploadDatabase needs its file paths.
        /// </summary>
        public MediaUploadFacade(Device device, DeviceDataAccess deviceMedia) : this(device, Manager.ConfigureForSQLite(deviceMedia.CopyOfDatabaseFile))
        {
            if (deviceMedia == null)
                throw new ArgumentNullException(nameof(deviceMedia));

            _deviceMedia = deviceMedia;
        }

        /// <summary>
        /// Only the public constructor calls this one, so every record built by this facade goes
        /// through the same manager for the library copy.
        /// </summary>
        MediaUploadFacade(Device device, IDataAccess managerForLibraryDB) : base(device)
        {
            if (managerForLibraryDB == null)
                throw new ArgumentNullException(nameof(managerForLibraryDB), $"The parameter '{nameof(managerForLibraryDB)}' cannot be null.");

            _managerForLibraryDB = managerForLibraryDB;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns true only when the transaction body reaches the end of the branch where the
        /// media item is non-null. Any exception is caught and logged, and the method then returns
        /// false with createdMediaDataObject left null. id3Object is changed in place by the
        /// defaults below.
        /// </summary>
        internal override bool AddMediaData(IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject)
        {
            MediaData newMediaData;
            bool result = false;

            if (id3Object == null)
                throw new ArgumentNullException(nameof(id3Object), $"The parameter '{nameof(id3Object)}' cannot be null.");

            if (string.IsNullOrWhiteSpace(fileOnDevice))
                throw new ArgumentNullException(nameof(fileOnDevice), $"The parameter '{nameof(fileOnDevice)}' cannot be null.");

            createdMediaDataObject = null;
            try
            {
                // The order matters: the album artist falls back to the artist before the artist
                // gets its placeholder. If both tags are null, AlbumArtist stays null and only
                // Artist becomes "<unknown>".
                if (id3Object.AlbumArtist == null)
                    id3Object.AlbumArtist = id3Object.Artist;

                if (id3Object.Artist == null)
                    id3Object.Artist = "<unknown>";

                if (id3Object.Genre == null)
                    id3Object.Genre = "Other";

                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(AddMediaData)} iOS6 ->");
                Trace.WriteLine(null, TraceLevel.Verbose, $"{nameof(fileOnDevice)} '{fileOnDevice}'");

                // The lambda assigns this variable, so it must be definitely assigned before it is
                // captured; it is read again after the transaction.
                newMediaData = null;

                // All inserts and updates below happen in one transaction on the library copy. If
                // the body throws, the catch block rolls back whatever the transaction has
                // written.
                _managerForLibraryDB.ExecuteInTransaction(
                    () =>
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction started");

                        // create objects and serialize
                        IArtist artist = GetOrCreateArtist(id3Object);
                        // Stays null unless the artist is serializable; the album is looked up or
                        // created only inside that branch.
                        IAlbum album = null;

                        if (artist is ISerialize)
                        {
                            ((ISerialize)artist).Serialize();
                            Trace.WriteLine(null, TraceLevel.Verbose, "Artist serialized");

                            // Runs after the artist has been serialized, so the artist row exists
                            // before its album is written.
                            album = GetOrCreateAlbum(id3Object);
                            if (album != null)
                            {
                                ((ISerialize)album).Serialize();
                                Trace.WriteLine(null, TraceLevel.Verbose, "Album serialized");
                            }
                        }

                        // GetOrCreateComposer takes its name from the Artist tag, not from a
                        // composer tag. Because Artist was defaulted above, the composer is null
                        // here only for a blank artist name.
                        IComposer composer = GetOrCreateComposer(id3Object);
                        if (composer is ISerialize)
                        {
                            ((ISerialize)composer).Serialize();
                            Trace.WriteLine(null, TraceLevel.Verbose, "Composer serialized");
                        }

                        IAlbumArtist albumArtist = GetOrCreateAlbumArtist(id3Object);
                        if (albumArtist is ISerialize)
                        {
                            ((ISerialize)albumArtist).Serialize();
                            Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist serialized");
                        }

                        // Built only after the artist, album, composer and album artist are
                        // stored, so the Set* calls below link the item to records that are
                        // already saved.
                        newMediaData = CreateMediaData(id3Object, mediaType, fileOnDevice, fileSize);
                        if (newMediaData != null)
                        {
                            newMediaData.SetAlbum(album);
                            Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbum finished");

                            newMediaData.SetAlbumArtist(albumArtist);
                            Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbumArtist finished");

                            newMediaData.SetArtist(artist);
                            Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetArtist finished");

                            // The composer is linked only when one was found or created; otherwise
                            // the item is left without one.
                            if (composer is ISerialize)
                            {
                                newMediaData.SetComposer(composer);
                                Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetComposer finished");
                            }
                            else
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, "No composer exists");
                            }

                            // set genre
                            IGenre[] genres = Genre.Deserialize(_managerForLibraryDB, id3Object.Genre);
                            Trace.WriteLine(null, TraceLevel.Verbose, $"Genres '{genres?.Length ?? 0}' for '{id3Object.Genre}' deserialized");
                            // Only the first genre whose name matches is used. If none matches, no
                            // genre is created and the item keeps no genre.
                            if (genres != null && genres.Length > 0)
                            {
                                newMediaData.SetGenre(genres[0]);
                                Trace.WriteLine(null, TraceLevel.Verbose, $"Genre '{genres[0].Name}' selected");
                            }

                            // Builds a new file record and attaches it to newMediaData.File.
                            IMediaFile mediaFile = GetOrCreateMediaFile(newMediaData, fileSize, mediaType, fileOnDevice);
                            if (mediaFile != null)
                            {
                                // A file record is written only if it has no ID yet; that write
                                // provides the ID copied into BaseLocationId below.
                                if (!mediaFile.ID.HasValue)
                                {
                                    mediaFile.Serialize(true);
                                    Trace.WriteLine(null, TraceLevel.Verbose, "MediaFile serialized");
                                }

                                // GetValueOrDefault turns a missing ID into 0 instead of throwing.
                                newMediaData.MediaItem.BaseLocationId = mediaFile.ID.GetValueOrDefault();
                            }

                            ((ISerialize)newMediaData).Serialize();
                            Trace.WriteLine(null, TraceLevel.Verbose, "MediaData serialized");

                            // Created after the media item has been serialized, because the
                            // statistic copies the item's ID in its constructor.
                            MediaStatistic mediaStatistic = CreateStatistic(newMediaData);
                            mediaStatistic.Serialize();

                            // This is the only place that sets the method's success flag.
                            result = true;
                        }
                    });


                // Reached only when ExecuteInTransaction returned without throwing.
                Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction commited");


                Trace.WriteLine(null, TraceLevel.Verbose, $"Out {nameof(IMediaData)} is null '{newMediaData == null}'");
                createdMediaDataObject = newMediaData;

                // Runs after the commit, so the in-memory track list is updated only once the
                // database work has succeeded.
                TracksList.Add(ITunesDB, newMediaData);

                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(AddMediaData)} iOS6 <-");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, ex, "managerForLibraryDB transaction rollback");
                // Rolls back only if a transaction is still open, which avoids a rollback call on
                // a store that has none running.
                if (_managerForLibraryDB.Store.IsTransactionStarted)
                {
                    _managerForLibraryDB.Store.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// The base upload result decides whether the lock file is deleted and whether the main
        /// database is sent; the result reflects both uploads.
        /// </summary>
        internal override bool UploadDatabase()
        {
            // Both guards return false before anything is sent to the device.
            if (_deviceMedia == null)
            {
                Trace.WriteLine(null, TraceLevel.Warning, "DeviceMedia object is null.");
                return false;
            }

            if (!File.Exists(_deviceMedia.CopyOfDatabaseFile))
            {
                Trace.WriteLine(null, TraceLevel.Warning, $"Database file '{_deviceMedia.CopyOfDatabaseFile}' not found.");
                return false;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Start database upload ->");
            // The base upload runs first. Its result decides whether the lock file is deleted,
            // whether the main library database is sent, and whether the additional databases are
            // sent.
            bool result = base.UploadDatabase();
            // Deletes the audio library lock file only after a successful base upload, and only if
            // the file is present on the device.
            if (result && Device.FileSystem.Exists(DeviceDirectories.GetAudioLibraryLockFilePath(Device)))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file ->");
                Device.FileSystem.DeleteFile(DeviceDirectories.GetAudioLibraryLockFilePath(Device));
                Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file <-");
            }

            Trace.WriteLine(null, TraceLevel.Verbose, $"Update database ->");
            // Short-circuits: when the base upload failed, Upload is not called and result stays
            // false.
            result = result && Device.FileSystem.Upload(_deviceMedia.CopyOfDatabaseFile, _deviceMedia.DatabaseFilePathOnDevice, DateTime.Now);
            Trace.WriteLine(null, TraceLevel.Verbose, $"Update library database finished => upload: '{result}'");

            // Each additional database is uploaded only when the earlier steps succeeded and its
            // local copy exists. Its own result is only logged and does not change the return
            // value.
            foreach (DeviceDataAccess item in _deviceMedia.AdditionalDeviceDataAccess)
            {
                if (result && !string.IsNullOrWhiteSpace(item.CopyOfDatabaseFile) && File.Exists(item.CopyOfDatabaseFile))
                {
                    bool resultAdd = Device.FileSystem.Upload(item.CopyOfDatabaseFile, item.DatabaseFilePathOnDevice, DateTime.Now);
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Update library database {item.CopyOfDatabaseFile} finished => upload: '{resultAdd}'");
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Database file '{item.CopyOfDatabaseFile}' not found.");
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "End database upload <-");

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns an unsaved MediaData filled from the ID3 tags, or null when there are no tags;
        /// the caller serializes it. The finally block logs the exit on both return paths.
        /// </summary>
        private MediaData CreateMediaData(IID3 id3Object, MediaType mediaType, string fileNameOnDevice, ulong fileSize)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(CreateMediaData)} ->");
                Trace.WriteLine(null, TraceLevel.Verbose, $"{nameof(MediaType)} '{mediaType}'");

                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"No ID3 Tag found");
                    return null;
                }

                // Path.GetFileName returns only the last segment, for example "Song.mp3" from
                // "iTunes_Control/Music/F12/Song.mp3".
                string fileName = Path.GetFileName(fileNameOnDevice) ?? "ABCD.mp3";
                MediaData mediaData = new MediaData(_managerForLibraryDB) { FileName = fileName, Size = fileSize };

                Trace.WriteLine(null, TraceLevel.Verbose, $"Title '{id3Object.Title}'");
                mediaData.Title = id3Object.Title;

                Trace.WriteLine(null, TraceLevel.Verbose, $"AlbumName '{id3Object.Album}'");
                mediaData.Album = id3Object.Album;

                Trace.WriteLine(null, TraceLevel.Verbose, $"AlbumArtist '{id3Object.AlbumArtist}'");
                mediaData.AlbumArtist = id3Object.AlbumArtist;

                Trace.WriteLine(null, TraceLevel.Verbose, $"Artist '{id3Object.Artist}'");
                mediaData.Artist = id3Object.Artist;

                Trace.WriteLine(null, TraceLevel.Verbose, $"Millisec '{id3Object.TotalTime_Milliseconds}'");
                mediaData.TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds;

                Trace.WriteLine(null, TraceLevel.Verbose, $"Year '{id3Object.Year}'");
                mediaData.Year = id3Object.Year;

                mediaData.MediaType = mediaType;

                Trace.WriteLine(null, TraceLevel.Verbose, $"Title '{id3Object.Comment}'");
                mediaData.Comment = id3Object.Comment;

                return mediaData;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(CreateMediaData)} <-");
            }
        }

        /// <summary>
        /// Looks up artists by the Artist tag and reuses the first match. Otherwise it returns a
        /// new, unsaved Artist, and the caller serializes it in either case.
        /// </summary>
        private IArtist GetOrCreateArtist(IID3 id3Object)
        {
            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateArtist)} ->");
            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No artist in ID3 Tags found");
                    return null;
                }

                IArtist[] artistsFound = Artist.Deserialize(_managerForLibraryDB, id3Object.Artist);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Artists deserialized found '{artistsFound != null}'");
                if (artistsFound != null && artistsFound.Length > 0)
                {
                    IArtist artist = artistsFound[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Artists count '{artistsFound.Length}'");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Selected artist '{artist.Name}'");

                    return artist;
                }

                // The new artist has only its name set, so it gets an ID only when the caller
                // serializes it.
                return new Artist(_managerForLibraryDB) { Name = id3Object.Artist };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateArtist)} <-");
            }
        }

        /// <summary>
        /// Album here is the iOS 8 type through the using alias, so lookup and creation use that
        /// class. As with artists, the first match is reused, otherwise a new unsaved album is
        /// returned.
        /// </summary>
        private IAlbum GetOrCreateAlbum(IID3 id3Object)
        {
            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateAlbum)} ->");
            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No album in ID3 Tags found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, $"Get album '{id3Object.Album}'");
                IAlbum[] albumsFound = Album.Deserialize(_managerForLibraryDB, id3Object.Album);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Albums deserialized found '{albumsFound != null}'");
                if (albumsFound != null && albumsFound.Length > 0)
                {
                    IAlbum album = albumsFound[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Albums count '{albumsFound.Length}'");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Selected album '{album.Name}'");

                    return album;
                }

                // The new album gets the whole tag object as well as its name, so it can take
                // further fields from the tags.
                return new Album(_managerForLibraryDB, id3Object) { Name = id3Object.Album };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateAlbum)} <-");
            }
        }

        /// <summary>
        /// Returns null for a blank name, so the caller neither serializes nor links a composer.
        /// </summary>
        private IComposer GetOrCreateComposer(IID3 id3Object)
        {
            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateComposer)} ->");
            try
            {
                string composer = null;
                if (id3Object != null)
                {
                    composer = id3Object.Artist;
                }

                if (string.IsNullOrWhiteSpace(composer))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"no composer name found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, $"composer name '{composer}'");
                IComposer[] composersFound = Composer.Deserialize(_managerForLibraryDB, composer);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Composers deserialized found '{composersFound != null}'");
                if (composersFound != null && composersFound.Length > 0)
                {
                    IComposer composerObject = composersFound[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Composers count '{composersFound.Length}'");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Selected composer '{composerObject.Name}'");

                    return composerObject;
                }

                return new Composer(_managerForLibraryDB) { Name = composer };
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateComposer)} <-");
            }
        }

        /// <summary>
        /// Uses the first match by album artist name. Otherwise it returns a new AlbumArtist built
        /// from the tags, with no name set here.
        /// </summary>
        private IAlbumArtist GetOrCreateAlbumArtist(IID3 id3Object)
        {
            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateAlbumArtist)} ->");
            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Album artist in ID3 tags not found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, $"Get album artist '{id3Object.AlbumArtist}'");
                IAlbumArtist[] albumArtistsFound = AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist);
                Trace.WriteLine(null, TraceLevel.Verbose, $"AlbumArtists deserialized found '{albumArtistsFound != null}'");
                if (albumArtistsFound != null && albumArtistsFound.Length > 0)
                {
                    IAlbumArtist albumArtist = albumArtistsFound[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, $"AlbumArtists count '{albumArtistsFound.Length}'");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Selected album artist '{albumArtist.Name}'");

                    return albumArtist;
                }

                return new AlbumArtist(_managerForLibraryDB, id3Object);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateAlbumArtist)} <-");
            }
        }

        /// <summary>
        /// Despite its name, this always creates a new MediaFile and replaces mediaData.File with
        /// it; it never looks up an existing file.
        /// </summary>
        private IMediaFile GetOrCreateMediaFile(MediaData mediaData, ulong fileSize, MediaType mediaType, string filePathOnDevice)
        {
            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateMediaFile)} ->");

            string fileExtension = Path.GetExtension(filePathOnDevice);
            // The storage location comes from GetRandomMediaFilePathNumber under
            // iTunes_Control/Music, not from the file name on the device.
            mediaData.File = new MediaFile(_managerForLibraryDB, mediaData)
            {
                Location = $"iTunes_Control/Music/{GetRandomMediaFilePathNumber()}"
            };

            Trace.WriteLine(null, TraceLevel.Verbose, $"File size '{fileSize}'");

            // A path with no extension is treated as an MPEG audio file.
            if (string.IsNullOrWhiteSpace(fileExtension))
            {
                mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
            }
            else
            {
                // The ringtone media type wins over the extension, so a ".mp3" uploaded as
                // Ringtone still gets the Ringtone format.
                if (mediaType == MediaType.Ringtone)
                {
                    mediaData.File.MediaFileFormat = MediaFileFormat.Ringtone;
                }
                else
                {
                    // ToLower makes the match case-insensitive: "Song.M4A" gives ".m4a" and maps
                    // to AppleLosslessAudioFile. Unlisted extensions such as ".mp3" fall to
                    // MPEG_AudioFile.
                    switch (fileExtension.ToLower())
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
                        default:
                            mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                            break;
                    }
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, $"File extension '{fileExtension}' - {nameof(MediaFileFormat)} '{mediaData.File.MediaFileFormat}'");

            Trace.WriteLine(null, TraceLevel.Info, $"{nameof(GetOrCreateMediaFile)} <-");

            return mediaData.File;
        }

        /// <summary>
        /// The MediaStatistic constructor copies mediaData.ID and links itself back, so this must
        /// run after mediaData has been serialized.
        /// </summary>
        private MediaStatistic CreateStatistic(MediaData mediaData)
        {
            return new MediaStatistic(_managerForLibraryDB, mediaData);
        }

        #endregion

        #region members

        /// <summary>
        /// One manager on the local library copy, shared by every record this facade creates and by
        /// the transaction in AddMediaData.
        /// </summary>
        private readonly IDataAccess _managerForLibraryDB;
        /// <summary>
        /// Holds the local and device paths of the main database and of the additional databases
        /// that UploadDatabase sends.
        /// </summary>
        private readonly DeviceDataAccess _deviceMedia;

        #endregion
    }
}
