/*
 * Reads and writes the photo library database of a device. It loads photos, albums,
 * album-membership joins and named counters into arrays cached on the instance, and links each
 * photo to its albums through two dictionaries. It also adds or removes a single photo. LoadPhotos
 * drives the loading: it fills the counter array, calls LoadPhotoJoin and LoadAlbums, then indexes
 * joins by photo Id and albums by album Id for GetPhotoAlbum. TryCreatePhotoObject writes a photo
 * row, its additional row, album and named counters and a join row, in that order. Delete undoes
 * those changes inside a database transaction and removes the file from the device.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {
        /// <summary>
        /// Named counter rows loaded only by LoadPhotos; the create and delete paths find entries
        /// by case-insensitive name and adjust LastPhotoNumber.
        /// </summary>
        private PhotoNumber[] _photoNumbers;
        /// <summary>
        /// Albums cached by LoadAlbums, with an in-memory all-photos album at index 0; null until
        /// loaded or after ClearCache.
        /// </summary>
        private IPhotoAlbum[] _cachedPhotoAlbums;
        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;
        /// <summary>
        /// Fallback AlbumNr for a new photo and its additional row when no album is chosen or the
        /// chosen album has no ParentAlbumNr.
        /// </summary>
        private const int DEFAULT_ALBUM_NR = 15;

        /// <summary>
        /// These getters store an empty array in a null field, so callers never see null, and a
        /// Length of 0 is what the Load methods treat as not loaded yet.
        /// </summary>
        private PhotoNumber[] PhotoNumbers => _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]);
        private IPhotoAlbum[] Albums => _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]);
        private IPhotoAlbumJoin[] PhotoAlbumJoins => _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]);
        /// <summary>
        /// Maps a photo Id to all its join rows, since one photo may belong to several albums;
        /// rebuilt on each full LoadPhotos.
        /// </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
        /// <summary>
        /// Maps an album Id to its album, with a null Id stored under key 0.
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        #region .ctors

        /// <summary>
        /// Builds the data access from a local copy of the SQLite photo database at the given path.
        /// </summary>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
            : base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath))
        {
        }

        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }

        #endregion

        /// <summary>
        /// Loads the photos.
        /// </summary>
        /// <returns>Photos</returns>
        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("LoadPhotos reload: {0}", reload));
            // Cached photos are returned unless reload is set or none are cached, so an empty
            // library is read again on every call.
            if (!reload && Photos.Length != 0)
            {
                return Photos;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
            Data.iOS7.Photo[] dbPhotos = Photo.Deserialize(PhotoDBAccess);
            IPhoto[] photos = new IPhoto[dbPhotos.Length];
            dbPhotos.CopyTo(photos, 0);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
            // Counters are refreshed only here, so TryCreatePhotoObject and Delete work with the
            // values from the last full load.
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");
            // Joins and albums are loaded before any photo is attached, because both dictionaries
            // must be complete first; with reload false they may come from their own caches.
            IPhotoAlbumJoin[] photoAlbumJoins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach (var photoAlbumJoin in photoAlbumJoins)
            {
                // Groups joins by photo: a photo in two albums gives one key holding two entries.
                if (!_photoJoinDict.ContainsKey(photoAlbumJoin.PhotoId))
                {
                    _photoJoinDict.Add(photoAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
                }
                _photoJoinDict[photoAlbumJoin.PhotoId].Add(photoAlbumJoin);
            }
            IPhotoAlbum[] photoAlbums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach (var photoAlbum in photoAlbums)
            {
                // Only the first album per key is kept; albums with a null Id all share key 0, so
                // only one of them is indexed.
                if (!_photoAlbumDict.ContainsKey(photoAlbum.Id ?? 0))
                {
                    _photoAlbumDict.Add(photoAlbum.Id ?? 0, photoAlbum);
                }
            }
            foreach (IPhoto photo in dbPhotos)
            {
                if (photo != null)
                {
                    var photoFileName = String.Format("FileName:{0};Type:{1}:CaptureTime:{2};Size:{3}", photo.FileName, photo.Type, photo.CaptureTime, photo.Size);
                    if (photo.FilePathInfo != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, String.Format("{0};FullFilePath:{1};Filesize:{2}", photoFileName, photo.FilePathInfo.FullFilePath, photo.FilePathInfo.Size));
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, String.Format("{0};FilePathInfo is null", photoFileName));
                    }
                    // Photos without a file name or without an Id stay in the returned array but
                    // are attached to no album.
                    if (!photo.FileName.IsNullOrTrimmedEmpty())
                    {
                        if (photo.Id != null)
                        {
                            List<IPhotoAlbumJoin> photoAlbumsJoins;
                            if (_photoJoinDict.TryGetValue(photo.Id.Value, out photoAlbumsJoins))
                            {
                                foreach (IPhotoAlbumJoin photoAlbumJoin in photoAlbumsJoins)
                                {
                                    IPhotoAlbum photoAlbum;
                                    if (_photoAlbumDict.TryGetValue(photoAlbumJoin.AlbumId, out photoAlbum))
                                    {
                                        // The photo is added to each album it joins; joins
                                        // pointing at an album missing from the dictionary are
                                        // skipped.
                                        photoAlbum.Photos.Add(photo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Photos = photos;
            return photos;
        }

        /// <summary>
        /// Loads the albums.
        /// </summary>
        /// <param name="reload">if set to <c>true</c> [reload].</param>
        /// <returns>Albums</returns>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("LoadAlbums reload: {0}", reload));
            // After any load the array holds at least the in-memory album, so a database without
            // albums is not re-read on each call.
            if (!reload && Albums.Length != 0)
            {
                return Albums;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");
            PhotoAlbum[] photoAlbums = PhotoAlbum.Deserialize(PhotoDBAccess);
            // One extra slot: three albums in the database give four entries, the all-photos album
            // at index 0 and the database albums at 1 to 3.
            _cachedPhotoAlbums = new IPhotoAlbum[photoAlbums.Length + 1];
            // Only Title is set on this album, and it is not written to the database here.
            IPhotoAlbum allAlbum = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = allAlbum;
            photoAlbums.CopyTo(_cachedPhotoAlbums, 1);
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
            List<IPhotoAlbumJoin> joins;
            // Relies on the dictionaries built by LoadPhotos; before that, or for a photo without
            // joins, the result is null. A null photo Id is looked up as 0, and with several joins
            // the first whose album is indexed wins.
            if (_photoJoinDict.TryGetValue(photo.Id ?? 0, out joins))
            {
                foreach (IPhotoAlbumJoin photoAlbumJoin in joins)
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
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("LoadPhotoJoin reload: {0}", reload));
            // Unlike LoadAlbums, an empty join table leaves the cache empty, so it is read again
            // on every call.
            if (!reload && PhotoAlbumJoins.Length != 0)
            {
                return PhotoAlbumJoins;
            }
            PhotoAlbumJoin[] joins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[joins.Length];
            joins.CopyTo(_cachedPhotoAlbumJoins, 0);
            return _cachedPhotoAlbumJoins;
        }

        internal override void ClearCache()
        {
            // Only the three arrays are dropped; the dictionaries and Photos stay, so
            // GetPhotoAlbum keeps answering from the last LoadPhotos.
            if (_cachedPhotoAlbumJoins != null)
            {
                // The arrays are emptied in place; arrays returned earlier by LoadAlbums or
                // LoadPhotoJoin are these same instances, so callers still holding them find null
                // elements.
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
        /// <returns>the status of serialization</returns>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            // result holds the stage being worked on and is set to that stage's error before it
            // starts, so an exception reports the failed stage; only a failure before the first
            // stage becomes UnknownException.
            PhotoObjectCreationError result = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
                int height;
                int width;
                // The image is opened only to read its pixel size and disposed at once; a file
                // that cannot be read as an image throws and yields UnknownException.
                using (Image image = Image.FromFile(sourceFile))
                {
                    height = image.Height;
                    width = image.Width;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Orientation: {0}", PhotoMediaOrientation.Exactly));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Height: {0}", height));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Width: {0}", width));
                //Find album nr
                IPhotoAlbum parentPhotoAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                // The directory advances every 9999 numbers: number 500 gives DCIM/100APPLE,
                // number 12000 gives 100 + floor(1.2), so DCIM/101APPLE.
                uint nextPhotoNumber = GetNextPhotoNumber();
                string dirOnDevice = String.Format(@"DCIM/{0}APPLE", 100 + Math.Floor(nextPhotoNumber / 9999d));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Path on device: {0}", dirOnDevice));
                // This lookup is only logged; its value is not used further.
                PhotoNumber photoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Album in photonumbers found: {0}", photoNumber != null));
                //Find album
                IPhotoAlbum album = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Custom album in photoalbums found: {0}", album != null));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Custom album title: {0}", album != null ? album.Title : null));
                IPhotoAlbum usedAlbum = album ?? parentPhotoAlbum;
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album: {0}", album != null ? album.Title : CameraAlbumTitle));
                // UUID is copied from the photo with the greatest file name and SortToken is
                // placed after the highest one, so both depend on Photos being loaded.
                Photo photo = new Photo(PhotoDBAccess)
                {
                    Directory = dirOnDevice,
                    FileName = newFileName,
                    Size = new Size(width, height),
                    Orientation = PhotoMediaOrientation.Exactly,
                    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg,
                    AlbumNr = usedAlbum == null ? DEFAULT_ALBUM_NR : ((PhotoAlbum)usedAlbum).ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                    UUID = GetLastPhotoUUID(),
                    SortToken = GetNextPhotoSortToken()
                };
                // Set before any write, so the out value is filled even when a later stage fails;
                // on a jailbroken device it is absolute under /var/mobile/Media, otherwise it
                // starts at /DCIM.
                filePathOnDevice = Device.IsJailbreak ? String.Format("/var/mobile/Media/{0}/{1}", dirOnDevice, newFileName) : String.Format("/{0}/{1}", dirOnDevice, newFileName);
                result = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("New photo id is {0}", photo.Id));
                // A missing Id after Serialize means the photo row was not stored, and nothing
                // else is written.
                if (photo.Id == null)
                {
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                }
                FileInfo fileInfo = new FileInfo(sourceFile);
                // FileSize is taken from the source file on this machine, not from the device.
                PhotoAdditional additionalPhoto = new PhotoAdditional(PhotoDBAccess)
                {
                    OriginalHeight = photo.Height,
                    OriginalWidth = photo.Width,
                    Orientation = photo.Orientation,
                    FileSize = (ulong)fileInfo.Length,
                    FileName = photo.FileName,
                    Directory = photo.Directory,
                    AlbumNr = usedAlbum != null ? ((PhotoAlbum)usedAlbum).ParentAlbumNr ?? DEFAULT_ALBUM_NR : DEFAULT_ALBUM_NR,
                    AlbumAssetId = 1,
                    PhotoId = photo.Id.Value
                };
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
                additionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("New additional photo id {0}", additionalPhoto.Id));
                // The photo and its additional row point at each other, but each Id exists only
                // after a first Serialize, so both are saved, linked and saved again; 1 stands in
                // where an Id is still missing.
                photo.AdditionalAttributePhotoNumber = additionalPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("AdditionalAttributePhotoNumber: {0}", photo.AdditionalAttributePhotoNumber));
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
                photo.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");
                additionalPhoto.PhotoId = photo.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("PhotoId: {0}", additionalPhoto.PhotoId));
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                additionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");
                // From here a failure reports ErrorOnPhotoExtrasSerialize; the two photo rows
                // already written stay in the database, as these writes are not wrapped in a
                // transaction.
                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                if (usedAlbum != null)
                {
                    // AssetKey, Z_Opt and the cached counts are raised by one for each added
                    // photo. Delete lowers them by one, so the two must stay symmetric.
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album number of photos before {0}", ((PhotoAlbum)usedAlbum).AssetKey));
                    ((PhotoAlbum)usedAlbum).AssetKey = ((PhotoAlbum)usedAlbum).AssetKey + 1;
                    ((PhotoAlbum)usedAlbum).Z_Opt++;
                    ((PhotoAlbum)usedAlbum).CachedCount++;
                    ((PhotoAlbum)usedAlbum).CachedPhotoCount++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    ((PhotoAlbum)usedAlbum).Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album number of photos after {0}", ((PhotoAlbum)usedAlbum).AssetKey));
                }
                // Each named counter is raised only when its row exists; Delete lowers the same
                // two.
                PhotoNumber generalPhotoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (generalPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("GenericAsset number before {0}", generalPhotoNumber.LastPhotoNumber));
                    generalPhotoNumber.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    generalPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("GenericAsset number after {0}", generalPhotoNumber.LastPhotoNumber));
                }
                PhotoNumber additinalAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additinalAssetPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("AdditionalAssetAttributes number before {0}", additinalAssetPhotoNumber.LastPhotoNumber));
                    additinalAssetPhotoNumber.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additinalAssetPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("AdditionalAssetAttributes number after {0}", additinalAssetPhotoNumber.LastPhotoNumber));
                }
                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                // The join links the photo to the used album, or to album Id 1 when there is none.
                PhotoAlbumJoin photoGroupAssetJoin = new PhotoAlbumJoin(PhotoDBAccess)
                {
                    PhotoId = photo.Id ?? 1,
                    AlbumId = usedAlbum?.Id ?? 1,
                    Photo_FOK = null,
                };
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                photoGroupAssetJoin.Insert();
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                result = PhotoObjectCreationError.None;
            }
            catch (DBException dbEx)
            {
                // Both handlers keep a stage value already set; they differ only in the logged
                // message.
                Trace.WriteLine(null, TraceLevel.Error, dbEx, "Error on serialize photo");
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

        protected internal byte[] GetLastPhotoUUID()
        {
            // Takes the photo whose file name sorts last under the default string comparer; Cast
            // requires every cached photo to be a Photo, and no photos gives an empty UUID.
            Photo lastPhoto = Photos.Cast<Photo>().OrderByDescending(p => p.FileName).FirstOrDefault();
            return lastPhoto == null ? new byte[0] : lastPhoto.UUID;
        }

        protected internal decimal GetNextPhotoSortToken()
        {
            Photo lastPhoto = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            // Example: a highest SortToken of 1234.5 gives 1244.5, rounded away from zero to 1245;
            // with no photos the token is 0.
            return lastPhoto == null ? 0m : Math.Round(lastPhoto.SortToken + 10m, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Deletes the specified photo.
        /// </summary>
        /// <param name="photo">The photo.</param>
        /// <returns>Status if deleted</returns>
        protected internal override bool Delete(IPhoto photo)
        {
            // Only the Photo type carries the fields used below, so other IPhoto values are
            // refused with false.
            if (photo == null || !(photo is Photo))
            {
                return false;
            }
            // Forces a full reload when albums or counters are missing; otherwise LoadPhotos may
            // return early and the existing arrays are used.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
            Photo photoToDelete = (Photo)photo;
            // All row changes and the file removal run inside one ExecuteInTransaction call, and
            // the method returns true whenever that call returns.
            PhotoDBAccess.ExecuteInTransaction(() => {
                IPhotoAlbum parentPhotoAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                PhotoNumber photoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Album in photonumbers found: {0}", photoNumber != null));
                //Find album: on upload AlbumNr was set from the custom album's ParentAlbumNr
                IPhotoAlbum album = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Custom album in photoalbums found: {0}", album != null));
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Custom album title: {0}", album != null ? album.Title : null));
                IPhotoAlbum usedAlbum = album ?? parentPhotoAlbum;
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album: {0}", album != null ? album.Title : CameraAlbumTitle));
                if (usedAlbum != null)
                {
                    // Counts as a photo when Duration is DateTime.MinValue or the additional
                    // Duration is 0, otherwise as a video; upload itself only raises
                    // CachedPhotoCount.
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album number of photos before {0}", ((PhotoAlbum)usedAlbum).AssetKey));
                    ((PhotoAlbum)usedAlbum).Z_Opt--;
                    ((PhotoAlbum)usedAlbum).AssetKey = ((PhotoAlbum)usedAlbum).AssetKey - 1;
                    ((PhotoAlbum)usedAlbum).CachedCount--;
                    //Videos?
                    if (photoToDelete.Duration == DateTime.MinValue || photoToDelete.AdditionalInfo.Duration== 0)
                    {
                        ((PhotoAlbum)usedAlbum).CachedPhotoCount--;
                    }
                    else
                    {
                        ((PhotoAlbum)usedAlbum).CachedVideoCount--;
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    ((PhotoAlbum)usedAlbum).Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Used album number of photos after {0}", ((PhotoAlbum)usedAlbum).AssetKey));
                }
                // Lowered only when the row exists, matching the increments at upload.
                PhotoNumber generalPhotoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (generalPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("GenericAsset number before {0}", generalPhotoNumber.LastPhotoNumber));
                    generalPhotoNumber.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    generalPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("GenericAsset number after {0}", generalPhotoNumber.LastPhotoNumber));
                }
                PhotoNumber additinalAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => String.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additinalAssetPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("AdditionalAssetAttributes number before {0}", additinalAssetPhotoNumber.LastPhotoNumber));
                    additinalAssetPhotoNumber.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additinalAssetPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("AdditionalAssetAttributes number after {0}", additinalAssetPhotoNumber.LastPhotoNumber));
                }
                // The join is searched under the photo's own album if it has one. Otherwise the
                // used album's Id, or 1 without one, as at upload.
                var currentalbumId = (uint?)null;
                if (photoToDelete.Album != null)
                {
                    currentalbumId = photoToDelete.Album.Id;
                }
                // A photo without an Id is looked up under 0; when no join is found the delete
                // goes on without one.
                var photoAlbumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id ?? 0u, currentalbumId ?? usedAlbum?.Id ?? 1);
                if (photoAlbumJoin != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                    photoAlbumJoin.Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
                // The row goes after its join, and the file removal comes last, so it runs only
                // when every row change before it has completed without throwing.
                photoToDelete.Destroy();
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");
                // The device path comes from the photo's FilePathInfo, not from the path built at
                // upload.
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
                //Remove photo on device (file)
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
            });
            return true;
        }
    }
}
