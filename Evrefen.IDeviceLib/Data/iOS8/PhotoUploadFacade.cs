/*
 * Keeps a device's photo library database in step with single photo uploads and deletions. It also
 * loads photos, albums and photo-to-album join rows from PhotoDBAccess. LoadPhotos is the central
 * loader: it calls LoadPhotoJoin and LoadAlbums, builds two lookup dictionaries keyed by photo id
 * and album id, and adds each photo to the Photos list of every album it is joined to.
 * GetPhotoAlbum reads only those dictionaries, so it finds nothing until LoadPhotos has run.
 * TryCreatePhotoObject and Delete both pick a target album and move its counters and the named
 * PhotoNumber counters, up by one on upload and down by one on delete. Cached arrays are kept
 * until a reload is requested or ClearCache drops them.
 */
namespace Evrefen.IDeviceLib.Data.iOS8
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.IDeviceLib.Data.iOS7;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Exceptions;

    using Trace = Evrefen.Common.Trace;

    #region Classes

    /// <summary>
    /// Each loader caches its result in a field, and an empty array means "not loaded". A loader
    /// therefore reads the database again whenever its cache is empty, even when no reload is
    /// requested.
    /// </summary>
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {

        #region Fields

        /// <summary>
        /// Named counter rows loaded by LoadPhotos. TryCreatePhotoObject and Delete look up the
        /// GenericAsset and AdditionalAssetAttributes entries by case-insensitive name.
        /// </summary>
        private PhotoNumber[] _photoNumbers;
        /// <summary>
        /// Albums as returned by LoadAlbums, with the in-memory all-photos album at index 0 and
        /// stored albums after it.
        /// </summary>
        private IPhotoAlbum[] _cachedPhotoAlbums;
        /// <summary>
        /// Join rows as returned by LoadPhotoJoin. The field is null after ClearCache until the
        /// next load.
        /// </summary>
        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;

        /// <summary>
        /// Album number written to a new photo and its additional row when no target album was
        /// found, or when that album has no ParentAlbumNr.
        /// </summary>
        private const int DEFAULT_ALBUM_NR = 15;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the photo numbers.
        /// </summary>
        /// <value>
        /// The photo numbers.
        /// </value>
        private PhotoNumber[] PhotoNumbers
        {
            get
            {
                // Replaces a null field with an empty array so callers test Length instead of
                // null. After ClearCache, the next read creates a new empty array.
                return _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]);
            }
        }

        ///  <summary>
        ///Gets the albums.
        ///  </summary>
        ///  
        ///  <value>
        ///The albums.
        ///  </value>
        private IPhotoAlbum[] Albums
        {
            get
            {
                // Same lazy empty-array rule as PhotoNumbers. A length of zero is what makes
                // LoadAlbums query the database.
                return _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]);
            }
        }

        ///  <summary>
        ///Gets the photo album joins.
        ///  </summary>
        ///  
        ///  <value>
        ///The photo album joins.
        ///  </value>
        private IPhotoAlbumJoin[] PhotoAlbumJoins
        {
            get
            {
                return _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]);
            }
        }

        ///  <summary>
        ///The photo join dictionary.
        ///  </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();

        ///  <summary>
        ///The photo album dictionary.
        ///  </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        #endregion

        #region Constructors

        ///  <summary>
        ///Initializes a new instance of the <see cref="PhotoUploadFacade"></see> class.
        ///  </summary>
        ///  
        ///  <param name="device">The device.</param>
        ///  <param name="localCopyOfPhotoDatabasePath">The local copy of photo database path.</param>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
            : base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false))
        {
        }

        /// <summary>
        /// Takes an already configured data access object instead of a database path and hands it
        /// straight to the base class.
        /// </summary>
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the photos.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns>
        /// IPhoto
        /// </returns>
        internal protected override IPhoto[] LoadPhotos(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotos reload: {0}".FormatPlaceHolders(reload));

            // Returns the cached array unless a reload is asked for. An empty cache also forces a
            // load, so a library with no photos is queried again on every call.
            if (!reload && (Photos.Length > 0))
            {
                return Photos;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");

            var photos = Photo.Deserialize(PhotoDBAccess);
            var iPhotos = new IPhoto[photos.Length];

            // Copies into an IPhoto array, so both the cached and the returned array have the
            // interface element type.
            photos.CopyTo(iPhotos, 0);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");

            // The counters are refreshed every time this method goes past the cache check.
            // TryCreatePhotoObject and Delete read them later through PhotoNumbers.
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");

            //cache photoAlbumJoins
            var photoAlbumJoins = LoadPhotoJoin(reload);
            // The dictionary is rebuilt from scratch, grouping join rows by PhotoId. For example,
            // a photo in three albums gets a list of three joins.
            _photoJoinDict.Clear();
            foreach (var photoAlbumJoin in photoAlbumJoins)
            {
                if (!_photoJoinDict.ContainsKey(photoAlbumJoin.PhotoId))
                {
                    _photoJoinDict.Add(photoAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
                }

                _photoJoinDict[photoAlbumJoin.PhotoId].Add(photoAlbumJoin);
            }

            //cache albums
            var albums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach (var album in albums)
            {
                // Album ids are read with GetValueOrDefault, so an album without an Id is keyed as
                // 0. When two albums share a key, the first one is kept and later ones are
                // dropped.
                if (!_photoAlbumDict.ContainsKey(album.Id.GetValueOrDefault()))
                {
                    _photoAlbumDict.Add(album.Id.GetValueOrDefault(), album);
                }
            }

            // Links each photo to its albums by going from photo id to its join rows, then to the
            // album for each join's AlbumId. Photos with no file name, no Id, no join rows, or
            // joins to unknown albums stay in the returned array but are added to no album.
            foreach (var photo in photos)
            {
                if (photo == null)
                {
                    continue;
                }

                if (photo.FileName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "FileName of photo {0} is null".FormatPlaceHolders(photo.Id));
                    continue;
                }

                var photoInfoString = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3}".FormatPlaceHolders(photo.FileName,
                    photo.Type,
                    photo.CaptureTime,
                    photo.Size);

                if (photo.FilePathInfo != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FullFilePath:{1}".FormatPlaceHolders(photoInfoString, photo.FilePathInfo.FullFilePath));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FilePathInfo is null".FormatPlaceHolders(photoInfoString));
                }

                if (!photo.Id.HasValue)
                {
                    continue;
                }

                List<IPhotoAlbumJoin> photoJoins;
                if (!_photoJoinDict.TryGetValue(photo.Id.Value, out photoJoins))
                {
                    continue;
                }

                foreach (var photoAlbumJoin in photoJoins)
                {
                    IPhotoAlbum photoAlbum;
                    if (!_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out photoAlbum))
                    {
                        continue;
                    }

                    // A photo joined to two known albums is appended to both albums' Photos lists.
                    photoAlbum.Photos.Add(photo);
                }
            }

            // Photos is assigned only after the linking loop finishes, so an exception above
            // leaves the previous Photos value in place.
            Photos = iPhotos;

            return iPhotos;
        }

        /// <summary>
        /// Loads the albums.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns>
        /// IPhotoAlbum
        /// </returns>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadAlbums reload: {0}".FormatPlaceHolders(reload));
            // Once loaded, the array always holds at least the all-photos entry, so later calls
            // without reload return the cache.
            if (!reload && (Albums.Length > 0))
            {
                return Albums;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");

            var albums = PhotoAlbum.Deserialize(PhotoDBAccess);

            // One extra slot is reserved at index 0 for the all-photos album. For example, 4
            // stored albums give an array of 5, with the stored albums at indexes 1 to 4.
            _cachedPhotoAlbums = new IPhotoAlbum[albums.Length + 1];

            // This album is built in memory with only its title set and is not serialized here.
            IPhotoAlbum allPhotosAlbum = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };

            _cachedPhotoAlbums[0] = allPhotosAlbum;

            albums.CopyTo(_cachedPhotoAlbums, 1);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
        }

        /// <summary>
        /// Gets the photo album.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns>
        /// PhotoAlbum
        /// </returns>
        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            List<IPhotoAlbumJoin> photoJoins;
            // Depends only on the dictionaries filled by LoadPhotos. A photo without an Id is
            // looked up under key 0, and a photo with no joins yields null.
            if (!_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out photoJoins))
            {
                return null;
            }

            // Returns the album of the first join whose AlbumId is known. For a photo in several
            // albums, the result therefore follows the order of its join rows.
            foreach (var photoAlbumJoin in photoJoins)
            {
                IPhotoAlbum photoAlbum;
                if (!_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out photoAlbum))
                {
                    continue;
                }

                return photoAlbum;
            }

            return null;
        }

        /// <summary>
        /// Loads the photo join.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns>
        /// PhotoAlbumJoin
        /// </returns>
        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));
            // As with the other loaders, an empty cache triggers a database read even without
            // reload.
            if (!reload && (PhotoAlbumJoins.Length > 0))
            {
                return PhotoAlbumJoins;
            }

            var photoJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);

            // Copied into an interface-typed array so the cache and return value use
            // IPhotoAlbumJoin elements.
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[photoJoins.Length];

            photoJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

            return _cachedPhotoAlbumJoins;
        }

        /// <summary>
        /// Clears the cached albums, joins, serial numbers.
        /// </summary>
        internal override void ClearCache()
        {
            // Each array is emptied before its field is dropped, so a caller still holding the old
            // array sees null elements. The properties then hand out new empty arrays, which makes
            // the next load read the database. The two lookup dictionaries and Photos keep their
            // contents until LoadPhotos runs again.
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
        /// Tries the create photo object.
        /// </summary>
        /// <param name="sourceFile">The source file.</param>
        /// <param name="newFileName">New name of the file.</param>
        /// <param name="filePathOnDevice">The file path on device.</param>
        /// <returns>PhotoObjectCreationError</returns>
        internal protected override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            // result records the stage being attempted, and the catch blocks keep any stage
            // already set, so a failure reports the stage it happened in. Only failures before the
            // first staged step become UnknownException.
            var result = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                int height;
                int width;

                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");

                //read meta data
                using (var img = Image.FromFile(sourceFile))
                {
                    // Only the pixel size is taken from the image, and the image is disposed right
                    // after. A file that System.Drawing cannot open throws here and ends as
                    // UnknownException.
                    height = img.Height;
                    width = img.Width;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");

                //check meta data original
                Trace.WriteLine(null, TraceLevel.Verbose, "Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, TraceLevel.Verbose, "Height: {0}".FormatPlaceHolders(height));
                Trace.WriteLine(null, TraceLevel.Verbose, "Width: {0}".FormatPlaceHolders(width));

                //get camera album
                var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

                //create device path and file name
                var nextPhotoNumber = GetNextPhotoNumber();
                // The directory number rises by one for every 9999 photo numbers. With a next
                // number of 12345, 12345 / 9999 floors to 1, giving 101 and DCIM/101APPLE. Numbers
                // 0 to 9998 land in 100APPLE.
                var directory = "DCIM/{0}APPLE".FormatPlaceHolders(100 + Math.Floor((double)nextPhotoNumber / 9999));
                Trace.WriteLine(null, TraceLevel.Verbose, "Path on device: {0}".FormatPlaceHolders(directory));

                //get photo album with custom name from photo numbers
                var photoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(photoNumber != null));

                //set the album where the photo should be added
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);

                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : null));

                // The first custom album in Albums order takes precedence over the camera roll.
                // Both can be null when Albums is empty, which leads to the DEFAULT_ALBUM_NR and
                // AlbumId fallbacks below.
                var photoAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);

                Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));

                //create photo object
                var photo = new Photo(PhotoDBAccess)
                {
                    Directory = directory,
                    FileName = newFileName,
                    Size = new Size(width, height),
                    Orientation = PhotoMediaOrientation.Exactly,
                    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg,
                    AlbumNr = photoAlbum == null ? DEFAULT_ALBUM_NR : photoAlbum.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                    UUID = Guid.NewGuid().ToString(),
                    SortToken = GetNextPhotoSortToken()
                };

                // On a jailbroken device the path is absolute under /var/mobile/Media; otherwise
                // it is rooted at the media directory, for example /DCIM/100APPLE/name. It is set
                // before any database write, so the out value is filled even when a later step
                // fails.
                filePathOnDevice = Device.IsJailbreak ? "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(directory, newFileName) : "/{0}/{1}".FormatPlaceHolders(directory, newFileName);

                // From here on, a failure while writing the photo or its additional row is
                // reported as ErrorOnPhotoSerialize.
                result = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");

                photo.Serialize();

                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo id is {0}".Format(photo.Id));

                // Without an Id, neither the additional row nor the join could reference the
                // photo, so the method stops before writing them.
                if (photo.Id == null)
                {
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                }

                // FileSize is taken from the length of the source file on disk, not from the
                // decoded image.
                var fileInfo = new FileInfo(sourceFile);
                //create additional photo object
                var additionalPhoto = new PhotoAdditional(PhotoDBAccess)
                {
                    OriginalHeight = photo.Height,
                    OriginalWidth = photo.Width,
                    Orientation = photo.Orientation,
                    FileSize = (ulong)fileInfo.Length,
                    FileName = photo.FileName,
                    Directory = photo.Directory,
                    AlbumNr = photoAlbum == null ? DEFAULT_ALBUM_NR : photoAlbum.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                    AlbumAssetId = 1,
                    PhotoId = (uint)photo.Id
                };

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");

                additionalPhoto.Serialize();

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo id {0}".Format(additionalPhoto.Id));

                // The photo and its additional row reference each other. Each is written first to
                // obtain its Id, then updated with the other's Id and written again, with 1 used
                // when an Id is missing.
                photo.AdditionalAttributePhotoNumber = additionalPhoto.Id ?? 1;

                Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAttributePhotoNumber: {0}".Format(photo.AdditionalAttributePhotoNumber));
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");

                photo.Serialize();

                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");

                additionalPhoto.PhotoId = photo.Id ?? 1;

                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoId: {0}".Format(additionalPhoto.PhotoId));
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");

                additionalPhoto.Serialize();

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");

                // Album and counter updates and the join insert below report
                // ErrorOnPhotoExtrasSerialize if they fail.
                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                //Album update
                if (photoAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(photoAlbum.AssetKey));

                    // AssetKey serves as the album's photo count here; it, Z_Opt and the cached
                    // counts go up by one. Delete decreases them by the same step.
                    photoAlbum.AssetKey = photoAlbum.AssetKey + 1;
                    photoAlbum.Z_Opt++;
                    photoAlbum.CachedCount++;
                    photoAlbum.CachedPhotoCount++;

                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");

                    // Writes the album back with its incremented counters.
                    photoAlbum.Serialize();

                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(photoAlbum.AssetKey));
                }


                //generic asset update
                var genericAsset = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAsset != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));

                    // LastPhotoNumber of this named row goes up by one. If the row is not in
                    // PhotoNumbers, the step is skipped without error.
                    genericAsset.LastPhotoNumber = genericAsset.LastPhotoNumber + 1;

                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");

                    genericAsset.Serialize();

                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                }

                //addtionalAssetAttributes update
                var additionalAssetAttributes = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributes != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));

                    additionalAssetAttributes.LastPhotoNumber = additionalAssetAttributes.LastPhotoNumber + 1;

                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");

                    additionalAssetAttributes.Serialize();

                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                }

                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                // The join row ties the new photo to the chosen album. Without an album, AlbumId
                // falls back to 1.
                var photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess)
                {
                    PhotoId = photo.Id ?? 1,
                    AlbumId = photoAlbum == null ? 1 : photoAlbum.Id ?? 1,
                    Photo_FOK = null
                };

                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");

                photoAlbumJoin.Insert();

                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");

                // Reaching this line is the only way the method returns None.
                result = PhotoObjectCreationError.None;
            }
            catch (DBException e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Error on serialize photo");
                // An error before any stage was recorded, such as while reading the image or
                // choosing the album, is reported as UnknownException.
                if (result == PhotoObjectCreationError.None)
                {
                    result = PhotoObjectCreationError.UnknownException;
                }
            }
            catch (Exception e)
            {
                // Non-database exceptions follow the same rule as DBException: a recorded stage is
                // kept, otherwise UnknownException.
                Trace.WriteLine(null, TraceLevel.Error, e, "Unknown error on creting photo");
                if (result == PhotoObjectCreationError.None)
                {
                    result = PhotoObjectCreationError.UnknownException;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the highest SortToken among the loaded Photos plus 10, rounded to a whole number
        /// with halves away from zero. For example, 37.4 gives 47 and 37.5 gives 48. With no loaded
        /// photos it returns 0.
        /// </summary>
        protected internal decimal GetNextPhotoSortToken()
        {
            var lastPhoto = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if (lastPhoto == null)
            {
                return decimal.Zero;
            }

            return Math.Round(lastPhoto.SortToken + 10, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Removes a photo's join row, photo row and device file, and reverses the counter changes
        /// made on upload. Returns false only for null or a non-Photo argument, and true once the
        /// transactional call returns without throwing.
        /// </summary>
        protected internal override bool Delete(IPhoto photo)
        {
            if (photo == null || !(photo is Photo))
            {
                return false;
            }


            // This makes sure Albums and PhotoNumbers are loaded before the lookups inside the
            // transaction. Cached data is reused unless the albums or numbers were cleared.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);

            var photoToDelete = (Photo)photo;

            // The album and counter updates, the join and photo row removals, and the file
            // deletion all run inside one ExecuteInTransaction call.
            PhotoDBAccess.ExecuteInTransaction(
                () =>
                {
                    //get camera album
                    var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

                    //get photo album with custom name from photo numbers
                    var photoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(photoNumber != null));

                    //get the album the photo belongs to: on upload AlbumNr was set from the custom album's ParentAlbumNr
                    var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);

                    Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : null));

                    // Uses the same precedence as upload: the matching custom album, otherwise the
                    // camera roll.
                    var photoAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);

                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));

                    //Album for update
                    if (photoAlbum != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(photoAlbum.AssetKey));

                        photoAlbum.Z_Opt--;
                        photoAlbum.AssetKey = photoAlbum.AssetKey - 1;
                        photoAlbum.CachedCount--;

                        // Quicktime items lower the video count; every other media type lowers the
                        // photo count.
                        if (photoToDelete.Type == PhotoMediaType.Quicktime)
                        {
                            photoAlbum.CachedVideoCount--;
                        }
                        else
                        {
                            photoAlbum.CachedPhotoCount--;
                        }


                        Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");

                        photoAlbum.Serialize();

                        Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                        Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(photoAlbum.AssetKey));
                    }


                    //generic asset update
                    var genericAsset = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                    if (genericAsset != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));

                        // Mirrors the increment made by TryCreatePhotoObject for the same named
                        // row.
                        genericAsset.LastPhotoNumber--;

                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");

                        genericAsset.Serialize();

                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                    }

                    //addtionalAssetAttributes update
                    var additionalAssetAttributes = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                    if (additionalAssetAttributes != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));

                        additionalAssetAttributes.LastPhotoNumber = additionalAssetAttributes.LastPhotoNumber - 1;

                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");

                        additionalAssetAttributes.Serialize();

                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                    }

                    // The join is looked up with the photo's own Album Id when it has one,
                    // otherwise the chosen album's Id, otherwise 1.
                    uint? albumNr = null;

                    if (photoToDelete.Album != null)
                    {
                        albumNr = photoToDelete.Album.Id;
                    }

                    //delete mapping
                    var photoAlbumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id.GetValueOrDefault(), albumNr ?? photoAlbum?.Id ?? 1);

                    // A missing join row is tolerated, and the photo row is still destroyed.
                    if (photoAlbumJoin != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");

                        photoAlbumJoin.Destroy();

                        Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");

                    // The join row is removed first, then the photo row it refers to.
                    photoToDelete.Destroy();

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");

                    //delete photo from filesystem

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");

                    // The device file is deleted last, after the database rows, using the full
                    // path from FilePathInfo.
                    Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");

                });

            // Returns true whether or not a join row or album was found.
            return true;
        }

        #endregion
    }

    #endregion
}
