/*
 * Uploads photos to a device's camera folder and lists the photos already there, using the device
 * file system instead of a photo database. LoadPhotos scans the picture directories through
 * Photo.Deserialize and caches the result in Photos. UploadPhoto refreshes that list before taking
 * an IMG_ number from GetNextPhotoNumber. It then copies the file into a numbered APPLE folder
 * under DCIM and writes one 75x75 JPEG thumbnail twice, as .BTH and .THM, into DCIM/.MISC. Album,
 * join and object-creation overrides return empty or pass-through values, so they read and write
 * no database rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Evrefen.IDeviceLib.Data.iOS3
{
    /// <summary>
    /// Gives the base facade file-system-only photo behavior; it declares no fields and works
    /// through the Photos, Device and PhotoDBAccess members it inherits.
    /// </summary>
    internal class PhotoUploadFacade : PhotoUploadBaseFacade
    {
        /// <summary>
        /// Builds its data access with Serialization.Manager.ConfigureForSQLite and hands it to the
        /// base; the second constructor lets a caller supply one instead.
        /// </summary>
        public PhotoUploadFacade(Device device)
            : base(
                device,
                Serialization.Manager.ConfigureForSQLite(string.Empty))
        {
        }

        public PhotoUploadFacade(Device device, Serialization.IDataAccess dataAccess)
            : base(device, dataAccess)
        {
        }

        protected internal override IPhoto[] LoadPhotos(bool reload = false)
        {
            // Returns the cached array unless a reload is asked for; an empty cache counts as not
            // loaded, so a device with no photos is rescanned on every call.
            if (!reload && Photos.Length > 0)
                return Photos;
            // Copying into a fresh IPhoto[] instead of keeping the Photo[] means Photos is a true
            // interface array, so storing another IPhoto in it later can't fail with an array type
            // mismatch.
            var items = Photo.Deserialize(PhotoDBAccess, Device);
            var list = new IPhoto[items.Length];
            items.CopyTo(list, 0);
            Photos = list;
            return list;
        }

        /// <summary>
        /// This layout has no albums, so the album, album-for-photo and join lookups return empty
        /// arrays or null, and ClearCache has nothing to drop.
        /// </summary>
        internal override IPhotoAlbum[] LoadAlbums(bool reload = false)
        {
            return new IPhotoAlbum[0];
        }

        internal override IPhotoAlbum GetPhotoAlbum(IPhoto photo)
        {
            return null;
        }

        internal override IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false)
        {
            return new IPhotoAlbumJoin[0];
        }

        internal override void ClearCache()
        {
        }

        protected internal override PhotoObjectCreationError TryCreatePhotoObject(string sourceFile, ref string newFileName,
            out string filePathOnDevice)
        {
            // Creates no database entry: the requested name is returned unchanged as the device
            // path, and success is always reported.
            filePathOnDevice = newFileName;
            return PhotoObjectCreationError.None;
        }

        protected internal override bool UploadPhoto(string sourceFile)
        {
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Load photos =>");
            // Loads the photo list without forcing a reload, so it is in place before
            // GetNextPhotoNumber runs.
            LoadPhotos();
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Load photos <=");
            string imageNumber;
            var nextPhotoNumber = GetNextPhotoNumber();
            // Pads the number to four digits: 7 becomes "0007", 42 becomes "0042", 512 becomes
            // "0512"; from 1000 up the number is written as is, so 12345 stays "12345".
            if (nextPhotoNumber < 10)
                imageNumber = "000{0}".Format(nextPhotoNumber);
            else if (nextPhotoNumber < 100)
                imageNumber = "00{0}".Format(nextPhotoNumber);
            else if (nextPhotoNumber < 1000)
                imageNumber = "0{0}".Format(nextPhotoNumber);
            else
                imageNumber = nextPhotoNumber.ToString(CultureInfo.InvariantCulture);
            var sourceInfo = new FileInfo(sourceFile);
            // The extension keeps the source's dot and case, so number 7 and source "a.jpg" give
            // "IMG_0007.jpg".
            var newFileName = "IMG_{0}{1}".FormatPlaceHolders(imageNumber, sourceInfo.Extension);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "New photo name '{0}'".FormatPlaceHolders(newFileName));
            // Picks the DCIM subfolder by number: below 9999 it is 100APPLE, below 19998 it is
            // 101APPLE, below 29997 it is 102APPLE; from 29997 up no branch matches and the
            // initial 100APPLE stays.
            var ios3FolderNumber = "100APPLE";
            if (nextPhotoNumber < 9999)
                ios3FolderNumber = "100APPLE";
            else if (nextPhotoNumber < 19998)
                ios3FolderNumber = "101APPLE";
            else if (nextPhotoNumber < 29997)
                ios3FolderNumber = "102APPLE";
            var destinationFile = FileSystem.CombinePath(DeviceDirectories.GetDCIMDir(Device), ios3FolderNumber, newFileName);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "photo destination: '{0}'".FormatPlaceHolders(destinationFile));
            // The method returns the main file's upload result; the thumbnail uploads below are
            // only traced.
            var result = Device.FileSystem.Upload(sourceFile, destinationFile);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "photo upload: '{0}'".FormatPlaceHolders(result));
            using (var thumbnailStream = new MemoryStream())
            {
                // The thumbnail is cut from the local source file, not from the uploaded copy; if
                // that file can't be loaded as an image, the exception leaves after the main
                // upload has already happened.
                using (var image = Image.FromFile(sourceFile))
                {
                    // Scales to exactly 75x75 whatever the aspect ratio, and saves to memory as
                    // JPEG so the same bytes can be sent twice.
                    var thumbnail = image.GetThumbnailImage(75, 75, null, IntPtr.Zero);
                    thumbnail.Save(thumbnailStream, ImageFormat.Jpeg);
                    // Saving leaves the stream at its end; rewinding lets the upload read the
                    // whole thumbnail.
                    thumbnailStream.Seek(0, SeekOrigin.Begin);

                    const string thumbnailFolder = ".MISC";
                    // Replaces the source extension with .BTH, so "IMG_0007.jpg" becomes
                    // DCIM/.MISC/IMG_0007.BTH.
                    destinationFile = FileSystem.CombinePath(DeviceDirectories.GetDCIMDir(Device), thumbnailFolder, newFileName.Replace(sourceInfo.Extension, ".BTH"));
                    var uploadResult = Device.FileSystem.Upload(thumbnailStream, destinationFile);
                    Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail .BTH upload: '{0}'".FormatPlaceHolders(uploadResult));

                    // Rewound again because the first upload may have moved the position; the same
                    // bytes go up as the .THM copy.
                    thumbnailStream.Seek(0, SeekOrigin.Begin);
                    destinationFile = FileSystem.CombinePath(DeviceDirectories.GetDCIMDir(Device), thumbnailFolder, newFileName.Replace(sourceInfo.Extension, ".THM"));
                    uploadResult = Device.FileSystem.Upload(thumbnailStream, destinationFile);
                    Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail .THM upload: '{0}'".FormatPlaceHolders(uploadResult));
                }
            }
            return result;
        }

        protected internal override bool Delete(IPhoto photo)
        {
            // A null photo is refused with false; otherwise true is returned without checking what
            // the DeleteFile calls did.
            if (photo == null)
                return false;
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleting =>");
            Device.FileSystem.DeleteFile(photo.FilePathInfo.FullFilePath);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Photo file deleted <=");
            // Thumbnail names come from the upper-cased file name, so "img_0007.jpg" maps to
            // IMG_0007.BTH and IMG_0007.THM; ".MISC/" is appended straight onto the photo's own
            // Path.
            var fileName = photo.FilePathInfo.Name.ToUpper();
            var folder = photo.FilePathInfo.Path + ".MISC/";

            // Only the text ".JPG" is swapped, so a name with another extension passes through
            // unchanged.
            var fileNameThumbnail = fileName.Replace(".JPG", ".BTH");
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail photo BTH deleting =>");
            Device.FileSystem.DeleteFile(folder + fileNameThumbnail);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail photo BTH deleted <=");
            fileNameThumbnail = fileName.Replace(".JPG", ".THM");
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail photo THM deleting =>");
            Device.FileSystem.DeleteFile(folder + fileNameThumbnail);
            Common.Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail photo THM deleted <=");
            return true;
        }
    }

    /// <summary>
    /// Describes a photo purely by a file found on the device: the directory scan fills the name,
    /// folder, title and media type, while rating, size, orientation and dates are plain settable
    /// properties that Deserialize leaves unset.
    /// </summary>
    [Serializable]
    internal class Photo : DataBase, IPhoto
    {
        private string _directory;

        private string _fileName;

        private FilePathInfo _filePathInfo;

        public uint? Id { get; private set; }

        public PhotoMediaType Type { get; set; }

        public string Title { get; set; }

        private double CaptureTimeInternal { get; set; }

        /// <summary>
        /// Stored as a Unix-time double and converted through FromUnixDateTime and ToUnixDateTime
        /// on each read and write.
        /// </summary>
        public DateTime CaptureTime
        {
            get { return CaptureTimeInternal.FromUnixDateTime(); }
            set { CaptureTimeInternal = value.ToUnixDateTime(); }
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public int UserRating { get; set; }

        public int Flagged { get; set; }

        public int ThumbnailIndex { get; set; }

        public PhotoMediaOrientation Orientation { get; set; }

        /// <summary>
        /// Changing Directory or FileName drops the cached FilePathInfo, so the next read rebuilds
        /// it from the new location.
        /// </summary>
        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                _filePathInfo = null;
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                _filePathInfo = null;
            }
        }

        /// <summary>
        /// Files found on the device are never reported as deleted.
        /// </summary>
        public bool IsDeleted
        {
            get { return false; }
        }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // Built on first read: a null Directory falls back to the DCIM folder, and the
                // device is asked for the size and type of "folder/name"; the result is kept until
                // Directory or FileName changes.
                if (_filePathInfo == null)
                {
                    var filePath = "{0}/{1}".FormatPlaceHolders(Directory ?? DeviceDirectories.GetDCIMDir(Device), FileName);
                    ulong fileSize;
                    FileType type;
                    Device.FileSystem.GetFileInfo(filePath, out fileSize, out type);
                    _filePathInfo = new FilePathInfo(Directory ?? DeviceDirectories.GetDCIMDir(Device), FileName, fileSize, type);
                }
                return _filePathInfo;
            }
            private set { _filePathInfo = value; }
        }

        /// <summary>
        /// The thumbnail is the photo file itself; no separate thumbnail path is resolved.
        /// </summary>
        public FilePathInfo Thumbnail
        {
            get { return FilePathInfo; }
        }

        private double DurationInternal { get; set; }

        /// <summary>
        /// Holds a duration as a DateTime converted from a Unix-time double, the same way as
        /// CaptureTime.
        /// </summary>
        public System.DateTime Duration
        {
            get { return DurationInternal.FromUnixDateTime(); }
            set { DurationInternal = value.ToUnixDateTime(); }
        }

        internal Photo(Serialization.IDataAccess manager)
            : base(manager)
        {
        }

        internal static Photo[] Deserialize(Serialization.IDataAccess dataAccess, Device device)
        {
            var list = new List<Photo>();
            // Visits each picture folder reported for the device, skipping blank names and folders
            // that don't exist, and makes one Photo for each non-null file entry.
            foreach (var directory in DeviceDirectories.GetPictureDir(device))
            {
                if (directory.IsNullOrTrimmedEmpty() || !device.FileSystem.ExistsDirectory(directory))
                    continue;
                var files = device.FileSystem.GetFilePathInfos(directory);
                foreach (var file in files)
                {
                    if (file == null)
                        continue;
                    // FilePathInfo is assigned first, but the later FileName and Directory
                    // assignments run their setters and clear it, so the first read of
                    // FilePathInfo asks the device for the file again.
                    var photo = new Photo(dataAccess)
                    {
                        FilePathInfo = file,
                        FileName = file.Name,
                        Title = System.IO.Path.GetFileNameWithoutExtension(file.Name),
                        Directory = file.Path
                    };
                    // The media type comes from the extension, ignoring case: .jpg and .jpeg are
                    // Jpeg, .png is PNG, .qt, .m4v and .mp4 are Quicktime, and anything else is
                    // Unknown; unknown files are still listed.
                    if (string.Equals(file.Extension, ".jpg", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(file.Extension, ".jpeg", StringComparison.InvariantCultureIgnoreCase))
                        photo.Type = PhotoMediaType.Jpeg;
                    else if (string.Equals(file.Extension, ".png", StringComparison.InvariantCultureIgnoreCase))
                        photo.Type = PhotoMediaType.PNG;
                    else if (string.Equals(file.Extension, ".qt", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(file.Extension, ".m4v", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(file.Extension, ".mp4", StringComparison.InvariantCultureIgnoreCase))
                        photo.Type = PhotoMediaType.Quicktime;
                    else
                        photo.Type = PhotoMediaType.Unknown;
                    list.Add(photo);
                }
            }
            return list.ToArray();
        }
    }
}
