namespace Evrefen.MobileDevice
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Base class for copying database files between the device file system and a local folder.
	/// </summary>
	internal class DatabaseTransferService
	{
		private readonly IFileSystem _mobileFileSystem;

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseTransferService"/> class.
		/// </summary>
		/// <param name="mobileFileSystem">
		/// the <see cref="IFileSystem"/> implementation
		/// </param>
		internal DatabaseTransferService(IFileSystem mobileFileSystem)
		{
			_mobileFileSystem = mobileFileSystem;
		}

		/// <summary>
		/// loades a datbase file from device to given directory
		/// </summary>
		/// <param name="deviceInfo">
		/// the device
		/// </param>
		/// <param name="filesToLoad">
		/// the files to load from device
		/// </param>
		/// <param name="destinationPath">
		/// the destination directory
		/// </param>
		/// <param name="token">
		/// a <see cref="CancellationToken"/>
		/// </param>
		/// <returns>
		/// a <see cref="Task"/>
		/// </returns>
		protected async Task LoadDatabaseFilesAsync(DeviceInfo deviceInfo, IEnumerable<FileInfo> filesToLoad, string destinationPath, CancellationToken token)
		{
			if (deviceInfo == null)
			{
				throw new ArgumentNullException(paramName: nameof(deviceInfo));
			}

			// The destination folder is created if needed, together with any missing parent
			// folders.
			if (!Directory.Exists(path: destinationPath))
			{
				// create destination
				Directory.CreateDirectory(path: destinationPath);
			}

			// Files run one after another in list order. A file missing on the device is skipped
			// silently, and an existing local file with the same name is overwritten by the copy.
			foreach (var fileInfo in filesToLoad)
			{
				if (await _mobileFileSystem.ExistsFileAsync(device: deviceInfo, item: fileInfo, token: token))
				{
					// Only the file name is kept, so the device folder structure is flattened into
					// destinationPath.
					var destinationFilePath = Path.Combine(path1: destinationPath, path2: fileInfo.Name);
					await _mobileFileSystem.CopyFileToAsync(device: deviceInfo, source: fileInfo, destination: destinationFilePath, token: token);
				}
			}
		}

		/// <summary>
		/// saves the given database file on device
		/// </summary>
		/// <param name="deviceInfo">
		/// the device
		/// </param>
		/// <param name="sourceFilePath">
		/// the source database file path
		/// </param>
		/// <param name="destinationFilePath">
		/// the destination database file path
		/// </param>
		/// <param name="token">
		/// a <see cref="CancellationToken"/>
		/// </param>
		/// <returns>
		/// a <see cref="Task"/>
		/// </returns>
		protected async Task<bool> SaveDatabaseFilesAsync(DeviceInfo deviceInfo, string sourceFilePath, FileInfo destinationFilePath, CancellationToken token)
		{
			if (deviceInfo == null)
			{
				throw new ArgumentNullException(paramName: nameof(deviceInfo));
			}

			// The checks run in this order, so a missing local file is reported before a null
			// destination.
			if (sourceFilePath == null)
			{
				throw new ArgumentNullException(paramName: nameof(sourceFilePath), message: "The sourceFilePath argument can not be null.");
			}

			if (!File.Exists(path: sourceFilePath))
			{
				throw new FileNotFoundException(message: $"The file {sourceFilePath} could not be found.", fileName: sourceFilePath);
			}

			if (destinationFilePath == null)
			{
				throw new ArgumentNullException(paramName: nameof(destinationFilePath), message: "The given destination file can not be null.");
			}

			return await _mobileFileSystem.SaveFileAsync(device: deviceInfo, source: sourceFilePath, destination: destinationFilePath, token: token);
		}

		/// <summary>
		/// creates the fileinfo of the database file
		/// </summary>
		/// <param name="path">
		/// the path to add
		/// </param>
		/// <param name="fileName">
		/// the file name
		/// </param>
		/// <returns>
		/// the file information
		/// </returns>
		protected FileInfo CreateDatabaseFileInfo(string path, string fileName) => new()
		{
			Path = path,
			Name = fileName
		};
	}
}
