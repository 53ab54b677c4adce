/*
 * Copies the device's Photos.sqlite database and its -shm and -wal companion files from /PhotoData
 * into a local directory, and returns the local path of the main database file.
 */
namespace Evrefen.MobileDevice;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class PhotosDatabaseTransferService : DatabaseTransferService, IDatabaseTransfer
{
	private const string DataBaseFileName = "Photos.sqlite";

	/// <summary>
	/// Initializes a new instance of the <see cref="PhotosDatabaseTransferService"/> class.
	/// </summary>
	/// <param name="mobileFileSystem">
	/// the <see cref="IFileSystem"/> implementation
	/// </param>
	internal PhotosDatabaseTransferService(IFileSystem mobileFileSystem)
		: base(mobileFileSystem: mobileFileSystem)
	{
	}

	/// <inheritdoc/>
	async Task<string> IDatabaseTransfer.DownloadAsync(DeviceInfo deviceInfo, string destinationPath, CancellationToken token)
	{
		if (deviceInfo is null)
		{
			throw new ArgumentNullException(paramName: nameof(deviceInfo));
		}

		// If a file in this list is missing on the device, the base loader skips it without error,
		// and the other files are still copied.
		var files = new List<FileInfo>
		{
			CreateDatabaseFileInfo(path: "/PhotoData", fileName: "Photos.sqlite-shm"),
			CreateDatabaseFileInfo(path: "/PhotoData", fileName: "Photos.sqlite-wal"),
			CreateDatabaseFileInfo(path: "/PhotoData", fileName: DataBaseFileName)
		};

		// Creates the destination directory first if it does not exist.
		await LoadDatabaseFilesAsync(deviceInfo: deviceInfo, filesToLoad: files, destinationPath: destinationPath, token: token);

		await Task.Delay(millisecondsDelay: 200, cancellationToken: token);
		// The path is built whether or not the copy happened; for a destinationPath of C:\tmp it
		// is C:\tmp\Photos.sqlite.
		return Path.Combine(path1: destinationPath, path2: DataBaseFileName);
	}

	Task IDatabaseTransfer.UploadAsync(DeviceInfo deviceInfo, string sourceFilePath, CancellationToken token) => throw new NotImplementedException();
}
