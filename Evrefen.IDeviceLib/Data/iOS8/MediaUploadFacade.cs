/*
 * Adds one media item's tag metadata to a local SQLite copy of the device's library database, and
 * later sends that copy and any additional copies back to the device. AddMediaData runs a single
 * transaction that looks up or creates the artist, album, composer and album artist rows, builds a
 * MediaData row, links it to those rows and the genre, and adds file and statistic rows. Both
 * methods share _managerForLibraryDB, which the public constructor opens on
 * _deviceMedia.CopyOfDatabaseFile, so every row added here lives only in that local file until
 * UploadDatabase sends it. Each GetOrCreate helper returns the first stored match by name or a new
 * object that AddMediaData serializes.
 */
namespace Evrefen.IDeviceLib.Data.iOS8 {
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Windows.Forms;

  using Common;

  using ID3Lib;

  using Serialization;

  using Trace = Common.Trace;

  [Serializable]
  internal class MediaUploadFacade : MediaUploadBaseFacade
  {
    /// <summary>
    /// Data access over the local database copy; all lookups, inserts and the transaction in
    /// AddMediaData go through it.
    /// </summary>
    private readonly IDataAccess _managerForLibraryDB;

    /// <summary>
    /// Supplies the local database path and the path on the device; UploadDatabase returns false
    /// when it is null.
    /// </summary>
    private readonly DeviceDataAccess _deviceMedia;

    /// <summary>
    /// Only reachable through the public constructor, which chains here before it assigns
    /// _deviceMedia.
    /// </summary>
    private MediaUploadFacade(Device device, IDataAccess managerForLibraryDB)
      : base(device)
    {
      if (managerForLibraryDB == null)
      {
        throw new ArgumentNullException("managerForLibraryDB", "The parameter 'managerForLibraryDB' cannot be null.");
      }

      _managerForLibraryDB = managerForLibraryDB;
    }

    /// <summary>
    /// Opens the SQLite manager on deviceMedia.CopyOfDatabaseFile and hands it to the private
    /// constructor, so the base class and manager are set before _deviceMedia is stored.
    /// </summary>
    public MediaUploadFacade(Device device, DeviceDataAccess deviceMedia)
      : this(device, Manager.ConfigureForSQLite(deviceMedia.CopyOfDatabaseFile, false))
    {
      if (deviceMedia == null)
      {
        throw new ArgumentNullException("deviceMedia");
      }

      _deviceMedia = deviceMedia;
    }

    /// <summary>
    /// Returns true only when the transaction body ran to its end; other exceptions are logged and
    /// swallowed rather than rethrown, and the out value stays null if the failure comes before it
    /// is assigned.
    /// </summary>
    internal override bool AddMediaData(IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject)
    {
      var success = false;

      if (id3Object == null)
      {
        throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
      }

      // A null path is coalesced to empty, so null, empty and whitespace-only paths all throw
      // ArgumentNullException.
      if ((fileOnDevice ?? string.Empty).IsNullOrTrimmedEmpty())
      {
        throw new ArgumentNullException("fileOnDevice", "The parameter 'fileOnDevice' cannot be null.");
      }

      // Assigned before the try block so the out parameter is set even when an exception is caught
      // below.
      createdMediaDataObject = null;
      try
      {
        // The album artist default runs before the artist default, so with both tags null
        // AlbumArtist stays null while Artist becomes "<unknown>"; with Artist "X" and no album
        // artist, both end up "X".
        if (id3Object.AlbumArtist == null)
        {
          id3Object.AlbumArtist = id3Object.Artist;
        }

        if (id3Object.Artist == null)
        {
          id3Object.Artist = "<unknown>";
        }

        if (id3Object.Genre == null)
        {
          id3Object.Genre = "Other";
        }

        Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS8 ->");
        Trace.WriteLine(null, TraceLevel.Verbose, "fileOnDevice '{0}'".FormatPlaceHolders(fileOnDevice));
        // Declared outside the lambda so the created row can be handed to the out parameter and
        // the tracks list after the transaction ends.
        var newMediaData = (MediaData)null;

        // transaction
        _managerForLibraryDB.ExecuteInTransaction(
          () =>
          {
            Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction started");
            var artist = GetOrCreateArtist(id3Object);

            // The album is only looked up when the artist supports ISerialize; otherwise it stays
            // null and SetAlbum below receives null.
            var album = (IAlbum)null;
            if (artist is ISerialize)
            {
              (artist as ISerialize).Serialize();
              Trace.WriteLine(null, TraceLevel.Verbose, "Artist serialized");

              // Runs after the artist is serialized, so both rows are written before the album
              // lookup.
              album = GetOrCreateAlbum(id3Object);
              if (album != null)
              {
                (album as ISerialize).Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "Album serialized");
              }
            }

            var composer = GetOrCreateComposer(id3Object);
            if (composer is ISerialize)
            {
              (composer as ISerialize).Serialize();
              Trace.WriteLine(null, TraceLevel.Verbose, "Composer serialized");
            }

            var albumArtist = GetOrCreateAlbumArtist(id3Object);
            if (albumArtist is ISerialize)
            {
              (albumArtist as ISerialize).Serialize();
              Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist serialized");
            }

            // media data
            newMediaData = CreateMediaData(id3Object, mediaType, fileOnDevice, fileSize);
            if (newMediaData != null)
            {
              newMediaData.SetAlbum(album);
              Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbum finished");

              newMediaData.SetAlbumArtist(albumArtist);
              Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbumArtist finished");

              newMediaData.SetArtist(artist);
              Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetArtist finished");

              // Unlike album, album artist and artist, the composer is linked only when it
              // supports ISerialize, so a null composer from an empty name leaves the item without
              // one.
              if (composer is ISerialize)
              {
                newMediaData.SetComposer(composer);
                Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetComposer finished");
              }
              else
              {
                Trace.WriteLine(null, TraceLevel.Verbose, "No composer exists");
              }

              // Genres are only looked up, never created; with no match the item gets no genre,
              // and with several the first is used.
              var genres = Genre.Deserialize(_managerForLibraryDB, id3Object.Genre);
              Trace.WriteLine(null, TraceLevel.Verbose, "Genres '{0}' for '{1}' deserialized".FormatPlaceHolders(genres != null ? genres.Length : 0, id3Object.Genre));

              if (genres != null && genres.Length > 0)
              {
                newMediaData.SetGenre(genres[0]);
                Trace.WriteLine(null, TraceLevel.Verbose, "Genre '{0}' selected".FormatPlaceHolders(genres[0].Name));
              }

              // Always yields a new MediaFile attached to newMediaData, whose location and format
              // are set from the device path and media type.
              var mediaFile = GetOrCreateMediaFile(newMediaData, fileSize, mediaType, fileOnDevice);
              if (mediaFile != null)
              {
                // Serialized only when it has no ID yet; if it still has none afterwards,
                // BaseLocationId falls back to 0.
                if (!mediaFile.ID.HasValue)
                {
                  mediaFile.Serialize(true);
                  Trace.WriteLine(null, TraceLevel.Verbose, "MediaFile serialized");
                }

                newMediaData.MediaItem.BaseLocationId = mediaFile.ID.GetValueOrDefault();
              }

              (newMediaData as ISerialize).Serialize();
              Trace.WriteLine(null, TraceLevel.Verbose, "MediaData serialized");

              // The statistic row is built from the item and written last, after the media row it
              // belongs to.
              var stat = CreateStatistic(newMediaData);

              stat.Serialize();

              success = true;
            }
          });
        // Reached only when ExecuteInTransaction returns without throwing; a throw jumps to the
        // catch block instead.
        Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction commited");

        // handle result parameter
        Trace.WriteLine(null, TraceLevel.Verbose, "Out IMediaData is null '{0}'".FormatPlaceHolders(newMediaData == null));
        // Assigned after the transaction, so the caller receives the object only once the
        // transaction call has returned; if the body skipped creation it is null.
        createdMediaDataObject = newMediaData;

        // handle tracks list
        TracksList.Add(ITunesDB, newMediaData);

        Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS8 <-");
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Verbose, exception, "managerForLibraryDB transaction rollback");
        // Rolls back only when the store still reports an open transaction, so a failure outside
        // the transaction body does not trigger a rollback.
        if (_managerForLibraryDB.Store.IsTransactionStarted)
        {
          _managerForLibraryDB.Store.Rollback();
        }
      }

      return success;
    }

    /// <summary>
    /// Sends the base upload first, then removes the audio library lock file, then the main
    /// database copy, then each additional copy; it returns false early when there is no data
    /// access object or no local database file.
    /// </summary>
    internal override bool UploadDatabase()
    {
      if (_deviceMedia == null)
      {
        Trace.WriteLine(null, TraceLevel.Warning, "DeviceMedia object is null.");
        return false;
      }

      // Checks the local copy built by AddMediaData, not the file on the device.
      if (!File.Exists(_deviceMedia.CopyOfDatabaseFile))
      {
        Trace.WriteLine(null, TraceLevel.Warning, "Database file '{0}' not found.".FormatPlaceHolders(_deviceMedia.CopyOfDatabaseFile));
        return false;
      }

      Trace.WriteLine(null, TraceLevel.Verbose, "Start database upload ->");

      // The base upload result decides whether the lock file is deleted and the main database
      // is sent.
      var success = base.UploadDatabase();

      // After upload of database the audio library lock file must be deleted
      if (success && Device.FileSystem.Exists(DeviceDirectories.GetAudioLibraryLockFilePath(Device)))
      {
        // The lock path is computed again for the delete rather than reused from the existence
        // check.
        Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file ->");
        Device.FileSystem.DeleteFile(DeviceDirectories.GetAudioLibraryLockFilePath(Device));
        Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file <-");
      }

      Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
      // The main library upload runs only when the base upload succeeded, and the returned value
      // reflects both uploads.
      success = success && Device.FileSystem.Upload(_deviceMedia.CopyOfDatabaseFile, _deviceMedia.DatabaseFilePathOnDevice, DateTime.Now);
      Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished => upload: '{0}'".FormatPlaceHolders(success));

      // Each additional copy is sent only when the main upload succeeded and its local file path
      // is non-blank and exists; its own upload result is logged but does not change the return
      // value.
      foreach (var additionalDeviceDataAccess in _deviceMedia.AdditionalDeviceDataAccess)
      {
        if (success && !additionalDeviceDataAccess.CopyOfDatabaseFile.IsNullOrTrimmedEmpty() && File.Exists(additionalDeviceDataAccess.CopyOfDatabaseFile))
        {
          var result = Device.FileSystem.Upload(additionalDeviceDataAccess.CopyOfDatabaseFile, additionalDeviceDataAccess.DatabaseFilePathOnDevice, DateTime.Now);
          Trace.WriteLine(null, TraceLevel.Verbose, "Update library database {0} finished => upload: '{1}'".FormatPlaceHolders(additionalDeviceDataAccess.CopyOfDatabaseFile, result));
        }
        else
        {
          // This message is also logged when a copy is skipped because an earlier upload failed,
          // even if its file exists.
          Trace.WriteLine(null, TraceLevel.Verbose, "Database file '{0}' not found.".FormatPlaceHolders(additionalDeviceDataAccess.CopyOfDatabaseFile));
        }
      }

      Trace.WriteLine(null, TraceLevel.Verbose, "End database upload <-");

      return success;
    }

    /// <summary>
    /// Returns null only when no tag object is given; otherwise it copies the tag fields into a
    /// new, unsaved MediaData bound to the library data access.
    /// </summary>
    private MediaData CreateMediaData(IID3 id3Object, MediaType mediaType, string fileNameOnDevice, ulong fileSize)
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

        // create media date object
        var fileName = Path.GetFileName(fileNameOnDevice) ?? "ABCD.mp3";
        // Size is the byte count passed in by the caller, stored unchanged.
        var mediaData = new MediaData(_managerForLibraryDB) { FileName = fileName, Size = fileSize };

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

        // The media type comes from the caller, not from the tag.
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
    /// Returns the first artist whose name matches the tag, or a new unsaved Artist with that name;
    /// the caller serializes it inside the transaction.
    /// </summary>
    private IArtist GetOrCreateArtist(IID3 id3Object)
    {
      Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist ->");
      try
      {
        if (id3Object == null)
        {
          Trace.WriteLine(null, TraceLevel.Verbose, "No artist in ID3 Tags found");
          return null;
        }

        var artists = Artist.Deserialize(_managerForLibraryDB, id3Object.Artist);

        Trace.WriteLine(null, TraceLevel.Verbose, "Artists deserialized found '{0}'".FormatPlaceHolders(artists != null));
        if (artists != null && artists.Length > 0)
        {
          var result = artists[0];

          Trace.WriteLine(null, TraceLevel.Verbose, "Artists count '{0}'".FormatPlaceHolders(artists.Length));
          Trace.WriteLine(null, TraceLevel.Verbose, "Selected artist '{0}'".FormatPlaceHolders(result.Name));
          return result;
        }

        // Reached when the lookup returns null or an empty array; nothing is written here.
        return new Artist(_managerForLibraryDB) { Name = id3Object.Artist };
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist <-");
      }
    }

    /// <summary>
    /// Looks up by the tag's album name only, so the first stored album with that name is reused
    /// whatever its artist.
    /// </summary>
    private IAlbum GetOrCreateAlbum(IID3 id3Object)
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
        var albums = Album.Deserialize(_managerForLibraryDB, id3Object.Album);

        Trace.WriteLine(null, TraceLevel.Verbose, "Albums deserialized found '{0}'".FormatPlaceHolders(albums != null));
        if (albums != null && albums.Length > 0)
        {
          var result = albums[0];

          Trace.WriteLine(null, TraceLevel.Verbose, "Albums count '{0}'".FormatPlaceHolders(albums.Length));
          Trace.WriteLine(null, TraceLevel.Verbose, "Selected album '{0}'".FormatPlaceHolders(result.Name));
          return result;
        }

        // The new album also receives the whole tag object besides the name, and stays unsaved
        // until AddMediaData serializes it.
        return new Album(_managerForLibraryDB, id3Object) { Name = id3Object.Album };
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum <-");
      }
    }

    /// <summary>
    /// Uses the tag's Artist value as the composer name; with no tag or a blank name it returns
    /// null, which AddMediaData treats as having no composer.
    /// </summary>
    private IComposer GetOrCreateComposer(IID3 id3Object)
    {
      Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer ->");
      try
      {
        var composerName = (string)null;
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

        var composers = Composer.Deserialize(_managerForLibraryDB, composerName);

        Trace.WriteLine(null, TraceLevel.Verbose, "Composers deserialized found '{0}'".FormatPlaceHolders(composers != null));
        if (composers != null && composers.Length > 0)
        {
          var result = composers[0];

          Trace.WriteLine(null, TraceLevel.Verbose, "Composers count '{0}'".FormatPlaceHolders(composers.Length));
          Trace.WriteLine(null, TraceLevel.Verbose, "Selected composer '{0}'".FormatPlaceHolders(result.Name));
          return result;
        }

        // A new composer carries only the name and is written by the caller.
        return new Composer(_managerForLibraryDB) { Name = composerName };
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer <-");
      }
    }

    /// <summary>
    /// Looks up by the tag's AlbumArtist value, which AddMediaData sets from Artist when it was
    /// null.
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

        var albumArtists = AlbumArtist.Deserialize(_managerForLibraryDB, id3Object.AlbumArtist);

        Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists deserialized found '{0}'".FormatPlaceHolders(albumArtists != null));
        if (albumArtists != null && albumArtists.Length > 0)
        {
          var result = albumArtists[0];

          Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtists count '{0}'".FormatPlaceHolders(albumArtists.Length));
          Trace.WriteLine(null, TraceLevel.Verbose, "Selected album artist '{0}'".FormatPlaceHolders(result.Name));
          return result;
        }

        // The new album artist is built from the tag object alone, without setting a name here.
        return new AlbumArtist(_managerForLibraryDB, id3Object);
      }
      finally
      {
        Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist <-");
      }
    }

    /// <summary>
    /// Despite the name it always creates a new MediaFile, assigns it to mediaData.File and returns
    /// it; the ID check in AddMediaData decides whether it is serialized.
    /// </summary>
    private IMediaFile GetOrCreateMediaFile(MediaData mediaData, ulong fileSize, MediaType mediaType, string filePathOnDevice)
    {
      Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateMediaFile ->");

      var fileExtension = Path.GetExtension(filePathOnDevice);

      // The location is "iTunes_Control/Music/" followed by the value of
      // GetRandomMediaFilePathNumber, independent of the original file name.
      mediaData.File = new MediaFile(_managerForLibraryDB, mediaData) { Location = "iTunes_Control/Music/{0}".FormatPlaceHolders(GetRandomMediaFilePathNumber()) };

      Trace.WriteLine(null, TraceLevel.Verbose, "File size '{0}'".FormatPlaceHolders(fileSize));
      // An empty extension wins over the media type, so a Ringtone with no extension is stored as
      // MPEG audio.
      if (fileExtension.IsNullOrTrimmedEmpty())
      {
        mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
      }
      else if (mediaType == MediaType.Ringtone)
      {
        mediaData.File.MediaFileFormat = MediaFileFormat.Ringtone;
      }
      else
      {
        // Matching is case-insensitive through ToLower, so "song.M4A" maps to
        // AppleLosslessAudioFile; unlisted extensions such as ".mp3" or ".wav" fall to MPEG audio.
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

      Trace.WriteLine(null, TraceLevel.Verbose, "File extension '{0}' - MediaFileFormat '{1}'".FormatPlaceHolders(fileExtension, mediaData.File.MediaFileFormat));

      Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateMediaFile <-");
      return mediaData.File;
    }

    /// <summary>
    /// Returns an unsaved statistic row for the item; AddMediaData serializes it after the media
    /// row.
    /// </summary>
    private MediaStatistic CreateStatistic(MediaData mediaData)
    {
      return new MediaStatistic(_managerForLibraryDB, mediaData);
    }
  }
}
