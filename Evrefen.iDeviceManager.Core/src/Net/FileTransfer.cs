/*
 * Uploads local files to a paired device one after another through a file transfer client, raising
 * Uploading and Uploaded around each file. SendFilesAsync checks the device address, builds one
 * Communication target from the handshake engine's app IP on port 8010, and hands each path to
 * SendFileAsync. SendFileAsync wraps the path in a TransferFile whose job type comes from the file
 * extension. Events go to each subscriber separately: calls are marshalled to the subscriber's
 * thread when its target is an ISynchronizeInvoke that requires it, and a subscriber's exception
 * is logged rather than passed on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.Diagnostics;
using Evrefen.Shared;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;

namespace Evrefen.iDeviceManager.Net
{
	public sealed class FileTransfer
	{
		#region Public events
		public event EventHandler<TransferFile> Uploading;
		public event EventHandler<TransferFile> Uploaded;
		#endregion

		#region Constructor
		public FileTransfer(ShakeHandsEngine shakeHandsEngine, IFileTransferClient client, ILogging logging)
		{
			_shakeHandsEngine = shakeHandsEngine;
			_client = client;
			_logging = logging;
		}
		#endregion

		#region Private events
		private void OnUploading(TransferFile e)
		{
			var handler = Uploading;
			if (handler != null)
			{
				// Invoking each delegate on its own means one throwing subscriber is logged
				// without stopping the rest from being called.
				foreach (EventHandler<TransferFile> subscriber in handler.GetInvocationList())
				{
					var synchronizeInvoke = subscriber.Target as ISynchronizeInvoke;
					try
					{
						// InvokeRequired is true when this runs on a thread other than the
						// target's, so Invoke runs the handler synchronously on the target's
						// thread before moving on.
						if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
						{
							synchronizeInvoke.Invoke(subscriber, new object[] { this, e });
						}
						else
						{
							subscriber(this, e);
						}
					}
					catch (Exception exc)
					{
						_logging.Error(exc);
					}
				}
			}
		}

		/// <summary>
		/// Same delivery rules as OnUploading, raised once a file has been sent.
		/// </summary>
		private void OnUploaded(TransferFile e)
		{
			var handler = Uploaded;
			if (handler != null)
			{
				foreach (EventHandler<TransferFile> subscriber in handler.GetInvocationList())
				{
					var synchronizeInvoke = subscriber.Target as ISynchronizeInvoke;
					try
					{
						if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
						{
							synchronizeInvoke.Invoke(subscriber, new object[] { this, e });
						}
						else
						{
							subscriber(this, e);
						}
					}
					catch (Exception exc)
					{
						_logging.Error(exc);
					}
				}
			}
		}
		#endregion

		#region Public functions
		/// <summary>
		/// Either returns true or throws; any exception is logged and rethrown unchanged.
		/// </summary>
		public async Task<bool> SendFilesAsync(DeviceInfo deviceInfo, Version idmVersion, IEnumerable<string> files, string folderName)
		{
			try
			{
				if (deviceInfo?.IPAddress == null)
				{
					throw new ConnectionFailedException("The App is not paired or unknown device address.");
				}
				// Copying into a list enumerates the input once and gives the total count used for
				// the per-file numbering.
				var fileList = new List<string>(files);
				var config = new Communication()
				{
					IPAddress = _shakeHandsEngine.AppInfo.IPAddress,
					Port = 8010
				};

				for (int i = 0; i < fileList.Count; i++)
				{
					// The connection is checked before each file; if it drops, the remaining files
					// are skipped without an error and the method still returns true.
					if (_shakeHandsEngine.IsConnected)
					{
						var filePath = fileList[i];
						// File numbers are 1-based: three files are sent as 1 of 3, 2 of 3 and 3
						// of 3.
						await SendFileAsync(idmVersion, config, filePath, i + 1, fileList.Count, folderName);
					}
				}

				return true;
			}
			catch (Exception exc)
			{
				_logging.Error(exc);
				throw;
			}
		}
		#endregion

		#region Privates
		private async Task SendFileAsync(Version idmVersion, Communication communication, string filePath,
			int fileNumber, int totalFileCount, string folderName)
		{
			var transferFile = new TransferFile()
			{
				DeviceISOCulture = CultureInfo.CurrentUICulture.ToString(),
				FilePath = filePath,
				IDMVersion = idmVersion,
				Operation = JobOperation.UploadToDevice,
				Type = GetType(filePath),
				UniqueIManagerId = string.Empty,
				FileNumber = fileNumber,
				TotalFileCount = totalFileCount,
				FolderName = folderName
			};

			// Uploaded is raised only after SendAsync completes; if the send throws, Uploaded is
			// not raised and the exception reaches SendFilesAsync, which stops the batch.
			OnUploading(transferFile);
			_logging.Information($"Send file {transferFile.FilePath} to address {communication.IPAddress}:{communication.Port}", null);
			await _client.SendAsync(communication, transferFile, CancellationToken.None);
			OnUploaded(transferFile);
		}

		/// <summary>
		/// The extension is upper-cased and compared ordinally, so list entries match only in upper
		/// case with a leading dot, e.g. "photo.jpeg" becomes ".JPEG". A file with no extension, or
		/// an unknown one, falls through to Image; ".bin" files such as those written by
		/// PersonToTransferEngine are sent as VCard.
		/// </summary>
		private JobType GetType(string fileName)
		{
			var extension = Path.GetExtension(fileName).ToUpperInvariant();
			if (SupportedFiles.ImageFormats.Any(e => string.Equals(e, extension)))
			{
				return JobType.Image;
			}
			else if (SupportedFiles.VideoFormats.Any(e => string.Equals(e, extension)))
			{
				return JobType.Video;
			}
			else if (SupportedFiles.ContactsFormats.Any(e => string.Equals(e, extension)) || string.Equals(extension, ".BIN", StringComparison.OrdinalIgnoreCase))
			{
				return JobType.VCard;
			}
			else if (string.Equals(extension, ".ICS", StringComparison.OrdinalIgnoreCase))
			{
				return JobType.VCalendar;
			}
			else
			{
				return JobType.Image;
			}
		}
		#endregion

		private readonly ShakeHandsEngine _shakeHandsEngine;
		private readonly IFileTransferClient _client;
		private readonly ILogging _logging;
	}
}
