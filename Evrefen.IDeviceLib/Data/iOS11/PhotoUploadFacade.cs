/*
 * Reads a device photo database into albums and photos, and adds or removes single photo records
 * in it. LoadPhotos fills three lookups: extra attributes by id, album joins by photo id and
 * albums by id. It then puts each photo into album Photos lists, using the album array from
 * LoadAlbums, which puts three built-in albums before the database ones. TryCreatePhotoObject
 * writes a photo, its extra-attribute row, album and counter updates and a join row, and returns a
 * code for the stage it reached. Delete reverses the counters and removes the join, the photo row
 * and the file inside one transaction. The cached arrays are shared state that ClearCache empties;
 * GetPhotoAlbum, creation and deletion read what LoadPhotos loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Evrefen.IDeviceLib.Data.iOS12;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS11
{
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {
        /// <summary>
        /// Builds its data access from a local copy of the photo database through
        /// Manager.ConfigureForSQLite, so every read and write below goes to that file.
        /// </summary>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath) : base(device, Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false)) {}

        /// <summary>
        /// Uses a data access supplied by the caller, for example one already opened on the same
        /// database.
        /// </summary>
        public PhotoUploadFacade(Device device, IDataAccess dataAccess) : base(device, dataAccess) {}

        /// <summary>
        /// Load photos from device
        /// </summary>
        /// <param name="reload">Force request for new data</param>
        /// <returns>Array of all photos on device</returns>
        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadPhotos reload: {reload}");

            // An empty Photos array always causes a database read, even when reload is false, so a
            // device with no photos is read again on every call.
            if (!reload && Photos.Length != 0)
                return Photos;

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
            var loadedPhotos = Photo.Deserialize(PhotoDBAccess);
            var loadedPhotoAdditionals = PhotoAdditional.Deserialize(PhotoDBAccess);
            _additionalDict.Clear();
            foreach (var photoAdditional in loadedPhotoAdditionals)
            {
                // Rows without an Id can't be matched to a photo and are skipped; for duplicate
                // Ids the first row is kept.
                if (photoAdditional.Id == null) continue;
                if (!_additionalDict.ContainsKey(photoAdditional.Id.Value))
                    _additionalDict.Add(photoAdditional.Id.Value, photoAdditional);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");

            // With reload false this may return the joins cached by an earlier call and not read
            // them again.
            var loadedPhotoJoins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach (var photoJoin in loadedPhotoJoins)
            {
                // A photo can sit in several albums, so joins are grouped into a list per PhotoId.
                if (!_photoJoinDict.ContainsKey(photoJoin.PhotoId))
                    _photoJoinDict.Add(photoJoin.PhotoId, new List<IPhotoAlbumJoin>());

                _photoJoinDict[photoJoin.PhotoId].Add(photoJoin);
            }

            var loadedAlbums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach (var album in loadedAlbums)
            {
                // An album without an Id is stored under key 0; the built-in all-photos album has
                // no Id and lands there. For duplicate Ids the earlier album in the array wins, so
                // the built-in albums at indexes 0 to 2 take precedence over database albums with
                // the same Id.
                if (!_photoAlbumDict.ContainsKey(album.Id ?? default(uint)))
                    _photoAlbumDict.Add(album.Id ?? default(uint), album);
            }

            // LoadAlbums(false) returns the array just built at the call above, which always holds
            // the three built-in albums, so these First calls find them. Because the built-ins
            // come first, Id 27 and Id 9999 resolve to them even if a database album shares the
            // Id.
            var infoAlbum = LoadAlbums(false).First(pa => pa.Id == CameraAlbumId);
            var allPhotosAlbum = LoadAlbums(false).First(pa => !pa.Id.HasValue);
            var deletedAlbum = LoadAlbums(false).First(pa => pa.Id == DeletedAlbumId);
            foreach (var photo in loadedPhotos)
            {
                if (photo == null) continue;

                // When no extra-attribute row matches, TryGetValue leaves the variable null, so
                // AdditionalInfo is set to null, not left unchanged.
                _additionalDict.TryGetValue(photo.AdditionalAttributePhotoNumber, out var photoAdditional);
                photo.AdditionalInfo = photoAdditional;

                var photoBaseInfo = $"FileName:{photo.FileName};Type:{photo.Type}:CaptureTime:{photo.CaptureTime};Size:{photo.Size};IsDeleted:{photo.IsDeleted}";
                if (photo.FilePathInfo != null)
                    Trace.WriteLine(null, TraceLevel.Verbose, $"{photoBaseInfo};FullFilePath:{photo.FilePathInfo.FullFilePath}");
                else
                    Trace.WriteLine(null, TraceLevel.Verbose, $"{photoBaseInfo};FilePathInfo is null");

                // A photo with an empty or whitespace file name is logged but is put in no album
                // and is left out of the returned array.
                if (photo.FileName.IsNullOrTrimmedEmpty())
                    continue;

                List<IPhotoAlbumJoin> photoJoins;

                // A deleted photo gets a join to the deleted album that exists only in memory; it
                // is never serialized. Adding it to the dictionary lets GetPhotoAlbum find the
                // deleted album for this photo later.
                if (photo.IsDeleted)
                {
                    var createdJoin = new PhotoAlbumJoin(PhotoDBAccess) { AlbumId = deletedAlbum.Id.Value, PhotoId = photo.Id.Value };

                    if (!_photoJoinDict.TryGetValue(photo.Id ?? default(uint), out photoJoins))
                        _photoJoinDict.Add(photo.Id.Value, new List<IPhotoAlbumJoin> { createdJoin });
                    else
                        photoJoins.Add(createdJoin);
                }

                if (_photoJoinDict.TryGetValue(photo.Id ?? default(uint), out photoJoins))
                {
                    // A deleted photo is limited to its deleted-album joins, so it shows up only
                    // in the deleted album and not in the albums it was in before.
                    if (photo.IsDeleted)
                        photoJoins = photoJoins.Where(j => j.AlbumId == deletedAlbum.Id.Value).ToList();

                    foreach (var photoJoin in photoJoins)
                    {
                        // Joins that point to an album not loaded are skipped, so a photo can end
                        // up in no named album and only in the all-photos album.
                        if (!_photoAlbumDict.TryGetValue(photoJoin.AlbumId, out var album)) continue;
                        album.Photos.Add(photo);
                    }
                }
                else
                {
                    // A photo with no joins at all goes to the camera album. For example, a photo
                    // with joins to albums 5 and 6 goes into both of those and into all-photos,
                    // while one with no joins goes into the camera album and all-photos.
                    infoAlbum.Photos.Add(photo);
                }
                // Every photo that gets this far goes into the all-photos album, and the result is
                // a copy of that list. The result's order is the order of the loaded rows.
                allPhotosAlbum.Photos.Add(photo);
            }

            var loadedPhotoArr = new IPhoto[allPhotosAlbum.Photos.Count];
            allPhotosAlbum.Photos.CopyTo(loadedPhotoArr, 0);
            Photos = loadedPhotoArr;

            return loadedPhotoArr;
        }

        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadAlbums reload: {reload}");

            // Returns the cached array itself, not a copy, so ClearCache's Array.Clear also
            // empties arrays that callers still hold.
            if (!reload && Albums.Length != 0)
                return Albums;

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");

            var deserializedAlbums = PhotoAlbum.Deserialize(PhotoDBAccess);

            // Three extra slots hold the built-in albums at indexes 0 to 2. For example, 4
            // database albums give an array of length 7, with the database albums at indexes 3 to
            // 6.
            _cachedPhotoAlbums = new IPhotoAlbum[deserializedAlbums.Length + 3];

            // The all-photos album is given no Id; LoadPhotos finds it by that missing Id.
            IPhotoAlbum allPhotosAlbum = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = allPhotosAlbum;

            IPhotoAlbum infoAlbum = new PhotoAlbum(PhotoDBAccess) { Id = CameraAlbumId, Title = CameraAlbumTitle };
            _cachedPhotoAlbums[1] = infoAlbum;

            IPhotoAlbum deletedAlbum = new PhotoAlbum(PhotoDBAccess) { Id = DeletedAlbumId, Title = DeletedAlbumTitle };
            _cachedPhotoAlbums[2] = deletedAlbum;

            deserializedAlbums.CopyTo(_cachedPhotoAlbums, 3);

            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");

            return _cachedPhotoAlbums;
        }

        /// <summary>
        /// Create insatnce of ipod photo object and serialize it
        /// </summary>
        /// <param name="sourceFile">Source file path</param>
        /// <param name="newFileName">New file name</param>
        /// <param name="filePathOnDevice"></param>
        /// <returns><see cref="PhotoObjectCreationError"/></returns>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            // error records the stage reached. The catch blocks keep a stage value that is already
            // set and only replace None with UnknownException, so the caller learns how far the
            // writes got.
            var error = PhotoObjectCreationError.None;
            filePathOnDevice = null;

            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
                int height;
                int width;
                // The image is opened only to read its size and is disposed at once, before any
                // database write.
                using (var image = Image.FromFile(sourceFile))
                {
                    height = image.Height;
                    width = image.Width;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");

                Trace.WriteLine(null, TraceLevel.Verbose, $"Orientation: {PhotoMediaOrientation.Exactly}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Height: {height}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Width: {width}");

                // Albums is cast entry by entry to PhotoAlbum. If LoadAlbums has not run since the
                // last ClearCache, Albums is empty and both album lookups give null.
                var infoAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

                var nextPhotoNumber = GetNextPhotoNumber();
                // The folder number is 100 plus the next photo number divided by 9999 and rounded
                // down. For example, 500 gives DCIM/100APPLE and 12345 gives 1.23, rounded down to
                // 1, so DCIM/101APPLE.
                var directoryForUpload = $"DCIM/{100 + Math.Floor(nextPhotoNumber / 9999d)}APPLE";
                Trace.WriteLine(null, TraceLevel.Verbose, $"Path on device: {directoryForUpload}");

                // This counter entry is only logged; nothing else in the method uses it.
                var photoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, $"Album in photonumbers found: {photoNumber != null}");

                // The first custom album found is used, whatever its title. Only when there is
                // none does the photo go to the camera-roll album.
                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album in photoalbums found: {customAlbum != null}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album title: {customAlbum?.Title}");

                var usedAlbum = (PhotoAlbum)(customAlbum ?? infoAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Used album: {(customAlbum != null ? customAlbum.Title : CameraAlbumTitle)}");

                var newPhoto = new Photo(PhotoDBAccess)
                {
                    Directory = directoryForUpload,
                    FileName = newFileName,
                    Size = new Size(width, height),
                    Orientation = PhotoMediaOrientation.Exactly,
                    CaptureTime = DateTime.UtcNow,
                    Type = PhotoMediaType.Jpeg,
                    AlbumNr = usedAlbum?.ParentAlbumNr ?? DefaultAlbumNr,
                };

                newPhoto.UUID = Guid.NewGuid().ToString();
                newPhoto.SortToken = GetNextPhotoSortToken();

                // The device path differs by access mode. For example, a jailbroken device gives
                // /var/mobile/Media/DCIM/100APPLE/name.jpg, and any other device gives
                // /DCIM/100APPLE/name.jpg.
                filePathOnDevice = Device.IsJailbreak ? $"/var/mobile/Media/{directoryForUpload}/{newFileName}" : $"/{directoryForUpload}/{newFileName}";


                error = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
                // The first Serialize is expected to assign the row Id. A null Id stops the method
                // before any related row is written, though filePathOnDevice has already been set.
                newPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");

                Trace.WriteLine(null, TraceLevel.Verbose, $"New photo id is {newPhoto.Id}");
                if (newPhoto.Id == null)
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;

                var fileInfo = new FileInfo(sourceFile);

                // The extra-attribute row needs the photo Id, so it can only be built after the
                // first photo write.
                var newCreatedAdditionalPhoto = new PhotoAdditional(PhotoDBAccess)
                {
                    OriginalHeight = newPhoto.Height,
                    OriginalWidth = newPhoto.Width,
                    Orientation = newPhoto.Orientation,
                    FileSize = (ulong)fileInfo.Length,
                    FileName = newPhoto.FileName,
                    Directory = newPhoto.Directory,
                    AlbumNr = usedAlbum?.ParentAlbumNr ?? DefaultAlbumNr,
                    AlbumAssetId = 1,
                    PhotoId = newPhoto.Id.Value,
                };

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
                newCreatedAdditionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");

                Trace.WriteLine(null, TraceLevel.Verbose, $"New additional photo id {newCreatedAdditionalPhoto.Id}");

                // The photo then points back to the new extra-attribute row, with 1 used if that
                // row got no Id. A second photo write stores this link, and the two rows are
                // written twice to close the cycle.
                newPhoto.AdditionalAttributePhotoNumber = newCreatedAdditionalPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, $"AdditionalAttributePhotoNumber: {newPhoto.AdditionalAttributePhotoNumber}");

                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
                newPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");

                // Update Photo ID (for New PhotoAdditional)
                newCreatedAdditionalPhoto.PhotoId = newPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, $"PhotoId: {newCreatedAdditionalPhoto.PhotoId}");
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                newCreatedAdditionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");

                // From here on, failures report the extras stage, since the photo and its
                // attribute rows already exist.
                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                // AssetKey serves as the album's photo count and goes up by one for the new photo,
                // along with Z_Opt and the cached counts. Delete decrements the same fields.
                if (usedAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos before {usedAlbum.AssetKey}");
                    // These updates are written at once with Serialize; Delete applies the
                    // opposite updates.
                    usedAlbum.Z_Opt++;
                    usedAlbum.AssetKey++;
                    usedAlbum.CachedCount++;
                    usedAlbum.CachedPhotoCount++;

                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    usedAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos after {usedAlbum.AssetKey}");
                }

                // Each counter row is matched by name, ignoring case. A missing row is skipped,
                // not created.
                var genericAssetNumberPhoto =
                    PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAssetNumberPhoto != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"GenericAsset number before {genericAssetNumberPhoto.LastPhotoNumber}");
                    genericAssetNumberPhoto.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAssetNumberPhoto.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"GenericAsset number after {genericAssetNumberPhoto.LastPhotoNumber}");
                }


                var additionalAssetNumberPhoto = PhotoNumbers.FirstOrDefault(p =>
                                                                          string.Equals(p.Name, "AdditionalAssetAttributes",
                                                                                        StringComparison.InvariantCultureIgnoreCase));

                if (additionalAssetNumberPhoto != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"AdditionalAssetAttributes number before {additionalAssetNumberPhoto.LastPhotoNumber}");
                    additionalAssetNumberPhoto.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetNumberPhoto.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"AdditionalAssetAttributes number after {additionalAssetNumberPhoto.LastPhotoNumber}");
                }

                // The writes run one after another with no transaction, so rows written before an
                // exception stay in the database, and the returned code names the stage reached.
                error = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                // The join is added with Insert, and AlbumId falls back to 1 when no album was
                // found. Delete looks up the join with this same fallback.
                var photoAlbumJoin = new PhotoAlbumJoin(PhotoDBAccess)
                {
                    PhotoId = newPhoto.Id ?? 1,
                    AlbumId = usedAlbum?.Id ?? 1,
                    Photo_FOK = null
                };

                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                photoAlbumJoin.Insert();
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");

                // None is returned only when every write above has finished.
                error = PhotoObjectCreationError.None;
            }
            catch (DBException dbEx)
            {
                Trace.WriteLine(null, TraceLevel.Error, dbEx, "Error on serialize photo");
                // Database errors and all other exceptions are handled the same way: they are
                // logged, and the stage code is kept.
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

        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            // This depends on the dictionaries that LoadPhotos filled, so it returns null before
            // the first LoadPhotos call. A photo without an Id is looked up under key 0.
            if (_photoJoinDict.TryGetValue(photo.Id ?? default(uint), out var photoJoins))
            {
                // A deleted photo only matches the deleted album, in line with how LoadPhotos
                // placed it.
                if (photo.IsDeleted)
                    photoJoins = photoJoins.Where(j => j.AlbumId == DeletedAlbumId).ToList();

                foreach (var photoJoin in photoJoins)
                {
                    // The first join whose album is loaded decides the result, so for a photo in
                    // several albums the join order picks the one returned.
                    if (_photoAlbumDict.TryGetValue(photoJoin.AlbumId, out var album))
                    {
                        return album;
                    }
                }
            }

            return null;
        }

        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadPhotoJoin reload: {reload}");

            // An empty join table is read again on every call, since an empty cache can't be told
            // apart from one that was never loaded.
            if (!reload && PhotoAlbumJoins.Length != 0)
                return PhotoAlbumJoins;

            var deserializedPhotoAlbumJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
            // The joins are copied into a new array typed as the interface, which becomes the
            // cache.
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[deserializedPhotoAlbumJoins.Length];
            deserializedPhotoAlbumJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

            return _cachedPhotoAlbumJoins;
        }

        internal override void ClearCache()
        {
            // Array.Clear nulls the entries of the same array instances that earlier Load calls
            // returned, then the fields are reset. The property getters then give empty arrays,
            // and the next Load calls read the database again.
            if (_cachedPhotoAlbumJoins != null)
                Array.Clear(_cachedPhotoAlbumJoins, 0, _cachedPhotoAlbumJoins.Length);
            _cachedPhotoAlbumJoins = null;

            if (_cachedPhotoAlbums != null)
                Array.Clear(_cachedPhotoAlbums, 0, _cachedPhotoAlbums.Length);
            _cachedPhotoAlbums = null;

            // The dictionaries and Photos are not reset here; LoadPhotos clears the dictionaries
            // and sets Photos again on its next read.
            if (_photoNumbers != null)
                Array.Clear(_photoNumbers, 0, _photoNumbers.Length);
            _photoNumbers = null;
        }

        /// <summary>
        /// Return next photo sort token for iPod database (Get Max + 10)
        /// </summary>
        /// <returns>Rounded max SortToken property of photo objects + 10</returns>
        protected internal decimal GetNextPhotoSortToken()
        {
            // An empty Photos array gives 0. Otherwise the result is the highest SortToken plus
            // 10, rounded with halves away from zero. For example, 123.4 gives 133 and 12.5 gives
            // 23.
            var photoWithMaxSortToken = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if (photoWithMaxSortToken == null)
                return decimal.Zero;

            return Math.Round(photoWithMaxSortToken.SortToken + new decimal(10), 0, MidpointRounding.AwayFromZero);
        }

        protected internal override bool Delete(IPhoto photo)
        {
            // Anything that isn't a Photo is rejected with false before any database work.
            if (photo == null || !(photo is Photo)) return false;

            // Albums and counters must be loaded for the lookups below. They are read from the
            // database again when ClearCache emptied them.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);

            var photoToDelete = (Photo)photo;
            // All database changes for the deletion happen inside this local function, which
            // ExecuteInTransaction runs below.
            void ActionDelete()
                {
                // The album is picked by matching the photo's AlbumNr against the custom albums'
                // ParentAlbumNr, as creation set it, and falls back to the camera roll.
                var infoAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);

                // This counter entry is only logged, just as during creation.
                var photoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, $"Album in photonumbers found: {photoNumber != null}");

                var customAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album in photoalbums found: {customAlbum != null}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album title: {customAlbum?.Title}");

                var usedAlbum = (PhotoAlbum)(customAlbum ?? infoAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Used album: {(customAlbum != null ? customAlbum.Title : CameraAlbumTitle)}");


                if (usedAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos before {usedAlbum.AssetKey}");
                    // These updates mirror the increments made at creation. Here a Quicktime item
                    // lowers the video count, while any other type lowers the photo count.
                    usedAlbum.Z_Opt--;
                    usedAlbum.AssetKey--;
                    usedAlbum.CachedCount--;
                    if (photoToDelete.Type == PhotoMediaType.Quicktime)
                        usedAlbum.CachedVideoCount--;
                    else
                        usedAlbum.CachedPhotoCount--;

                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    usedAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos after {usedAlbum.AssetKey}");
                }

                // The shared counters are lowered by one each if they exist, reversing the
                // increments made at creation.
                var genericAssetNumberPhoto =
                    PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (genericAssetNumberPhoto != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"GenericAsset number before {genericAssetNumberPhoto.LastPhotoNumber}");
                    genericAssetNumberPhoto.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    genericAssetNumberPhoto.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"GenericAsset number after {genericAssetNumberPhoto.LastPhotoNumber}");
                }

                var additionalAssetNumberPhoto = PhotoNumbers.FirstOrDefault(p =>
                                                                                 string.Equals(p.Name, "AdditionalAssetAttributes",
                                                                                               StringComparison.InvariantCultureIgnoreCase));

                if (additionalAssetNumberPhoto != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"AdditionalAssetAttributes number before {additionalAssetNumberPhoto.LastPhotoNumber}");
                    additionalAssetNumberPhoto.LastPhotoNumber--;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetNumberPhoto.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"AdditionalAssetAttributes number after {additionalAssetNumberPhoto.LastPhotoNumber}");
                }

                // Album is read from the photo object as it was loaded.
                uint? albumIdOfPhoto = null;
                if (photoToDelete.Album != null)
                    albumIdOfPhoto = photoToDelete.Album.Id;

                // The join is looked up by the photo's loaded album first, then by the used
                // album's Id, then by 1, as creation stores it. If no row matches, nothing is
                // destroyed.
                var photoAlbumJoin = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id ?? 0,
                                                                 albumIdOfPhoto ?? usedAlbum?.Id ?? 1);
                if (photoAlbumJoin != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                    photoAlbumJoin.Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
                // The photo row is removed after its join, and the file on the device last,
                // through the FullFilePath of the photo that was passed in.
                photoToDelete.Destroy();
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");

                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
            }

            // The counter, join and photo-row changes run as one transaction through
            // ExecuteInTransaction.
            PhotoDBAccess.ExecuteInTransaction(ActionDelete);

            // true means the transaction call returned without an exception; a join that wasn't
            // found does not change the result.
            return true;
        }

        private PhotoNumber[] _photoNumbers;
        /// <summary>
        /// The getter replaces null with an empty array, so callers never get null. An empty array
        /// means the counters haven't been loaded since the last ClearCache.
        /// </summary>
        private PhotoNumber[] PhotoNumbers => _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]);

        private IPhotoAlbum[] _cachedPhotoAlbums;

        /// <summary>
        /// It never returns null. After ClearCache it is empty, which is the sign Delete uses to
        /// reload.
        /// </summary>
        private IPhotoAlbum[] Albums => _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]);

        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;
        private IPhotoAlbumJoin[] PhotoAlbumJoins => _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]);

        /// <summary>
        /// Extra-attribute rows by their Id, rebuilt by each LoadPhotos read and used to fill
        /// AdditionalInfo.
        /// </summary>
        private readonly Dictionary<uint, PhotoAdditional> _additionalDict =
            new Dictionary<uint, PhotoAdditional>();

        /// <summary>
        /// Joins grouped by photo Id, including the in-memory deleted-album joins added by
        /// LoadPhotos.
        /// </summary>
        private readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict =
            new Dictionary<uint, List<IPhotoAlbumJoin>>();

        /// <summary>
        /// Albums by Id, with the album that has no Id stored under 0.
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict =
            new Dictionary<uint, IPhotoAlbum>();

        /// <summary>
        /// AlbumNr written for a new photo when no custom or camera-roll album is found.
        /// </summary>
        private const int DefaultAlbumNr = 15;

        /// <summary>
        /// Id of the built-in camera album; LoadPhotos puts photos without any join into it.
        /// </summary>
        private const uint CameraAlbumId = 27;

        /// <summary>
        /// Id of the built-in deleted album. LoadPhotos links deleted photos to it, and
        /// GetPhotoAlbum limits deleted photos to it.
        /// </summary>
        private const uint DeletedAlbumId = 9999;
    }
}
