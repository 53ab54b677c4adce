/*
 * Reads a device photo library database into in-memory caches and writes or removes database rows
 * when a photo is uploaded to or deleted from the device. LoadPhotos reads photo,
 * additional-attribute and counter rows, then calls LoadPhotoJoin and LoadAlbums with the same
 * reload flag. It fills three lookup dictionaries and places each photo into albums, including
 * three virtual albums that LoadAlbums puts first. GetPhotoAlbum reads only those dictionaries, so
 * it finds nothing until LoadPhotos has run. TryCreatePhotoObject inserts a photo, its additional
 * row and an album join and raises album and counter values. Delete lowers the same values inside
 * a transaction before removing the rows and the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;

namespace Evrefen.IDeviceLib.Data.iOS10
{
	internal class PhotoUploadFacade : PhotoUploadBaseFacade
	{
		#region Fields

		/// <summary>
		/// Stored as AlbumNr on the new photo and its additional row whenever no album was found or
		/// the chosen album's ParentAlbumNr is null.
		/// </summary>
		private const int DEFAULT_ALBUM_NR = 15;

		// 10.* specific data members
		private PhotoNumber[] _photoNumbers;
		/// <summary>
		/// Filled by LoadAlbums. Once loaded it always holds the three virtual albums at indexes 0
		/// to 2, so a loaded cache is never empty.
		/// </summary>
		private IPhotoAlbum[] _cachedPhotoAlbums;
		/// <summary>
		/// Filled by LoadPhotoJoin. LoadPhotos groups these rows by photo into _photoJoinDict.
		/// </summary>
		private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;
		#endregion Fields

		#region Properties

		// 10.* specific data members
		private PhotoNumber[] PhotoNumbers
		{
			// An empty array stands in for null, so callers never see null. The load methods treat
			// Length 0 as "not loaded yet", so an empty result is reread on every call.
			get { return _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]); }
		}

		private IPhotoAlbum[] Albums
		{
			// After ClearCache this yields an empty array, which makes the next LoadAlbums call
			// rebuild the albums.
			get { return _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]); }
		}

		private IPhotoAlbumJoin[] PhotoAlbumJoins
		{
			// An empty join table also yields an empty array here, so LoadPhotoJoin rereads it on
			// every call.
			get { return _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]); }
		}

		#endregion Properties

		#region Constructors

		// 10.* specific data members
		private readonly Dictionary<UInt32, PhotoAdditional> _additionalDict = new Dictionary<uint, PhotoAdditional>();

		/// <summary>
		/// Maps a photo Id to all its joins, since one photo can sit in several albums. LoadPhotos
		/// also adds in-memory joins here for deleted photos.
		/// </summary>
		private readonly Dictionary<UInt32, List<IPhotoAlbumJoin>> _photoJoinDict =
			new Dictionary<uint, List<IPhotoAlbumJoin>>();

		/// <summary>
		/// Albums without an Id are stored under key 0 through GetValueOrDefault. When two albums
		/// share a key, the first one wins, so the virtual albums shadow database rows with the
		/// same Id.
		/// </summary>
		private readonly Dictionary<UInt32, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

		/// <summary>
		/// Builds its own SQLite data access over the local copy of the photo database file.
		/// </summary>
		public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
			: base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false))
		{
		}

		/// <summary>
		/// Uses an already configured data access, for example one shared with other facades.
		/// </summary>
		public PhotoUploadFacade(Device device, IDataAccess dataAccess)
			: base(device, dataAccess)
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Returns the cached Photos unless reload is set or the cache is empty. Otherwise it
		/// rebuilds the dictionaries and every album's photo list, and returns the photos in the
		/// order they were added to the all-photos album.
		/// </summary>
		protected internal override IPhoto[] LoadPhotos(bool reload = false)
		{
			Trace.WriteLine(
				"LoadPhotos reload: {0}".FormatPlaceHolders(reload));

			// An empty cache counts as not loaded, so a library with no photos is reread on each
			// call.
			if (!reload && Photos.Length != 0)
			{
				return Photos;
			}

			Trace.WriteLine("Load photos =>");
			var cachedPhotos = Photo.Deserialize(PhotoDBAccess);
			var photoAdditionals = PhotoAdditional.Deserialize(PhotoDBAccess);
			// Cleared before refilling so entries from an earlier load don't survive. Rows without
			// an Id are skipped, and for duplicate Ids the first row is kept.
			_additionalDict.Clear();
			foreach (var photoAdditional in photoAdditionals)
			{
				if (!photoAdditional.Id.HasValue)
				{
					continue;
				}

				if (!_additionalDict.ContainsKey(photoAdditional.Id.Value))
				{
					_additionalDict.Add(photoAdditional.Id.Value, photoAdditional);
				}
			}

			Trace.WriteLine("Load photos <=");

			Trace.WriteLine("Load photo numbers =>");
			// Replaced on every load, whatever the reload flag is. TryCreatePhotoObject and Delete
			// look up counter rows in this array by Name.
			_photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
			Trace.WriteLine("Load photo numbers <=");

			var cachedPhotoJoins = LoadPhotoJoin(reload);
			// Cleared and rebuilt from the join rows. Example: joins (photo 7, album 30) and
			// (photo 7, album 41) give one entry, 7 → [album 30 join, album 41 join].
			_photoJoinDict.Clear();
			foreach (var photoJoin in cachedPhotoJoins)
			{
				if (!_photoJoinDict.ContainsKey(photoJoin.PhotoId))
				{
					_photoJoinDict.Add(
						photoJoin.PhotoId, new List<IPhotoAlbumJoin>());
				}

				_photoJoinDict[photoJoin.PhotoId].Add(photoJoin);
			}

			// Passing reload on means that a forced reload also rereads albums and joins. Without
			// it their caches may be reused.
			var cachedAlbums = LoadAlbums(reload);
			_photoAlbumDict.Clear();
			foreach (var photoAlbum in cachedAlbums)
			{
				if (!_photoAlbumDict.ContainsKey(photoAlbum.Id.GetValueOrDefault()))
				{
					_photoAlbumDict.Add(photoAlbum.Id.GetValueOrDefault(), photoAlbum);
				}
			}

			// These calls reuse the array loaded just above. The virtual albums sit ahead of the
			// database rows, so First picks them, and it cannot throw because LoadAlbums always
			// inserts all three.
			var cameraAlbum = LoadAlbums().First(pa => pa.Id == 0x1B);
			var firstAlbum = LoadAlbums().First(pa => !pa.Id.HasValue);
			var deletedAlbum = LoadAlbums().First(pa => pa.Id == 0x270F);
			foreach (var cachedPhoto in cachedPhotos)
			{
				if (cachedPhoto == null)
				{
					continue;
				}

				PhotoAdditional photoAdditional;
				_additionalDict.TryGetValue(
					cachedPhoto.AdditionalAttributePhotoNumber, out photoAdditional);
				// Set to null when no additional row has a matching Id, because TryGetValue
				// outputs the default.
				cachedPhoto.AdditionalInfo = photoAdditional;

				// Photos without a file name keep their AdditionalInfo but are left out of every
				// album and of the returned array.
				if (cachedPhoto.FileName.IsNullOrTrimmedEmpty())
				{
					Trace.WriteLine(
						"FileName of photo {0} is null".FormatPlaceHolders(
							cachedPhoto.Id));
					continue;
				}

				var s = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3};IsDeleted:{4}".FormatPlaceHolders(
					cachedPhoto.FileName, cachedPhoto.Type, cachedPhoto.CaptureTime,
					cachedPhoto.Size, cachedPhoto.IsDeleted);

				if (cachedPhoto.FilePathInfo != null)
				{
					Trace.WriteLine(
						"{0};FullFilePath:{1}".FormatPlaceHolders(
							s, cachedPhoto.FilePathInfo.FullFilePath));
				}
				else
				{
					Trace.WriteLine(
						"{0};FilePathInfo is null".FormatPlaceHolders(s));
				}

				// The join built here is kept only in _photoJoinDict and is never written to the
				// database. Id.Value throws if a deleted photo has no Id.
				if (cachedPhoto.IsDeleted)
				{
					// For deleted photo-album is assigned here because there is no record in the iOS managed photo database.
					var photoJoin = new PhotoAlbumJoin(PhotoDBAccess)
					{
						AlbumId = deletedAlbum.Id.Value,
						PhotoId = cachedPhoto.Id.Value
					};

					List<IPhotoAlbumJoin> joins;
					if (!_photoJoinDict.TryGetValue(
						cachedPhoto.Id.GetValueOrDefault(), out joins))
					{
						_photoJoinDict.Add(
							cachedPhoto.Id.Value, new List<IPhotoAlbumJoin>()
							                      {
								                      photoJoin
							                      });
					}
					else
					{
						joins.Add(photoJoin);
					}
				}

				List<IPhotoAlbumJoin> photoJoins;

				if (_photoJoinDict.TryGetValue(
					cachedPhoto.Id.GetValueOrDefault(), out photoJoins))
				{
					if (cachedPhoto.IsDeleted)
					{
						// For a deleted photo only the deleted-album join counts, so it doesn't
						// show up in its former albums as well.
						photoJoins = photoJoins.Where(j => j.AlbumId == deletedAlbum.Id.Value).ToList();
					}

					foreach (var photoJoin in photoJoins)
					{
						IPhotoAlbum photoAlbum;
						// Joins pointing to an album Id that isn't loaded are ignored.
						if (_photoAlbumDict.TryGetValue(photoJoin.AlbumId, out photoAlbum))
						{
							photoAlbum.Photos.Add(cachedPhoto);
						}
					}
				}
				else
				{
					// There are so many photos on the device that they are not all assigned to their photo albums ...
					cameraAlbum.Photos.Add(cachedPhoto);
				}

				// Every photo with a file name lands in the all-photos album, whatever its joins
				// are. This list becomes the result.
				firstAlbum.Photos.Add(cachedPhoto);
			}

			// Copied into a new array and stored as Photos, so the next call without reload
			// returns it directly.
			var photos = new IPhoto[firstAlbum.Photos.Count];
			firstAlbum.Photos.CopyTo(photos, 0);
			Photos = photos;

			return photos;
		}

		/// <summary>
		/// Rebuilds the cache with three virtual albums ahead of the database albums. Example: 5
		/// database albums give an array of length 8, with the database rows at indexes 3 to 7.
		/// Each virtual album is created new on each reload, so its Photos list starts empty.
		/// </summary>
		internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
		{
			Trace.WriteLine("LoadAlbums reload: {0}".FormatPlaceHolders(reload));

			if (!reload && Albums.Length != 0)
			{
				return Albums;
			}

			Trace.WriteLine("Load photo albums =>");
			var cachedPhotoAlbums = PhotoAlbum.Deserialize(PhotoDBAccess).ToArray();
			_cachedPhotoAlbums = new IPhotoAlbum[cachedPhotoAlbums.Length + 3];

			// Predefined virtual photo albums ...
			IPhotoAlbum firstPhotoAlbum = new PhotoAlbum(PhotoDBAccess)
			{
				Title = AllPhotosAlbumTitle
			};

			_cachedPhotoAlbums[0] = firstPhotoAlbum;

			IPhotoAlbum firstUserPhotoAlbum = new PhotoAlbum(PhotoDBAccess)
			{
				Id = 0x1B,
				Title = CameraAlbumTitle
			};

			_cachedPhotoAlbums[1] = firstUserPhotoAlbum;

			IPhotoAlbum deletedAlbum = new PhotoAlbum(PhotoDBAccess)
			{
				Id = 0x270F,
				Title = DeletedAlbumTitle
			};

			_cachedPhotoAlbums[2] = deletedAlbum;

			cachedPhotoAlbums.CopyTo(_cachedPhotoAlbums, 3);
			Trace.WriteLine("Load photo albums <=");
			return _cachedPhotoAlbums;
		}

		/// <summary>
		/// Depends on the dictionaries that LoadPhotos fills. It returns null when the photo has no
		/// joins or none of them names a loaded album. This includes photos that LoadPhotos put
		/// into the camera album only because they had no join.
		/// </summary>
		internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
		{
			List<IPhotoAlbumJoin> result;
			if (_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out result))
			{
				if (photo.IsDeleted)
				{
					// Mirrors LoadPhotos, which joins deleted photos only to the deleted album.
					result = result.Where(j => j.AlbumId == 0x270F).ToList();
				}

				foreach (var photoJoin in result)
				{
					// The first join whose album is known is the one returned.
					IPhotoAlbum photoAlbum;
					if (_photoAlbumDict.TryGetValue(photoJoin.AlbumId, out photoAlbum))
					{
						return photoAlbum;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the cached joins unless reload is set or the cache is empty. Otherwise it copies
		/// the deserialized rows into a new array that it owns.
		/// </summary>
		internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
		{
			Trace.WriteLine(
				"LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));

			if (!reload && PhotoAlbumJoins.Length != 0)
			{
				return PhotoAlbumJoins;
			}

			var cachedPhotoAlbumJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
			_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[cachedPhotoAlbumJoins.Length];
			cachedPhotoAlbumJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

			return _cachedPhotoAlbumJoins;
		}

		/// <summary>
		/// Array.Clear sets every element of the old arrays to null, so callers still holding those
		/// arrays see nulls. Setting the fields to null makes the next loads reread the database.
		/// Photos and the dictionaries are left untouched.
		/// </summary>
		internal override void ClearCache()
		{
			if (_cachedPhotoAlbumJoins != null)
			{
				Array.Clear(_cachedPhotoAlbumJoins, 0, _cachedPhotoAlbumJoins.Length);
			}

			_cachedPhotoAlbumJoins = null;

			if (_cachedPhotoAlbums != null)
			{
				Array.Clear(_cachedPhotoAlbums, 0, _cachedPhotoAlbums.Length);
			}

			_cachedPhotoAlbums = null;

			if (_photoNumbers != null)
			{
				Array.Clear(_photoNumbers, 0, _photoNumbers.Length);
			}

			_photoNumbers = null;
		}

		/// <summary>
		/// Returns None on success. Before each stage the code records which stage is running, so a
		/// caught exception reports the stage that failed. filePathOnDevice is set before any
		/// database write, so it is filled even when a later step fails. newFileName is read but
		/// not changed here.
		/// </summary>
		protected internal override PhotoObjectCreationError TryCreatePhotoObject(
			string sourceFile, ref string newFileName, out string filePathOnDevice)
		{
			var photoObjectCreationError = PhotoObjectCreationError.None;
			filePathOnDevice = null;
			try
			{
				int height, width;
				Trace.WriteLine("Read image =>");

				// Use Image, not Bitmap, temporarily because of GDI+ issue which locks the file!
				using (Image image = Image.FromFile(sourceFile))
				{
					height = image.Height;
					width = image.Width;
				}

				Trace.WriteLine("Read image <=");

				Trace.WriteLine(
					"Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));

				Trace.WriteLine(
					"Height: {0}".FormatPlaceHolders(height));

				Trace.WriteLine(
					"Width: {0}".FormatPlaceHolders(width));

				// Both album lookups read the cached Albums. If albums are not loaded they find
				// nothing and album ends up null. A cached album that is not a PhotoAlbum throws
				// InvalidCastException, which is reported as UnknownException.
				var cameraAlbum =
					Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

				var nextPhotoNumber = GetNextPhotoNumber();

				// Example: a next number of 12345 gives floor(12345 / 9999) = 1, so the folder is
				// "DCIM/101APPLE". A number of 500 gives "DCIM/100APPLE".
				var photosFolder = "DCIM/{0}APPLE".FormatPlaceHolders(100 + Math.Floor(nextPhotoNumber / 9999D));
				Trace.WriteLine("Path on device: {0}".FormatPlaceHolders(photosFolder));

				// Is album register available?
				var albumRegister =
					PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
				// albumRegister is only logged. Nothing later depends on it.
				Trace.WriteLine("Album in photonumbers found: {0}".FormatPlaceHolders(albumRegister != null));

				// Is there a custom album where to add this photo?
				var customAlbum =
					Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
				Trace.WriteLine("Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
				Trace.WriteLine("Custom album title: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : null));

				// The first custom album is preferred over the camera roll. album is null when
				// neither exists, and later steps then fall back to DEFAULT_ALBUM_NR or 1.
				var album = (PhotoAlbum)(customAlbum ?? cameraAlbum);
				Trace.WriteLine("Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));

				#region Save data in iPhone/iPad library

				// Orientation and type are fixed values that don't depend on the source file. Only
				// the pixel size is read from the image.
				var cachedPhoto = new Photo(PhotoDBAccess)
				{
					Directory = photosFolder,
					FileName = newFileName,
					Size = new Size(width, height),
					Orientation = PhotoMediaOrientation.Exactly,
					AlbumNr = album?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
					CaptureTime = DateTime.UtcNow,
					Type = PhotoMediaType.Jpeg
				};

				var uuid = Guid.NewGuid();
				cachedPhoto.UUID = uuid.ToString();

				//iOS10 ...
				cachedPhoto.SortToken = GetNextPhotoSortToken();

				// A jailbroken device gets an absolute path under /var/mobile/Media. Otherwise the
				// path is "/" + folder + name, for example "/DCIM/101APPLE/IMG.JPG".
				filePathOnDevice = Device.IsJailbreak
					                   ? "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(
						                   photosFolder, newFileName)
					                   : "/{0}/{1}".FormatPlaceHolders(
						                   photosFolder, newFileName);

				// Any database failure from here until the stage changes is reported as
				// ErrorOnPhotoSerialize.
				photoObjectCreationError = PhotoObjectCreationError.ErrorOnPhotoSerialize;
				Trace.WriteLine("New photo serializing =>");
				cachedPhoto.Serialize();
				Trace.WriteLine("New photo serialized <=");

				Trace.WriteLine("New photo id is {0}".Format(cachedPhoto.Id));

				// Without an Id none of the dependent rows can reference the photo, so it stops
				// before touching albums or counters.
				if (!cachedPhoto.Id.HasValue)
				{
					return PhotoObjectCreationError.ErrorOnPhotoSerialize;
				}

				var fileInfo = new System.IO.FileInfo(sourceFile);
				var additional = new PhotoAdditional(this.PhotoDBAccess)
				{
					OriginalHeight = cachedPhoto.Height,
					OriginalWidth = cachedPhoto.Width,
					Orientation = cachedPhoto.Orientation,
					FileSize = (ulong)fileInfo.Length,
					FileName = cachedPhoto.FileName,
					Directory = cachedPhoto.Directory,
					AlbumNr = album?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
					AlbumAssetId = 1,
					PhotoId = cachedPhoto.Id.Value
				};

				Trace.WriteLine("New additional photo serializing =>");
				additional.Serialize();
				Trace.WriteLine("New additional photo serialized <=");

				Trace.WriteLine("New additional photo id {0}".Format(additional.Id));
				// The photo and additional rows refer to each other by Id, so each is saved again
				// once the other's Id is known. Both fall back to 1 when an Id is missing.
				cachedPhoto.AdditionalAttributePhotoNumber = additional.Id ?? 1;
				Trace.WriteLine("AdditionalAttributePhotoNumber: {0}".Format(cachedPhoto.AdditionalAttributePhotoNumber));
				Trace.WriteLine("New photo serializing 2nd =>");
				cachedPhoto.Serialize();
				Trace.WriteLine("New photo serialized 2nd =>");
				additional.PhotoId = cachedPhoto.Id ?? 1;
				Trace.WriteLine("PhotoId: {0}".Format(additional.PhotoId));
				Trace.WriteLine("New additional photo serializing 2nd =>");
				additional.Serialize();
				Trace.WriteLine("New additional photo serialized 2nd <=");

				// From here on a failure is reported as ErrorOnPhotoExtrasSerialize.
				photoObjectCreationError = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
				if (album != null)
				{
					Trace.WriteLine("Used album number of photos before {0}".FormatPlaceHolders(album.AssetKey));
					// The album's AssetKey, Z_Opt and cached counts are increased by one for each
					// uploaded photo, and the Delete method decreases them by one.
					album.AssetKey = album.AssetKey + 1;
					album.Z_Opt++;
					album.CachedCount++;
					album.CachedPhotoCount++;
					Trace.WriteLine("Used album serializing =>");
					album.Serialize();
					Trace.WriteLine("Used album serialized <=");
					Trace.WriteLine("Used album number of photos after {0}".FormatPlaceHolders(album.AssetKey));
				}

				// The GenericAsset counter goes up by one per upload, and Delete lowers it by one.
				// A missing row is skipped silently.
				var photoNumber = PhotoNumbers.FirstOrDefault(p =>
					string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));

				if (photoNumber != null)
				{
					Trace.WriteLine("GenericAsset number before {0}".Format(photoNumber.LastPhotoNumber));
					photoNumber.LastPhotoNumber++;
					Trace.WriteLine("GenericAsset serializing =>");
					photoNumber.Serialize();
					Trace.WriteLine("GenericAsset serialized <=");
					Trace.WriteLine("GenericAsset number after {0}".Format(photoNumber.LastPhotoNumber));
				}

				// Same increment for the AdditionalAssetAttributes counter, which Delete also
				// lowers.
				photoNumber = PhotoNumbers.FirstOrDefault(p =>
					string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));

				if (photoNumber != null)
				{
					Trace.WriteLine("AdditionalAssetAttributes number before {0}".Format(photoNumber.LastPhotoNumber));
					photoNumber.LastPhotoNumber++;
					Trace.WriteLine("AdditionalAssetAttributes serializing =>");
					photoNumber.Serialize();
					Trace.WriteLine("AdditionalAssetAttributes serialized <=");
					Trace.WriteLine("AdditionalAssetAttributes number after {0}".Format(photoNumber.LastPhotoNumber));
				}

				//iOS10 ...
				photoObjectCreationError = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
				// Stored with album Id 1 when no album was chosen. Delete looks the join up with
				// the same fallback.
				var photoJoin = new PhotoAlbumJoin
					(PhotoDBAccess)
				{
					PhotoId = cachedPhoto.Id ?? 1,
					AlbumId = album?.Id ?? 1,
					Photo_FOK = null
				};

				Trace.WriteLine("PhotoAlbumJoin serializing =>");
				// Insert is used here instead of Serialize, so a new join row is created.
				photoJoin.Insert();
				Trace.WriteLine("PhotoAlbumJoin serialized <=");

				// All Ok.
				photoObjectCreationError = PhotoObjectCreationError.None;

				#endregion
			}
			catch (DBException ex)
			{
				Trace.WriteLine(System.Diagnostics.TraceLevel.Error, ex, "Error on serialize photo");
				// The stage is still None only if the failure came before the first database
				// write, for example an unreadable image or a failed number lookup. That case
				// becomes UnknownException.
				if (photoObjectCreationError == PhotoObjectCreationError.None)
				{
					photoObjectCreationError = PhotoObjectCreationError.UnknownException;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(System.Diagnostics.TraceLevel.Error, ex, "Unknown error on creting photo");
				if (photoObjectCreationError == PhotoObjectCreationError.None)
				{
					photoObjectCreationError = PhotoObjectCreationError.UnknownException;
				}
			}

			return photoObjectCreationError;
		}

		/// <summary>
		/// Returns the highest cached SortToken plus 10, rounded to a whole number with halves
		/// rounded away from zero. Example: 123.5 gives 133.5, which becomes 134. With no cached
		/// photos it returns 0. A cached photo that is not a Photo makes Cast throw.
		/// </summary>
		protected internal decimal GetNextPhotoSortToken()
		{
			var photo = Photos
				            .Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();

			return photo == null ? 0 : Math.Round(photo.SortToken + 10, 0, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Returns false only for null or non-Photo input. Otherwise it returns true once the
		/// transaction call returns.
		/// </summary>
		protected internal override bool Delete(IPhoto photo)
		{
			if (photo == null || !(photo is Photo))
			{
				return false;
			}

			// Forces a reload when either the albums or the counter rows are missing, because the
			// steps below need both.
			LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
			var photoToDelete = (Photo)photo;

			PhotoDBAccess.ExecuteInTransaction(
				() =>
				{
					var cameraAlbum =
						Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

					// Only logged. The album and counter updates don't depend on it.
					var albumRegister =
						PhotoNumbers.FirstOrDefault(p =>
							string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));

					Trace.WriteLine("Album in photonumbers found: {0}".FormatPlaceHolders(albumRegister != null));

					// The photo's AlbumNr is compared with the custom albums' ParentAlbumNr, as on
					// upload AlbumNr was set from ParentAlbumNr.
					var album = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom
						&& ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
					Trace.WriteLine("Custom album in photoalbums found: {0}".FormatPlaceHolders(album != null));
					Trace.WriteLine("Custom album title: {0}".FormatPlaceHolders(album != null ? album.Title : null));

					// Falls back to the camera roll when no custom album has a matching
					// ParentAlbumNr.
					var albumInDb = (PhotoAlbum)(album ?? cameraAlbum);

					Trace.WriteLine("Used album: {0}".FormatPlaceHolders(album != null ? album.Title : CameraAlbumTitle));

					if (albumInDb != null)
					{
						Trace.WriteLine(
							"Used album number of photos before {0}".FormatPlaceHolders(albumInDb.AssetKey));
						albumInDb.Z_Opt--;
						// A null AssetKey stays null instead of being decremented.
						albumInDb.AssetKey = albumInDb.AssetKey == null ? null : albumInDb.AssetKey - 1;
						albumInDb.CachedCount--;
						// Video deletes lower CachedVideoCount. Upload only ever raises
						// CachedPhotoCount.
						if (photoToDelete.Type == PhotoMediaType.Quicktime)
						{
							albumInDb.CachedVideoCount--;
						}
						else
						{
							albumInDb.CachedPhotoCount--;
						}

						Trace.WriteLine("Used album serializing =>");
						albumInDb.Serialize();
						Trace.WriteLine("Used album serialized <=");
						Trace.WriteLine(
							"Used album number of photos after {0}".FormatPlaceHolders(albumInDb.AssetKey));
					}

					var photoNumber = PhotoNumbers.FirstOrDefault(p =>
						string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));

					if (photoNumber != null)
					{
						Trace.WriteLine("GenericAsset number before {0}".Format(photoNumber.LastPhotoNumber));
						// Undoes the increment made on upload.
						photoNumber.LastPhotoNumber--;
						Trace.WriteLine("GenericAsset serializing =>");
						photoNumber.Serialize();
						Trace.WriteLine("GenericAsset serialized <=");
						Trace.WriteLine("GenericAsset number after {0}".Format(photoNumber.LastPhotoNumber));
					}

					photoNumber = PhotoNumbers.FirstOrDefault(p =>
						string.Equals(p.Name, "AdditionalAssetAttributes",
						              StringComparison.InvariantCultureIgnoreCase));

					if (photoNumber != null)
					{
						Trace.WriteLine("AdditionalAssetAttributes number before {0}".Format(photoNumber.LastPhotoNumber));
						// Undoes the increment made on upload.
						photoNumber.LastPhotoNumber--;
						Trace.WriteLine("AdditionalAssetAttributes serializing =>");
						photoNumber.Serialize();
						Trace.WriteLine("AdditionalAssetAttributes serialized <=");
						Trace.WriteLine("AdditionalAssetAttributes number after {0}".Format(photoNumber.LastPhotoNumber));
					}

					uint? albumId = null;
					if (photoToDelete.Album != null)
					{
						albumId = photoToDelete.Album.Id;
					}

					// The join is looked up using the photo's own album if it has one. Otherwise
					// the used album's Id is used, falling back to 1, as upload stores it.
					var photoAlbumJoin = PhotoAlbumJoin.Deserialize(
						PhotoDBAccess, photoToDelete.Id.GetValueOrDefault(), albumId ?? albumInDb?.Id ?? 1);

					// A missing join is skipped, and the photo row is still destroyed.
					if (photoAlbumJoin != null)
					{
						Trace.WriteLine("PhotoAlbumJoin serializing =>");
						photoAlbumJoin.Destroy();
						Trace.WriteLine("PhotoAlbumJoin serialized <=");
					}

					Trace.WriteLine("Photo deleting =>");
					// The rows are destroyed first and the file on the device last, using the path
					// from FilePathInfo.
					photoToDelete.Destroy();
					Trace.WriteLine("Photo deleted <=");

					Trace.WriteLine("Photo file deleting =>");
					this.Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
					Trace.WriteLine("Photo file deleted <=");
				});
			return true;
		}


		#endregion Methods
	}
}
