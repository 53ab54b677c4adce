/*
 * Represents a file as a folder plus a name and wraps common file operations around one FileInfo
 * created for that path at construction. Existence, times, size, deletion and renaming go through
 * that FileInfo, while opening and copying use the path rebuilt from StorageFolder.Path and Name.
 * Image metadata is read with MetadataExtractor into an ImageProperties object that is cached
 * after the first read. The async methods do their file work synchronously and return completed
 * tasks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.FileSystem;

namespace Evrefen.IO
{
    public class StorageFile
    {
	    private readonly FileInfo _fileInfo;
	    /// <summary>
	    /// Once set, both GetImagePropertiesAsync overloads return this without reading again, even
	    /// when given a different stream.
	    /// </summary>
	    private ImageProperties _imgProperties;

        /// <summary>
        /// Rebuilt on each access, so it follows Name after RenameAsync; folder C:\Pics and name
        /// a.jpg give C:\Pics\a.jpg.
        /// </summary>
        public string FilePath => System.IO.Path.Combine(StorageFolder.Path, Name);
        public string Name { get; private set; }

        public string Extension => System.IO.Path.GetExtension(Name);
        public string NameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(Name);

        public string Path => StorageFolder.Path;

        public string DisplayName => System.IO.Path.GetFileNameWithoutExtension(Name);
        public string DisplayType => System.IO.Path.GetExtension(Name);
        public StorageFolder StorageFolder { get; }

		/// <summary>
		/// Touches no disk state, so the file and folder need not exist yet.
		/// </summary>
		public StorageFile(StorageFolder storageFolder, string fileName)
        {
            StorageFolder = storageFolder ?? throw new ArgumentNullException(nameof(storageFolder));
            Name = fileName ?? throw new ArgumentNullException(nameof(fileName));
            _fileInfo = new FileInfo(FilePath);
        }

        public static async Task<StorageFile> GetFileFromPathAsync(string filePath)
        {
	        if (filePath == null)
	        {
		        throw new ArgumentNullException(nameof(filePath));
	        }

	        // C:\Pics\a.jpg splits into folder C:\Pics and name a.jpg. A bare name gives an empty
	        // folder path. A root path, whose directory name is null, makes the StorageFolder
	        // constructor throw.
	        StorageFolder storageFolder = new StorageFolder(System.IO.Path.GetDirectoryName(filePath));
            string fileName = System.IO.Path.GetFileName(filePath);
            return await Task.FromResult(new StorageFile(storageFolder, fileName)).ConfigureAwait(false);
        }

        public static async Task<StorageFile> GetFileFromPathAsync(string path, string fileName)
        {
            if (path == null)
            {
	            throw new ArgumentNullException(nameof(path));
            }

            if (fileName == null)
            {
	            throw new ArgumentNullException(nameof(fileName));
            }

            return await Task.FromResult(new StorageFile(new StorageFolder(path), fileName)).ConfigureAwait(false);
        }

        public async Task CreateIfNotExistsAsync()
        {
            // The folder is created first because creating a file inside a missing directory
            // fails.
            if (!await StorageFolder.ExistsAsync().ConfigureAwait(false))
            {
                await StorageFolder.CreateAsync().ConfigureAwait(false);
            }

            if (!_fileInfo.Exists)
            {
                // Create returns an open stream; disposing it at once leaves an empty file without
                // holding a handle.
                using var _ = _fileInfo.Create();
            }
        }

        public async Task<bool> ExistsAsync()
        {
            return await Task.FromResult(_fileInfo.Exists).ConfigureAwait(false);
        }

        public async Task DeleteAsync()
        {
            if (await StorageFolder.ExistsAsync().ConfigureAwait(false) && _fileInfo.Exists)
            {
                _fileInfo.Delete();
            }
        }

        public async Task<FileStream> OpenReadAsync()
        {
            // FileMode.Open throws FileNotFoundException for a missing file. FileShare.ReadWrite
            // lets other handles keep reading and writing, and the caller must dispose the stream.
            return await Task.FromResult(File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)).ConfigureAwait(false);
        }

        /// <summary>
        /// With the default Truncate, an existing file is emptied on open; pass FileMode.Open or
        /// Append to keep its bytes.
        /// </summary>
        public async Task<FileStream> OpenWriteAsync(FileMode fileMode = FileMode.Truncate)
        {
            // For a missing file the directory is created if needed and File.Create is used, so
            // fileMode is ignored in that case.
            if (!File.Exists(FilePath))
            {
                if (!System.IO.Directory.Exists(Path))
                {
                    System.IO.Directory.CreateDirectory(Path);
                }
                
                return File.Create(FilePath);
            }

            return await Task.FromResult(File.Open(FilePath, fileMode, FileAccess.ReadWrite, FileShare.ReadWrite)).ConfigureAwait(false);
        }

        public async Task<BasicProperties> GetBasicPropertiesAsync()
        {
            // A missing file yields a BasicProperties with size 0 and default dates.
            if (_fileInfo.Exists)
            {
                return await Task.FromResult(new BasicProperties
                {
                    DateModified = _fileInfo.LastWriteTime.ToDateTimeOffset(DateTime.Now),
                    ItemDate = _fileInfo.CreationTime.ToDateTimeOffset(DateTime.Now),
                    Size = GetSize()
                }).ConfigureAwait(false);
            }

            return new BasicProperties();
        }

        /// <summary>
        /// Only the clock value of each DateTimeOffset is written and the offset is dropped, so
        /// 10:00 at +02:00 is stored as 10:00.
        /// </summary>
        public async Task SetBasicPropertiesAsync(BasicProperties properties)
        {
            _fileInfo.CreationTime = properties.ItemDate.DateTime;
            _fileInfo.LastWriteTime = properties.DateModified.DateTime;
            await Task.CompletedTask.ConfigureAwait(false);
        }

        public async Task<ImageProperties> GetImagePropertiesAsync()
        {
            if (_imgProperties != null)
            {
                return _imgProperties;
            }

            // Only IOException, which includes a missing file, is caught; the method then returns
            // null if nothing was cached. Other errors, such as denied access, propagate.
            try
            {
                using (var fileStream = await OpenReadAsync().ConfigureAwait(false))
                {
                    _imgProperties = await GetImagePropertiesAsync(fileStream).ConfigureAwait(false);
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex);
            }

            return _imgProperties;
        }

        public async Task<ImageProperties> GetImagePropertiesAsync(Stream fileStream)
        {
	        if (_imgProperties != null)
	        {
		        return _imgProperties;
	        }

	        // An empty stream gets a fresh, uncached ImageProperties, so a later call will read
	        // again.
	        if (fileStream.Length == 0)
	        {
		        return new ImageProperties();
	        }

			// Assigned before parsing, so values read before a metadata exception are kept and
			// cached.
			_imgProperties = new ImageProperties();

	        try
	        {
		        var directories = ImageMetadataReader.ReadMetadata(fileStream);
		        // EXIF date-time text separates year, month and day with colons, so the date
		        // separator is set to match.
		        var dateTimeFormatInfo = new System.Globalization.DateTimeFormatInfo
		        {
			        DateSeparator = ":"
		        };

		        var metadataDirectory = directories.OfType<ExifSubIfdDirectory>().FirstOrDefault();
		        if (metadataDirectory != null)
		        {
			        if (DateTimeOffset.TryParse(metadataDirectory.GetDescription(ExifDirectoryBase.TagDateTimeOriginal) ?? string.Empty, dateTimeFormatInfo, System.Globalization.DateTimeStyles.None, out DateTimeOffset dateTimeResult))
			        {
				        _imgProperties.DateTaken = dateTimeResult;
			        }

			        // Only digits are kept before parsing, so a description such as 4032 pixels
			        // becomes 4032. No digits, or a value too large for uint, leaves Height at 0.
			        if (uint.TryParse(new string((metadataDirectory.GetDescription(ExifDirectoryBase.TagExifImageHeight) ?? string.Empty).Where(char.IsDigit).ToArray()), out uint imageHeight))
			        {
				        _imgProperties.Height = imageHeight;
			        }

			        if (uint.TryParse(new string((metadataDirectory.GetDescription(ExifDirectoryBase.TagExifImageWidth) ?? string.Empty).Where(char.IsDigit).ToArray()), out uint imageWidth))
			        {
				        _imgProperties.Width = imageWidth;
			        }
		        }

		        var ifd0Directory = directories.OfType<ExifIfd0Directory>().FirstOrDefault();
		        if (ifd0Directory != null)
		        {
			        _imgProperties.CameraManufacturer = ifd0Directory.GetDescription(ExifDirectoryBase.TagMake);
			        _imgProperties.CameraModel = ifd0Directory.GetDescription(ExifDirectoryBase.TagModel);
			        _imgProperties.Orientation = GetOrientation(ifd0Directory.GetDescription(ExifDirectoryBase.TagOrientation));
		        }

		        var fileDirectory = directories.OfType<FileMetadataDirectory>().FirstOrDefault();
		        if (fileDirectory != null)
		        {
			        _imgProperties.Title = fileDirectory.GetDescription(FileMetadataDirectory.TagFileName);
		        }
	        }
	        catch (Exception ex)
	        {
		        Trace.WriteLine(ex);
	        }

	        return await Task.FromResult(_imgProperties).ConfigureAwait(false);
        }

        private ulong GetSize()
        {
            return (_fileInfo.Exists && _fileInfo.Length > -1) ? Convert.ToUInt64(_fileInfo.Length) : 0;
        }

		/// <summary>
		/// Matches description text in order. Null, or any text containing normal, gives Normal;
		/// otherwise the first of 90, 180 or 270 found picks the rotation, so Rotate 270 CW gives
		/// Rotate270. Text with none of these also gives Normal, so only four Orientation values
		/// can result.
		/// </summary>
		private Orientation GetOrientation(string value)
		{
			if (value == null || value.IndexOf("normal", StringComparison.OrdinalIgnoreCase) > -1)
			{
				return Orientation.Normal;
			}
			else if (value.Contains("90"))
			{
				return Orientation.Rotate90;
			}
			else if (value.Contains("180"))
			{
				return Orientation.Rotate180;
			}
			else if (value.Contains("270"))
			{
				return Orientation.Rotate270;
			}

			return Orientation.Normal;
		}

		/// <summary>
		/// File.Copy throws if the destination exists and overwrite is false.
		/// </summary>
		public void CopyTo(string destinationFilePath, bool overwrite)
		{
			if(destinationFilePath == null)
			{
				throw new ArgumentNullException(nameof(destinationFilePath));
			}

			File.Copy(FilePath, destinationFilePath, overwrite);
		}

        public void CopyTo(StorageFile destinationFile, bool overwrite)
        {
            if(destinationFile == null)
            {
                throw new ArgumentNullException(nameof(destinationFile));
            }

            CopyTo(destinationFile.FilePath, overwrite);
        }

        /// <summary>
        /// The copy runs synchronously before the completed task is awaited.
        /// </summary>
        public async Task CopyToAsync(StorageFile destinationFile, bool overwrite)
		{
            if(destinationFile == null)
            {
                throw new ArgumentNullException(nameof(destinationFile));
            }

            CopyTo(destinationFile.FilePath, overwrite);
			await Task.CompletedTask.ConfigureAwait(false);
		}

        /// <summary>
        /// The new name is placed in the file's current directory, and Name changes only after
        /// MoveTo succeeds. The cached image metadata, including its Title, is kept.
        /// </summary>
        public async Task RenameAsync(string name)
        {
            _fileInfo.MoveTo(System.IO.Path.Combine(_fileInfo.DirectoryName, name));
            Name = name;
            await Task.CompletedTask.ConfigureAwait(false);
        }


    }
}
