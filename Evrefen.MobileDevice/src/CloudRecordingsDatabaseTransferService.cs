namespace Evrefen.MobileDevice;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Downloads the cloud voice-recording database (CloudRecordings.db, iOS 12 and later) from the device's /Recordings
/// folder, as <see cref="RecordingsDatabaseTransferService"/> does the older one.
/// </summary>
internal sealed class CloudRecordingsDatabaseTransferService : DatabaseTransferService, IDatabaseTransfer
{
	private const string DataBaseFileName = "CloudRecordings.db";

	internal CloudRecordingsDatabaseTransferService(IFileSystem mobileFileSystem)
		: base(mobileFileSystem: mobileFileSystem)
	{
	}

	/// <inheritdoc/>
	async Task<string> IDatabaseTransfer.DownloadAsync(DeviceInfo deviceInfo, string destinationPath, CancellationToken token)
	{
		var files = new List<FileInfo>
		{
			CreateDatabaseFileInfo(path: "/Recordings", fileName: DataBaseFileName + "-shm"),
			CreateDatabaseFileInfo(path: "/Recordings", fileName: DataBaseFileName + "-wal"),
			CreateDatabaseFileInfo(path: "/Recordings", fileName: DataBaseFileName)
		};

		// A device without the file (before iOS 12) gets a path to nothing.
		await this.LoadDatabaseFilesAsync(deviceInfo: deviceInfo, filesToLoad: files, destinationPath: destinationPath, token: token);
		return Path.Combine(path1: destinationPath, path2: DataBaseFileName);
	}

	Task IDatabaseTransfer.UploadAsync(DeviceInfo deviceInfo, string sourceFilePath, CancellationToken token) => throw new NotImplementedException();
}
