/*
 * Reads and changes a device's photo library database through PhotoDBAccess, and adds or removes
 * the matching files on the device. LoadPhotos reads photos, extra attribute rows, counter rows,
 * photo-album joins and albums, then builds dictionaries that link each photo to its extra row and
 * its albums. The album, join and counter arrays are cached in fields and reused until a reload
 * flag or ClearCache forces a fresh read. TryCreatePhotoObject writes a new photo row, its extra
 * attribute row, album and counter updates and a join row, in that order, and returns the device
 * path the file belongs at. Delete reverses those database changes inside one transaction and
 * removes the file, while GetPhotoAlbum depends on the dictionaries that LoadPhotos fills.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS9
{
	/// <summary>
	/// iOS9 specific implementation of IPhotoUploadFacade
	/// </summary>
	internal class PhotoUploadFacade : PhotoUploadBaseFacade
	{
		/// <summary>
		/// Builds the data access from a local copy of the photo database file by passing the path
		/// to Manager.ConfigureForSQLite.
		/// </summary>
		public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
			: base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false))
		{
		}

		/// <summary>
		/// Uses a data access object the caller has already configured, so the caller decides which
		/// database is read and written.
		/// </summary>
		public PhotoUploadFacade(Device device, IDataAccess dataAccess)
			: base(device, dataAccess)
		{
		}

		/// <summary>
		/// Counter rows read by LoadPhotos. TryCreatePhotoObject and Delete look them up by Name to
		/// raise or lower LastPhotoNumber.
		/// </summary>
		private iOS7.PhotoNumber[] _photoNumbers;
		/// <summary>
		/// Album cache filled by LoadAlbums. Index 0 always holds the synthetic all-photos album,
		/// so after one load the array is never empty.
		/// </summary>
		private IPhotoAlbum[] _cachedPhotoAlbums;
		/// <summary>
		/// Join cache filled by LoadPhotoJoin. If the database has no joins, the array stays empty
		/// and every call reads the database again.
		/// </summary>
		private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;
		/// <summary>
		/// AlbumNr written for a new photo and its extra row when neither a custom album nor a
		/// camera roll album is found.
		/// </summary>
		private const int DEFAULT_ALBUM_NR = 15;

		/// <summary>
		/// Falls back to a new empty array while the field is null, so callers can test Length
		/// without a null check. After ClearCache this reads as empty and forces the next load.
		/// </summary>
		private iOS7.PhotoNumber[] PhotoNumbers => _photoNumbers ?? (_photoNumbers = new iOS7.PhotoNumber[0]);

        /// <summary>
        /// Same empty-array fallback as PhotoNumbers. LoadAlbums and Delete treat Length 0 as "not
        /// loaded yet".
        /// </summary>
        private IPhotoAlbum[] Albums => _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]);

        /// <summary>
        /// Same empty-array fallback. LoadPhotoJoin treats Length 0 as "not loaded yet".
        /// </summary>
        private IPhotoAlbumJoin[] PhotoAlbumJoins => _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]);

        /// <summary>
        /// Extra attribute rows keyed by their own Id. Rows with a null Id are left out, and on a
        /// duplicate Id the first row wins. Photos find their row through
        /// AdditionalAttributePhotoNumber.
        /// </summary>
        private readonly Dictionary<uint,PhotoAdditional> _additionalDict = new Dictionary<uint, PhotoAdditional>(); 
		/// <summary>
		/// Maps a photo Id to all of its join rows, so one photo can be linked to several albums.
		/// </summary>
		private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
		/// <summary>
		/// Albums keyed by Id. A null Id is stored under 0, and on a duplicate key the first album
		/// wins.
		/// </summary>
		private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

		protected internal override IPhoto[] LoadPhotos(bool reload = false)
		{
			// If Photos already holds entries and no reload is asked for, the cached array is
			// returned. In that case none of the dictionaries or caches below are refreshed.
			Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotos reload: {0}".FormatPlaceHolders(reload));
			if (!reload && Photos.Length > 0)
			{
				return Photos;
			}

			Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
			var photos = Photo.Deserialize(PhotoDBAccess);
            var additionals = PhotoAdditional.Deserialize(PhotoDBAccess);
		    // Rebuilt from scratch on each load so that rows removed from the database do not
		    // linger.
		    _additionalDict.Clear();
            foreach (var additional in additionals)
            {
                if (additional.Id == null)
                {
                    continue;
                }
                if (!_additionalDict.ContainsKey(additional.Id.Value))
                {
                    _additionalDict.Add(additional.Id.Value, additional);
                }
			}
			Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");

			Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
			_photoNumbers = iOS7.PhotoNumber.Deserialize(PhotoDBAccess);
			Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");

            // The reload flag is passed on, so a cached join array is reused unless the caller
            // asked for a fresh read.
            var photoJoins = LoadPhotoJoin(reload);
			_photoJoinDict.Clear();
			foreach (var photoAlbumJoin in photoJoins)
			{
				if (!_photoJoinDict.ContainsKey(photoAlbumJoin.PhotoId))
				{
					_photoJoinDict.Add(photoAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
				}
				_photoJoinDict[photoAlbumJoin.PhotoId].Add(photoAlbumJoin);
			}

			// LoadAlbums puts the synthetic all-photos album first. If its Id is null, it claims
			// key 0 ahead of any other album with a null Id.
			var loadedAlbums = LoadAlbums(reload);
			_photoAlbumDict.Clear();
			foreach (var photoAlbum in loadedAlbums)
			{
				if (!_photoAlbumDict.ContainsKey(photoAlbum.Id ?? 0))
				{
					_photoAlbumDict.Add(photoAlbum.Id ?? 0, photoAlbum);
				}
			}

			foreach (var photo in photos)
			{
				if (photo == null)
				{
					continue;
				}
                PhotoAdditional additionalInfo;
			    // TryGetValue leaves additionalInfo null when no row matches, so such photos get a
			    // null AdditionalInfo rather than keeping an old one.
			    _additionalDict.TryGetValue(photo.AdditionalAttributePhotoNumber, out additionalInfo);
			    photo.AdditionalInfo = additionalInfo;
			    // Photos with a blank file name still get their extra info and are still in the
			    // returned array, but they are never added to any album.
			    if(photo.FileName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "FileName of photo {0} is null".FormatPlaceHolders(photo.Id));
                    continue;
				}
				var photoInfo = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3}"
					.FormatPlaceHolders(photo.FileName, photo.Type, photo.CaptureTime, photo.Size);
				if (photo.FilePathInfo != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "{0};FullFilePath:{1}".FormatPlaceHolders(photoInfo, photo.FilePathInfo.FullFilePath));
				}
				else
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "{0};FilePathInfo is null".FormatPlaceHolders(photoInfo));
				}
				// Without an Id a photo cannot be matched to join rows, so it stays out of every
				// album.
				if (!photo.Id.HasValue)
				{
					continue;
				}

				List<IPhotoAlbumJoin> photoAlbumIds;
				// Every join for this photo whose AlbumId matches a loaded album appends the photo
				// to that album's Photos list. Joins that point at unknown albums are ignored.
				if (_photoJoinDict.TryGetValue(photo.Id.Value, out photoAlbumIds))
				{
					foreach (var photoAlbumId in photoAlbumIds)
					{
						IPhotoAlbum album;
						if (_photoAlbumDict.TryGetValue(photoAlbumId.AlbumId, out album))
						{
							album.Photos.Add(photo);
						}
					}
				}
			}

			// Copies every entry, including null ones skipped above, into a new array, and stores
			// it as Photos for the cache test at the top.
			IPhoto[] loadedPhotos = new IPhoto[photos.Length];
			photos.CopyTo(loadedPhotos, 0);
			Photos = loadedPhotos;
			return loadedPhotos;
		}

		internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
		{
			Trace.WriteLine(null, TraceLevel.Verbose, "LoadAlbums reload: {0}".FormatPlaceHolders(reload));
			// After one successful load Albums always has at least the all-photos entry, so only
			// reload or ClearCache leads to another database read.
			if (!reload && Albums.Length > 0)
			{
				return Albums;
			}

			Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");
			var albums = PhotoAlbum.Deserialize(PhotoDBAccess);
			// One extra slot so the database albums start at index 1. For example, 3 albums from
			// the database give an array of 4.
			_cachedPhotoAlbums = new IPhotoAlbum[albums.Length + 1];
			// Built in memory only and never serialized here. It carries AllPhotosAlbumTitle so
			// callers can show an all-photos entry.
			IPhotoAlbum allAlbum = new PhotoAlbum(PhotoDBAccess)
			{
				Title = AllPhotosAlbumTitle
			};
			_cachedPhotoAlbums[0] = allAlbum;
			albums.CopyTo(_cachedPhotoAlbums, 1);
			Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
		}

		/// <summary>
		/// Relies on the dictionaries filled by the last LoadPhotos call. A photo with a null Id is
		/// looked up as 0. It returns the album of the first join whose album is known, or null.
		/// </summary>
		internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
		{
			List<IPhotoAlbumJoin> photoAlbumIds;
			if (_photoJoinDict.TryGetValue(photo.Id ?? 0, out photoAlbumIds))
			{
				foreach (var photoAlbumId in photoAlbumIds)
				{
					IPhotoAlbum album;
					if (_photoAlbumDict.TryGetValue(photoAlbumId.AlbumId, out album))
					{
						return album;
					}
				}
			}
			return null;
		}

		internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
		{
			Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));
            if (!reload && PhotoAlbumJoins.Length > 0)
            {
                return PhotoAlbumJoins;
            }

            // The result is copied into a new array that becomes the cache, and that cache array
            // is what gets returned.
            var photoJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
			_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[photoJoins.Length];
			photoJoins.CopyTo(_cachedPhotoAlbumJoins, 0);
		    return _cachedPhotoAlbumJoins;
        }

		/// <summary>
		/// Empties the elements and then drops the arrays, so the next property read yields an
		/// empty array and the next load reads the database. The dictionaries and the base Photos
		/// array are left as they are until LoadPhotos runs again.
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
		/// Returns None on success, or a code for the stage that failed. filePathOnDevice is set
		/// before the first database write, so it can be set even when a later step fails.
		/// newFileName is read here but not changed.
		/// </summary>
		protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile,
			ref string newFileName, out string filePathOnDevice)
		{
			var retVal = PhotoObjectCreationError.None;
			filePathOnDevice = null;
			try
			{
				int width, height;
				Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
				// Only the image's dimensions are read. The using block releases the file before
				// any database work.
				using (var image = Image.FromFile(sourceFile))
				{
					// The two values are stored crosswise, and Size is later built as new
					// Size(height, width), so the swaps cancel. Size ends up as the image's real
					// width and height, for example 4032 by 3024 for a 4032×3024 image.
					width = image.Height;
					height = image.Width;
				}
				Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");

                Trace.WriteLine(null, TraceLevel.Verbose, "Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, TraceLevel.Verbose, "Height: {0}".FormatPlaceHolders(width));
                Trace.WriteLine(null, TraceLevel.Verbose, "Width: {0}".FormatPlaceHolders(height));

				// The cast assumes every cached album is a PhotoAlbum, which holds for the arrays
				// LoadAlbums builds.
				var primaryAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var nextPhotoNumber = GetNextPhotoNumber();
                // The folder number is 100 plus the whole number of 9999 blocks. For
                // nextPhotoNumber 12000, 12000/9999 floors to 1, giving folder 101APPLE, while
                // 5000 gives 100APPLE.
                var dcimDirectory = "DCIM/{0}APPLE".FormatPlaceHolders(100 + Math.Floor(nextPhotoNumber / (double)9999));
				Trace.WriteLine(null, TraceLevel.Verbose, "Path on device: {0}".FormatPlaceHolders(dcimDirectory));

				var albumPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));

				Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumPhotoNumber != null));

                // The first custom album found is used. When there is none, the camera roll album
                // is used instead.
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);

				Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
				Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum?.Title));

				var album = (PhotoAlbum)(customAlbum ?? primaryAlbum);

				Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));

				var photo = new Photo(PhotoDBAccess)
				{
					Directory = dcimDirectory,
					FileName = newFileName,
					Size = new Size(height, width),
					AlbumNr = (album?.ParentAlbumNr ?? DEFAULT_ALBUM_NR),
					UUID = Guid.NewGuid().ToString(),
					SortToken = GetNextPhotoSortToken(),
					Orientation = PhotoMediaOrientation.Exactly,
				    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg
				};

				// A jailbroken device gets the full media path. Otherwise the path starts at the
				// root that the file system layer sees.
				filePathOnDevice = Device.IsJailbreak
					? "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(dcimDirectory, newFileName)
					: "/{0}/{1}".FormatPlaceHolders(dcimDirectory, newFileName);

				// From here on, retVal holds the stage being attempted, so the catch blocks report
				// where the failure happened.
				retVal = PhotoObjectCreationError.ErrorOnPhotoSerialize;
				Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
				// The first save is what assigns photo.Id. Without an Id the extra row and the
				// join could not refer to the photo, so the method stops.
				photo.Serialize();
				Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");

				Trace.WriteLine(null, TraceLevel.Verbose, "New photo id is {0}".Format(photo.Id));

				if (!photo.Id.HasValue)
				{
					return PhotoObjectCreationError.ErrorOnPhotoSerialize;
				}

				var file = new FileInfo(sourceFile);
				var photoAdditional = new PhotoAdditional(PhotoDBAccess)
				{
					OriginalHeight = photo.Height,
					OriginalWidth = photo.Width,
					Orientation = photo.Orientation,
					FileSize = (ulong)file.Length,
					FileName = photo.FileName,
					AlbumNr = album?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
					Directory = photo.Directory,
					AlbumAssetId = 1
				};

			    // The extra row must point at the photo before it is saved, and saving it is what
			    // assigns its own Id.
			    photoAdditional.PhotoId = photo.Id ?? 0;

				Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
				photoAdditional.Serialize();
				Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");

				Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo id {0}".Format(photoAdditional.Id));

				// The photo is saved a second time so its row holds the Id of its extra row, which
				// LoadPhotos later uses to find AdditionalInfo.
				photo.AdditionalAttributePhotoNumber = photoAdditional.Id ?? 1;
				Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAttributePhotoNumber: {0}".Format(photo.AdditionalAttributePhotoNumber));

				Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
				photo.Serialize();
				Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");

				// photo.Id is set again and the extra row is saved a second time after the photo's
				// second save.
				photoAdditional.PhotoId = photo.Id ?? 1;
				Trace.WriteLine(null, TraceLevel.Verbose, "PhotoId: {0}".Format(photoAdditional.PhotoId));

				Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
				photoAdditional.Serialize();
				Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");

				retVal = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
				if (album != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(album.AssetKey));
					// AssetKey is used here as the album's photo count and is increased by one for
					// each added photo, as are Z_Opt and the cached counts that Delete lowers.
					album.AssetKey = album.AssetKey + 1;
					album.Z_Opt++;
					album.CachedCount++;
					album.CachedPhotoCount++;
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
					album.Serialize();
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(album.AssetKey));
				}

				// The GenericAsset and AdditionalAssetAttributes counters are each raised by one
				// when they exist. Delete lowers the same two counters.
				var genericAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
				if (genericAssetPhotoNumber != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAssetPhotoNumber.LastPhotoNumber));
					genericAssetPhotoNumber.LastPhotoNumber++;
					Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
					genericAssetPhotoNumber.Serialize();
					Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
					Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAssetPhotoNumber.LastPhotoNumber));
				}

				var additionalAssetAttributesPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
				if (additionalAssetAttributesPhotoNumber != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributesPhotoNumber.LastPhotoNumber));
					additionalAssetAttributesPhotoNumber.LastPhotoNumber++;
					Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
					additionalAssetAttributesPhotoNumber.Serialize();
					Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
					Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributesPhotoNumber.LastPhotoNumber));
				}

				retVal = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
				// The join links the photo to the chosen album. When no album was found, AlbumId
				// is 1, and Delete falls back to the same value when it looks the join up.
				var photoJoin = new PhotoAlbumJoin(PhotoDBAccess)
				{
					PhotoId = photo.Id ?? 1,
					AlbumId = album?.Id ?? 1,
					Photo_FOK = null
				};
				Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
				// The join is written with Insert, not Serialize. Once this succeeds, retVal goes
				// back to None.
				photoJoin.Insert();
				Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
				retVal = PhotoObjectCreationError.None;
			}
			catch (DBException ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "Error on serialize photo");
                // A stage code that was already set is kept. Only a zero-valued retVal, meaning
                // nothing was written yet, becomes UnknownException.
                if (retVal == 0)
				{
					retVal = PhotoObjectCreationError.UnknownException;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex, "Unknown error on creting photo");
				if (retVal == 0)
				{
					retVal = PhotoObjectCreationError.UnknownException;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns the largest SortToken among loaded photos plus 10, rounded to a whole number
		/// away from zero. For a maximum of 25.5 the result is 36, and with no loaded photos it is
		/// 0. Every entry in Photos must be a Photo for the cast to succeed.
		/// </summary>
		protected internal decimal GetNextPhotoSortToken()
		{
			var prevPhotoWithMaxSortToken =
				Photos.Cast<Photo>()
					.OrderByDescending(p => p.SortToken)
					.FirstOrDefault();

			if (prevPhotoWithMaxSortToken == null)
			{
				return 0;
			}
			return Math.Round(prevPhotoWithMaxSortToken.SortToken + 10, 0, MidpointRounding.AwayFromZero);
		}

		protected internal override bool Delete(IPhoto photo)
		{
			// Any IPhoto that is not a Photo returns false before anything is loaded or changed.
			if (photo == null || !(photo is Photo))
			{
				return false;
			}

			// A full reload is forced when the album or counter cache is empty, for example after
			// ClearCache. Otherwise cached Photos may be reused without refreshing the
			// dictionaries.
			LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
			var photoToDelete = (Photo)photo;

			// All database changes and the file removal run inside the transaction delegate. The
			// method returns true once ExecuteInTransaction returns.
			PhotoDBAccess.ExecuteInTransaction(delegate
			{
				var primaryAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

				var albumPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));

				Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumPhotoNumber != null));

				// The photo's AlbumNr is compared with the custom albums' ParentAlbumNr to find the
				// album it was counted in.
				var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);

				Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
				Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum?.Title));

				// The camera roll album is the fallback, as in TryCreatePhotoObject, so the
				// counters lowered here are the same ones that upload raised when it found no
				// custom album.
				var album = (PhotoAlbum)(customAlbum ?? primaryAlbum);

				Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));

				if (album != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(album.AssetKey));
					album.Z_Opt--;
					album.AssetKey = album.AssetKey - 1;
					album.CachedCount--;
					// Only the count that matches the media type is lowered: Quicktime items lower
					// the video count, and everything else lowers the photo count.
					if (photoToDelete.Type == PhotoMediaType.Quicktime)
					{
						album.CachedVideoCount--;
					}
					else
					{
						album.CachedPhotoCount--;
					}

					Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
					album.Serialize();
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
					Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(album.AssetKey));
				}

                // These two counter decrements mirror the increments in TryCreatePhotoObject.
                var genericAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAssetPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAssetPhotoNumber.LastPhotoNumber));
                    genericAssetPhotoNumber.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAssetPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAssetPhotoNumber.LastPhotoNumber));
                }

                var additionalAssetAttributesPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributesPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                    additionalAssetAttributesPhotoNumber.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributesPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                }

				uint? albumId = null;
				if (photoToDelete.Album != null)
				{
					albumId = photoToDelete.Album.Id;
				}
				// The join is looked up by photo id and album id. The photo's own Album is
				// preferred, then the chosen album's Id, then 1, as upload stores it.
				var albumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id ?? 0,
					albumId ?? (album?.Id ?? 1));
				// If no matching join is found, the photo row and the file are still removed.
				if (albumJoin != null)
				{
					Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
					albumJoin.Destroy();
					Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
				}

				Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
				// The photo row is removed only after its join, and the device file only after the
				// row.
				photoToDelete.Destroy();
				Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");

				Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
				Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
				Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
			});
			return true;
		}
	}
}
