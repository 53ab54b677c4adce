/*
 * Reads and writes a device's photo database through PhotoDBAccess, and caches photos, albums,
 * named photo-number counters and photo–album joins in memory. LoadPhotos reads photos and
 * counters, then loads joins and albums and builds two lookups that attach each photo to the
 * albums it is joined to. TryCreatePhotoObject writes a new photo row and its
 * additional-attributes row, raises the chosen album's counters and two named counters, then
 * inserts a join. Delete reverses those counter changes inside a transaction and removes the join,
 * the photo row and the file on the device. The cached arrays are reused until a reload is
 * requested or ClearCache drops them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;

namespace Evrefen.IDeviceLib.Data.iOS8_3
{
    /// <summary>
    /// Builds on PhotoUploadBaseFacade, which supplies PhotoDBAccess, Photos, Device and the album
    /// titles used here.
    /// </summary>
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {

        /// <summary>
        /// Replaces a null cache with an empty array on first read, so the FirstOrDefault lookups
        /// never meet null. Delete treats a length of zero as "not loaded" and forces a reload.
        /// </summary>
        private PhotoNumber[] PhotoNumbers => _photoNumbers ?? (_photoNumbers = new PhotoNumber[] { });
        /// <summary>
        /// An empty cache counts as not loaded, so LoadAlbums reads again. TryCreatePhotoObject and
        /// Delete read this cache but never fill it, so without a prior load no album is found.
        /// </summary>
        private IPhotoAlbum[] Albums => _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[] { });
        private IPhotoAlbumJoin[] PhotoAlbumJoins => _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[] { });

        /// <summary>
        /// Maps a photo Id to every join row for that photo, since one photo can sit in several
        /// albums. It is cleared and rebuilt on each full LoadPhotos.
        /// </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
        /// <summary>
        /// Maps an album Id to its album, with a null Id stored under 0. When two albums share a
        /// key, the first one added is kept.
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        /// <summary>
        /// Used as AlbumNr on the new photo and additional rows when no source album is found.
        /// </summary>
        private const int DEFAULT_ALBUM_NR = 15;

        private PhotoNumber[] _photoNumbers;

        private IPhotoAlbum[] _cachedPhotoAlbums;

        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;

        /// <summary>
        /// Opens the data access with Manager.ConfigureForSQLite over the local database copy, then
        /// passes it to the base.
        /// </summary>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath) : base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false)) { }

        public PhotoUploadFacade(Device device, IDataAccess dataAccess) : base(device, dataAccess) { }

        /// <summary>
        /// Returns the cached Photos unless reload is set or the cache is empty. The reload flag is
        /// passed on to LoadPhotoJoin and LoadAlbums, so when it is false their cached arrays are
        /// reused while the lookups are rebuilt from them.
        /// </summary>
        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "LoadPhotos reload: {0}".FormatPlaceHolders(reload));
            if(!reload && Photos.Length > 0)
            {
                return Photos;
            }

            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photos =>");
            var newPhotos = Photo.Deserialize(PhotoDBAccess);
            var photos = new IPhoto[newPhotos.Length];
            newPhotos.CopyTo(photos, 0);
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photos <=");

            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photo numbers =>");
            // Photo-number counters are read again on every pass past the cache check, whatever
            // the value of reload.
            _photoNumbers = iOS7.PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photo numbers <=");

            // Groups joins by PhotoId. For example, joins (7→A) and (7→B) give the entry 7 → [A,
            // B].
            var joins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach(var photoAlbumJoin in joins)
            {
                if(!_photoJoinDict.ContainsKey(photoAlbumJoin.PhotoId))
                {
                    _photoJoinDict.Add(photoAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
                }
                _photoJoinDict[photoAlbumJoin.PhotoId].Add(photoAlbumJoin);
            }
            var albums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach(var photoAlbum in albums)
            {
                // The first album with a given key wins, and later duplicates are skipped rather
                // than throwing on Add.
                if(!_photoAlbumDict.ContainsKey(photoAlbum.Id ?? 0))
                {
                    _photoAlbumDict.Add((photoAlbum.Id ?? 0), photoAlbum);
                }
            }

            // Only links photos to albums. Null entries and photos with a blank file name are
            // skipped here but stay in the returned array, which was copied earlier.
            foreach(var photo in newPhotos)
            {
                if(photo == null)
                {
                    continue;
                }

                if(photo.FileName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "FileName of photo {0} is null".FormatPlaceHolders(photo.Id));
                    continue;
                }
                var feedback = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3}".FormatPlaceHolders(photo.FileName, photo.Type, photo.CaptureTime, photo.Size);
                if(photo.FilePathInfo != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "{0};FullFilePath:{1}".FormatPlaceHolders(feedback, photo.FilePathInfo.FullFilePath));
                }
                else
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "{0};FilePathInfo is null".FormatPlaceHolders(feedback));
                }

                if(!photo.Id.HasValue)
                {
                    continue;
                }
                // A photo with no join rows belongs to no album and is left unlinked.
                if(!_photoJoinDict.TryGetValue(photo.Id.Value, out var joinList))
                {
                    continue;
                }
                foreach(var photoAlbumJoin in joinList)
                {
                    // Joins that point to an album missing from the lookup are ignored.
                    if(!_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out var photoAlbum))
                    {
                        continue;
                    }
                    // The photo is added to each matching album's Photos list.
                    photoAlbum.Photos.Add(photo);
                }
            }

            // The cache is replaced only after linking is complete, and the same array is
            // returned.
            Photos = photos;
            return photos;
        }

        /// <summary>
        /// Returns the cached albums unless reload is set or the cache is empty. Otherwise it
        /// builds an array one slot longer than the deserialized list. Slot 0 holds an album made
        /// in memory, titled AllPhotosAlbumTitle and not read from the database, and the stored
        /// albums follow from slot 1. For example, 3 stored albums give a 4-element array.
        /// </summary>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "LoadAlbums reload: {0}".FormatPlaceHolders(reload));
            if(!reload && Albums.Length > 0)
            {
                return Albums;
            }

            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photo albums =>");
            var newAlbums = PhotoAlbum.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbums = new IPhotoAlbum[newAlbums.Length + 1];
            IPhotoAlbum allPhotos = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = allPhotos;
            newAlbums.CopyTo(_cachedPhotoAlbums, 1);
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
        }

        /// <summary>
        /// Returns the first album, in join order, that the photo is joined to and that is present
        /// in the album lookup. A photo with a null Id is looked up under 0. The lookups are filled
        /// by LoadPhotos, so before that call the result is null. The photo argument must not be
        /// null, because photo.Id is read directly.
        /// </summary>
        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            if(_photoJoinDict.TryGetValue(photo.Id ?? 0, out var joinList))
            {
                foreach(var photoAlbumJoin in joinList)
                {
                    if(_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out var photoAlbum))
                    {
                        return photoAlbum;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same caching rule as LoadAlbums: the cached array is returned unless reload is set or it
        /// is empty. Otherwise the joins are copied into a new IPhotoAlbumJoin array.
        /// </summary>
        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));
            if(!reload && PhotoAlbumJoins.Length > 0)
            {
                return PhotoAlbumJoins;
            }

            var newJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[newJoins.Length];
            newJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

            return _cachedPhotoAlbumJoins;
        }

        /// <summary>
        /// Nulls every element before dropping each array, so callers still holding an array
        /// returned earlier will see null entries. Photos and the two lookups are not touched.
        /// </summary>
        internal override void ClearCache()
        {
            if(_cachedPhotoAlbumJoins != null)
            {
                Array.Clear(_cachedPhotoAlbumJoins, 0, _cachedPhotoAlbumJoins.Length);
            }
            _cachedPhotoAlbumJoins = null;
            if(_cachedPhotoAlbums != null)
            {
                Array.Clear(_cachedPhotoAlbums, 0, _cachedPhotoAlbums.Length);
            }
            _cachedPhotoAlbums = null;
            if(_photoNumbers != null)
            {
                Array.Clear(_photoNumbers, 0, _photoNumbers.Length);
            }
            _photoNumbers = null;
        }

        /// <summary>
        /// Reports failure through the returned code instead of throwing. The error variable is set
        /// before each phase, so a caught exception reports the phase it happened in. It is None
        /// until the first photo serialize, ErrorOnPhotoSerialize through the additional-row
        /// writes, and ErrorOnPhotoExtrasSerialize through the counter and join writes. No
        /// transaction is opened here. filePathOnDevice stays null if the failure happens before it
        /// is assigned.
        /// </summary>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            var error = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                int originalVHeight, originalVWidth;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read image =>");
                // The image is opened only to read its size and is disposed at once, which
                // releases the lock that Image.FromFile holds on the file.
                using(var media = Image.FromFile(sourceFile))
                {
                    originalVHeight = media.Height;
                    originalVWidth = media.Width;
                }
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read image <=");
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Height: {0}".FormatPlaceHolders(originalVHeight));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Width: {0}".FormatPlaceHolders(originalVWidth));
                // Reads the cached Albums without loading them. The cast in the lambda requires
                // every cached album to be a PhotoAlbum.
                var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var nextPhotoNumber = GetNextPhotoNumber();
                // The folder number is 100 plus the whole count of 9999s in the next photo number.
                // For example, 5 gives DCIM/100APPLE, and 9999 or 10000 give DCIM/101APPLE.
                var photoProfilePath = "DCIM/{0}APPLE".FormatPlaceHolders((100 + Math.Floor(nextPhotoNumber / 9999.0)));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Path on device: {0}".FormatPlaceHolders(photoProfilePath));
                var albumInPhotoNumbers = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumInPhotoNumbers != null));

                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum?.Title));
                // The first custom album is preferred over the camera roll. If neither exists,
                // sourceAlbum is null and the fallbacks below apply.
                var sourceAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum?.Title ?? CameraAlbumTitle));
                // Type is always Jpeg, whatever the source file holds. CaptureTime is the current
                // UTC time, and SortToken comes from the cached Photos.
                var photo = new Photo(PhotoDBAccess)
                {
                    Directory = photoProfilePath,
                    FileName = newFileName,
                    Size = new Size(originalVWidth, originalVHeight),
                    Orientation = PhotoMediaOrientation.Exactly,
                    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg,
                    AlbumNr = sourceAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                    UUID = Guid.NewGuid().ToString(),
                    SortToken = GetNextPhotoSortToken(),
                };
                // For example, with DCIM/100APPLE and IMG.JPG this gives
                // /var/mobile/Media/DCIM/100APPLE/IMG.JPG on a jailbroken device, and
                // /DCIM/100APPLE/IMG.JPG otherwise.
                filePathOnDevice = Device.IsJailbreak ?
                    "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(photoProfilePath, newFileName) :
                    "/{0}/{1}".FormatPlaceHolders(photoProfilePath, newFileName);
                error = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New photo serializing =>");
                photo.Serialize();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New photo id is {0}".Format(photo.Id));
                // Without a generated Id, no dependent row can reference the photo, so the method
                // stops here.
                if(photo.Id == null)
                {
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                }
                var originalFileInfo = new FileInfo(sourceFile);
                // FileSize is taken from the source file on disk, and AlbumAssetId is fixed at 1.
                var extraPhotoObject = new PhotoAdditional(PhotoDBAccess)
                {
                    OriginalHeight = photo.Height,
                    OriginalWidth = photo.Width,
                    Orientation = photo.Orientation,
                    FileSize = (ulong)originalFileInfo.Length,
                    FileName = photo.FileName,
                    Directory = photo.Directory,
                    AlbumNr = sourceAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                    AlbumAssetId = 1,
                    PhotoId = photo.Id.Value
                };
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New additional photo serializing =>");
                extraPhotoObject.Serialize();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New additional photo id {0}".Format(extraPhotoObject.Id));
                // The two rows reference each other's generated keys. The photo is written first
                // to get its Id, and the additional row is written to get its Id. The photo is
                // then written again carrying that Id, and the additional row again carrying the
                // photo Id. If a key is null, the value 1 is used.
                photo.AdditionalAttributePhotoNumber = extraPhotoObject.Id ?? 1;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAttributePhotoNumber: {0}".Format(photo.AdditionalAttributePhotoNumber));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New photo serializing 2nd =>");
                photo.Serialize();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New photo serialized 2nd =>");
                extraPhotoObject.PhotoId = photo.Id ?? 1;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "PhotoId: {0}".Format(extraPhotoObject.PhotoId));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                extraPhotoObject.Serialize();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "New additional photo serialized 2nd <=");
                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                // All four album counters rise by one. Only CachedPhotoCount is raised, because
                // the new photo is always Jpeg. Delete lowers the same fields.
                if(sourceAlbum != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(sourceAlbum.AssetKey));
                    sourceAlbum.AssetKey = sourceAlbum.AssetKey + 1;
                    sourceAlbum.Z_Opt++;
                    sourceAlbum.CachedCount++;
                    sourceAlbum.CachedPhotoCount++;
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album serializing =>");
                    sourceAlbum.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(sourceAlbum.AssetKey));
                }
                // The named counters come from the PhotoNumbers cache filled by LoadPhotos. A
                // counter missing from the cache is left unchanged.
                var genericAsset = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if(genericAsset != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));
                    genericAsset.LastPhotoNumber++;
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAsset.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                }
                var additionalAssetAttributes = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if(additionalAssetAttributes != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                    additionalAssetAttributes.LastPhotoNumber++;
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributes.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                }
                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                // A source album or photo Id that is null falls back to 1. Delete uses the same
                // fallback when it looks up this join. The join is written with Insert rather than
                // Serialize.
                var photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess)
                {
                    PhotoId = photo.Id ?? 1,
                    AlbumId = sourceAlbum?.Id ?? 1,
                    Photo_FOK = null
                };
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                photoAlbumJoin.Insert();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                // Reached only when every write succeeded.
                error = PhotoObjectCreationError.None;
            }
            catch(DBException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Error on serialize photo");
                // Keeps the phase code already set. None means the failure came before the first
                // serialize, for example while reading the image, so it is reported as
                // UnknownException.
                if(error == PhotoObjectCreationError.None)
                {
                    error = PhotoObjectCreationError.UnknownException;
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, "Unknown error on creting photo");
                // Handled the same way as the DBException case. Only the logged message differs.
                if(error == PhotoObjectCreationError.None)
                {
                    error = PhotoObjectCreationError.UnknownException;
                }
            }
            return error;
        }

        /// <summary>
        /// Takes the largest SortToken among the cached Photos, adds 10 and rounds to a whole
        /// number, with halves rounded away from zero. For example, 12.5 gives 22.5, which rounds
        /// to 23. An empty cache gives 0. Every cached photo must be a Photo for the Cast to
        /// succeed.
        /// </summary>
        protected internal decimal GetNextPhotoSortToken()
        {
            var latestPhoto = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if(latestPhoto == null)
            {
                return 0;
            }
            return Math.Round(latestPhoto.SortToken + 10m, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns false for null or for a photo that is not a Photo. Otherwise it makes all
        /// database changes inside one ExecuteInTransaction callback.
        /// </summary>
        protected internal override bool Delete(IPhoto photo)
        {
            if(photo == null || !(photo is Photo))
            {
                return false;
            }

            // Forces a full reload when the album or counter cache is empty. Otherwise the cached
            // Photos are returned if present, and the counters and lookups are rebuilt only when
            // Photos is empty.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);

            var photoToDelete = (Photo)photo;
            PhotoDBAccess.ExecuteInTransaction(() =>
            {
                var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var albumInPhotoNumbers = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumInPhotoNumbers != null));
                // The photo's AlbumNr is matched against the custom albums' ParentAlbumNr, as
                // upload set AlbumNr from the custom album it picked.
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum?.Title));
                var sourceAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum?.Title ?? CameraAlbumTitle));

                if(sourceAlbum != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(sourceAlbum.AssetKey));
                    // Mirrors the increments made on upload. A Quicktime item lowers
                    // CachedVideoCount, and any other type lowers CachedPhotoCount.
                    sourceAlbum.Z_Opt--;
                    sourceAlbum.AssetKey = sourceAlbum.AssetKey - 1;
                    sourceAlbum.CachedCount--;
                    if(photoToDelete.Type == PhotoMediaType.Quicktime)
                    {
                        sourceAlbum.CachedVideoCount--;
                    }
                    else
                    {
                        sourceAlbum.CachedPhotoCount--;
                    }
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album serializing =>");
                    sourceAlbum.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(sourceAlbum.AssetKey));
                }
                // Each named counter found in the cache drops by one, the reverse of the raise on
                // upload.
                var genericAsset = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if(genericAsset != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));
                    genericAsset.LastPhotoNumber--;
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAsset.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                }
                var additionalAssetAttributes = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if(additionalAssetAttributes != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                    additionalAssetAttributes.LastPhotoNumber--;
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributes.Serialize();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                }
                var albumId = photoToDelete.Album == null ? (uint?)null : photoToDelete.Album.Id;
                // When the photo has no album, the join is looked up by the source album's
                // Id, or by 1 when there is no source album, as upload stores it. A missing
                // join is skipped and does not stop the deletion.
                var albumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id ?? 0, albumId ?? sourceAlbum?.Id ?? 1);
                // The join row is removed before the photo row it refers to.
                if(albumJoin != null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                    albumJoin.Destroy();
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                }
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Photo deleting =>");
                // The database row is deleted before the file. photo.FilePathInfo must be
                // non-null, or the file deletion throws inside the transaction callback.
                photoToDelete.Destroy();
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Photo deleted <=");
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Photo file deleting =>");
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Photo file deleted <=");
            });

            // Returns true once ExecuteInTransaction returns. Its outcome is not inspected here.
            return true;
        }
    }
}
