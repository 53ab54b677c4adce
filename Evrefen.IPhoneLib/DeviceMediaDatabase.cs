/*
 * Adds one media item to two device SQLite databases: a library database for artist, album,
 * composer, album artist, genre and media rows, and a location database for the file row.
 * AddMediaData fills gaps in the tag, registers custom SQLite functions and opens a transaction on
 * each database. It then resolves each related entity by reusing the first stored match or
 * building a new one, links them to a new media row, and writes a file row that shares that row's
 * ID. Most helpers pick iOS4 or iOS5 data classes by the device's major version. Both transactions
 * commit only after the file row is built, and any exception rolls them back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using ID3Lib;

using Evrefen.Common;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Holds the two data access objects given at construction. AddMediaData disposes both when it
    /// returns, whatever the outcome.
    /// </summary>
    [Serializable()]
    public class DeviceMediaDatabase
    {
        /// <summary>
        /// Library database access. Artists, albums, composers, album artists, genres and media
        /// rows are read and written through it, and GetFirstMediaType uses it to find a template
        /// item.
        /// </summary>
        private readonly IDataAccess _managerForLibraryDB;
        /// <summary>
        /// Location database access. Only the media file row and the base location lookups go
        /// through it.
        /// </summary>
        private readonly IDataAccess _managerForLocationDB;

        #region Property´s

        /// <summary>
        /// Fetched from the singleton on every access rather than cached in a field.
        /// </summary>
        private DeviceManager DeviceManager
        {
            get { return DeviceManager.GetInstance(); }
        }

        /// <summary>
        /// Selects between the iOS4 and iOS5 data classes everywhere. Any value below 5 takes the
        /// iOS4 path, so 3 and 4 behave alike, while 5 and above use iOS5. It is re-read at each
        /// branch, so one AddMediaData call queries the device manager many times.
        /// </summary>
        private int IOS_MajorVersion
        {
            get { return this.DeviceManager.SystemVersion.ProductVersion.Major; }
        }

        #endregion

        #region Ctor´s

        /// <summary>
        /// Both managers are required. A null for either throws before anything is stored.
        /// </summary>
        public DeviceMediaDatabase(IDataAccess managerForLibraryDB, IDataAccess managerForLocationDB)
        {
            if (managerForLibraryDB == null)
            {
                throw new ArgumentNullException("managerForLibraryDB", "The parameter 'managerForLibraryDB' cannot be null.");
            }

            if (managerForLocationDB == null)
            {
                throw new ArgumentNullException("managerForLocationDB", "The parameter 'managerForLocationDB' cannot be null.");
            }

            this._managerForLibraryDB = managerForLibraryDB;
            this._managerForLocationDB = managerForLocationDB;
        }

        /// <summary>
        /// Opens SQLite access on local copies of the two database files through
        /// Manager.ConfigureForSQLite, then runs the same null checks as the main constructor.
        /// </summary>
        public DeviceMediaDatabase(string localCopyOfLibraryDatabasePath, string localCopyOfLocationDatabasePath)
            : this(Manager.ConfigureForSQLite(localCopyOfLibraryDatabasePath), Manager.ConfigureForSQLite(localCopyOfLocationDatabasePath))
        {
        }

        #endregion

        #region Method´s - Public

        /// <summary>
        /// Shorthand for AddMediaData with MediaType.Ringtone, returning the same success flag.
        /// </summary>
        public bool AddRingtone(IID3 id3Object, string fileNameOniPhone, long fileSize)
        {
            return this.AddMediaData(id3Object, fileNameOniPhone, fileSize, MediaType.Ringtone);
        }

        /// <summary>
        /// Returns true only when every step through committing both transactions succeeds.
        /// Argument errors throw, but any exception inside the try is caught, rolled back and
        /// reported as false. A null media row or a null file row also ends with false, and then
        /// neither transaction is committed.
        /// </summary>
        public bool AddMediaData(IID3 id3Object, string fileNameOniPhone, long fileSize, MediaType mediaType)
        {
            var result = false;

            if (id3Object == null)
            {
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            }

            // IsNullOrTrimmedEmpty also rejects whitespace-only names such as "  ". These throw
            // ArgumentNullException even though the value is not null.
            if (fileNameOniPhone.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("fileNameOniPhone", "The parameter 'fileNameOniPhone' cannot be null.");
            }

            try
            {
                // Defaults are written into the caller's ID3 object in place. The order matters:
                // AlbumArtist copies Artist before Artist gets its default. So a tag with both
                // null keeps AlbumArtist null, while Artist becomes "<unknown>".
                if (id3Object.AlbumArtist == null)
                {
                    id3Object.AlbumArtist = id3Object.Artist;
                }

                if (id3Object.Artist == null)
                {
                    id3Object.Artist = "<unknown>";
                }

                // A missing genre becomes "Other", which is then looked up like any other genre
                // name further down.
                if (id3Object.Genre == null)
                {
                    id3Object.Genre = "Other";
                }

                Trace.WriteLine(null, TraceLevel.Info, "AddMediaData ->");
                Trace.WriteLine(null, TraceLevel.Verbose, "fileNameOniPhone '{0}'".FormatPlaceHolders(fileNameOniPhone));

                using(var function = new IPhoneStringCollation()) { }
                // Registers the custom collation and scalar SQLite functions before any
                // transaction starts, so queries run by the helpers below can use them.
                System.Data.SQLite.SQLiteFunction.RegisterFunction(typeof(IPhoneStringCollation));
                Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneStringCollation registered");

                System.Data.SQLite.SQLiteFunction.RegisterFunction(typeof(IPhoneSQLiteScalar));
                Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneSQLiteScalar registered");
                
                // The library transaction starts before the location one. The catch block checks
                // IsTransactionStarted on each store, so a failure between the two calls rolls
                // back only the one that began.
                _managerForLibraryDB.Store.StartTransaction();
                Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction started");
                _managerForLocationDB.Store.StartTransaction();
                Trace.WriteLine(null, TraceLevel.Verbose, "managerForLocationDB transaction started");

                // Artist is resolved first because a new iOS4 album is built against the artist
                // object. With a non-null tag, GetOrCreateArtist returns either a stored match or
                // a new artist.
                var artist = this.GetOrCreateArtist(id3Object, mediaType);
                if (artist != null)
                {
                    // Serialize is called on stored and newly built artists alike.
                    artist.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Artist serialized");
                }

                IAlbum album = null;
                if (artist != null)
                {
                    album = this.GetOrCreateAlbum(id3Object, artist, mediaType);
                    if (album != null)
                    {
                        album.Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "Album serialized");
                    }
                }

                // The composer is looked up by the artist name. Since Artist was defaulted above,
                // this is null only when that name is empty or whitespace, and then the media row
                // gets no composer.
                var composer = this.GetOrCreateComposer(id3Object, mediaType);
                if (composer != null)
                {
                    composer.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Composer serialized");
                }

                // Uses the AlbumArtist tag value, which may still be null when the tag had neither
                // artist nor album artist.
                var albumArtist = this.GetOrCreateAlbumArtist(id3Object);
                if (albumArtist != null)
                {
                    albumArtist.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist serialized");
                }

                // CreateMediaData only fills fields. The row is not written until its links to
                // album, album artist, artist, composer and genre are set.
                var mediaData = this.CreateMediaData(id3Object, mediaType);
                if (mediaData != null)
                {
                    mediaData.SetAlbum(album);
                    Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbum finished");

                    mediaData.SetAlbumArtist(albumArtist);
                    Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbumArtist finished");

                    mediaData.SetArtist(artist);
                    Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetArtist finished");

                    if (composer != null)
                    {
                        mediaData.SetComposer(composer);
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetComposer finished");
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "No composer exists");
                    }

                    // Genres are only looked up, never created. If no stored genre matches the
                    // name, the media row gets no genre and the add still proceeds.
                    IGenre[] genres;
                    if (IOS_MajorVersion < 5)
                    {
                        genres = Data.iOS4.Genre.Deserialize(_managerForLibraryDB, id3Object.Genre);
                    }
                    else
                    {
                        genres = Data.iOS5.Genre.Deserialize(_managerForLibraryDB, id3Object.Genre);
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "Genres '{0}' for '{1}' deserialized".FormatPlaceHolders((genres != null ? genres.Length : 0), id3Object.Genre));
                    
                    // With several matches, the first one returned wins, as in every lookup in
                    // this class.
                    if (genres != null && genres.Length > 0)
                    {
                        mediaData.SetGenre(genres[0]);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Genre '{0}' selected".FormatPlaceHolders(genres[0].Name));
                    }

                    // The media row is serialized before the file is built so that its ID is
                    // available. The file row reuses that ID as its own, which ties the row in the
                    // location database to the one in the library database.
                    mediaData.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "MediaData serialized");
                    
                    // If the media row has no ID after serializing, the file row gets ID 0.
                    var mediaFile = this.CreateMediaFile((mediaData.ID ?? 0), fileSize, mediaType, fileNameOniPhone);
                    if (mediaFile != null)
                    {
                        mediaFile.Serialize(true);
                        Trace.WriteLine(null, TraceLevel.Verbose, "MediaFile serialized");
                        
                        // Commits happen only here, after the file row is written: location
                        // database first, library second.
                        _managerForLocationDB.Store.Commit();
                        Trace.WriteLine(null, TraceLevel.Verbose, "managerForLocationDB transaction commited");
                        _managerForLibraryDB.Store.Commit();
                        Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction commited");

                        Trace.WriteLine(null, TraceLevel.Info, "AddMediaData <-");
                        result = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, so callers only see false. Each rollback
                // is guarded so that a failure before or between the StartTransaction calls does
                // not roll back a store with no open transaction.
                Trace.WriteLine(null, TraceLevel.Verbose, exception, "managerForLocationDB transaction rollback");
                if (_managerForLocationDB.Store.IsTransactionStarted)
                {
                    _managerForLocationDB.Store.Rollback();
                }
                Trace.WriteLine(null, TraceLevel.Verbose, exception, "managerForLibraryDB transaction rollback");
                if (_managerForLibraryDB.Store.IsTransactionStarted)
                {
                    _managerForLibraryDB.Store.Rollback();
                }
            }
            finally
            {
                // Runs on success, on failure and on the early exits where no file row was made.
                // So both managers are disposed after every call that gets past the argument
                // checks; those checks throw before the try and dispose nothing.
                _managerForLibraryDB.Dispose();
                _managerForLocationDB.Dispose();
            }

            return result;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Builds an unsaved media row from the tag, bound to the library manager so that its later
        /// Serialize writes there. Returns null only for a null tag, which AddMediaData never
        /// passes because it throws first.
        /// </summary>
        private IMediaData CreateMediaData(IID3 id3Object, MediaType mediaType)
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

                IMediaData mediaData;
                // On iOS4 the type flags are set directly from mediaType, and at most one of them
                // is true. On iOS5 only the MediaType property assigned below records the kind.
                if (IOS_MajorVersion < 5)
                {
                    mediaData = new Data.iOS4.MediaData(_managerForLibraryDB)
                    {
                        IsAudioBook = mediaType == MediaType.AudioBook,
                        IsMovie = mediaType == MediaType.Movie,
                        IsMusicVideo = mediaType == MediaType.MusicVideo,
                        IsPodCast = mediaType == MediaType.PodCast,
                        IsRental = mediaType == MediaType.Rental,
                        IsRingtone = mediaType == MediaType.Ringtone,
                        IsSong = mediaType == MediaType.Song,
                        IsTVShow = mediaType == MediaType.TVShow,
                        IsVoiceMemo = mediaType == MediaType.VoiceMemo
                    };
                }
                else
                {
                    mediaData = new Data.iOS5.MediaData(_managerForLibraryDB);
                }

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

                // MediaType is assigned on both version paths.
                mediaData.MediaType = mediaType;

                Trace.WriteLine(null, TraceLevel.Verbose, "Title '{0}'".FormatPlaceHolders(id3Object.Comment));
                mediaData.Comment = id3Object.Comment;
                
                return mediaData;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "CreateMediaData <-");
            }
        }

        /// <summary>
        /// Looks up artists by the tag's artist name and returns the first match unchanged. Only
        /// when none matches is a new artist built, bound to the library manager but not yet saved;
        /// the caller serializes it.
        /// </summary>
        private IArtist GetOrCreateArtist(IID3 id3Object, MediaType mediaType)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist ->");

            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No artist in ID3 Tags found");
                    return null;
                }

                IArtist[] artists;
                if (IOS_MajorVersion < 5)
                {
                    artists = Data.iOS4.Artist.Deserialize(_managerForLibraryDB, id3Object.Artist);
                }
                else
                {
                    artists = Data.iOS5.Artist.Deserialize(_managerForLibraryDB, id3Object.Artist);
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Artists deserialized found '{0}'".FormatPlaceHolders(artists != null));

                if (artists != null && artists.Length > 0)
                {
                    var result = artists[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "Artists count '{0}'".FormatPlaceHolders(artists.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected artist '{0}'".FormatPlaceHolders(result.Name));
                    return result;
                }

                // Only a new iOS4 artist gets its Has flags from the media type; iOS5 artists and
                // found artists are left as they are. For example, a new iOS4 artist for a
                // Ringtone gets HasRingtone true and the other type flags false.
                if (IOS_MajorVersion < 5)
                {
                    var artist = new Data.iOS4.Artist(_managerForLibraryDB) { Name = id3Object.Artist };

                    SetHasValues(artist, mediaType);

                    return artist;
                }
                else
                {
                    var artist = new Data.iOS5.Artist(_managerForLibraryDB) { Name = id3Object.Artist };

                    return artist;
                }
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist <-");
            }
        }

        /// <summary>
        /// Albums are looked up by album name, on iOS4 together with artist name, so that on iOS4
        /// two artists' albums with the same title stay separate.
        /// </summary>
        private IAlbum GetOrCreateAlbum(IID3 id3Object, IArtist artist, MediaType mediaType)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum ->");
            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No album in ID3 Tags found");
                    return null;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Get album '{0}'".FormatPlaceHolders(id3Object.Album));

                IAlbum[] albums;
                if (IOS_MajorVersion < 5)
                {
                    // Both version paths pass the album name and the artist name to the lookup.
                    albums = Data.iOS4.Album.Deserialize(_managerForLibraryDB, id3Object.Album, id3Object.Artist);
                }
                else
                {
                    albums = Data.iOS5.Album.Deserialize(_managerForLibraryDB, id3Object.Album, id3Object.Artist);
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Albums deserialized found '{0}'".FormatPlaceHolders(albums != null));

                // A stored match is returned as is and gets no Has flag update.
                if (albums != null && albums.Length > 0)
                {
                    var result = albums[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "Albums count '{0}'".FormatPlaceHolders(albums.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected album '{0}'".FormatPlaceHolders(result.Name));
                    return result;
                }

                if (IOS_MajorVersion < 5)
                {
                    // A new iOS4 album takes the artist object cast to the iOS4 class, plus a
                    // fixed KindID of 2. A new iOS5 album is built from the whole tag instead.
                    var album = new Data.iOS4.Album(_managerForLibraryDB, artist as Data.iOS4.Artist)
                    {
                        Name = id3Object.Album,
                        KindID = 2
                    };
                    
                    SetHasValues(album, mediaType);

                    return album;
                }
                else
                {
                    var album = new Data.iOS5.Album(_managerForLibraryDB, id3Object) { Name = id3Object.Album };

                    return album;
                }
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum <-");
            }
        }

        /// <summary>
        /// Resolves a composer from the tag's Artist value, not from a separate composer field.
        /// Returns null when that name is null, empty or whitespace; otherwise returns the first
        /// stored match or a new unsaved composer.
        /// </summary>
        private IComposer GetOrCreateComposer(IID3 id3Object, MediaType mediaType)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer ->");
            try
            {
                string composerName = null;
                if (id3Object != null)
                {
                    composerName = id3Object.Artist;
                }
                if (composerName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "no composer name found");
                    return null;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "composer name '{0}'".FormatPlaceHolders(composerName));
                
                IComposer[] composers;
                if (IOS_MajorVersion < 5)
                {
                    composers = Data.iOS4.Composer.Deserialize(_managerForLibraryDB, composerName);
                }
                else
                {
                    composers = Data.iOS5.Composer.Deserialize(_managerForLibraryDB, composerName);
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Composers deserialized found '{0}'".FormatPlaceHolders(composers != null));

                if (composers != null && composers.Length > 0)
                {
                    var result = composers[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "Composers count '{0}'".FormatPlaceHolders(composers.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected composer '{0}'".FormatPlaceHolders(result.Name));
                    return result;
                }

                // As with artists and albums, Has flags are set only on a new iOS4 composer.
                if (IOS_MajorVersion < 5)
                {
                    var composer = new Data.iOS4.Composer(_managerForLibraryDB)
                    {
                        Name = composerName
                    };
                    
                    SetHasValues(composer, mediaType);

                    return composer;
                }
                else
                {
                    var composer = new Data.iOS5.Composer(_managerForLibraryDB)
                    {
                        Name = composerName
                    };

                    return composer;
                }
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer <-");
            }
        }

        /// <summary>
        /// Looks up by AlbumArtist even when that value is null. When nothing matches, a new album
        /// artist is built from the whole tag for the current version, and no Has flags are set on
        /// either version.
        /// </summary>
        private IAlbumArtist GetOrCreateAlbumArtist(IID3 id3Object)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist ->");
            try
            {
                if (id3Object == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Album artist in ID3 tags not found");
                    return null;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Get album artist '{0}'".FormatPlaceHolders(id3Object.AlbumArtist));
                IAlbumArtist[] albumArtists;
                if (IOS_MajorVersion < 5)
                {
                    albumArtists = Data.iOS4.AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist);
                }
                else
                {
                    albumArtists = Data.iOS5.AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist);
                }
                
                Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists deserialized found '{0}'".FormatPlaceHolders(albumArtists != null));

                if (albumArtists != null && albumArtists.Length > 0)
                {
                    var result = albumArtists[0];
                    Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists count '{0}'".FormatPlaceHolders(albumArtists.Length));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Selected album artist '{0}'".FormatPlaceHolders(result.Name));
                    return result;
                }

                if (IOS_MajorVersion < 5)
                {
                    return new Data.iOS4.AlbumArtist(_managerForLibraryDB, id3Object);
                }
                
                return new Data.iOS5.AlbumArtist(_managerForLibraryDB, id3Object);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist <-");
            }
        }

        /// <summary>
        /// Builds the location row for the file with ID mediaDataID, in three passes that may each
        /// overwrite the last: starting values and extension rules, then iOS4 path rules, then
        /// values copied from a stored file of the same type or a base location found by type name.
        /// The row is not saved here.
        /// </summary>
        private IMediaFile CreateMediaFile(long mediaDataID, long fileSize, MediaType mediaType, string fileNameOniPhone)
        {
            Trace.WriteLine(null, TraceLevel.Info, "CreateMediaFile ->");
            
            IMediaFile mediaFile;
            if (IOS_MajorVersion < 5)
            {
                mediaFile = new Data.iOS4.MediaFile(_managerForLocationDB);
            }
            else
            {
                mediaFile = new Data.iOS5.MediaFile(_managerForLocationDB);
            }

            // Starting values. BaseLocationID, LocationType and SubID may be replaced below when a
            // stored file of the same media type is found.
            mediaFile.ID = mediaDataID;
            mediaFile.Size = fileSize;
            mediaFile.BaseLocationID = 6;
            mediaFile.LocationType = 1179208773;
            mediaFile.SubID = 0;
            Trace.WriteLine(null, TraceLevel.Verbose, "File size '{0}'".FormatPlaceHolders(fileSize));

            // The format comes from the extension, but a ringtone with an extension always gets
            // Ringtone/M4R, and a name without an extension always gets MPEG/MP3, even for a
            // ringtone. Examples: "a.M4A" as Song lowercases to ".m4a", giving
            // AppleLosslessAudioFile with M4A; "a.aac" gives AAC with M4A; "a.wav" falls through
            // to MPEG with MP3; "tone" as Ringtone gives MPEG with MP3.
            var fileExtension = Path.GetExtension(fileNameOniPhone);
            if (fileExtension.IsNullOrTrimmedEmpty())
            {
                mediaFile.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                mediaFile.ExtensionType = FileExtensionType.MP3;
            }
            else
            {
                switch (mediaType)
                {
                    case MediaType.Ringtone:
                        mediaFile.MediaFileFormat = MediaFileFormat.Ringtone;
                        mediaFile.ExtensionType = FileExtensionType.M4R;
                        break;
                    default:
                        switch (fileExtension.ToLower())
                        {
                            case ".aac":
                                mediaFile.MediaFileFormat = MediaFileFormat.AAC_AudioFile;
                                mediaFile.ExtensionType = FileExtensionType.M4A;
                                break;
                            case ".m4a":
                                mediaFile.MediaFileFormat = MediaFileFormat.AppleLosslessAudioFile;
                                mediaFile.ExtensionType = FileExtensionType.M4A;
                                break;
                            case ".m4r":
                                mediaFile.MediaFileFormat = MediaFileFormat.Ringtone;
                                mediaFile.ExtensionType = FileExtensionType.M4R;
                                break;
                            default:
                                mediaFile.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
                                mediaFile.ExtensionType = FileExtensionType.MP3;
                                break;
                        }
                        break;
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "File extension '{0}' - MediaFileFormat '{1}'".FormatPlaceHolders(fileExtension, mediaFile.MediaFileFormat));

            // Only iOS4 sets Location, as a relative path under a folder chosen by type, together
            // with a matching BaseLocationID. PodCast "ep.mp3" gives base 4 and "PodCasts/ep.mp3";
            // Song "x.mp3" gives base 1 and "F13/x.mp3"; a ringtone keeps the bare file name. On
            // iOS5, Location is not set in this method.
            if (IOS_MajorVersion < 5)
            {
                switch (mediaType)
                {
                    case MediaType.PodCast:
                        mediaFile.BaseLocationID = 4;
                        mediaFile.Location = string.Format("PodCasts/{0}", fileNameOniPhone);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Location '{0}'".FormatPlaceHolders(mediaFile.Location));
                        break;
                    case MediaType.Ringtone:
                        mediaFile.BaseLocationID = 6;
                        mediaFile.Location = fileNameOniPhone;
                        Trace.WriteLine(null, TraceLevel.Verbose, "Location '{0}'".FormatPlaceHolders(mediaFile.Location));
                        break;
                    case MediaType.VoiceMemo:
                        mediaFile.BaseLocationID = 0;
                        mediaFile.Location = string.Format("Recordings/{0}", fileNameOniPhone);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Location '{0}'".FormatPlaceHolders(mediaFile.Location));
                        break;
                    default:
                        mediaFile.BaseLocationID = 1;
                        mediaFile.Location = string.Format("F13/{0}", fileNameOniPhone);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Location '{0}'".FormatPlaceHolders(mediaFile.Location));
                        break;
                }
            }

            // A stored item of the same type serves as a template. Its file's base location,
            // location type, format and sub ID replace the values chosen above, so a template's
            // format overrides the extension rule. Location and ExtensionType are not copied.
            var mediaData = this.GetFirstMediaType(mediaType);
            Trace.WriteLine(null, TraceLevel.Verbose, "First media Data of '{0}' deserialized found '{1}'".FormatPlaceHolders(mediaType, (mediaData != null)));
            
            // With no template, base location rows are searched by the enum name of the type, such
            // as "PodCast" for MediaType.PodCast. The first match's ID is used, or 0 if it has
            // none; with no match, the earlier BaseLocationID stays. On iOS5 this branch is always
            // taken because GetFirstMediaType returns null there.
            if (mediaData == null || mediaData.File == null)
            {
                if (IOS_MajorVersion < 5)
                {
                    var baseLocations = Data.iOS4.BaseLocation.DeserializeByPartOfPath(_managerForLocationDB, Enum.GetName(typeof(MediaType), mediaType));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Base locations deserialized found '{0}'".FormatPlaceHolders(baseLocations != null));

                    if (baseLocations != null && baseLocations.Length > 0)
                    {
                        mediaFile.BaseLocationID = (baseLocations[0].ID ?? 0);
                        Trace.WriteLine(null, TraceLevel.Verbose, "selected base location '{0}' = '{1}'".FormatPlaceHolders(mediaFile.BaseLocationID, baseLocations[0].Path));
                    }
                }
                else
                {
                    var baseLocations = Data.iOS5.BaseLocation.DeserializeByPartOfPath(_managerForLocationDB, Enum.GetName(typeof(MediaType), mediaType));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Base locations deserialized found '{0}'".FormatPlaceHolders(baseLocations != null));

                    if (baseLocations != null && baseLocations.Length > 0)
                    {
                        mediaFile.BaseLocationID = (baseLocations[0].ID ?? 0);
                        Trace.WriteLine(null, TraceLevel.Verbose, "selected base location '{0}' = '{1}'".FormatPlaceHolders(mediaFile.BaseLocationID, baseLocations[0].Path));
                    }
                }
            }
            else
            {
                mediaFile.BaseLocationID = mediaData.File.BaseLocationID;
                Trace.WriteLine(null, TraceLevel.Verbose, "Base location '{0}'".FormatPlaceHolders(mediaFile.BaseLocationID));

                mediaFile.LocationType = mediaData.File.LocationType;
                Trace.WriteLine(null, TraceLevel.Verbose, "location type '{0}'".FormatPlaceHolders(mediaFile.LocationType));

                mediaFile.MediaFileFormat = mediaData.File.MediaFileFormat;
                Trace.WriteLine(null, TraceLevel.Verbose, "MediaFileFormat '{0}'".FormatPlaceHolders(mediaFile.MediaFileFormat));

                mediaFile.SubID = mediaData.File.SubID;
                Trace.WriteLine(null, TraceLevel.Verbose, "SubID '{0}'".FormatPlaceHolders(mediaFile.SubID));
            }

            Trace.WriteLine(null, TraceLevel.Info, "CreateMediaFile <-");

            return mediaFile;
        }

        /// <summary>
        /// Finds the first stored item of the given type to serve as a template for file settings.
        /// This happens only on iOS4 and only for Ringtone, Song, PodCast and VoiceMemo; any other
        /// type, and every type on iOS5, yields null.
        /// </summary>
        private IMediaData GetFirstMediaType(MediaType mediaType)
        {
            IMediaData mediaData = null;

            if (IOS_MajorVersion < 5)
            {
                if (mediaType == MediaType.Ringtone)
                {
                    mediaData = Data.iOS4.MediaData.DeserializeFirstRingtone(_managerForLibraryDB);
                }
                else if (mediaType == MediaType.Song)
                {
                    mediaData = Data.iOS4.MediaData.DeserializeFirstSong(_managerForLibraryDB);
                }
                else if (mediaType == MediaType.PodCast)
                {
                    mediaData = Data.iOS4.MediaData.DeserializeFirstPodCast(_managerForLibraryDB);
                }
                else if (mediaType == MediaType.VoiceMemo)
                {
                    mediaData = Data.iOS4.MediaData.DeserializeFirstVoiceMemo(_managerForLibraryDB);
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "First {0} deserialized; found '{1}'".FormatPlaceHolders(mediaType, (mediaData != null)));
            return mediaData;
        }

        /// <summary>
        /// Sets each type flag from mediaType only while that flag is false, so flags are raised
        /// but never cleared. Calling it for Song on a target that already has HasRingtone true
        /// leaves HasRingtone true and sets HasSong true. HasCompilation is only ever set to false
        /// or left unchanged. A null target returns without changes.
        /// </summary>
        private static void SetHasValues(IHasValue hasValueTarget, MediaType mediaType)
        {
            if (hasValueTarget == null)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "hasValueTarget is null");
                return;
            }

            Trace.WriteLine(null, TraceLevel.Info, "SetHasValues ->");

            // AudioBook raises both the audible and the regular audio book flags.
            if (!hasValueTarget.HasAudibleAudioBook)
            {
                hasValueTarget.HasAudibleAudioBook = (mediaType == MediaType.AudioBook);
            }

            if (!hasValueTarget.HasAudioBook)
            {
                hasValueTarget.HasAudioBook = (mediaType == MediaType.AudioBook);
            }

            if (!hasValueTarget.HasCompilation)
            {
                hasValueTarget.HasCompilation = false;
            }

            if (!hasValueTarget.HasMovie)
            {
                hasValueTarget.HasMovie = (mediaType == MediaType.Movie);
            }

            if (!hasValueTarget.HasMusicVideo)
            {
                hasValueTarget.HasMusicVideo = (mediaType == MediaType.MusicVideo);
            }

            if (!hasValueTarget.HasPodCast)
            {
                hasValueTarget.HasPodCast = (mediaType == MediaType.PodCast);
            }

            if (!hasValueTarget.HasRental)
            {
                hasValueTarget.HasRental = (mediaType == MediaType.Rental);
            }

            if (!hasValueTarget.HasRingtone)
            {
                hasValueTarget.HasRingtone = (mediaType == MediaType.Ringtone);
            }

            if (!hasValueTarget.HasSong)
            {
                hasValueTarget.HasSong = (mediaType == MediaType.Song);
            }

            if (!hasValueTarget.HasTVShow)
            {
                hasValueTarget.HasTVShow = (mediaType == MediaType.TVShow);
            }

            if (!hasValueTarget.HasVoiceMemo)
            {
                hasValueTarget.HasVoiceMemo = (mediaType == MediaType.VoiceMemo);
            }

            Trace.WriteLine(null, TraceLevel.Info, "SetHasValues <-");
        }
        #endregion
    }
}
