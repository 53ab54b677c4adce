/*
 * Base class for adding a local image file to a device's photo library. UploadPhoto loads the
 * existing photos into Photos and derives the next IMG_ name from them. Inside a store
 * transaction, the subclass's TryCreatePhotoObject creates the record, UploadPhotoFile copies the
 * file to the device, and the record is committed; UploadPhotoDatabase then pushes the local
 * database file to the device. Subclasses load photos, albums and joins, create and delete
 * records, and clear caches. LoadPhotos(true) is called after rollbacks and after a successful
 * database upload to refresh cached state.
 */
namespace Evrefen.IDeviceLib.Data
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.IO;
	using System.Linq;


	using JetBrains.Annotations;

	using Evrefen.Common;

	using Trace = Evrefen.Common.Trace;

	internal abstract class PhotoUploadBaseFacade
	{
		#region Constants

		internal const string AllPhotosAlbumTitle = "All";

		internal const string CameraAlbumTitle = "CameraRoll";

		internal const string DeletedAlbumTitle = "Deleted";

		internal const int DeletedAlbumId = 9999;

		internal const int CameraAlbumId = 27;

		#endregion



		#region Fields

		private IPhoto[] _photos;

		#endregion



		#region Properties

		protected Device Device { get; private set; }

		[NotNull]
		protected internal Evrefen.Serialization.IDataAccess PhotoDBAccess { get; private set; }

		/// <summary>
		/// PhotoDBAccess has a private setter and the constructor rejects null, so this is true for
		/// every constructed instance.
		/// </summary>
		protected bool IsPhotoServiceAccessible
		{
			get
			{
				return this.PhotoDBAccess != null;
			}
		}

		[NotNull]
		protected IPhoto[] Photos
		{
			get
			{
				// Never returns null: when nothing is set, a new empty array is returned each time
				// and is not stored.
				return this._photos ?? new IPhoto[0];
			}

			set
			{
				this._photos = value;
			}
		}

		#endregion



		#region Construction

		protected PhotoUploadBaseFacade([NotNull] Device device, [NotNull] Evrefen.Serialization.IDataAccess managerForPhotoDB)
		{
			if (device == null)
			{
				throw new ArgumentNullException("device");
			}

			if (managerForPhotoDB == null)
				throw new ArgumentNullException("managerForPhotoDB", "The parameter 'managerForPhotoDB' cannot be null.");

			this.Device = device;

			this.PhotoDBAccess = managerForPhotoDB;
		}

		#endregion



		#region Methods

		/// <summary>
		/// Order matters: load photos, pick a name, create the record inside a transaction, upload
		/// the file, commit, upload the database, then remove the device's journal files. Returns
		/// true only when every step reports None.
		/// </summary>
		protected internal virtual bool UploadPhoto(string sourceFile)
		{
			// Stays false unless record creation, file upload and database upload all report None;
			// an exception also leaves it false.
			bool ret = false;

			if (sourceFile.IsNullOrTrimmedEmpty())
			{
				Trace.WriteLine(TraceLevel.Verbose, "Given photo database path is null or empty");

				return false;
			}

			FileInfo fileInfo = new FileInfo(sourceFile);
			if (!fileInfo.Exists)
			{
				Trace.WriteLine(TraceLevel.Verbose, "Photo database on path '{0}' not found".FormatPlaceHolders(sourceFile));

				return false;
			}

			Trace.WriteLine(TraceLevel.Verbose, "Load photos =>");
			this._photos = this.LoadPhotos();
			Trace.WriteLine(TraceLevel.Verbose, "Load photos <=");

			string photoNumber;
			uint nextPhotoNumber = this.GetNextPhotoNumber();
			// Pads the number to four digits: 7 gives "0007", 42 gives "0042", 123 gives "0123",
			// and 12345 stays "12345".
			if (nextPhotoNumber < 10)
			{
				photoNumber = "000{0}".Format<uint>(nextPhotoNumber);
			}
			else if (nextPhotoNumber < 100)
			{
				photoNumber = "00{0}".Format<uint>(nextPhotoNumber);
			}
			else if (nextPhotoNumber < 1000)
			{
				photoNumber = "0{0}".Format<uint>(nextPhotoNumber);
			}
			else
			{
				photoNumber = nextPhotoNumber.ToString(CultureInfo.InvariantCulture);
			}
			// Keeps the source extension with its dot and case, so "a.jpg" with number 42 gives
			// "IMG_0042.jpg".
			string newFileName = "IMG_{0}{1}".FormatPlaceHolders(photoNumber, fileInfo.Extension);

			Trace.WriteLine(TraceLevel.Verbose, "New photo name '{0}'".FormatPlaceHolders(newFileName));
			try
			{
				Trace.WriteLine(TraceLevel.Verbose, "StartTransaction =>");
				// The transaction opens before the record is created, so a failed creation or a
				// failed file upload can be rolled back.
				this.PhotoDBAccess.Store.StartTransaction();
				Trace.WriteLine(TraceLevel.Verbose, "StartTransaction =>");

				Trace.WriteLine(TraceLevel.Verbose, "TryCreatePhotoObject =>");
				string filePathOnDevice;
				// The subclass may change newFileName through ref and supplies the device path. If
				// no file name can be taken from that path, UploadPhotoFile reports
				// FileUploadError.
				var assetCreationError = TryCreatePhotoObject(sourceFile, ref newFileName, out filePathOnDevice);
				Trace.WriteLine(TraceLevel.Verbose, "File path on device: {0}".FormatPlaceHolders(filePathOnDevice));
				Trace.WriteLine(TraceLevel.Verbose, "TryCreatePhotoObject <=");
				Trace.WriteLine(TraceLevel.Verbose, "TryCreatePhotoObject result: {0}".FormatPlaceHolders(assetCreationError));

				if (assetCreationError == PhotoObjectCreationError.None)
				{
					if (assetCreationError == PhotoObjectCreationError.None)
					{
						Trace.WriteLine(TraceLevel.Verbose, "Upload new file =>");
						assetCreationError = this.UploadPhotoFile(sourceFile, filePathOnDevice);
						Trace.WriteLine(TraceLevel.Verbose, "Upload new file <=");
					}
					Trace.WriteLine(TraceLevel.Verbose, "Upload new file result: {0}".FormatPlaceHolders(assetCreationError));

					if (assetCreationError == PhotoObjectCreationError.None)
					{
						Trace.WriteLine(TraceLevel.Verbose, "Commit =>");
						// The commit follows the file upload, so a failed file upload is rolled
						// back. The database upload needs the committed file.
						this.PhotoDBAccess.Store.Commit();
						Trace.WriteLine(TraceLevel.Verbose, "Commit <=");
					}
					else
					{
						Trace.WriteLine(TraceLevel.Verbose, "Rollback =>");
						this.PhotoDBAccess.Store.Rollback();
						Trace.WriteLine(TraceLevel.Verbose, "Rollback <=");
						// The cached albums and counters still hold the rolled back increments,
						// which the next upload would write again.
						this.LoadPhotos(true);
					}

					if (assetCreationError == PhotoObjectCreationError.None)
					{
						Trace.WriteLine(TraceLevel.Verbose, "Upload photo database =>");
						// This call also deletes the journals and reloads the photos itself. The
						// existence checks below then only catch journals that are still present.
						assetCreationError = this.UploadPhotoDatabase();
						Trace.WriteLine(TraceLevel.Verbose, "Upload photo database <=");
						Trace.WriteLine(TraceLevel.Verbose, "Upload photo database result: {0}".FormatPlaceHolders(assetCreationError));

						// The device's old WAL and SHM journal files go only once the database
						// upload has succeeded, so they are not left beside the replaced database
						// file, and a failed upload keeps them beside the old one.
						if (assetCreationError == PhotoObjectCreationError.None && this.Device.FileSystem.Exists(DeviceDirectories.GetPhotoData_WALDatabasePath(this.Device)))
						{
							Trace.WriteLine(TraceLevel.Verbose, "Photo WAL exists");
							//delete WAL and SHM - no backup
							this.Device.FileSystem.DeleteFile(DeviceDirectories.GetPhotoData_WALDatabasePath(this.Device));
							Trace.WriteLine(TraceLevel.Verbose, "Photo WAL deleted");
						}
						if (assetCreationError == PhotoObjectCreationError.None && this.Device.FileSystem.Exists(DeviceDirectories.GetPhotoData_SHMDatabasePath(this.Device)))
						{
							Trace.WriteLine(TraceLevel.Verbose, "Photo SHM exists");
							//delete WAL and SHM - no backup
							this.Device.FileSystem.DeleteFile(DeviceDirectories.GetPhotoData_SHMDatabasePath(this.Device));
							Trace.WriteLine(TraceLevel.Verbose, "Photo SHM deleted");
						}
					}

					// True only when every step since record creation reported None.
					ret = (assetCreationError == PhotoObjectCreationError.None);
				}
				else
				{
					// Record creation failed, so nothing was uploaded; the transaction is rolled
					// back without reloading the cache.
					Trace.WriteLine(TraceLevel.Verbose, "Rollback =>");
					this.PhotoDBAccess.Store.Rollback();
					Trace.WriteLine(TraceLevel.Verbose, "Rollback <=");
				}

				Trace.WriteLine(TraceLevel.Verbose, "Photo upload result: {0}".Format(assetCreationError));
			}
			catch (Exception exception)
			{
				// Any exception, including one from the file copy or an upload, ends here: it is
				// logged, the transaction is rolled back, the cache is reloaded and the method
				// returns false.
				Trace.WriteLine(TraceLevel.Error, exception);

				Trace.WriteLine(TraceLevel.Verbose, "Rollback =>");
				this.PhotoDBAccess.Store.Rollback();
				Trace.WriteLine(TraceLevel.Verbose, "Rollback <=");
				// As above, the cached albums and counters drop the rolled back increments.
				this.LoadPhotos(true);
			}

			return ret;
		}

		/// <summary>
		/// Matches the extension without regard to case, so "photo.Jpeg" becomes ".JPEG" and gives
		/// Jpeg. A null FileInfo or an unknown or empty extension returns defaultValue.
		/// </summary>
		protected internal ImageFormat GetImageFormat(FileInfo fileInfo, ImageFormat defaultValue)
		{
			if (fileInfo == null)
			{
				return defaultValue;
			}

			switch (fileInfo.Extension.ToUpper())
			{
				case ".JPG":
				case ".JPEG":
					return ImageFormat.Jpeg;
				case ".PNG":
					return ImageFormat.Png;
				case ".BMP":
					return ImageFormat.Bmp;
				case ".EMF":
					return ImageFormat.Emf;
				case ".EXIF":
					return ImageFormat.Exif;
				case ".GIF":
					return ImageFormat.Gif;
				case ".ICO":
					return ImageFormat.Icon;
				case ".TIF":
				case ".TIFF":
					return ImageFormat.Tiff;
				case ".WMF":
					return ImageFormat.Wmf;
				default:
					return defaultValue;
			}
		}

		/// <summary>
		/// Finds the highest number in use and adds one, using the Photos cache that UploadPhoto
		/// fills just before.
		/// </summary>
		protected internal uint GetNextPhotoNumber()
		{
			// Picks the greatest FileName by string ordering; the zero padding keeps it in step
			// with numeric order up to four digits.
			IPhoto lastPhoto = this.Photos.OrderByDescending(p => p.FileName).FirstOrDefault();
			if (lastPhoto == null)
			{
				return 1;
			}

			uint lastUsedNumber;
			// Joins every digit in the name and parses the result: "IMG_0041.JPG" gives "0041",
			// then 41, and the method returns 42. No photos, no digits, a value too large for
			// uint, or zero all give 1.
			uint.TryParse(lastPhoto.FileName.Where(char.IsNumber).Aggregate(string.Empty, (current, c) => current + c), out lastUsedNumber);

			return lastUsedNumber <= 0 ? 1 : lastUsedNumber + 1;
		}

		/// <summary>
		/// Uploads a temporary copy named after the device file and returns FileUploadError when
		/// the name is blank or the upload fails.
		/// </summary>
		private PhotoObjectCreationError UploadPhotoFile(string sourceFile, string filePathOnDevice)
		{
			string fileName = Path.GetFileName(filePathOnDevice);

			if (fileName.IsNullOrTrimmedEmpty())
			{
				return PhotoObjectCreationError.FileUploadError;
			}

			// The whole path is upper-cased, so "IMG_0042.jpg" is copied and uploaded as
			// "IMG_0042.JPG". On a case-insensitive file system, such as the usual Windows one,
			// the upper-cased temp folder is the same folder.
			string pathToCopyTo = Path.Combine(Path.GetTempPath(), fileName).ToUpper();

			Trace.WriteLine(TraceLevel.Verbose, "Create copy of new file '{0}'".FormatPlaceHolders(pathToCopyTo));
			// Overwrite is on, so a leftover temp file with the same name is replaced; copy
			// exceptions are not caught here and reach UploadPhoto's handler.
			File.Copy(sourceFile, pathToCopyTo, true);
			Trace.WriteLine(TraceLevel.Verbose, "Copy of file succedded");

			PhotoObjectCreationError ret = PhotoObjectCreationError.None;

			if (!this.Device.FileSystem.Upload(pathToCopyTo, filePathOnDevice, DateTime.Now))
			{
				ret = PhotoObjectCreationError.FileUploadError;
			}
			Trace.WriteLine(TraceLevel.Verbose, "Upload of file: {0}".FormatPlaceHolders(ret));

			try
			{
				// Deleting the temp copy happens whatever the upload result was, and a failed
				// delete is only logged, so it never changes the result.
				File.Delete(pathToCopyTo);
			}
			catch (Exception exception)
			{
				Trace.WriteLine(TraceLevel.Error, exception, "Cannot delete file {0}".FormatPlaceHolders(pathToCopyTo));
			}

			return ret;
		}

		/// <summary>
		/// Pushes the local store file to the device's photo database path. On failure it returns
		/// ErrorOnUploadDatabase and touches neither the journals nor the cache.
		/// </summary>
		protected internal PhotoObjectCreationError UploadPhotoDatabase()
		{
			PhotoObjectCreationError ret = PhotoObjectCreationError.None;

			Trace.WriteLine(TraceLevel.Verbose, "Upload of photo database {0}".FormatPlaceHolders(this.PhotoDBAccess.Store.AttachDBFilename));

			if (!this.Device.FileSystem.Upload(this.PhotoDBAccess.Store.AttachDBFilename, DeviceDirectories.GetPhotoDatabasePath(this.Device), DateTime.Now))
			{
				ret = PhotoObjectCreationError.ErrorOnUploadDatabase;
			}
			else
			{
				// The journals may already be gone, so a failed delete here is only logged.
				try
				{
					//delete WAL and SHM - no backup
					Trace.WriteLine(TraceLevel.Verbose, "Delete WAL and SHM files");
					// Both deletes share one try, so if deleting the WAL file throws, the SHM file
					// is not deleted here.
					this.Device.FileSystem.DeleteFile(DeviceDirectories.GetPhotoData_WALDatabasePath(this.Device));
					this.Device.FileSystem.DeleteFile(DeviceDirectories.GetPhotoData_SHMDatabasePath(this.Device));
				}
				catch (Exception exception)
				{
					Trace.WriteLine(TraceLevel.Error, exception);
				}

				Trace.WriteLine(TraceLevel.Verbose, "Reload photos =>");
				// Refreshes the cached photos from the store that was just uploaded.
				this.LoadPhotos(true);
				Trace.WriteLine(TraceLevel.Verbose, "Reload photos <=");
			}

			Trace.WriteLine(TraceLevel.Verbose, "Upload of photo database result: {0}".FormatPlaceHolders(ret));

			return ret;
		}

		#endregion



		#region Abstraction

		/// <summary>
		/// Called inside the open transaction; only a None result lets the upload continue. It may
		/// rename via newFileName and must supply the device path.
		/// </summary>
		protected internal abstract PhotoObjectCreationError TryCreatePhotoObject([NotNull] string sourceFile, [NotNull] ref string newFileName, [CanBeNull] out string filePathOnDevice);

		/// <summary>
		/// UploadPhoto calls this with true after a rollback or a database upload so that cached
		/// state is read again.
		/// </summary>
		protected internal abstract IPhoto[] LoadPhotos(bool reload = false);

		internal abstract IPhotoAlbum[] LoadAlbums(bool reload = false);

		internal abstract IPhotoAlbumJoin[] LoadPhotoJoin(bool reload = false);

		internal abstract IPhotoAlbum GetPhotoAlbum(IPhoto photo);

		protected internal abstract bool Delete(IPhoto photo);

		internal abstract void ClearCache();

		#endregion
	}
}
