namespace Evrefen.IDeviceLib.Data.iOS6
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using Evrefen.Common;
	using Evrefen.Serialization;
	using Trace = Evrefen.Common.Trace;

	/// <summary>
	/// The MediaUploadFacade handles upload interactions with an iOS device.
	/// </summary>
	[Serializable]
	internal class MediaUploadFacade : MediaUploadBaseFacade
	{
		#region Fields

		/// <summary>
		/// The manager for library db.
		/// </summary>
		private readonly Evrefen.Serialization.IDataAccess _managerForLibraryDB;

		/// <summary>
		/// Device media paths
		/// </summary>
		private readonly DeviceDataAccess _deviceMedia;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <c>MediaUploadFacade</c> class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="managerForLibraryDB">The manager for library db.</param>
		private MediaUploadFacade(Device device, Evrefen.Serialization.IDataAccess managerForLibraryDB)
			: base(device)
		{
			if (managerForLibraryDB == null)
			{
				throw new System.ArgumentNullException("managerForLibraryDB", "The parameter 'managerForLibraryDB' cannot be null.");
			}

			_managerForLibraryDB = managerForLibraryDB;
		}

		/// <summary>
		/// Initializes a new instance of the <c>MediaUploadFacade</c> class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="deviceMedia">The device media.</param>
		public MediaUploadFacade(Device device, DeviceDataAccess deviceMedia)
			: this(device, Evrefen.Serialization.Manager.ConfigureForSQLite(deviceMedia.CopyOfDatabaseFile, false))
		{
			if (deviceMedia == null)
			{
				throw new ArgumentNullException("deviceMedia");
			}

			_deviceMedia = deviceMedia;
		}

		#endregion

		#region Add media data

		/// <summary>
		/// Adds the media data.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <param name="fileOnDevice">The file on device.</param>
		/// <param name="fileSize">Size of the file.</param>
		/// <param name="mediaType">Type of the media.</param>
		/// <param name="createdMediaDataObject">The created media data Object.</param>
		/// <returns>
		///   <c>true</c> if successfully, otherwise <c>false</c>.
		/// </returns>
		internal override bool AddMediaData(ID3Lib.IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject)
		{
			bool success = false;

			// Validate arguments
			if (id3Object == null)
			{
				throw new System.ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
			}

			// Whitespace-only paths are rejected too, and they raise ArgumentNullException just as
			// null does.
			if (fileOnDevice.IsNullOrTrimmedEmpty())
			{
				throw new System.ArgumentNullException("fileOnDevice", "The parameter 'fileOnDevice' cannot be null.");
			}

			createdMediaDataObject = null;

			try
			{
				// The order matters. AlbumArtist is copied from Artist before Artist gets its
				// "<unknown>" default, so a tag with neither value keeps a null AlbumArtist while
				// Artist becomes "<unknown>". Swapping the two blocks would change that.
				if (id3Object.AlbumArtist == null)
				{
					id3Object.AlbumArtist = id3Object.Artist;
				}

				if (id3Object.Artist == null)
				{
					id3Object.Artist = "<unknown>";
				}

				// The default ensures Genre.Deserialize later always receives a non-null name, for
				// example "Other" for an untagged file.
				if (id3Object.Genre == null)
				{
					id3Object.Genre = "Other";
				}

				Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS6 ->");
				Trace.WriteLine(null, TraceLevel.Verbose, "fileOnDevice '{0}'".FormatPlaceHolders(fileOnDevice));
				MediaData newMediaData = null;

				// Create session to execute all modified or created collections to device
				this._managerForLibraryDB.ExecuteInTransaction(() =>
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction started");
					IArtist iArtist = this.GetOrCreateArtist(id3Object);
					IAlbum iAlbum = null;

					// An album is looked up or created only when the artist supports ISerialize.
					// Otherwise iAlbum stays null and the track gets a null album.
					if (iArtist is ISerialize)
					{
						// Serialize Artist
						((ISerialize)iArtist).Serialize();
						Trace.WriteLine(null, TraceLevel.Verbose, "Artist serialized");

						// Serialize Album
						iAlbum = this.GetOrCreateAlbum(id3Object);
						if (iAlbum != null)
						{
							((ISerialize)iAlbum).Serialize();
							Trace.WriteLine(null, TraceLevel.Verbose, "Album serialized");
						}
					}

					// Serialize composer
					IComposer iComposer = this.GetOrCreateComposer(id3Object);
					if (iComposer is ISerialize)
					{
						((ISerialize)iComposer).Serialize();
						Trace.WriteLine(null, TraceLevel.Verbose, "Composer serialized");
					}

					// Serialize AlbumArtist
					IAlbumArtist iAlbumArtist = this.GetOrCreateAlbumArtist(id3Object);
					if (iAlbumArtist is ISerialize)
					{
						((ISerialize)iAlbumArtist).Serialize();
						Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist serialized");
					}

					// Create MediaData and associate collections
					newMediaData = this.CreateMediaData(id3Object, mediaType, fileOnDevice, fileSize);
					// success becomes true only on this branch, so a null track or any exception
					// leaves the method returning false.
					if (newMediaData != null)
					{
						newMediaData.SetAlbum(iAlbum);
						Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbum finished");

						newMediaData.SetAlbumArtist(iAlbumArtist);
						Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetAlbumArtist finished");

						newMediaData.SetArtist(iArtist);
						Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetArtist finished");

						if (iComposer is ISerialize)
						{
							newMediaData.SetComposer(iComposer);
							Trace.WriteLine(null, TraceLevel.Verbose, "MediaData.SetComposer finished");
						}
						else
						{
							Trace.WriteLine(null, TraceLevel.Verbose, "No composer exists");
						}

						IGenre[] iGenres = Genre.Deserialize(this._managerForLibraryDB, id3Object.Genre);
						Trace.WriteLine(null, TraceLevel.Verbose, "Genres '{0}' for '{1}' deserialized".FormatPlaceHolders(iGenres?.Length ?? 0, id3Object.Genre));

						// When several genres share the name, the first one returned is used. When
						// none exist, the track is left without a genre.
						if (iGenres != null && iGenres.Length > 0)
						{
							// Set first genre on the track
							newMediaData.SetGenre(iGenres[0]);
							Trace.WriteLine(null, TraceLevel.Verbose, "Genre '{0}' selected".FormatPlaceHolders(iGenres[0].Name));
						}

						IMediaFile iMediaFile = this.GetOrCreateMediaFile(newMediaData, fileSize, mediaType, fileOnDevice);
						if (iMediaFile != null)
						{
							// Serialize MediaFile
							if (!iMediaFile.ID.HasValue)
							{
								iMediaFile.Serialize(true);
								Trace.WriteLine(null, TraceLevel.Verbose, "MediaFile serialized");
							}

							newMediaData.MediaItem.BaseLocationId = iMediaFile.ID.GetValueOrDefault();
						}

						// Serialize media data
						((ISerialize)newMediaData).Serialize();
						Trace.WriteLine(null, TraceLevel.Verbose, "MediaData serialized");

						// Serialize Statistic
						this.CreateStatistic(newMediaData).Serialize();
						success = true;
					}
				});

				Trace.WriteLine(null, TraceLevel.Verbose, "managerForLibraryDB transaction commited");

				Trace.WriteLine(null, TraceLevel.Verbose, "Out IMediaData is null '{0}'".FormatPlaceHolders(newMediaData == null));
				// This is null when CreateMediaData returned null. The out value is set only after
				// the transaction has returned without throwing.
				createdMediaDataObject = newMediaData;

				//add to track list
				TracksList.Add(ITunesDB, newMediaData);

				Trace.WriteLine(null, TraceLevel.Info, "AddMediaData iOS6 <-");
			}
			catch (System.Exception ex)
			{
				// Rollback all data which exists before exception was generated
				Trace.WriteLine(null, TraceLevel.Verbose, ex, "managerForLibraryDB transaction rollback");
				// Roll back only while a transaction is still open, because the failure may have
				// happened after the commit.
				if (this._managerForLibraryDB.Store.IsTransactionStarted)
				{
					this._managerForLibraryDB.Store.Rollback();
				}
			}

			return success;
		}

		#endregion

		#region Upload

		/// <summary>
		/// Update database on device.
		/// </summary>
		/// <returns>
		///   <c>true</c> if successfully, otherwise <c>false</c>.
		/// </returns>
		internal override bool UploadDatabase()
		{
			// This returns false without touching the device, so neither the lock file nor any
			// database is changed.
			if (this._deviceMedia == null)
			{
				Trace.WriteLine(null, TraceLevel.Warning, "DeviceMedia object is null.");
				return false;
			}

			if (!System.IO.File.Exists(this._deviceMedia.CopyOfDatabaseFile))
			{
				Trace.WriteLine(null, TraceLevel.Warning, @"Database file '{0}' not found.".FormatPlaceHolders(this._deviceMedia.CopyOfDatabaseFile));
				return false;
			}

			Trace.WriteLine(null, TraceLevel.Verbose, "Start database upload ->");

			// The base upload runs first because the lock file may be deleted only after it
			// succeeds.
			var isSuccessfullyUploaded = base.UploadDatabase();

			// Delete lock files, only if isSuccessfullyUploaded is true otherwise iTunes crashed
			if (isSuccessfullyUploaded && this.Device.FileSystem.Exists(DeviceDirectories.GetAudioLibraryLockFilePath(this.Device)))
			{
				Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file ->");
				this.Device.FileSystem.DeleteFile(DeviceDirectories.GetAudioLibraryLockFilePath(this.Device));
				Trace.WriteLine(null, TraceLevel.Verbose, "Delete audio library lock file <-");
			}

			Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
			// The main library upload runs only when the base upload succeeded, and the value
			// returned reflects both uploads.
			isSuccessfullyUploaded = isSuccessfullyUploaded && this.Device.FileSystem.Upload(this._deviceMedia.CopyOfDatabaseFile, this._deviceMedia.DatabaseFilePathOnDevice, DateTime.Now);
			Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished => upload: '{0}'".FormatPlaceHolders(isSuccessfullyUploaded));

			// Transfer db also for others tables, like Podcasts, Audiobooks, ...
			foreach (var additionalDeviceAccess in this._deviceMedia.AdditionalDeviceDataAccess)
			{
				// Additional databases are sent only when the main upload succeeded. Their own
				// results are logged and never affect the return value.
				if (isSuccessfullyUploaded && !additionalDeviceAccess.CopyOfDatabaseFile.IsNullOrTrimmedEmpty() && File.Exists(additionalDeviceAccess.CopyOfDatabaseFile))
				{
					var isAdditionalDatabaseSuccessfullyUploaded = this.Device.FileSystem.Upload(additionalDeviceAccess.CopyOfDatabaseFile, additionalDeviceAccess.DatabaseFilePathOnDevice, DateTime.Now);
					Trace.WriteLine(null, TraceLevel.Verbose, "Update library database {0} finished => upload: '{1}'".FormatPlaceHolders(additionalDeviceAccess.CopyOfDatabaseFile, isAdditionalDatabaseSuccessfullyUploaded));
				}
				else
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"Database file '{0}' not found.".FormatPlaceHolders(additionalDeviceAccess.CopyOfDatabaseFile));
				}
			}

			Trace.WriteLine(null, TraceLevel.Verbose, "End database upload <-");
			return isSuccessfullyUploaded;
		}

		#endregion

		#region Private methods

		#region MediaData
		/// <summary>
		/// Defines the IMediaData data and associates the media file.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <param name="mediaType">The media type</param>
		/// <param name="fileNameOnDevice">The file name on the device.</param>
		/// <param name="fileSize">Size of the file.</param>
		/// <returns>Reference and select root collection</returns>
		private MediaData CreateMediaData(ID3Lib.IID3 id3Object, MediaType mediaType, string fileNameOnDevice, ulong fileSize)
		{
			try
			{
				Trace.WriteLine(null, TraceLevel.Info, "CreateMediaData ->");
				Trace.WriteLine(null, TraceLevel.Verbose, "MediaType '{0}'".FormatPlaceHolders(mediaType));

				if (id3Object == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"No ID3 Tag found");
					return null;
				}

				// Path.GetFileName returns null only for a null path, so the literal is used only
				// in that case.
				string fileName = Path.GetFileName(fileNameOnDevice) ?? "ABCD.mp3";

				MediaData newMediaData = new MediaData(this._managerForLibraryDB)
				{
					FileName = fileName,
					FileExtension = 0,
					Size = fileSize
				};

				Trace.WriteLine(null, TraceLevel.Verbose, "Title '{0}'".FormatPlaceHolders(id3Object.Title));
				newMediaData.Title = id3Object.Title;

				Trace.WriteLine(null, TraceLevel.Verbose, "AlbumName '{0}'".FormatPlaceHolders(id3Object.Album));
				newMediaData.Album = id3Object.Album;

				Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist '{0}'".FormatPlaceHolders(id3Object.AlbumArtist));
				newMediaData.AlbumArtist = id3Object.AlbumArtist;

				Trace.WriteLine(null, TraceLevel.Verbose, "Artist '{0}'".FormatPlaceHolders(id3Object.Artist));
				newMediaData.Artist = id3Object.Artist;

				Trace.WriteLine(null, TraceLevel.Verbose, "Millisec '{0}'".FormatPlaceHolders(id3Object.TotalTime_Milliseconds));
				newMediaData.TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds;

				Trace.WriteLine(null, TraceLevel.Verbose, "Year '{0}'".FormatPlaceHolders(id3Object.Year));
				newMediaData.Year = id3Object.Year;

				// The media type is copied as given. The file format is derived from it separately
				// in GetOrCreateMediaFile.
				newMediaData.MediaType = mediaType;

				Trace.WriteLine(null, TraceLevel.Verbose, "Title '{0}'".FormatPlaceHolders(id3Object.Comment));
				newMediaData.Comment = id3Object.Comment;

				return newMediaData;
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "CreateMediaData <-");
			}
		}
		#endregion

		#region MediaItems
		/// <summary>
		/// Gets an existing artist or creates a new one.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <returns>The artist.</returns>
		private IArtist GetOrCreateArtist(ID3Lib.IID3 id3Object)
		{
			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist ->");

			try
			{
				if (id3Object == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"No artist in ID3 Tags found");
					return null;
				}

				// Determine artist
				var artists = Artist.Deserialize(this._managerForLibraryDB, id3Object.Artist);
				Trace.WriteLine(null, TraceLevel.Verbose, @"Artists deserialized found '{0}'".FormatPlaceHolders(artists != null));

				// Several stored artists can share a name. The first one returned is reused, and a
				// new one is built only when none match. The new artist is stored later, when the
				// caller serializes it.
				if (artists != null && artists.Length > 0)
				{
					// Select first artist
					var artist = artists[0];
					Trace.WriteLine(null, TraceLevel.Verbose, @"Artists count '{0}'".FormatPlaceHolders(artists.Length));
					Trace.WriteLine(null, TraceLevel.Verbose, @"Selected artist '{0}'".FormatPlaceHolders(artist.Name));
					return artist;
				}

				return new Artist(this._managerForLibraryDB)
				{
					Name = id3Object.Artist
				};
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateArtist <-");
			}
		}

		/// <summary>
		/// Gets an existing album or creates a new one.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <returns>The album.</returns>
		private IAlbum GetOrCreateAlbum(ID3Lib.IID3 id3Object)
		{
			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum ->");

			try
			{
				if (id3Object == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"No album in ID3 Tags found");
					return null;
				}

				Trace.WriteLine(null, TraceLevel.Verbose, @"Get album '{0}'".FormatPlaceHolders(id3Object.Album));

				// Determine album by its title
				var albums = Album.Deserialize(this._managerForLibraryDB, id3Object.Album);
				Trace.WriteLine(null, TraceLevel.Verbose, @"Albums deserialized found '{0}'".FormatPlaceHolders(albums != null));

				if (albums != null && albums.Length > 0)
				{
					// Select first album
					var album = albums[0];
					Trace.WriteLine(null, TraceLevel.Verbose, @"Albums count '{0}'".FormatPlaceHolders(albums.Length));
					Trace.WriteLine(null, TraceLevel.Verbose, @"Selected album '{0}'".FormatPlaceHolders(album.Name));
					return album;
				}

				return new Album(this._managerForLibraryDB, id3Object)
				{
					Name = id3Object.Album
				};
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbum <-");
			}
		}

		/// <summary>
		/// Gets an existing composer or create a new one.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <returns>The composer.</returns>
		private IComposer GetOrCreateComposer(ID3Lib.IID3 id3Object)
		{
			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer ->");

			try
			{
				string composerName = null;
				if (id3Object != null)
				{
					// The composer name is taken from the artist tag, not from a composer tag.
					composerName = id3Object.Artist; // iOS: use the artist as composer
				}

				if (composerName.IsNullOrTrimmedEmpty())
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"no composer name found");
					return null;
				}

				Trace.WriteLine(null, TraceLevel.Verbose, @"composer name '{0}'".FormatPlaceHolders(composerName));

				var composers = Composer.Deserialize(this._managerForLibraryDB, composerName);
				Trace.WriteLine(null, TraceLevel.Verbose, @"Composers deserialized found '{0}'".FormatPlaceHolders(composers != null));

				if (composers != null && composers.Length > 0)
				{
					// Select first composer
					var composer = composers[0];
					Trace.WriteLine(null, TraceLevel.Verbose, @"Composers count '{0}'".FormatPlaceHolders(composers.Length));
					Trace.WriteLine(null, TraceLevel.Verbose, @"Selected composer '{0}'".FormatPlaceHolders(composer.Name));
					return composer;
				}

				return new Composer(this._managerForLibraryDB)
				{
					Name = composerName
				};
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateComposer <-");
			}
		}

		/// <summary>
		/// Gets an existing AlbumArtist or creates a new one.
		/// </summary>
		/// <param name="id3Object">The id3 object.</param>
		/// <returns>The AlbumArtist.</returns>
		private IAlbumArtist GetOrCreateAlbumArtist(ID3Lib.IID3 id3Object)
		{
			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist ->");

			try
			{
				if (id3Object == null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, @"Album artist in ID3 tags not found");
					return null;
				}

				Trace.WriteLine(null, TraceLevel.Verbose, @"Get album artist '{0}'".FormatPlaceHolders(id3Object.AlbumArtist));

				// Determine album artist
				var albumArtists = AlbumArtist.Deserialize(this._managerForLibraryDB, id3Object.AlbumArtist);
				Trace.WriteLine(null, TraceLevel.Verbose, @"AlbumArtists deserialized found '{0}'".FormatPlaceHolders(albumArtists != null));

				if (albumArtists != null && albumArtists.Length > 0)
				{
					// Select first artist
					var albumArtist = albumArtists[0];
					Trace.WriteLine(null, TraceLevel.Verbose, @"AlbumArtists count '{0}'".FormatPlaceHolders(albumArtists.Length));
					Trace.WriteLine(null, TraceLevel.Verbose, @"Selected album artist '{0}'".FormatPlaceHolders(albumArtist.Name));
					return albumArtist;
				}

				// Unlike artist and album, the name is not set here. The new album artist is built
				// from the tag object itself.
				return new AlbumArtist(this._managerForLibraryDB, id3Object);
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateAlbumArtist <-");
			}
		}

		#endregion

		#region MediaFile
		/// <summary>
		/// Creates the media file with MediaData reference.
		/// </summary>
		/// <param name="mediaData">The media data.</param>
		/// <param name="fileSize">Size of the file.</param>
		/// <param name="mediaType">Type of the media.</param>
		/// <param name="filePathOnDevice">The file on device.</param>
		/// <returns>
		/// The media file.
		/// </returns>
		private IMediaFile GetOrCreateMediaFile(MediaData mediaData, ulong fileSize, MediaType mediaType, string filePathOnDevice)
		{
			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateMediaFile ->");
			string extension = Path.GetExtension(filePathOnDevice);
			// A new file record is always built and attached to mediaData.File, replacing any
			// earlier one. Its location is a random name under iTunes_Control/Music.
			var file = new MediaFile(_managerForLibraryDB, mediaData)
			{
				Location = "iTunes_Control/Music/{0}".FormatPlaceHolders(GetRandomMediaFilePathNumber())
			};

			mediaData.File = file;

			Trace.WriteLine(null, TraceLevel.Verbose, @"File size '{0}'".FormatPlaceHolders(fileSize));

			// A file with no extension is treated as MPEG audio even when mediaType is Ringtone,
			// because the ringtone check applies only when an extension exists.
			if (extension.IsNullOrTrimmedEmpty())
			{
				mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
			}
			else
			{
				if (mediaType == MediaType.Ringtone)
				{
					mediaData.File.MediaFileFormat = MediaFileFormat.Ringtone;
				}
				else
				{
					// The comparison ignores case, so ".M4A" and ".m4a" both map to
					// AppleLosslessAudioFile. Any unlisted extension, such as ".mp3" or ".wav",
					// falls back to MPEG audio.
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

						default:
							mediaData.File.MediaFileFormat = MediaFileFormat.MPEG_AudioFile;
							break;
					}
				}
			}

			Trace.WriteLine(null, TraceLevel.Verbose, @"File extension '{0}' - MediaFileFormat '{1}'".FormatPlaceHolders(extension, mediaData.File.MediaFileFormat));

			Trace.WriteLine(null, TraceLevel.Info, "GetOrCreateMediaFile <-");
			return mediaData.File;
		}

		#endregion

		#region Statistics

		/// <summary>
		/// Creates the statistic.
		/// </summary>
		/// <param name="mediaData">The media data.</param>
		/// <returns>The statistic.</returns>
		private Statistic CreateStatistic(MediaData mediaData)
		{
			// The statistic is not stored here. The caller serializes it after the track has been
			// written.
			return new Statistic(_managerForLibraryDB, mediaData);
		}

		#endregion

		#endregion
	}
}
