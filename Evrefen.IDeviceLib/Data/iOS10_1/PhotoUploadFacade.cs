/*
 * Reads and writes a device's photo library database. It loads photos, albums and photo-to-album
 * joins into cached arrays and lookup dictionaries, adds the rows for a newly uploaded image, and
 * deletes a photo with its rows and its file. LoadPhotos is the hub: it fills the
 * additional-attribute, join and album dictionaries and sorts each photo into albums.
 * GetPhotoAlbum reads those same dictionaries, so it returns null for every photo until LoadPhotos
 * has run. Upload and delete keep the same counters in step: the chosen album's counts and the
 * LastPhotoNumber of the GenericAsset and AdditionalAssetAttributes rows go up by one on upload
 * and down by one on delete.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Evrefen.Common;
using System.Collections.Generic;
using System.Drawing;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using System.Data;
using Evrefen.IDeviceLib.Data.iOS7;
using Trace = Evrefen.Common.Trace;
using Evrefen.IDeviceLib.Data.iOS10;

namespace Evrefen.IDeviceLib.Data.iOS10_1
{
    internal class PhotoUploadFacade
        : PhotoUploadBaseFacade
    {
        /// <summary>
        /// Counter rows from the photo number table, found by Name. TryCreatePhotoObject and Delete
        /// adjust the GenericAsset and AdditionalAssetAttributes entries.
        /// </summary>
        private PhotoNumber[] _photoNumbers;
        private IPhotoAlbum[] _cachedPhotoAlbums;
        private IPhotoAlbumJoin[] _cachedPhotoAlbumJoins;

        /// <summary>
        /// AlbumNr written for a new photo and its additional row when neither a custom album nor a
        /// camera roll album is found.
        /// </summary>
        const int DEFAULT_ALBUM_NR = 15;

        /// <summary>
        /// Each cache property turns a null field into an empty array, so callers never see null.
        /// An empty array also counts as not loaded, so the reload checks read the database again
        /// on every call while a table is empty.
        /// </summary>
        private PhotoNumber[] PhotoNumbers
        {
            get { return _photoNumbers ?? (_photoNumbers = new PhotoNumber[0]); }
        }

        /// <summary>
        /// Maps a PhotoAdditional Id to its row. Photos find their row through
        /// AdditionalAttributePhotoNumber, which upload sets to that Id. When Ids repeat, the first
        /// row wins.
        /// </summary>
        readonly Dictionary<uint, PhotoAdditional> _additionalDict = new Dictionary<uint, PhotoAdditional>();
        /// <summary>
        /// Maps a photo Id to all of its joins, plus the in-memory joins to the deleted album that
        /// LoadPhotos adds.
        /// </summary>
        readonly Dictionary<uint, List<IPhotoAlbumJoin>> _photoJoinDict = new Dictionary<uint, List<IPhotoAlbumJoin>>();
        /// <summary>
        /// Maps an album Id to its album. The album with no Id is stored under key 0, and when keys
        /// repeat, the first album wins.
        /// </summary>
        readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        private IPhotoAlbum[] Albums
        {
            get { return _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]); }
        }

        private IPhotoAlbumJoin[] PhotoAlbumJoins
        {
            get { return _cachedPhotoAlbumJoins ?? (_cachedPhotoAlbumJoins = new IPhotoAlbumJoin[0]); }
        }

        #region Contructor

        /// <summary>
        /// Builds SQLite access over the database file at the given path.
        /// </summary>
        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
            : base(device, Serialization.Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false))
        { }

        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the cached Photos unless reload is set or nothing is cached. Otherwise it
        /// rebuilds the dictionaries and hands each photo with a non-blank FileName to albums: a
        /// deleted photo to album 9999, a photo with joins to each joined album found, and a photo
        /// without joins to album 27. Every such photo also goes to the album with no Id, whose
        /// list becomes the result. Photos with a blank FileName are left out of every album and
        /// out of the result.
        /// </summary>
        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadPhotos reload: {reload}");
            if (reload == false && Photos.Length > 0)
            {
                return Photos;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
            var desPhotos = Photo.Deserialize(PhotoDBAccess);
            var photoAdditionals = PhotoAdditional.Deserialize(PhotoDBAccess);
            _additionalDict.Clear();
            foreach (var pa in photoAdditionals)
            {
                if (pa.Id.HasValue)
                {
                    if (!_additionalDict.ContainsKey(pa.Id.Value))
                    {
                        _additionalDict.Add(pa.Id.Value, pa);
                    }
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers =>");
            // Photo numbers are replaced on every rebuild, so the counters that upload and delete
            // change come from the database after a reload.
            _photoNumbers = PhotoNumber.Deserialize(PhotoDBAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo numbers <=");
            // Joins and albums are read with the same reload flag, so they stay in step with the
            // photos just read.
            var photoAlbumJoins = LoadPhotoJoin(reload);
            _photoJoinDict.Clear();
            foreach (var pAlbumJoin in photoAlbumJoins)
            {
                if (!_photoJoinDict.ContainsKey(pAlbumJoin.PhotoId))
                {
                    _photoJoinDict.Add(pAlbumJoin.PhotoId, new List<IPhotoAlbumJoin>());
                }
                _photoJoinDict[pAlbumJoin.PhotoId].Add(pAlbumJoin);
            }
            var photoAlbums = LoadAlbums(reload);
            _photoAlbumDict.Clear();
            foreach (var pAlbum in photoAlbums)
            {
                if (!_photoAlbumDict.ContainsKey(pAlbum.Id.GetValueOrDefault()))
                {
                    _photoAlbumDict.Add(pAlbum.Id.GetValueOrDefault(), pAlbum);
                }
            }
            // These are the three albums LoadAlbums always puts in slots 1, 0 and 2. The calls
            // without reload return the array just loaded, so First finds them ahead of any
            // database album with the same Id.
            var allPhotoAlbum = LoadAlbums().First(pa => pa.Id == 27);
            var photoOnlyPhotoAlbum = LoadAlbums().First(pa => pa.Id == null);
            var deletedAlbum = LoadAlbums().First(pa => pa.Id == 9999);
            foreach (var desPhoto in desPhotos)
            {
                if (desPhoto != null)
                {
                    PhotoAdditional photoAdditional;
                    // A missing entry leaves AdditionalInfo null.
                    _additionalDict.TryGetValue(desPhoto.AdditionalAttributePhotoNumber,
                                                out photoAdditional);
                    desPhoto.AdditionalInfo = photoAdditional;
                    if (!desPhoto.FileName.IsNullOrTrimmedEmpty())
                    {
                        var additionalMessage = $"FileName:{desPhoto.FileName};Type:{desPhoto.Type}:CaptureTime:{desPhoto.CaptureTime};Size:{desPhoto.Size};IsDeleted:{desPhoto.IsDeleted}";
                        if (desPhoto.FilePathInfo != null)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, $"{additionalMessage};FullFilePath:{desPhoto.FilePathInfo.FullFilePath}");
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, $"{additionalMessage};FilePathInfo is null");
                        }
                        List<IPhotoAlbumJoin> photoJoins;
                        // A deleted photo gets a join to album 9999 that exists only in memory. It
                        // is not inserted here, and the next rebuild of the dictionary drops it.
                        if (desPhoto.IsDeleted)
                        {
                            PhotoAlbumJoin theNewJoin = new PhotoAlbumJoin(PhotoDBAccess)
                            {
                                AlbumId = deletedAlbum.Id.Value,
                                PhotoId = desPhoto.Id.Value
                            };
                            if (!_photoJoinDict.TryGetValue(desPhoto.Id.GetValueOrDefault(), out photoJoins))
                            {
                                _photoJoinDict.Add(desPhoto.Id.Value, new List<IPhotoAlbumJoin> { theNewJoin });
                            }
                            else
                            {
                                photoJoins.Add(theNewJoin);
                            }
                        }
                        if (_photoJoinDict.TryGetValue(desPhoto.Id.GetValueOrDefault(), out photoJoins))
                        {
                            if (desPhoto.IsDeleted)
                            {
                                // For deleted photos all other joins are ignored, so a deleted
                                // photo appears only under album 9999 and not in its former
                                // albums.
                                photoJoins = photoJoins.Where(j => j.AlbumId == deletedAlbum.Id.Value).ToList();
                            }
                            foreach (var join in photoJoins)
                            {
                                IPhotoAlbum photoAlbum;
                                if (_photoAlbumDict.TryGetValue(join.AlbumId, out photoAlbum))
                                {
                                    photoAlbum.Photos.Add(desPhoto);
                                }
                            }
                        }
                        else
                        {
                            // Photos without any join land in album 27, the one LoadAlbums titles
                            // with CameraAlbumTitle.
                            allPhotoAlbum.Photos.Add(desPhoto);
                        }
                        photoOnlyPhotoAlbum.Photos.Add(desPhoto);
                    }
                }
            }

            // The result is a copy, so later changes to the album's list do not change Photos.
            var result = new IPhoto[photoOnlyPhotoAlbum.Photos.Count];
            photoOnlyPhotoAlbum.Photos.CopyTo(result, 0);

            Photos = result;
            return result;
        }

        /// <summary>
        /// Builds n + 3 entries for n database albums. Slot 0 has no Id and AllPhotosAlbumTitle,
        /// slot 1 has Id 27, slot 2 has Id 9999, and the database albums follow from slot 3; with 4
        /// database albums the array holds 7. The array is never empty after a load, so only reload
        /// or ClearCache makes it read again.
        /// </summary>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadAlbums reload: {reload}");
            if (reload == false && Albums.Length > 0)
            {
                return Albums;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums =>");
            var photoAlbums = PhotoAlbum.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbums = new IPhotoAlbum[photoAlbums.Length + 3];
            IPhotoAlbum albumOfAllPhotos = new PhotoAlbum(PhotoDBAccess)
                {
                    Title = AllPhotosAlbumTitle
                };
            _cachedPhotoAlbums[0] = albumOfAllPhotos;
            IPhotoAlbum cameraRollAlbum = new PhotoAlbum(PhotoDBAccess)
                {
                    Id = 27,
                    Title = CameraAlbumTitle
                };
            _cachedPhotoAlbums[1] = cameraRollAlbum;
            IPhotoAlbum deletedAlbum = new PhotoAlbum(PhotoDBAccess)
                {
                    Id = 9999,
                    Title = DeletedAlbumTitle
                };
            _cachedPhotoAlbums[2] = deletedAlbum;
            photoAlbums.CopyTo(_cachedPhotoAlbums, 3);
            Trace.WriteLine(null, TraceLevel.Verbose, "Load photo albums <=");
            return _cachedPhotoAlbums;
        }

        /// <summary>
        /// Returns the first joined album found in the dictionary, or null when the photo has no
        /// join or none of its albums is known. Deleted photos are matched only against album 9999.
        /// </summary>
        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            List<IPhotoAlbumJoin> joins;
            if (_photoJoinDict.TryGetValue(photo.Id.GetValueOrDefault(), out joins))
            {
                if (photo.IsDeleted)
                {
                    joins = joins.Where(j => j.AlbumId == 9999).ToList();
                }
                foreach (var join in joins)
                {
                    IPhotoAlbum photoAlbum;
                    if (_photoAlbumDict.TryGetValue(join.AlbumId, out photoAlbum))
                    {
                        return photoAlbum;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads every join row into a new array of the interface type and caches it. An empty
        /// table is read again on each call.
        /// </summary>
        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, $"LoadPhotoJoin reload: {reload}");
            if (reload == false && PhotoAlbumJoins.Length > 0)
            {
                return PhotoAlbumJoins;
            }
            var desPhotoAlbumJoins = PhotoAlbumJoin.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbumJoins = new IPhotoAlbumJoin[desPhotoAlbumJoins.Length];
            desPhotoAlbumJoins.CopyTo(_cachedPhotoAlbumJoins, 0);

            return _cachedPhotoAlbumJoins;
        }

        /// <summary>
        /// Array.Clear sets the entries to null, so any caller still holding a returned array sees
        /// nulls. The three dictionaries and Photos are kept, so LoadPhotos without reload still
        /// returns the old photos. Delete reloads because it finds these arrays empty.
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
        /// Adds the database rows for an image file and returns how far it got. The result is set
        /// to a stage code before each risky stage, so a caught exception reports
        /// ErrorOnPhotoSerialize or ErrorOnPhotoExtrasSerialize for the stage that failed, and
        /// UnknownException only while the result is still None. filePathOnDevice is set once the
        /// photo object is built, even if a later step fails. newFileName is taken by ref but is
        /// not changed here.
        /// </summary>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            var result = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image =>");
                int height;
                int width;
                // The image is opened only to read its pixel size; the using block releases the
                // file right away.
                using (var img = Image.FromFile(sourceFile))
                {
                    height = img.Height;
                    width = img.Width;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "Read image <=");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Orientation: {PhotoMediaOrientation.Exactly}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Height: {height}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Width: {width}");
                var thePhotoAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                var theFileNumber = GetNextPhotoNumber();
                // One folder for each 9999 numbers, starting at 100: number 500 gives
                // DCIM/100APPLE, and 12345 gives 100 + floor(1.23), so DCIM/101APPLE.
                var theNewDirectory = $"DCIM/{(100 + Math.Floor(theFileNumber / 9999d))}APPLE";
                Trace.WriteLine(null, TraceLevel.Verbose, $"Path on device: {theNewDirectory}");
                var cameraAlbumPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                Trace.WriteLine(null, TraceLevel.Verbose, $"Album in photonumbers found: {cameraAlbumPhotoNumber != null}");
                // The first custom album wins over the camera roll. When neither exists, usedAlbum
                // is null and the fallback values below apply.
                var userPhotoAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album in photoalbums found: {userPhotoAlbum != null}");
                Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album title: {userPhotoAlbum?.Title}");
                var usedAlbum = (PhotoAlbum)(userPhotoAlbum ?? thePhotoAlbum);
                Trace.WriteLine(null, TraceLevel.Verbose, $"Used album: {userPhotoAlbum?.Title ?? CameraAlbumTitle}");
                #region photo serialization
                // SortToken goes past the highest value among the cached Photos. AlbumNr copies
                // the used album's ParentAlbumNr, which Delete later matches to find the album.
                var newPhoto = new Photo(PhotoDBAccess)
                    {
                        Directory = theNewDirectory,
                        FileName = newFileName,
                        Size = new Size(width, height),
                        Orientation = PhotoMediaOrientation.Exactly,
                        CaptureTime = DateTime.UtcNow,
                        Type = PhotoMediaType.Jpeg,
                        AlbumNr = usedAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                        UUID = Guid.NewGuid().ToString(),
                        SortToken = GetNextPhotoSortToken()
                    };
                // A jailbroken device gets the full path under /var/mobile/Media; otherwise it
                // gets the same folder and name after a leading slash.
                filePathOnDevice = Device.IsJailbreak ?
                    $"/var/mobile/Media/{theNewDirectory}/{newFileName}" :
                    $"/{theNewDirectory}/{newFileName}";

                // From here until the extras stage, a failure in either the photo row or the
                // additional row reports ErrorOnPhotoSerialize.
                result = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing =>");
                newPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("New photo id is {0}", newPhoto.Id));

                // The Id comes from the first save and is needed by the additional row and by the
                // join.
                if (!newPhoto.Id.HasValue)
                {
                    return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                }
                #endregion

                #region photoadditionals serialization
                var newFileInfo = new FileInfo(sourceFile);
                var newAdditionalPhoto = new PhotoAdditional(PhotoDBAccess)
                    {
                        OriginalHeight = newPhoto.Height,
                        OriginalWidth = newPhoto.Width,
                        Orientation = newPhoto.Orientation,
                        FileSize = (ulong)newFileInfo.Length,
                        FileName = newPhoto.FileName,
                        Directory = newPhoto.Directory,
                        AlbumNr = usedAlbum?.ParentAlbumNr ?? DEFAULT_ALBUM_NR,
                        AlbumAssetId = 1,
                        PhotoId = newPhoto.Id.Value
                    };

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing =>");
                newAdditionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized <=");
                Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("New additional photo id {0}", newAdditionalPhoto.Id));

                #region recount photonumber AdditionalAttributePhotoNumber

                // The photo and its additional row refer to each other, so each is saved a second
                // time once the other has its Id. The ?? 1 fallbacks give a value even when an Id
                // is missing.
                newPhoto.AdditionalAttributePhotoNumber = newAdditionalPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("AdditionalAttributePhotoNumber: {0}", newPhoto.AdditionalAttributePhotoNumber));

                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serializing 2nd =>");
                newPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New photo serialized 2nd =>");
                #endregion

                newAdditionalPhoto.PhotoId = newPhoto.Id ?? 1;
                Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("PhotoId: {0}", newAdditionalPhoto.PhotoId));

                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serializing 2nd =>");
                newAdditionalPhoto.Serialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "New additional photo serialized 2nd <=");

                #endregion

                #region recount photo number in photonumber
                // The counters rise by one for the new photo; Delete lowers the same ones.
                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                if (usedAlbum != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos before {usedAlbum.AssetKey}");
                    // Only the photo count rises, because the new row is always Jpeg; Delete
                    // lowers the video count instead for Quicktime items.
                    usedAlbum.AssetKey = usedAlbum.AssetKey + 1;
                    usedAlbum.Z_Opt++;
                    usedAlbum.CachedCount++;
                    usedAlbum.CachedPhotoCount++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serializing =>");
                    usedAlbum.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Used album serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos after {usedAlbum.AssetKey}");
                }
                // A counter row missing from the table is skipped without error.
                var generalAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                if (generalAssetPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("GenericAsset number before {0}", generalAssetPhotoNumber.LastPhotoNumber));
                    generalAssetPhotoNumber.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                    generalAssetPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("GenericAsset number after {0}", generalAssetPhotoNumber.LastPhotoNumber));
                }

                var additionalAssetAttributesPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                if (additionalAssetAttributesPhotoNumber != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("AdditionalAssetAttributes number before {0}", additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                    additionalAssetAttributesPhotoNumber.LastPhotoNumber++;
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                    additionalAssetAttributesPhotoNumber.Serialize();
                    Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                    Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("AdditionalAssetAttributes number after {0}", additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                }
                #endregion

                result = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;
                #region serialize photoalbumjoin
                // Album Id 1 is used when no album was chosen. Delete looks up the join with the
                // same fallback.
                var albumJoin = new PhotoAlbumJoin(PhotoDBAccess)
                    {
                        PhotoId = newPhoto.Id ?? 1,
                        AlbumId = usedAlbum?.Id ?? 1,
                        Photo_FOK = null
                    };
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                albumJoin.Insert();
                Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                #endregion

                result = PhotoObjectCreationError.None;
            }
            catch (DBException dbException)
            {
                Trace.WriteLine(null, TraceLevel.Error, dbException, "Error on serialize photo");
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
        /// Takes the highest SortToken among the cached Photos, adds 10 and rounds to a whole
        /// number, with halves rounded away from zero: 123.4 gives 133 and 12.5 gives 23. With no
        /// cached photos it returns 0. Every cached photo must be a Photo, or Cast throws.
        /// </summary>
        protected internal decimal GetNextPhotoSortToken()
        {
            var photo = Photos.Cast<Photo>().OrderByDescending(p => p.SortToken).FirstOrDefault();
            if (photo == null)
                return 0m;
            return Math.Round(photo.SortToken + 10, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns false for null or for an object that is not a Photo. Otherwise it returns true
        /// once the transaction delegate has run. The counters, the join, the photo row and the
        /// device file are all handled inside one ExecuteInTransaction call.
        /// </summary>
        protected internal override bool Delete(IPhoto photo)
        {
            if (photo == null || (photo is Photo) == false)
                return false;
            // Reloads everything when either cache is empty, for example after ClearCache, so the
            // album and counter rows changed below come from the database.
            LoadPhotos(Albums.Length == 0 || PhotoNumbers.Length == 0);
            var photoToDelete = (Photo)photo;
            PhotoDBAccess.ExecuteInTransaction(
                () =>
                {
                    var cameraAlbum = Albums.FirstOrDefault(p => ((PhotoAlbum)p).AlbumType == PhotoAlbumType.CameraRoll);
                    var cameraAlbumPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "Album", StringComparison.InvariantCultureIgnoreCase));
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Album in photonumbers found: {cameraAlbumPhotoNumber != null}");
                    // The photo's own album is found by matching its AlbumNr against the custom
                    // albums' ParentAlbumNr, as upload set it, with the camera roll as the fallback.
                    var userPhotoAlbum = Albums.FirstOrDefault(a => ((PhotoAlbum)a).AlbumType == PhotoAlbumType.Custom && ((PhotoAlbum)a).ParentAlbumNr == photoToDelete.AlbumNr);
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album in photoalbums found: {userPhotoAlbum != null}");
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Custom album title: {userPhotoAlbum?.Title}");
                    var usedAlbum = (PhotoAlbum)(userPhotoAlbum ?? cameraAlbum);
                    Trace.WriteLine(null, TraceLevel.Verbose, $"Used album: {userPhotoAlbum?.Title ?? CameraAlbumTitle}");

                    if (usedAlbum != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos before {usedAlbum.AssetKey}");
                        // Reverses the increments made by upload, except that the count lowered
                        // depends on the media type.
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
                        Trace.WriteLine(null, TraceLevel.Verbose, $"Used album number of photos after {usedAlbum.AssetKey}");
                    }
                    var generalAssetPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "GenericAsset", StringComparison.InvariantCultureIgnoreCase));
                    if (generalAssetPhotoNumber != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("GenericAsset number before {0}", generalAssetPhotoNumber.LastPhotoNumber));
                        generalAssetPhotoNumber.LastPhotoNumber--;
                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serializing =>");
                        generalAssetPhotoNumber.Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "GenericAsset serialized <=");
                        Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("GenericAsset number after {0}", generalAssetPhotoNumber.LastPhotoNumber));
                    }

                    var additionalAssetAttributesPhotoNumber = PhotoNumbers.FirstOrDefault(p => string.Equals(p.Name, "AdditionalAssetAttributes", StringComparison.InvariantCultureIgnoreCase));
                    if (additionalAssetAttributesPhotoNumber != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("AdditionalAssetAttributes number before {0}", additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                        additionalAssetAttributesPhotoNumber.LastPhotoNumber--;
                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serializing =>");
                        additionalAssetAttributesPhotoNumber.Serialize();
                        Trace.WriteLine(null, TraceLevel.Verbose, "AdditionalAssetAttributes serialized <=");
                        Trace.WriteLine(null, TraceLevel.Verbose, ExtensionMethods.Format("AdditionalAssetAttributes number after {0}", additionalAssetAttributesPhotoNumber.LastPhotoNumber));
                    }

                    uint? albumId = null;

                    if (photoToDelete.Album != null)
                    {
                        albumId = photoToDelete.Album.Id;
                    }
                    // The join is looked up by the photo's album id if known. Otherwise the used
                    // album's id is tried, then 1, as upload stores it. A missing join is
                    // skipped.
                    var join = PhotoAlbumJoin.Deserialize(PhotoDBAccess, photoToDelete.Id.GetValueOrDefault(), albumId ?? usedAlbum?.Id ?? 1);
                    if (join != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serializing =>");
                        join.Destroy();
                        Trace.WriteLine(null, TraceLevel.Verbose, "PhotoAlbumJoin serialized <=");
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleting =>");
                    // The join is destroyed before the photo row it refers to.
                    photoToDelete.Destroy();
                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo deleted <=");

                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
                    // The device file is removed last, only after both rows were destroyed without
                    // an exception. It uses the FilePathInfo of the photo that was passed in.
                    Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
                }
            );

            return true;
        }

        #endregion
    }
}
