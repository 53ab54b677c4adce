/*
 * Reads and updates a local copy of a device's photo database for devices whose product version is
 * 4 or later. Albums and photos are deserialized on demand and cached. All loaded photos go into a
 * synthetic "all photos" album placed at index 0. An upload writes a Photo row, an album join row
 * and several PhotoExtras rows (including a 120x120 thumbnail), then bumps the named counter rows
 * in the sequence table. Delete undoes those rows and the counters inside one transaction.
 * ClearCache empties the album and sequence caches so the next access reads the database again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Trace = Evrefen.Common.Trace;

// ReSharper disable once CheckNamespace

namespace Evrefen.IDeviceLib.Data.iOS4
{
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {
        /// <summary>
        /// Lazily filled from the sequence table by PhotoSequences; ClearCache resets it to null.
        /// </summary>
        private IPhotoSequence[] _sequences;
        /// <summary>
        /// After a load, index 0 holds the synthetic "all photos" album and the database albums
        /// follow from index 1.
        /// </summary>
        private IPhotoAlbum[] _cachedPhotoAlbums;
        /// <summary>
        /// The empty array stored here has length 0, so LoadAlbums still treats the cache as
        /// unloaded and reads the database.
        /// </summary>
        private IPhotoAlbum[] Albums => _cachedPhotoAlbums ?? (_cachedPhotoAlbums = new IPhotoAlbum[0]);

        private IPhotoSequence[] PhotoSequences {
            get {
                // Loading is attempted only while nothing is cached, so a failed or skipped
                // attempt is retried on the next access.
                if (Device.ProductVersion.Major >= 4 && _sequences == null) {
                    try {
                        if (IsPhotoServiceAccessible) {
                            _sequences = GetPhotoSequences();
                        }
                    } catch (Exception ex) {
                        // Errors are logged and swallowed; callers then get an empty array and see
                        // "no sequences" rather than an exception.
                        Trace.WriteLine(TraceLevel.Error, ex);
                    }
                }
                return _sequences ?? new IPhotoSequence[0];
            }
        }

        /// <summary>
        /// Maps album id to album; an album with no id is stored under key 0, and for duplicate ids
        /// the first album wins.
        /// </summary>
        private readonly Dictionary<uint, IPhotoAlbum> _photoAlbumDict = new Dictionary<uint, IPhotoAlbum>();

        #region Constructors

        public PhotoUploadFacade(Device device, string localCopyOfPhotoDatabasePath)
            : base(device, Evrefen.Serialization.Manager.ConfigureForSQLite(localCopyOfPhotoDatabasePath, false)) {
        }

        public PhotoUploadFacade(Device device, IDataAccess dataAccess)
            : base(device, dataAccess) {

        }

        #endregion

        /// <summary>
        /// Copies the concrete sequence array into an interface-typed array of the same length.
        /// </summary>
        private IPhotoSequence[] GetPhotoSequences()
        {
            var sequences = PhotoSequence.Deserialize(PhotoDBAccess);
            var sqs = new IPhotoSequence[sequences.Length];
            sequences.CopyTo(sqs, 0);
            return sqs;
        }

        /// <summary>
        /// Returns the cached Photos unless reload is set or the cache is empty. Otherwise it reads
        /// every photo and reloads the albums with the same reload flag. Each non-null photo is
        /// then added to the album keyed 0, if there is one.
        /// </summary>
        protected internal override IPhoto[] LoadPhotos(bool reload = false) {
            
            if (!reload && Photos.Length > 0)
                return Photos;

            var photos = Photo.Deserialize(PhotoDBAccess);
            var iPhotos = new IPhoto[photos.Length];
            photos.CopyTo(iPhotos, 0);

            var iAlbums = LoadAlbums(reload);

            // The dictionary is rebuilt on every load, so it never keeps albums from a previous
            // load.
            _photoAlbumDict.Clear();
            foreach (var album in iAlbums) {

                if (!_photoAlbumDict.ContainsKey(album.Id.GetValueOrDefault())) {
                    _photoAlbumDict.Add(album.Id.GetValueOrDefault(), album);
                }
            }
            
            foreach (var photo in photos) {

                if (photo == null) continue;
                IPhotoAlbum album;

                if (_photoAlbumDict.TryGetValue(0u, out album)) {
                    album.Photos.Add(photo);
                }
            }

            // Stores the interface-typed copy, so later calls without reload return this array.
            Photos = iPhotos;
            return iPhotos;
        }

        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            Trace.WriteLine(TraceLevel.Verbose, @"LoadPhotos reload: {0}".FormatPlaceHolders(reload));
            // After one load the cache holds at least the synthetic album, so later calls without
            // reload return it without touching the database.
            if (!reload && Albums.Length > 0)
                return Albums;

            var albums = PhotoAlbum.Deserialize(PhotoDBAccess);
            _cachedPhotoAlbums = new IPhotoAlbum[albums.Length + 1];
            // This album is built in memory only and is never serialized here.
            IPhotoAlbum album = new PhotoAlbum(PhotoDBAccess) { Title = AllPhotosAlbumTitle };
            _cachedPhotoAlbums[0] = album;
            albums.CopyTo(_cachedPhotoAlbums, 1);

            return _cachedPhotoAlbums;
        }

        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            return null;
        }

        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            return new IPhotoAlbumJoin[0];
        }

        /// <summary>
        /// Array.Clear runs before the fields are set to null, so any caller still holding a
        /// returned array sees only null entries.
        /// </summary>
        internal override void ClearCache()
        {
            if(_cachedPhotoAlbums != null)
                Array.Clear(_cachedPhotoAlbums, 0, _cachedPhotoAlbums.Length);
            _cachedPhotoAlbums = null;
            if(_sequences != null)
                Array.Clear(_sequences, 0, _sequences.Length);
            _sequences = null;
        }

        /// <summary>
        /// The return value reports which stage failed. errorResult is set to that stage's error
        /// before the stage starts and is reset to None only at the end. An exception therefore
        /// leaves the code of the stage that threw.
        /// </summary>
        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName, out string filePathOnDevice)
        {
            var errorResult = PhotoObjectCreationError.None;
            filePathOnDevice = null;
            try {
                var sourceFileInfo = new FileInfo(sourceFile);
                // Without a sequence row named "Photo" (case-insensitive), nothing is written and
                // NoSequences is returned.
                var photoSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"Photo", StringComparison.InvariantCultureIgnoreCase));
                if (photoSequence != null) {
                    int height, width;
                    Image thumbnailImage;
                    PhotoMediaOrientation orientation;
                    // Width, height and thumbnail are taken before the using block disposes the
                    // source image; the thumbnail is a separate image and stays usable.
                    using (var image = Image.FromFile(sourceFile)) {
                        height = image.Height;
                        width = image.Width;
                        thumbnailImage = image.GetThumbnailImage(120, 120, null, IntPtr.Zero);
                        orientation = image.Height > image.Width ? PhotoMediaOrientation.Exactly : PhotoMediaOrientation.Turned90Clockwise;
                    }
                    string format;
                    // Pads the next counter value with zeros. Example: Count 5 gives "0006" and
                    // file IMG_0006.JPG; Count 42 gives IMG_0043.
                    if (photoSequence.Count < 10) {
                        format = @"000{0}".Format(photoSequence.Count + 1);
                    } else if (photoSequence.Count < 100) {
                        format = @"00{0}".Format(photoSequence.Count + 1);
                    } else if (photoSequence.Count < 1000) {
                        format = @"0{0}".Format(photoSequence.Count + 1);
                    } else {
                        format = (photoSequence.Count + 1).ToString(CultureInfo.InvariantCulture);
                    }

                    var filenameWithoutExtension = @"IMG_{0}".FormatPlaceHolders(format);
                    // The extension keeps its leading dot and is upper-cased, so "photo.jpg"
                    // yields IMG_0006.JPG.
                    var filename = filenameWithoutExtension + sourceFileInfo.Extension.ToUpper();
                    var directory = "DCIM/100APPLE";
                    // The photo counter picks the DCIM subfolder. A count of 29997 or more matches
                    // no branch and keeps the default 100APPLE.
                    if (photoSequence.Count < DeletedAlbumId) {
                        directory = "DCIM/100APPLE";
                    }
                    else if (photoSequence.Count < 19998) {
                        directory = "DCIM/101APPLE";
                    }
                    else if (photoSequence.Count < 29997) {
                        directory = "DCIM/102APPLE";
                    }
                    var photoObject = new Photo(PhotoDBAccess) {
                        Directory = directory,
                        FileName = filename,
                        Title = filenameWithoutExtension,
                        Size = new Size(width, height),
                        Orientation = orientation,
                        Type = PhotoMediaType.Jpeg,
                        CaptureTime = DateTime.UtcNow,
                        ThumbnailIndex = 1
                    };

                    // For a jailbroken device the path is absolute under /var/mobile/Media;
                    // otherwise it is relative to the media root, e.g.
                    // "/DCIM/100APPLE/IMG_0006.JPG".
                    filePathOnDevice = Device.IsJailbreak ? "/var/mobile/Media/{0}/{1}".FormatPlaceHolders(directory, filename) : "/{0}/{1}".FormatPlaceHolders(directory, filename);
                    errorResult = PhotoObjectCreationError.ErrorOnPhotoSerialize;
                    photoObject.Serialize();

                    // Without an id from the insert, no join or extras row could reference the
                    // photo, so the method stops here.
                    if (photoObject.Id == null) return PhotoObjectCreationError.ErrorOnPhotoSerialize;
                    // The new join is placed after the last existing order plus 64; for example, a
                    // last order of 128 gives 192.
                    var lastOrder = PhotoAlbumToPhotoJoin.GetLastOrder(PhotoDBAccess);

                    var photoAlbumJoin = new PhotoAlbumToPhotoJoin(PhotoDBAccess) {
                        AlbumNr = 1u,
                        PhotoId = photoObject.Id.Value,
                        RightOrder = lastOrder + 64
                    };
                    photoAlbumJoin.Serialize();

                    errorResult = PhotoObjectCreationError.ErrorOnPhotoExtrasSerialize;

                    // Each extras row is keyed to the new photo id and stored with Sequence -1.
                    var directoryExtra = new PhotoExtras(PhotoDBAccess) {
                        Identifier = PhotoExtrasIdentifier.Directory,
                        PhotoId = photoObject.Id.Value,
                        Sequence = -1,
                        Value = photoObject.Directory
                    };
                    directoryExtra.Serialize();
                    var directoryName = new PhotoExtras(PhotoDBAccess) {
                        Identifier = PhotoExtrasIdentifier.FileName,
                        PhotoId = photoObject.Id.Value,
                        Sequence = -1,
                        Value = photoObject.FileName
                    };
                    directoryName.Serialize();
                    var filesize = new PhotoExtras(PhotoDBAccess) {
                        Identifier = PhotoExtrasIdentifier.FileSize,
                        PhotoId = photoObject.Id.Value,
                        Sequence = -1,
                        Value = sourceFileInfo.Length
                    };
                    filesize.Serialize();
                    var or = new PhotoExtras(PhotoDBAccess) {
                        Identifier = PhotoExtrasIdentifier.Orientation,
                        PhotoId = photoObject.Id.Value,
                        Sequence = -1,
                        Value = (int)photoObject.Orientation
                    };
                    or.Serialize();

                    PhotoExtras thumbnail;
                    using (var stream = new MemoryStream()) {
                        // The thumbnail is encoded in a format chosen from the source file, with
                        // JPEG as the fallback, and stored as raw bytes.
                        thumbnailImage.Save(stream, GetImageFormat(sourceFileInfo, ImageFormat.Jpeg));
                        thumbnail = new PhotoExtras(PhotoDBAccess) {
                            Identifier = PhotoExtrasIdentifier.Number6,
                            PhotoId = photoObject.Id.Value,
                            Sequence = -1,
                            Value = stream.ToArray()
                        };
                        thumbnail.Serialize();
                    }

                    // The ref argument gets the new name only after all rows are written, so a
                    // failure earlier leaves the caller's value unchanged.
                    newFileName = filename;
                    errorResult = PhotoObjectCreationError.ErrorOnPhotoSequenceSerialize;
                    // The counter advances only after a successful upload, so the next file name
                    // is derived from the updated Count.
                    photoSequence.Count++;
                    if (photoSequence is ISerialize)
                        ((ISerialize)photoSequence).Serialize();

                    var photoJoinSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"PhotoAlbumToPhotoJoin", StringComparison.InvariantCultureIgnoreCase));
                    if (photoJoinSequence != null) {
                        photoJoinSequence.Count++;
                        if (photoJoinSequence is ISerialize)
                            ((ISerialize)photoJoinSequence).Serialize();
                    }
                    var photoExtrasSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"PhotoExtras", StringComparison.InvariantCultureIgnoreCase));
                    if (photoExtrasSequence != null) {
                        // Unlike the other counters, this one is set to the id of the thumbnail
                        // row, the last extras row written, not incremented.
                        photoExtrasSequence.Count = Convert.ToInt32(thumbnail.Id.GetValueOrDefault());
                        if (photoExtrasSequence is ISerialize)
                            ((ISerialize)photoExtrasSequence).Serialize();
                    }
                    errorResult = PhotoObjectCreationError.None;

                }
                else {
                    errorResult = PhotoObjectCreationError.NoSequences;
                }
            } catch (DBException ex) {
                Trace.WriteLine(TraceLevel.Error, ex, @"Error on serialize photo");
                // Only a failure outside any tracked stage becomes UnknownException; otherwise the
                // stage code set earlier is kept.
                if (errorResult == PhotoObjectCreationError.None) errorResult = PhotoObjectCreationError.UnknownException;
            } catch (Exception ex) {
                Trace.WriteLine(TraceLevel.Error, ex, @"Unknown error on creting photo");
                if (errorResult == PhotoObjectCreationError.None) errorResult = PhotoObjectCreationError.UnknownException;
            }
            return errorResult;
        }

        /// <summary>
        /// Returns false for null or for photos not of the concrete Photo type. Otherwise it runs
        /// all database and file steps in one call to ExecuteInTransaction and returns true once
        /// that call returns.
        /// </summary>
        protected internal override bool Delete(IPhoto photo) {

            if (photo == null || !(photo is Photo)) return false;
            // Makes sure photos and albums are loaded before rows are removed; without reload the
            // cache is reused.
            LoadPhotos();

            var photoToDelete = (Photo)photo;
            PhotoDBAccess.ExecuteInTransaction(() => {
                Trace.WriteLine(TraceLevel.Verbose, @"Photo deleting =>");
                photoToDelete.Destroy();
                Trace.WriteLine(TraceLevel.Verbose, @"Photo deleted <=");

                Trace.WriteLine(TraceLevel.Verbose, @"Get PhotoExtras =>");
                // Extras are looked up by the id of the already destroyed photo, so this uses the
                // id value captured in the object rather than the database row.
                var deserialize = PhotoExtras.DeserializeByPhoto(PhotoDBAccess, photo.Id.GetValueOrDefault());
                Trace.WriteLine(TraceLevel.Verbose, @"Get PhotoExtras <=");
                Trace.WriteLine(TraceLevel.Verbose, @"PhotoExtras found {0}".FormatPlaceHolders(deserialize.Length));
                foreach (var extras in deserialize)
                {
                    if (extras == null) continue;
                    Trace.WriteLine(TraceLevel.Verbose, @"PhotoExtras deleting =>");
                    extras.Destroy();
                    Trace.WriteLine(TraceLevel.Verbose, @"PhotoExtras deleted <=");
                }

                Trace.WriteLine(TraceLevel.Verbose, @"Get PhotoAlbumToPhotoJoin =>");
                // Only one join row is fetched and destroyed for the photo.
                var photoJoin = PhotoAlbumToPhotoJoin.Deserialize(PhotoDBAccess, photo.Id.GetValueOrDefault());
                Trace.WriteLine(TraceLevel.Verbose, @"Get PhotoAlbumToPhotoJoin <=");
                Trace.WriteLine(TraceLevel.Verbose, @"PhotoAlbumToPhotoJoin found {0}".FormatPlaceHolders(photoJoin != null));

                if (photoJoin != null) {
                    Trace.WriteLine(TraceLevel.Verbose, @"PhotoExtras deleting =>");
                    photoJoin.Destroy();
                    Trace.WriteLine(TraceLevel.Verbose, @"PhotoExtras deleted <=");
                }

                var photoSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"Photo", StringComparison.InvariantCultureIgnoreCase));
                // The photo counter is decremented to mirror the increment made when the photo was
                // created, but only when this photo holds the last number handed out; otherwise the
                // next upload would take the file name of a photo still on the device.
                if (photoSequence != null && photoSequence.Count == photo.Id) {
                    photoSequence.Count--;
                    if (photoSequence is ISerialize)
                        ((ISerialize)photoSequence).Serialize();
                }
                
                var photoJoinSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"PhotoAlbumToPhotoJoin", StringComparison.InvariantCultureIgnoreCase));
                if (photoJoinSequence != null) {
                    // This decrement mirrors the single increment made on upload.
                    photoJoinSequence.Count--;
                    if (photoJoinSequence is ISerialize)
                        ((ISerialize)photoJoinSequence).Serialize();
                }
                var photoExtrasSequence = Array.Find(PhotoSequences, seq => seq != null && string.Equals(seq.Name, @"PhotoExtras", StringComparison.InvariantCultureIgnoreCase));
                if (photoExtrasSequence != null) {
                    // Reduced by the number of extras rows found, including any null entries that
                    // the loop skipped.
                    photoExtrasSequence.Count -= deserialize.Length;
                    if (photoExtrasSequence is ISerialize)
                        ((ISerialize)photoExtrasSequence).Serialize();
                }

                Trace.WriteLine(TraceLevel.Verbose, @"Photo file deleting =>");
                // The device file is removed last, after all row and counter changes.
                Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
                Trace.WriteLine(TraceLevel.Verbose, @"Photo file deleted <=");
            });
            return true;
        }
    }
}
