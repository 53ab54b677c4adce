/*
 * Copies the device's Recordings.db database and its -shm and -wal companion files from
 * /Recordings into a local directory, and returns the local path of Recordings.db.
 */
namespace Evrefen.MobileDevice;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class RecordingsDatabaseTransferService : DatabaseTransferService, IDatabaseTransfer
{
	private const string DataBaseFileName = "Recordings.db";

	/// <summary>
	/// Initializes a new instance of the <see cref="RecordingsDatabaseTransferService"/> class.
	/// </summary>
	/// <param name="mobileFileSystem">
	/// the <see cref="IFileSystem"/> implementation
	/// </param>
	internal RecordingsDatabaseTransferService(IFileSystem mobileFileSystem)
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

		// The three files are copied in this order, and any file that the device does not have is
		// skipped by LoadDatabaseFilesAsync.
		var files = new List<FileInfo>
		{
			CreateDatabaseFileInfo(path: "/Recordings", fileName: "Recordings.db-shm"),
			CreateDatabaseFileInfo(path: "/Recordings", fileName: "Recordings.db-wal"),
			CreateDatabaseFileInfo(path: "/Recordings", fileName: DataBaseFileName)
		};

		await this.LoadDatabaseFilesAsync(deviceInfo: deviceInfo, filesToLoad: files, destinationPath: destinationPath, token: token);

		// A 200 ms pause follows the copies; if the token is cancelled during the pause, the call
		// throws instead of returning a path.
		await Task.Delay(millisecondsDelay: 200, cancellationToken: token);
		// The returned path does not show whether the file was actually copied; for a
		// destinationPath of C:\tmp it is C:\tmp\Recordings.db.
		return Path.Combine(path1: destinationPath, path2: DataBaseFileName);
	}

	Task IDatabaseTransfer.UploadAsync(DeviceInfo deviceInfo, string sourceFilePath, CancellationToken token) => throw new NotImplementedException();
}
