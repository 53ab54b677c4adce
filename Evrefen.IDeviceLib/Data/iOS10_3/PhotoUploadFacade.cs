/*
 * Reads the photo tables of a device's photo database into in-memory photos and albums, adds new
 * photos to it, and removes photos from it. LoadPhotos fills three lookup dictionaries from the
 * photo, extra-attribute, join and album rows. It then files each photo into the albums its joins
 * name, or into a camera album when it has no join, and puts every photo with a usable file name
 * into an all-photos album whose contents become the returned array. LoadAlbums and LoadPhotoJoin
 * keep cached arrays that LoadPhotos reuses unless asked to reload, and GetPhotoAlbum only sees
 * what the last LoadPhotos put in the dictionaries. TryCreatePhotoObject writes a new photo, its
 * extra attributes, album and number counters and a join row, and Delete lowers those counters
 * inside one transaction before destroying the rows and the file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Photo = Evrefen.IDeviceLib.Data.iOS10_3.Photo;
using PhotoAdditional = Evrefen.IDeviceLib.Data.iOS10_3.PhotoAdditional;
using PhotoAlbum = Evrefen.IDeviceLib.Data.iOS10_3.PhotoAlbum;
using PhotoAlbumJoin = Evrefen.IDeviceLib.Data.iOS10_3.PhotoAlbumJoin;
using TraceLevel = System.Diagnostics.TraceLevel;
// ReSharper disable ConvertIfStatementToNullCoalescingExpression

namespace Evrefen.IDeviceLib.Data.iOS10_3
{
    /// <summary>
    /// Holds per-instance state: three cached arrays for photo numbers, albums and joins, which
    /// ClearCache drops, and three dictionaries that only LoadPhotos rebuilds. _additionalDict maps
    /// an extra-attribute row Id to that row, _photoJoinDict maps a photo Id to all its join rows,
    /// and _photoAlbumDict maps an album Id, with a null Id stored as 0, to the album.
    /// DEFAULT_ALBUM_NR (15) is the AlbumNr written for a new photo when there is no album or the
    /// album has no ParentAlbumNr.
    /// </summary>
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {
        #region fields
        /// <summary>
        /// The _photo numbers
        /// </summary>
        private PhotoNumber[] _photoNumbers;
        /// <summary>
        /// The _cached photo albums
        /// </summary>
        private IPhotoAlbum[] _cachedPhotoAlbums;
        /// <summary>
        /// The _cached photo album joins
        /// </summary>
        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;
        #endregion
        #region properties
        /// <summary>
        /// Gets the photo numbers.
        /// </summary>
        /// <value>
        /// The photo numbers.
        /// </value>
        private PhotoNumber[] PhotoNumbers
        {
            // Never returns null: an unloaded cache becomes an empty array stored in the field, so
            // length checks elsewhere see 0 until LoadPhotos assigns the deserialized rows.
            get { return _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]); }
        }
        /// <summary>
        /// Gets the albums.
        /// </summary>
        /// <value>
        /// The albums.
        /// </value>
        private IPhotoAlbum[] Albums
        {
            // Same lazy empty array; once LoadAlbums has run it holds at least the three built-in
            // albums, so Length > 0 marks it as loaded.
            get { return _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]); }
        }
        /// <summary>
        /// Gets the photo album joins.
        /// </summary>
        /// <value>
        /// The photo album joins.
        /// </value>
        private IPhotoAlbumJoin[] PhotoAlbumJoins
        {
            // Same lazy empty array; an empty join table leaves this at length 0, so LoadPhotoJoin
            // reads the database again on every call.
            get { return _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]); }
        }
        #endregion
        /// <summary>
        /// The additional dictionary
        /// </summary>
        private readonly Dictionary<uint, PhotoAdditional> _additionalDict = new Dictionary<uint, PhotoAdditional>();
        /// <summary>
        /// The photo join dictionary
        /// </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
        /// <summary>
        /// The photo album dictionary
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();
        /// <summary>
        /// The default album nr
        /// </summary>
        private const int DEFAULT_ALBUM_NR = 15;
        

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoUploadFacade"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="localCopyOfPhotoDatabasePath">The local copy of photo database path.</param>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
            : base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false))
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoUploadFacade"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="dataAccess">The data access.</param>
        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {

        }

        #endregion
        /// <summary>
        /// Loads the photos.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns></returns>
        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            // Returns the cached Photos unless reload is set or nothing is cached yet, so an empty
            // library is read again on each call.
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotos reload: {0}".FormatPlaceHolders(reload));
            if (!reload && Photos.Length > 0)
            {
                return Photos;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
            // Photos and their extra-attribute rows are read fresh on every loading call; only
            // joins and albums come from caches when reload is false.
            var photos = Photo.Deserialize(PhotoDBAccess);
            var additionals = PhotoAdditional.Deserialize(PhotoDBAccess);
            // Only the first extra-attribute row per Id is kept; rows with a null Id cannot be
            // matched to a photo and are dropped.
            _additionalDict.Clear();
            foreach (var additional in additionals)
            {
                if (additional.Id != null)
                {
                    if (!_additionalDict.ContainsKey(additional.Id.Value))
                    {
                        _additionalDict.Add(additional.Id.Value, additional);
                    }
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
            // The photo-number rows are kept for TryCreatePhotoObject and Delete, which look up
            // their counters by name in this array.
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");
            // The synthetic joins added below for deleted photos live only in the lists of
            // _photoJoinDict, which is cleared and rebuilt here from the join array, so they do
            // not pile up across calls.
            var photoAlbumJoins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach (var photoAlbumJoin in photoAlbumJoins)
            {
                // Groups joins by photo: a photo that belongs to two albums ends up with a list of
                // two joins.
                if (!_photoJoinDict.ContainsKey(photoAlbumJoin.PhotoId))
                {
                    _photoJoinDict.Add(photoAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
                }
                _photoJoinDict[photoAlbumJoin.PhotoId].Add(photoAlbumJoin);
            }

            var photoAlbums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach (var photoAlbum in photoAlbums)
            {
                // The built-in all-photos album has a null Id and lands under key 0. For duplicate
                // Ids the first album in LoadAlbums order wins, so the built-in camera (27) and
                // deleted (9999) albums take precedence over database albums with the same Ids.
                if (!_photoAlbumDict.ContainsKey(photoAlbum.Id.GetValueOrDefault()))
                {
                    _photoAlbumDict.Add(photoAlbum.Id.GetValueOrDefault(), photoAlbum);
                }
            }

            // LoadAlbums always puts the built-in albums at indexes 1, 0 and 2, so First finds
            // them here; for a null Id it takes the built-in album at index 0 even if a database
            // album also has a null Id.
            var baseAlbum = LoadAlbums().First(pa => pa.Id == 27u);
            var allPhotosAlbum = LoadAlbums().First(pa => pa.Id == null);
            var deletedAlbum = LoadAlbums().First(pa => pa.Id == 9999u);
            foreach (var photo in photos)
            {
                if (photo == null)
                {
                    continue;
                }

                PhotoAdditional additional;
                // When no row matches, TryGetValue yields null, so AdditionalInfo is cleared
                // rather than left with an older value.
                _additionalDict.TryGetValue(photo.AdditionalAttributePhotoNumber, out additional);
                photo.AdditionalInfo = additional;
                var str = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3};IsDeleted:{4}".FormatPlaceHolders(photo.FileName, photo.Type, photo.CaptureTime, photo.Size, photo.IsDeleted);
                if (photo.FilePathInfo != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FullFilePath:{1}".FormatPlaceHolders(str, photo.FilePathInfo.FullFilePath));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FilePathInfo is null".FormatPlaceHolders(str));
                }
                // Photos whose file name fails this check are skipped entirely: they join no album
                // and are left out of the returned array.
                if (!photo.FileName.IsNullOrTrimmedEmpty())
                {
                    if (photo.IsDeleted)
                    {
                        // A deleted photo gets an in-memory join to the built-in deleted album (Id
                        // 9999); this join is not written to the database here.
                        var photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess) { AlbumId = deletedAlbum.Id.Value, PhotoId = photo.Id.Value };
                        List<IPhotoAlbumJoin> list;
                        if (!_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out list))
                        {
                            _photoJoinDict.Add(photo.Id.Value, new List<IPhotoAlbumJoin> { photoAlbumJoin });
                        }
                        else
                        {
                            list.Add(photoAlbumJoin);
                        }
                    }

                    List<IPhotoAlbumJoin> photoAlbumList;
                    // Example: a live photo with joins to albums 5 and 8 is added to both; a
                    // deleted photo with the same joins keeps only its 9999 join, so it shows up
                    // only in the deleted album. Joins that name an unknown album Id are ignored.
                    if (_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out photoAlbumList))
                    {
                        if (photo.IsDeleted)
                        {
                            photoAlbumList = photoAlbumList.Where(j => j.AlbumId == deletedAlbum.Id.Value).ToList();
                        }
                        foreach (var photoAlbumJoin in photoAlbumList)
                        {
                            IPhotoAlbum photoAlbum;
                            if (_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out photoAlbum))
                            {
                                photoAlbum.Photos.Add(photo);
                            }
                        }
                    }
                    else
                    {
                        //add to base directory
                        baseAlbum.Photos.Add(photo);
                    }

                    //all photos album
                    allPhotosAlbum.Photos.Add(photo);
                }
            }

            // Copying into a fresh array keeps the returned and cached Photos separate from the
            // album's own list, in the order the photos were read.
            var result = new IPhoto[allPhotosAlbum.Photos.Count];
            allPhotosAlbum.Photos.CopyTo(result, 0);
            Photos = result;
            return result;
        }
        /// <summary>
        /// Loads the albums.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns></returns>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadAlbums reload: {0}".FormatPlaceHolders(reload));
            // Cached albums are returned unless reload is set; the built-in albums keep the cache
            // non-empty once it is loaded.
            if (!reload && Albums.Length > 0)
            {
                return Albums;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");
            var albums = PhotoAlbum.Deserialize(PhotoDBAccess);
            // Three slots are reserved ahead of the database albums, so 4 database albums give an
            // array of 7. Indexes 0 to 2 hold the all-photos (null Id), camera (27) and recently
            // deleted (9999) albums that LoadPhotos and GetPhotoAlbum look up by those Ids, and
            // database albums follow from index 3 in read order.
            _cachedPhotoAlbums = new IPhotoAlbum[albums.Length + 3];

            //basic album
            IPhotoAlbum basicAlbum = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = basicAlbum;
            //camera album
            IPhotoAlbum cameraAlbum = new PhotoAlbum(PhotoDBAccess) { Id = 27u, Title = CameraAlbumTitle };
            _cachedPhotoAlbums[1] = cameraAlbum;
            //recently deleted album
            IPhotoAlbum recentlyDeletedAlbum = new PhotoAlbum(PhotoDBAccess) { Id = 9999u, Title = DeletedAlbumTitle };
            _cachedPhotoAlbums[2] = recentlyDeletedAlbum;
            albums.CopyTo(_cachedPhotoAlbums, 3);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
        }
        /// <summary>
        /// Gets the photo album.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns></returns>
        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            List<IPhotoAlbumJoin> photoAlbumList;
            // Uses only the dictionaries from the last LoadPhotos, so it returns null before any
            // load. For a deleted photo only the join to album 9999 is considered. Otherwise the
            // first join, in read order, whose album is known wins. A photo with no joins gets
            // null here even though LoadPhotos placed it in the camera album.
            if (_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out photoAlbumList))
            {
                if (photo.IsDeleted)
                {
                    photoAlbumList = photoAlbumList.Where(j => j.AlbumId == 9999u).ToList();
                }
                foreach (var photoAlbumJoin in photoAlbumList)
                {
                    IPhotoAlbum photoAlbum;
                    if (_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out photoAlbum))
                    {
                        return photoAlbum;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Loads the photo join.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns></returns>
        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));
            // Returns the cached joins unless reload is set or the cache is empty.
            if (!reload && PhotoAlbumJoins.Length > 0)
            {
                return PhotoAlbumJoins;
            }

            // The rows are copied into a fresh array of the interface type, which becomes the
            // cache and is handed to callers.
            var photoAlbumJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[photoAlbumJoins.Length];
            photoAlbumJoins.CopyTo(_cachedPhotoAlbumJoins, 0);
            return _cachedPhotoAlbumJoins;
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        internal override void ClearCache()
        {
            // Only the three cached arrays are dropped, so the next LoadAlbums and LoadPhotoJoin
            // read the database again; the dictionaries and Photos stay as they are until
            // LoadPhotos rebuilds them. Array.Clear nulls the entries first, so a caller still
            // holding an array returned earlier sees only nulls.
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
        /// Creates the photo object.
        /// </summary>
        /// <param name="sourceFile">The source file.</param>
        /// <param name="filePathOnDevice">The file path on device.</param>
        /// <returns></returns>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            // result works as a stage marker: it is set to each stage's error before that stage
            // runs, so an exception reports the stage it hit. Failures before the first save leave
            // it None, and the catch blocks turn that into UnknownException. Only a full run
            // returns None.
            var result = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
                int height, width;
                // The image is opened only to read its size and is disposed right away; a missing
                // or unreadable file throws and ends as UnknownException.
                using (var original = Image.FromFile(sourceFile))
                {
                    height = original.Height;
                    width = original.Width;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, TraceLevel.Verbose, "Height: {0}".FormatPlaceHolders(height));
                Trace.WriteLine(null, TraceLevel.Verbose, "Width: {0}".FormatPlaceHolders(width));
                // Both album searches run over the cached Albums, so nothing is found unless
                // LoadAlbums has run. In that case usedAlbum is null, AlbumNr falls back to 15 and
                // the join gets AlbumId 1.
                var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var photoNumber = GetNextPhotoNumber();
                // Each 9999 photo numbers move to the next folder: photo number 12345 gives 100 +
                // floor(12345 / 9999.0) = 101, so the folder is DCIM/101APPLE; numbers below 9999
                // stay in DCIM/100APPLE.
                var directory = "DCIM/{0}APPLE".FormatPlaceHolders(100 + Math.Floor(photoNumber / 9999.0));
                Trace.WriteLine(null, TraceLevel.Verbose, "Path on device: {0}".FormatPlaceHolders(directory));
                var albumNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumNumber != null));
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : null));
                // When any custom album is loaded it is preferred over the camera roll; the first
                // Custom album in Albums order is taken.
                var usedAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));
                // AlbumNr is the used album's ParentAlbumNr, or 15 when there is none, and Delete
                // later finds custom albums by matching this value. Orientation, type (Jpeg) and
                // capture time (now, in UTC) are set here rather than read from the file.
                var photo = new Photo(PhotoDBAccess)
                {
                    Directory = directory,
                    FileName = newFileName,
                    Size = new Size(width, height),
                    Orientation = PhotoMediaOrientation.Exactly,
                    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg,
                    AlbumNr = usedAlbum == null ? DEFAULT_ALBUM_NR : (usedAlbum.ParentAlbumNr ?? DEFAULT_ALBUM_NR),
                    UUID = Guid.NewGuid().ToString(),
                    SortToken = GetNextPhotoSortToken()
                };
                // filePathOnDevice is set before any database write, so the caller gets the path
                // even when a later stage fails. For DCIM/101APPLE and a.jpg a jailbroken device
                // gets /var/mobile/Media/DCIM/101APPLE/a.jpg, and other devices get
                // /DCIM/101APPLE/a.jpg.
                filePathOnDevice = Device.IsJailbreak
                    ? "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(directory, newFileName)
                    : "/{0}/{1}".FormatPlaceHolders(directory, newFileName);

                result = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
                // The first save gives the photo its Id; without one nothing else is written and
                // ErrorOnPhotoSerialize is returned.
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo id is {0}".Format(photo.Id));
                if (photo.Id == null)
                {
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                }
                var info = new FileInfo(sourceFile);
                // The extra-attribute row copies the photo's size, orientation, name and folder,
                // and takes the source file's byte length from disk.
                var additional = new PhotoAdditional(PhotoDBAccess)
                {
                    OriginalHeight = photo.Height,
                    OriginalWidth = photo.Width,
                    Orientation = photo.Orientation,
                    FileSize = (ulong)info.Length,
                    FileName = photo.FileName,
                    Directory = photo.Directory,
                    AlbumNr = usedAlbum == null ? DEFAULT_ALBUM_NR : (usedAlbum.ParentAlbumNr ?? DEFAULT_ALBUM_NR),
                    AlbumAssetId = 1,
                    PhotoId = photo.Id.Value
                };
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
                additional.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo id {0}".Format(additional.Id));
                // Each row points at the other, so they are saved in turns. The additional row's
                // new Id goes into the photo, the photo is saved again to store it, and then the
                // additional row is saved again with the photo Id. A missing Id falls back to 1.
                photo.AdditionalAttributePhotoNumber = additional.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAttributePhotoNumber: {0}".Format(photo.AdditionalAttributePhotoNumber));

                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");

                additional.PhotoId = photo.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoId: {0}".Format(additional.PhotoId));

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                additional.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");
                // From here any failure reports ErrorOnPhotoExtrasSerialize, although the photo
                // and its additional row are already stored.
                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                // The album's AssetKey is used here as its photo count and is raised by one for
                // the new photo, as are Z_Opt and the cached counts; Delete lowers them again.
                if (usedAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(usedAlbum.AssetKey));
                    usedAlbum.AssetKey = usedAlbum.AssetKey + 1;
                    usedAlbum.Z_Opt++;
                    usedAlbum.CachedCount++;
                    usedAlbum.CachedPhotoCount++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    usedAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(usedAlbum.AssetKey));
                }
                // These counters are found by name in PhotoNumbers, which only LoadPhotos fills;
                // when a name is absent or nothing is loaded, the update is skipped without error.
                // Delete lowers the same two counters.
                var genericAssetNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAssetNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAssetNumber.LastPhotoNumber));
                    genericAssetNumber.LastPhotoNumber++;

                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAssetNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAssetNumber.LastPhotoNumber));
                }

                var additionalAssetAttributesNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributesNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributesNumber.LastPhotoNumber));
                    additionalAssetAttributesNumber.LastPhotoNumber++;


                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributesNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributesNumber.LastPhotoNumber));
                }

                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                // The join ties the photo to the used album. With no album its AlbumId is 1, which
                // is also the fallback Delete uses when it looks the join up. It is added with
                // Insert rather than Serialize.
                var photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess)
                {
                    PhotoId = photo.Id ?? 1,
                    AlbumId = usedAlbum?.Id ?? 1,
                    Photo_FOK = null
                };
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                photoAlbumJoin.Insert();
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                // The new photo is not added to Photos or to any album's list, so those caches do
                // not show it until a reload.
                result = PhotoObjectCreationError.None;
            }
            catch (DBException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Error on serialize photo");
                // DBException and other exceptions are handled alike: they are logged, and the
                // stage error is kept or, if none was set, replaced by UnknownException. Rows
                // written before the failure are not removed here.
                if (result == PhotoObjectCreationError.None)
                {
                    result = PhotoObjectCreationError.UnknownException;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Unknown error on creting photo");
                if (result == PhotoObjectCreationError.None)
                {
                    result = PhotoObjectCreationError.UnknownException;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the next photo sort token.
        /// </summary>
        /// <returns>decimal? - new SortToken</returns>
        protected internal decimal GetNextPhotoSortToken()
        {
            // Takes the highest SortToken among the cached Photos, adds 10 and rounds to a whole
            // number with halves away from zero: 1234.5 gives 1244.5, rounded to 1245. With no
            // cached photos it returns 0, so before LoadPhotos the first token is 0. The Cast
            // throws if Photos holds any IPhoto that is not a Photo.
            var lastPhoto = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if (lastPhoto == null)
            {
                return decimal.Zero;
            }
            // ReSharper disable once RedundantCast
            return Math.Round(lastPhoto.SortToken + (decimal)10, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Deletes the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns></returns>
        protected internal override bool Delete(IPhoto photo)
        {
            // Only instances of Photo can be deleted; null and other IPhoto types return false
            // without touching the database.
            if (photo == null)
            {
                return false;
            }

            if (!(photo is Photo))
            {
                return false;
            }
            // ReSharper disable once CanBeReplacedWithTryCastAndCheckForNull
            var photoToDelete = (Photo)photo;
            // Forces a full reload when albums or photo numbers are missing, because the counter
            // updates below find nothing in empty caches. Otherwise LoadPhotos returns its cache
            // or re-reads photos against the cached albums.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
            // All database changes and the file removal run in one ExecuteInTransaction delegate,
            // in this order: counters first, then the join, the photo row and finally the file on
            // the device. The method returns true once that call returns.
            PhotoDBAccess.ExecuteInTransaction(() =>
            {
                // The first CameraRoll album is the fallback when no custom album matches the
                // photo's AlbumNr.
                var baseAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                
                var albumNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(albumNumber != null));
                // The photo's AlbumNr is compared to the custom albums' ParentAlbumNr, as upload
                // set it. If nothing matches, the camera roll album is used.
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : null));
                var usedAlbum = (PhotoAlbum)(customAlbum ?? baseAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders(customAlbum != null ? customAlbum.Title : CameraAlbumTitle));
                if (usedAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(usedAlbum.AssetKey));
                    
                    // Each counter raised on upload is lowered by one here; a Quicktime item
                    // lowers CachedVideoCount instead of CachedPhotoCount.
                    usedAlbum.Z_Opt--;
                    usedAlbum.AssetKey = usedAlbum.AssetKey - 1;
                    usedAlbum.CachedCount--;
                    if (photoToDelete.Type == PhotoMediaType.Quicktime)
                    {
                        usedAlbum.CachedVideoCount--;
                    }
                    else
                    {
                        usedAlbum.CachedPhotoCount--;
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    usedAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(usedAlbum.AssetKey));
                }

                // Same lookups by name as in TryCreatePhotoObject; each counter that is present is
                // lowered by one and saved.
                var genericAssetNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAssetNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAssetNumber.LastPhotoNumber));
                    genericAssetNumber.LastPhotoNumber--;

                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAssetNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAssetNumber.LastPhotoNumber));
                }

                var additionalAssetAttributesNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributesNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributesNumber.LastPhotoNumber));
                    additionalAssetAttributesNumber.LastPhotoNumber--;


                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributesNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributesNumber.LastPhotoNumber));
                }

                // Example: a photo with Id 200 and no Album, deleted with a used album of Id 42,
                // looks up the join (200, 42); with no used album it looks up (200, 1).
                uint? albumId = null;
                if (photoToDelete.Album != null)
                {
                    albumId = photoToDelete.Album.Id;
                }
                // The join is looked up by the photo's own album Id when it has one; otherwise the
                // used album's Id or 1 is used, as upload stores it. A join that is not found
                // is simply skipped.
                var photoAlbumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id.GetValueOrDefault(), (uint)((albumId == null ? (usedAlbum != null ? usedAlbum.Id ?? 1 : 1) : (uint?)albumId).GetValueOrDefault()));
                if (photoAlbumJoin != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                    photoAlbumJoin.Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
                // The photo row is destroyed after its join, and the device file path is then read
                // from the photo's FilePathInfo.
                photoToDelete.Destroy();
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
            });
            // Cached Photos, album lists and dictionaries are not updated here; a LoadPhotos with
            // reload rebuilds them without the deleted photo.
            return true;
        }
    }
}
