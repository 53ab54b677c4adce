/*
 * Reads a connected device's camera-roll photo database and keeps a local folder of thumbnail
 * copies in step with it. A facade matched to the device's major and minor version is built on
 * first use and kept in _facade. ClearCache or a reload drops it, so the next access builds a new
 * one. Loading photos also starts a background task that downloads thumbnails missing from the
 * cache folder and deletes cached files that no photo maps to. Album lookups go through the same
 * facade after photos have been loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS3;
using Evrefen.IDeviceLib.Data.iOS4;
using Evrefen.IDeviceLib.Data.iOS5;
using Evrefen.IDeviceLib.Data.iOS6;
using Evrefen.IDeviceLib.Data.iOS7;
using Evrefen.IDeviceLib.Data.iOS8;
using Evrefen.IDeviceLib.Data.iOS8_3;
using Evrefen.IDeviceLib.Data.iOS9;
using Evrefen.IDeviceLib.Data.iOS9_2;
using Evrefen.IDeviceLib.Data.iOS10;
using Evrefen.IDeviceLib.Data.iOS10_1;
using Evrefen.IDeviceLib.Data.iOS10_3;
using Evrefen.IDeviceLib.Data.iOS11;
using Evrefen.IDeviceLib.Data.iOS12;
using Evrefen.IDeviceLib.Data.iOS13;
using Evrefen.IDeviceLib.Data.iOS14;
using Evrefen.IDeviceLib.Data.iOS15;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    public class DevicePhoto : Evrefen.IDeviceLib.DeviceDataAccess
    {
        /// <summary>
        /// Built on first use of Facade; null means it has not been built yet, or was discarded by
        /// ClearCache or GetPhotos(reload).
        /// </summary>
        private Evrefen.IDeviceLib.Data.PhotoUploadBaseFacade _facade;
        /// <summary>
        /// Root folder of the thumbnail cache; SynchronizeThumbnailsAsync creates it, fills it, and
        /// deletes it with all its contents when there are no photos.
        /// </summary>
        private readonly string _thumbnailSynchronizePath;

        public override bool IsAccessible
        {
            get
            {
                // Devices with major version 3 or lower skip the base check; their facade, chosen
                // in GetFacade, is built without the Database.
                if (this.Device.ProductVersion.Major <= 3)
                    return true;
                return base.IsAccessible;
            }
        }

        private Evrefen.IDeviceLib.Data.PhotoUploadBaseFacade Facade
        {
            get
            {
                // Builds the facade once and keeps it; if GetFacade returns null, nothing is
                // stored and the next access calls it again.
                return this._facade ?? (this._facade = this.GetFacade());
            }
        }

        protected internal override string BackupDomain
        {
            get
            {
                return "CameraRollDomain";
            }
        }

        /// <summary>
        /// Passes the photo database path and its WAL and SHM companion files to the base class,
        /// and keeps the thumbnail cache folder for later synchronization.
        /// </summary>
        internal DevicePhoto(Evrefen.IDeviceLib.Device device, string tempPath, string thumbnailSynchronizePath)
          : base(Evrefen.IDeviceLib.DatabaseType.Photo, device, tempPath, Evrefen.IDeviceLib.DeviceDirectories.GetPhotoDatabasePath(device), new string[] { Evrefen.IDeviceLib.DeviceDirectories.GetPhotoData_WALDatabasePath(device), Evrefen.IDeviceLib.DeviceDirectories.GetPhotoData_SHMDatabasePath(device) })
        {
            this._thumbnailSynchronizePath = thumbnailSynchronizePath;
        }

        public Evrefen.IDeviceLib.Data.IPhotoAlbum[] GetPhotoAlbums(bool reload = false)
        {
            if (reload)
                this.ClearCache();
            // Photos are loaded first, which also starts thumbnail synchronization; with reload
            // set, this discards the facade again after ClearCache, so one fresh facade serves
            // both the photo load and the album load.
            this.GetPhotos(reload);
            // Albums are read without forcing a reload, and any album whose Photos count is zero
            // is left out of the result.
            return this.Facade.LoadAlbums(false).Where<Evrefen.IDeviceLib.Data.IPhotoAlbum>(pa => pa.Photos.Count > 0).ToArray<Evrefen.IDeviceLib.Data.IPhotoAlbum>();
        }

        public Evrefen.IDeviceLib.Data.IPhotoAlbum GetPhotoAlbum(Evrefen.IDeviceLib.Data.IPhoto photo)
        {
            // Returns null for a null photo and for devices below major version 5, without
            // touching the facade.
            if (photo == null || this.Device.ProductVersion.Major < 5)
                return null;
            return this.Facade.GetPhotoAlbum(photo);
        }

        private Evrefen.IDeviceLib.Data.IPhoto[] GetPhotos(bool reload = false)
        {
            if (reload)
            {
                // A reload resets the base data access and discards the facade, so the Facade
                // access below builds a new one.
                this.ReInitialize();
                this._facade = null;
            }
            if (this.Facade != null)
            {
                // Only photos with a usable FileName are kept; deleted photos stay in the returned
                // array but are not passed on for thumbnails.
                Evrefen.IDeviceLib.Data.IPhoto[] photoArray = this.Facade.LoadPhotos(reload).Where<Evrefen.IDeviceLib.Data.IPhoto>(photo => !photo.FileName.IsNullOrTrimmedEmpty()).ToArray<Evrefen.IDeviceLib.Data.IPhoto>();
                // The returned task is not awaited, so thumbnails are synchronized in the
                // background while the photos are returned.
                this.SynchronizeThumbnailsAsync(this._thumbnailSynchronizePath, photoArray.Where<Evrefen.IDeviceLib.Data.IPhoto>(p => !p.IsDeleted).ToArray<Evrefen.IDeviceLib.Data.IPhoto>());
                return photoArray;
            }
            // Without a facade an empty array is returned rather than null.
            return new Evrefen.IDeviceLib.Data.IPhoto[0];
        }

        private Task SynchronizeThumbnailsAsync(string destinationPath, Evrefen.IDeviceLib.Data.IPhoto[] photos)
        {
            // Task.Delay(0) is an already completed task, returned as is if scheduling the work
            // throws.
            Task task = Task.Delay(0);
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "SynchronizeThumbnailsAsync =>");
                task = Task.Run(() =>
                {
                    // With no photos, an existing cache folder is deleted recursively and nothing
                    // else runs.
                    if (!photos.Any<Evrefen.IDeviceLib.Data.IPhoto>() && Directory.Exists(destinationPath))
                    {
                        Directory.Delete(destinationPath, true);
                        return;
                    }
                    if (!Directory.Exists(destinationPath))
                        Directory.CreateDirectory(destinationPath);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnail cache directory: " + destinationPath);
                    string[] cachedFiles = Directory.EnumerateFiles(destinationPath, "*", SearchOption.AllDirectories).ToArray<string>();
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("{0} cached thumbnails", cachedFiles.Length));
                    // Starts as every cached file; each photo that maps to an existing file
                    // removes it, and whatever remains is deleted at the end.
                    HashSet<string> filesToDelete = new HashSet<string>(cachedFiles);
                    Parallel.ForEach<Evrefen.IDeviceLib.Data.IPhoto>(photos, photo =>
                    {
                        try
                        {
                            // The device path is split on '/', and the relative path starts at the
                            // first segment ending in APPLE; failing that, at the segment before
                            // the first one ending in CLOUD; failing that, at the first segment
                            // ending in SYNCD. For example, /DCIM/100APPLE/IMG_0001.JPG gives
                            // parts DCIM, 100APPLE and IMG_0001.JPG, start index 1, and relative
                            // path 100APPLE\IMG_0001.JPG.
                            string[] pathParts = photo.FilePathInfo.FullFilePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                            int startIndex = Array.FindIndex<string>(pathParts, p => p.EndsWith("APPLE", StringComparison.OrdinalIgnoreCase));
                            if (startIndex < 0)
                                startIndex = Array.FindIndex<string>(pathParts, p => p.EndsWith("CLOUD", StringComparison.OrdinalIgnoreCase)) - 1;
                            if (startIndex < 0)
                                startIndex = Array.FindIndex<string>(pathParts, p => p.EndsWith("SYNCD", StringComparison.OrdinalIgnoreCase));
                            // A photo whose path matches none of the three patterns gets no
                            // thumbnail and marks no cached file as kept.
                            if (startIndex > -1)
                            {
                                string[] relativeParts = new string[pathParts.Length - startIndex];
                                Array.Copy(pathParts, startIndex, relativeParts, 0, relativeParts.Length);
                                string relativePath = string.Join("\\", relativeParts);
                                string thumbnailPath = Path.Combine(destinationPath, relativePath);
                                // Segments such as .. taken from the device path could resolve
                                // outside the cache folder, so such photos are logged and skipped.
                                if (!IsInsideFolder(destinationPath, thumbnailPath))
                                {
                                    Trace.WriteLine(null, TraceLevel.Warning, "Thumbnail path outside cache directory skipped: " + thumbnailPath);
                                    return;
                                }
                                bool isCached;
                                // The set is shared by all parallel iterations and HashSet is not
                                // thread-safe, so removal is locked. Remove returns true when the
                                // file is already cached, which both keeps it from deletion and
                                // skips the download; matching is by exact, case-sensitive string.
                                lock (filesToDelete)
                                    isCached = filesToDelete.Remove(thumbnailPath);
                                if (!isCached)
                                    this.Device.FileSystem.Download(photo.Thumbnail.FullFilePath, thumbnailPath, (Action<string, ProgressEventArgs>)null, new DateTime?(photo.CaptureTime));
                            }
                        }
                        catch (IOException ex)
                        {
                            // Only IOException is caught per photo; any other exception ends the
                            // loop with an AggregateException and faults the inner task.
                            Trace.WriteLine(null, TraceLevel.Warning, ex);
                        }
                    });
                    Trace.WriteLine(null, TraceLevel.Verbose, "Thumbnails cache checked");
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("{0} files to delete from cache", filesToDelete.Count));
                    FileFunctions fileOp = new FileFunctions();
                    // Files left in the set match no current photo; files in use are skipped and
                    // stay in the folder.
                    Parallel.ForEach<string>(filesToDelete, fileToDelete =>
                    {
                        if (!FileFunctions.IsFileInUse(fileToDelete))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Delete from thumbnail cache " + fileToDelete);
                            fileOp.Delete(fileToDelete);
                            return;
                        }
                        Trace.WriteLine(null, TraceLevel.Verbose, fileToDelete + " is in use");
                    });
                });
                // The continuation runs whether the work succeeded or faulted, and the returned
                // task completes in either case, so callers never see faults of the work through
                // it.
                task = task.ContinueWith(t =>
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "SynchronizeThumbnailsAsync <=");
                });
            }
            catch (Exception ex)
            {
                // Only exceptions raised while scheduling are caught here; errors inside the
                // background work do not reach this handler.
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            return task;
        }

        /// <summary>
        /// Appends one separator to the normalized folder, so a sibling such as C:\cache2\a.jpg
        /// does not count as inside C:\cache; the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        internal override void ClearCache()
        {
            Trace.WriteLine(null, TraceLevel.Info, "DevicePhoto ClearCache =>");
            base.ClearCache();
            // The field is checked instead of the property, so a facade is not built only to be
            // cleared.
            if (this._facade != null)
                this.Facade.ClearCache();
            // Dropping the facade makes the next Facade access build one again for the current
            // device version.
            this._facade = null;
            Trace.WriteLine(null, TraceLevel.Info, "DevicePhoto ClearCache <=");
        }

        /// <summary>
        /// Picks a version-specific facade from the device's major and minor version. For example,
        /// 8.4 selects iOS8_3, 10.2 selects iOS10_1, and any major version of 15 or higher selects
        /// iOS15. Only the branch for major versions below 4 builds its facade without the
        /// Database.
        /// </summary>
        private Evrefen.IDeviceLib.Data.PhotoUploadBaseFacade GetFacade()
        {
            Evrefen.IDeviceLib.Data.PhotoUploadBaseFacade photoUploadBaseFacade;
            if (this.Device.ProductVersion.Major < 4)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS3.PhotoUploadFacade(this.Device);
            else if (this.Device.ProductVersion.Major == 4)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS4.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 5)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS5.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 6)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS6.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 7)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS7.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 8 && this.Device.ProductVersion.Minor < 3)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS8.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 8)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS8_3.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 9 && this.Device.ProductVersion.Minor < 2)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS9.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 9 && this.Device.ProductVersion.Minor >= 2)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS9_2.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 10 && this.Device.ProductVersion.Minor < 1)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS10.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 10 && this.Device.ProductVersion.Minor < 3)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS10_1.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 10 && this.Device.ProductVersion.Minor >= 3)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS10_3.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 11)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS11.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 12)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS12.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 13)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS13.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major == 14)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS14.PhotoUploadFacade(this.Device, this.Database);
            else if (this.Device.ProductVersion.Major >= 15)
                photoUploadBaseFacade = new Evrefen.IDeviceLib.Data.iOS15.PhotoUploadFacade(this.Device, this.Database);
            else
            {
                Trace.WriteLine(null, TraceLevel.Info, "Photo upload on iOS {0} devices is not supported at time.".FormatPlaceHolders(this.Device.ProductVersion));
                return null;
            }
            return photoUploadBaseFacade;
        }
    }
}
