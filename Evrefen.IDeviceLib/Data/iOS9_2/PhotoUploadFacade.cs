/*
 * Reads a device photo database into arrays and lookup tables, links photos to their albums, and
 * adds or removes the rows for a single photo. LoadPhotos is the entry point for reads: it fills
 * the additional-info, photo-number, join and album caches, then attaches each photo to its albums
 * through two dictionaries. Upload and delete depend on those caches, because both pick an album
 * and adjust the same album and asset counters, in opposite directions. ClearCache empties the
 * array caches so that the next load reads the tables again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;

using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS9_2 {
    internal class PhotoUploadFacade : PhotoUploadBaseFacade {
        /// <summary>
        /// Keyed by each PhotoAdditional row's own Id; photos find their entry through
        /// AdditionalAttributePhotoNumber. Rows without an Id are left out, and for a duplicate Id
        /// the first row is kept.
        /// </summary>
        private readonly Dictionary<uint, PhotoAdditional> _additionalDict = new Dictionary<uint, PhotoAdditional>();
        /// <summary>
        /// Keyed by photo id. Each value holds every join row for that photo, because one photo may
        /// belong to several albums.
        /// </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
        /// <summary>
        /// Keyed by album Id, with a missing Id stored as 0; for duplicate keys only the first
        /// album is kept.
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        /// <summary>
        /// Stays null until first read or load; ClearCache sets it back to null.
        /// </summary>
        private PhotoNumber[] _photoNumbers = null;
        private PhotoNumber[] PhotoNumbers
        {
            // Never returns null; an empty array is what the reload checks treat as not loaded
            // yet.
            get { return _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]); }
        }
        private IPhotoAlbum[] _cachedPhotoAlbums = null;

        /// <summary>
        /// Index 0 holds the synthetic all-photos album once LoadAlbums has run, so a loaded cache
        /// always has at least one entry.
        /// </summary>
        private IPhotoAlbum[] Albums { get { return _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]); } }

        #region [DEFAULT_ALBUM_NR]
        /// <summary>
        /// Album number used for new photo rows when neither a Custom nor a CameraRoll album is
        /// found.
        /// </summary>
        private const int DEFAULT_ALBUM_NR = 15;
        #endregion [DEFAULT_ALBUM_NR]

        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins = null;
        /// <summary>
        /// Like Albums, an empty result tells LoadPhotoJoin to read the table again.
        /// </summary>
        private IPhotoAlbumJoin[] PhotoAlbumJoins { get { return _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]); } }

        /// <summary>
        /// Builds an SQLite data access over a local copy of the photo database.
        /// </summary>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath) : 
            base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false)) {
        }

        public PhotoUploadFacade(Device device, IDataAccess dataAccess) : base(device, dataAccess) { }

        /// <summary>
        /// Returns the cached Photos unless reload is set or nothing is cached yet. Otherwise it
        /// reads photos, additional info, photo numbers, joins and albums, and rebuilds the three
        /// dictionaries before linking. Passing reload on to LoadPhotoJoin and LoadAlbums keeps
        /// their caches in step with the photos.
        /// </summary>
        protected internal override IPhoto[] LoadPhotos(bool reload = false) {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotos reload: {0}".FormatPlaceHolders(reload));
            if ((!reload) && Photos.Length > 0)
                return Photos;

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");

            Photo[] photos = Photo.Deserialize(PhotoDBAccess);

            PhotoAdditional[] additionalPhotos = PhotoAdditional.Deserialize(PhotoDBAccess);
            // The dictionary is rebuilt from scratch on each load, so rows deleted since the last
            // load do not remain in it.
            _additionalDict.Clear();
            foreach (PhotoAdditional pa in additionalPhotos) {
                if (!pa.Id.HasValue)
                    continue;
                if (!_additionalDict.ContainsKey(pa.Id.Value))
                    _additionalDict.Add(pa.Id.Value, pa);
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");

            // Builds the photo-to-joins index before the album loop below, which depends on it.
            IPhotoAlbumJoin[] photoJoins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach (IPhotoAlbumJoin join in photoJoins) {
                if (!_photoJoinDict.ContainsKey(join.PhotoId))
                    _photoJoinDict.Add(join.PhotoId, new List<IPhotoAlbumJoin>());
                _photoJoinDict[join.PhotoId].Add(join);
            }

            IPhotoAlbum[] photoAlbums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            // An album with a null Id falls under key 0, and only the first such album is kept.
            foreach (IPhotoAlbum photoAlbum in photoAlbums)
                if (!_photoAlbumDict.ContainsKey(photoAlbum.Id ?? 0))
                    _photoAlbumDict.Add(photoAlbum.Id ?? 0, photoAlbum);

            foreach (Photo p in photos) {
                if (p == null)
                    continue;
                PhotoAdditional pa;
                // When no additional row matches, TryGetValue leaves pa null, so AdditionalInfo is
                // cleared rather than left stale.
                _additionalDict.TryGetValue(p.AdditionalAttributePhotoNumber, out pa);
                p.AdditionalInfo = pa;

                // A photo with an empty or whitespace file name gets its additional info but is
                // never linked into an album.
                if (p.FileName.IsNullOrTrimmedEmpty())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "FileName of photo {0} is null".FormatPlaceHolders(p.Id));
                    continue;
                }

                string fileInfo = "FileName:{0};Type:{1}:CaptureTime:{2};Size:{3}".FormatPlaceHolders(p.FileName, p.Type, p.CaptureTime, p.Size);
                if (p.FilePathInfo != null)
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FullFilePath:{1}".FormatPlaceHolders(fileInfo, p.FilePathInfo.FullFilePath));
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "{0};FilePathInfo is null".FormatPlaceHolders(fileInfo));
                }

                // Photos without an Id or without join rows cannot be linked and are skipped here.
                // They still appear in the returned array.
                if (!p.Id.HasValue)
                    continue;
                List<IPhotoAlbumJoin> joins;
                if (!_photoJoinDict.TryGetValue(p.Id.Value, out joins))
                    continue;
                foreach (IPhotoAlbumJoin join in joins)
                {
                    IPhotoAlbum album;
                    // A join whose album is not in the dictionary is ignored. For example, a photo
                    // joined to albums 3 and 99, where only album 3 was loaded, is added to album
                    // 3's Photos only.
                    if (!_photoAlbumDict.TryGetValue(join.AlbumId, out album))
                        continue;
                    album.Photos.Add(p);
                }
            }

            // Copies into an IPhoto[] so that the Photos property holds interface-typed elements.
            // Null entries from deserialization are kept.
            IPhoto[] loadedPhotos = new IPhoto[photos.Length];
            photos.CopyTo(loadedPhotos, 0);
            Photos = loadedPhotos;
            return loadedPhotos;
        }

        /// <summary>
        /// Returns the cached albums unless reload is set or the cache is empty. The cache is never
        /// empty after a load, because slot 0 always holds the synthetic album.
        /// </summary>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false) {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadAlbums reload: {0}".FormatPlaceHolders(reload));
            if ((!reload) && Albums.Length > 0)
                return Albums;

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");

            PhotoAlbum[] albums = PhotoAlbum.Deserialize(PhotoDBAccess);

            // One extra slot is reserved so the database albums shift to index 1 and up. For
            // example, 4 rows give an array of 5.
            _cachedPhotoAlbums = new IPhotoAlbum[albums.Length + 1];

            // The all-photos album is built only in memory with its title. This method never
            // serializes it.
            IPhotoAlbum allPhotosAlbum = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = allPhotosAlbum;
            albums.CopyTo(_cachedPhotoAlbums, 1);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
        }

        /// <summary>
        /// Depends on LoadPhotos having filled both dictionaries; before that it returns null. A
        /// photo without an Id is looked up under 0. When the photo has several joins, the first
        /// one whose album is known decides the result.
        /// </summary>
        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo) {
            List<IPhotoAlbumJoin> joins;

            if (!_photoJoinDict.TryGetValue(photo.Id ?? 0, out joins))
                return null;

            foreach (IPhotoAlbumJoin join in joins)
            {
                IPhotoAlbum album;
                if (!_photoAlbumDict.TryGetValue(join.AlbumId, out album))
                    continue;
                return album;
            }
            return null;
        }

        /// <summary>
        /// Same caching rule as LoadAlbums: the table is read again only when reload is set or the
        /// cache is empty.
        /// </summary>
        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false) {
            Trace.WriteLine(null, TraceLevel.Verbose, "LoadPhotoJoin reload: {0}".FormatPlaceHolders(reload));
            if ((!reload) && PhotoAlbumJoins.Length > 0)
                return PhotoAlbumJoins;

            PhotoAlbumJoin[] photoAlbumJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);

            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[photoAlbumJoins.Length];
            photoAlbumJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

            return _cachedPhotoAlbumJoins;
        }

        /// <summary>
        /// Resets the joins, albums and photo numbers so their properties return empty arrays,
        /// which forces the next load call to read the database again. The dictionaries and the
        /// Photos cache are left as they are.
        /// </summary>
        internal override void ClearCache()
        {
            if (_cachedPhotoAlbumJoins != null)
                Array.Clear(_cachedPhotoAlbumJoins, 0, _cachedPhotoAlbumJoins.Length);
            _cachedPhotoAlbumJoins = null;

            if (_cachedPhotoAlbums != null)
                Array.Clear(_cachedPhotoAlbums, 0, _cachedPhotoAlbums.Length);
            _cachedPhotoAlbums = null;

            if (_photoNumbers != null)
                Array.Clear(_photoNumbers, 0, _photoNumbers.Length);
            _photoNumbers = null;
        }

        /// <summary>
        /// Creates the database rows for one uploaded image and reports where the file must go on
        /// the device. The error value tracks the current stage, so any exception is reported as
        /// the stage it happened in. An exception before the first serialize leaves the value at
        /// None, which the catch blocks turn into UnknownException. The method returns None only
        /// when every step completes.
        /// </summary>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile,
            ref string newFileName, out string filePathOnDevice) 
        {
            PhotoObjectCreationError error = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
                int height;
                int width;
                // The image is opened only to read its pixel size and is disposed at once. An
                // unreadable file throws here, before any row is written.
                using (Image newImage = Image.FromFile(sourceFile))
                {
                    height = newImage.Height;
                    width = newImage.Width;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");

                Trace.WriteLine(null, TraceLevel.Verbose, "Orientation: {0}".FormatPlaceHolders(PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, TraceLevel.Verbose, "Height: {0}".FormatPlaceHolders(height));
                Trace.WriteLine(null, TraceLevel.Verbose, "Width: {0}".FormatPlaceHolders(width));

                // These lookups use the Albums cache as it stands, so albums must already be
                // loaded for an album to be found. The cast holds for the synthetic album as well,
                // since it is built as a PhotoAlbum.
                IPhotoAlbum cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                uint photoNumber = GetNextPhotoNumber();
                // Folder number is 100 plus the whole number of 9999-blocks in the next photo
                // number. For example, 500 gives DCIM/100APPLE, and 12000 gives 100 +
                // floor(1.2001) = 101, so DCIM/101APPLE.
                string pathOnDevice = "DCIM/{0}APPLE".FormatPlaceHolders(100 + Math.Floor(photoNumber / 9999d));
                Trace.WriteLine(null, TraceLevel.Verbose, "Path on device: {0}".FormatPlaceHolders(pathOnDevice));
                PhotoNumber photoNumberAlbum = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(photoNumberAlbum != null));
                IPhotoAlbum customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders((customAlbum != null) ? customAlbum.Title : null));
                // The first Custom album takes precedence over the camera roll. If neither exists,
                // useAlbum is null, and the counters and join below fall back to defaults.
                PhotoAlbum useAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders((customAlbum != null) ? customAlbum.Title : CameraAlbumTitle));

                Photo photo = new Photo(PhotoDBAccess) { Directory = pathOnDevice, FileName = newFileName, Size = new Size(width, height), 
                    Orientation = PhotoMediaOrientation.Exactly, CaptureTime = DateTime.UtcNow, Type = PhotoMediaType.Jpeg };

                // The album number comes from the chosen album's ParentAlbumNr, or falls back to
                // DEFAULT_ALBUM_NR when there is no album.
                photo.AlbumNr = useAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR;
                photo.UUID = Guid.NewGuid().ToString();
                photo.SortToken = GetNextPhotoSortToken();
                // A jailbroken device gets an absolute path under /var/mobile/Media; otherwise the
                // path is rooted at the media root, such as /DCIM/100APPLE/name.
                filePathOnDevice = (Device.IsJailbreak) ? @"/var/mobile/Media/{0}/{1}".FormatPlaceHolders(pathOnDevice, newFileName) : @"/{0}/{1}".FormatPlaceHolders(pathOnDevice, newFileName);
                // From here on, a failure counts as a photo serialize error until the additional
                // row is complete.
                error = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo id is {0}".Format(photo.Id));
                // The first serialize must assign the photo an Id, because the additional row and
                // the join both point at it.
                if (!photo.Id.HasValue)
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;

                // The file size comes from the local source file, since the device copy is not
                // known here.
                FileInfo fi = new FileInfo(sourceFile);
                PhotoAdditional additionalPhoto = new PhotoAdditional(PhotoDBAccess) { OriginalHeight = photo.Height, 
                    OriginalWidth = photo.Width, Orientation = photo.Orientation, FileSize = (ulong)fi.Length,
                    FileName = photo.FileName, Directory = photo.Directory };
                additionalPhoto.AlbumNr = useAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR;
                additionalPhoto.AlbumAssetId = 1;
                additionalPhoto.PhotoId = photo.Id ?? 1;

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
                additionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo id {0}".Format(additionalPhoto.Id));
                // The two rows refer to each other, so each one is saved twice: photo first to get
                // its Id, then additional info, then the photo with the additional Id, then the
                // additional info with the final photo Id.
                photo.AdditionalAttributePhotoNumber = additionalPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAttributePhotoNumber: {0}".Format(photo.AdditionalAttributePhotoNumber));
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, $"New photo serialized 2nd =>");
                additionalPhoto.PhotoId = photo.Id ?? 1;

                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoId: {0}".Format(additionalPhoto.PhotoId));
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                additionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");

                // Later failures are reported as extras errors, because both main rows already
                // exist at this point.
                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                if (useAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(useAlbum.AssetKey));
                    // Upload raises each of these album counters by one, and Delete lowers the
                    // same counters by one, so the two methods must change together.
                    useAlbum.AssetKey += 1;
                    useAlbum.Z_Opt++;
                    useAlbum.CachedCount++;
                    useAlbum.CachedPhotoCount++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    useAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(useAlbum.AssetKey));
                }

                PhotoNumber genericAsset =
                    PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAsset != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));
                    // Each named photo-number row gets one more asset here. A missing row is
                    // skipped without error.
                    genericAsset.LastPhotoNumber += 1;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAsset.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                }

                PhotoNumber additionalAssetAttributes =
                    PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributes != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                    additionalAssetAttributes.LastPhotoNumber += 1;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributes.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                }

                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                PhotoAlbumJoin photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess);
                photoAlbumJoin.PhotoId = photo.Id ?? 1;
                // Links the new photo to the chosen album, or to album Id 1 when no album was
                // chosen or it has no Id. Insert adds a new row instead of serializing an existing
                // one.
                photoAlbumJoin.AlbumId = useAlbum?.Id ?? 1;
                photoAlbumJoin.Photo_FOK = null;
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                photoAlbumJoin.Insert();
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                error = PhotoObjectCreationError.None;
            }
            catch (DBException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Error on serialize photo");
                // Keeps the stage code when one is set, so callers can tell a failed photo row
                // from failed extras.
                if (error == PhotoObjectCreationError.None)
                    error = PhotoObjectCreationError.UnknownException;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Unknown error on creting photo");

                if (error == PhotoObjectCreationError.None)
                    error = PhotoObjectCreationError.UnknownException;
            }
            return error;
        }

        /// <summary>
        /// Returns the highest SortToken among the cached photos plus 10, rounded half away from
        /// zero. For example, 57.3 gives 67 and 57.5 gives 68. With no cached photos it returns 0.
        /// </summary>
        protected internal decimal GetNextPhotoSortToken() {
            Photo photo = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if (photo == null)
                return 0;
            return Math.Round(photo.SortToken + 10, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns false for null or non-Photo input. Otherwise it reloads data as needed and runs
        /// the removal inside one transaction.
        /// </summary>
        protected internal override bool Delete(IPhoto photo) {
            if (photo == null)
                return false;
            if (!(photo is Photo))
                return false;

            // Forces a reload when the album or photo-number cache is empty, because the counter
            // updates below need both. Otherwise LoadPhotos may return the cached photos without
            // reading.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
            Photo photoToDelete = (Photo)photo;

            PhotoDBAccess.ExecuteInTransaction((Action)(() => {

                // The album is chosen the same way as in upload, except the Custom album must also
                // match this photo's AlbumNr. Without a match, the camera roll's counters are
                // changed.
                IPhotoAlbum cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var photoNumberAlbum = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, "Album in photonumbers found: {0}".FormatPlaceHolders(photoNumberAlbum != null));
                // The photo's AlbumNr is matched against the custom albums' ParentAlbumNr, as
                // upload set AlbumNr from the first album of the Custom type.
                IPhotoAlbum customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album in photoalbums found: {0}".FormatPlaceHolders(customAlbum != null));
                Trace.WriteLine(null, TraceLevel.Verbose, "Custom album title: {0}".FormatPlaceHolders((customAlbum != null) ? customAlbum.Title : null));
                PhotoAlbum useAlbum = (PhotoAlbum)(customAlbum ?? cameraAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, "Used album: {0}".FormatPlaceHolders((customAlbum != null) ? customAlbum.Title : CameraAlbumTitle));

                if (useAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos before {0}".FormatPlaceHolders(useAlbum.AssetKey));
                    useAlbum.Z_Opt--;
                    useAlbum.AssetKey -= 1;
                    useAlbum.CachedCount--;
                    // A Quicktime item lowers the video count and anything else lowers the photo
                    // count. Upload only ever raises the photo count.
                    if (photoToDelete.Type == PhotoMediaType.Quicktime)
                        useAlbum.CachedVideoCount--;
                    else
                        useAlbum.CachedPhotoCount--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    useAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album number of photos after {0}".FormatPlaceHolders(useAlbum.AssetKey));
                }

                PhotoNumber genericAsset =
                    PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAsset != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number before {0}".Format(genericAsset.LastPhotoNumber));
                    // Reverses the increments made at upload for both named photo-number rows.
                    genericAsset.LastPhotoNumber -= 1;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAsset.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset number after {0}".Format(genericAsset.LastPhotoNumber));
                }

                PhotoNumber additionalAssetAttributes =
                    PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributes != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number before {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                    additionalAssetAttributes.LastPhotoNumber -= 1;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributes.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes number after {0}".Format(additionalAssetAttributes.LastPhotoNumber));
                }

                uint? albumNumber = null;
                if (photoToDelete.Album != null)
                    albumNumber = photoToDelete.Album.Id;
                // The link is looked up by photo id and album id. The album id comes from the
                // photo's own album, then the chosen album's Id, then 1. A missing Id
                // is passed as 0.
                PhotoAlbumJoin photoAlbumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id ?? 0, albumNumber ?? (useAlbum?.Id ?? 1));
                // A missing join row is skipped, so the photo row is still removed.
                if (photoAlbumJoin != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                    photoAlbumJoin.Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
                // The database row is destroyed before the device file is deleted, both inside the
                // transaction.
                photoToDelete.Destroy();
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");

                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
                // The path comes from the photo's FilePathInfo, not from the folder and name used
                // at upload.
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");

            }));
            return true;
        }
    }
}
