namespace Evrefen.Shared.Net {
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Net.Sockets;
	using System.Threading;
	using System.Threading.Tasks;
	using Evrefen.Shared.Data;

	/// <summary>
	/// This class transfers the data between the client and server.
	/// </summary>
	public class FileTransferSocketClient : FileTransferService, IFileTransferClient {
		/// <summary>
		/// This method starts the sending async. To transfer a file from one device to another by the network.
		/// </summary>
		/// <param name="config">The configuration used for the transfer. This attribute defines the IP address.</param>
		/// <param name="transferFile">The file wich should be transfered.</param>
		/// <param name="cancellationToken">A cancellation token to cancel the reading of the content</param>
		/// <returns>A task wich sending the data in an asynchron way if it's the current operation.</returns>
		async Task<bool> IFileTransferClient.SendAsync(Communication config, TransferFile transferFile, CancellationToken cancellationToken) {
			if (config == null) {
				throw new ArgumentNullException(nameof(config));
			}

			if (config.Port < Defaults.TCPPortMinValue || config.Port > Defaults.TCPPortMaxValue) {
				throw new ArgumentOutOfRangeException($"The given port {config.Port} is out of range. The value must be between 1024 and 65534");
			}

			if (transferFile == null) {
				throw new ArgumentNullException(nameof(transferFile));
			}

			if (string.IsNullOrWhiteSpace(transferFile.FilePath)) {
				throw new ArgumentException($"The given {nameof(transferFile)}.{nameof(transferFile.FilePath)} argument can not be null or empty.");
			}

			if (!File.Exists(transferFile.FilePath)) {
				throw new FileNotFoundException($"The file {transferFile.FilePath} could not be found.");
			}

			try {
				string fileName = Path.GetFileName(transferFile.FilePath);

				using (FileStream fs = new FileStream(transferFile.FilePath, FileMode.Open, FileAccess.Read)) {
					using (ITransferClient socket = new SocketClient(config.IPAddress, config.Port)) {
						int bufferCount = Convert.ToInt32(Math.Ceiling(
							(double)fs.Length / (double)BodyBufferSize));

						byte[] headerBytes = CreateHeader(fileName, fs.Length, transferFile);
						await socket.SendAsync(headerBytes, headerBytes.Length, SocketFlags.None);
						await Task.Delay(10, cancellationToken);
						for (int i = 0; i < bufferCount; i++) {
							byte[] bytes = new byte[BodyBufferSize];
							int readBytes = 0, read;
							while (readBytes < BodyBufferSize && (read = fs.Read(bytes, readBytes, BodyBufferSize - readBytes)) > 0) {
								readBytes += read;
							}
							await socket.SendAsync(bytes, readBytes, SocketFlags.Partial);
							await Task.Delay(1, cancellationToken);
						}
					}

					await Task.Delay(10, cancellationToken);
					return true;
				}
			}
			catch (Exception e) {
				Trace.WriteLine(e);
			}

			return false;
		}
	}
}
