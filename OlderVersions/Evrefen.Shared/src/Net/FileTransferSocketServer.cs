namespace Evrefen.Shared.Net {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
	using System.Threading.Tasks;
	using Evrefen.Shared.Data;

	/// <summary>
	/// This class transfers the data between the client and server.
	/// </summary>
	public class FileTransferSocketServer : FileTransferService, IFileTransferServer, IDisposable {
		/// <summary>
		/// Attribute for flexible cancellation.
		/// </summary>
		private readonly CancellationToken _token;

		/// <summary>
		/// A reference to a listener. (Objekt referenz)
		/// </summary>
		private TcpListener _server;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Evrefen.Shared.Net.FileTransferSocketServer" /> class.
		/// </summary>
		/// <param name="token">Attribute for flexible cancellation.</param>
		public FileTransferSocketServer(CancellationToken token) {
			this._token = token;
		}

		/// <summary>
		/// This method starts the listener async.
		/// </summary>
		/// <param name="config">Configuration which are required to start the server on the right ip.</param>
		/// <param name="processor">The delegate method to hit when the header and a block de file is received.</param>
		/// <example>
		///		using System;
		///		using System.Collections.Generic;
		///		using System.Diagnostics;
		///		using System.IO;
		///		using System.Text;
		///		using System.Threading;
		///		using Evrefen.Shared.Data;
		///		using Evrefen.Shared.Data.Extensions;
		///
		///		public void Run(Communication config)
		///		{
		///			CancellationTokenSource cancel = new CancellationTokenSource();
		///			IFileTransferServer server = new FileTransferSocketServer(cancel.Token);
		///			
		///			server.StartAsync(config, this.Processor);
		///		}
		///		
		///		private void Processor(FileTransferPartial argument)
		///		{
		///			if (argument != null) 
		///			{
		///				string text = File.ReadAllText(argument.FilePath);
		///			}
		///		}
		/// </example>
		async Task IFileTransferServer.StartAsync(Communication config, Action<FileTransferPartial> processor) {
			if (config == null) {
				throw new ArgumentNullException(nameof(config));
			}

			if (string.IsNullOrWhiteSpace(config.IPAddress)) {
				throw new ArgumentException($"The given {nameof(config.IPAddress)} in the {nameof(Communication)} class can not be null or empty.");
			}

			if (config.Port < Defaults.TCPPortMinValue || config.Port > Defaults.TCPPortMaxValue) {
				throw new ArgumentOutOfRangeException($"The given port {config.Port} is out of range. The value must be between 1024 and 65534");
			}

			if (processor == null) {
				throw new ArgumentNullException(nameof(processor), $"The argument '{nameof(processor)}' can not be null. To receive and process the transfered file blocks, is this argument required.");
			}

			await Task.Factory.StartNew(async () => {
				if (this._server != null && (this._server.Server?.IsBound ?? false)) {
					this.Close();
				}
				this._server = new TcpListener(IPAddress.Parse(config.IPAddress), config.Port);
				// Start listening for client requests.
				try {
					this._server.Start();

					// Enter the listening loop.
					while (this._server.Server.IsBound) {
						Trace.Write("Waiting for a connection... ");

						Socket socket = await this._server.AcceptSocketAsync();

						socket.SendTimeout = (int)this.Timeout.TotalMilliseconds;
						socket.ReceiveTimeout = (int)this.Timeout.TotalMilliseconds;
						await Task.Delay(50, this._token);
						//
						// Process the header
						//
						byte[] headerBytes = new byte[HeaderBufferSize];
						socket.Receive(headerBytes);
						string[] headers = this.TransferEncoding.GetString(headerBytes).Split(new[] { "\r\n" }, StringSplitOptions.None);

						Dictionary<string, string> headerParameters = new Dictionary<string, string>();

						foreach (string header in headers) {
							if (header.IndexOf(":", StringComparison.Ordinal) > -1) {
								int seperatorPosition = header.IndexOf(":", StringComparison.Ordinal);
								headerParameters.Add(header.Substring(0, seperatorPosition).ToUpper(), header.Substring(seperatorPosition + 1));
							}
						}

						if (!headerParameters.TryGetValue(HeaderContentLengthKey, out string length)) {
							throw new KeyNotFoundException($"The header parameter {HeaderContentLengthKey} could not be found.");
						}

						long fileLength = Convert.ToInt64(length);

						if (!headerParameters.TryGetValue(HeaderFileNameKey, out string fileName)) {
							throw new KeyNotFoundException($"The header parameter {HeaderFileNameKey} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderIDMVersion, out string version)) {
							throw new KeyNotFoundException($"The header parameter {HeaderIDMVersion} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderDeviceISOCulture, out string culture)) {
							throw new KeyNotFoundException($"The header parameter {HeaderDeviceISOCulture} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderOperation, out string operation)) {
							throw new KeyNotFoundException($"The header parameter {HeaderOperation} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderType, out string type)) {
							throw new KeyNotFoundException($"The header parameter {HeaderType} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderUniqueIManagerId, out string uniqueIManagerId)) {
							throw new KeyNotFoundException($"The header parameter {HeaderUniqueIManagerId} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderFileNumber, out string fileNumberString)) {
							throw new KeyNotFoundException($"The header parameter {HeaderFileNumber} could not be found.");
						}

						if (!headerParameters.TryGetValue(HeaderTotalFileCount, out string totalFileCountString)) {
							throw new KeyNotFoundException($"The header parameter {HeaderTotalFileCount} could not be found.");
						}

						int.TryParse(fileNumberString, out int fileNumber);
						int.TryParse(totalFileCountString, out int totalFileCount);

						//
						// Iterate over the buffer bytes of the file which will be transferred.
						//
						FileTransferPartial transferData = new FileTransferPartial {
							FileName = Path.GetFileName(fileName),
							FileSize = fileLength,
							Type = type,
							DeviceISOCulture = culture,
							IDMVersion = version,
							LanguageISOa2 = LanguageFromCulture(culture),
							Operation = operation,
							UniqueIManagerId = uniqueIManagerId,
							FileNumber = fileNumber,
							TotalFileCount = totalFileCount
						};

						while (fileLength > 0) {

							byte[] bytes = new byte[this.BodyBufferSize];
							int readBytes = socket.Receive(bytes, SocketFlags.Partial);
							if (readBytes == 0) {
								break;
							}
							fileLength -= readBytes;

							byte[] receivedBytes = new byte[readBytes];

							Buffer.BlockCopy(bytes, 0, receivedBytes, 0, readBytes);
							transferData.AllBytesRead = fileLength == 0;
							transferData.ReadBytes = receivedBytes;

							processor(transferData);

							if (transferData.AllBytesRead) {
								break;
							}
						}

						socket.Send(this.TransferEncoding.GetBytes("HTTP/1.1 200 OK"));
						socket.Close();
					}
				}
				catch (SocketException e) {
					Trace.WriteLine($"SocketException: {e}");
				}
			}, this._token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
		}

		/// <summary>
		/// This method closes the sockets.
		/// </summary>
		void IFileTransferServer.Close() {
			this.Close();
		}

		/// <summary>
		/// This method closes the sockets.
		/// </summary>
		void IDisposable.Dispose() {
			this.Dispose();
		}

		/// <summary>
		/// This method closes the sockets.
		/// </summary>
		public void Dispose() {
			try {
				if (this._server?.Server.Connected ?? false) {
					this._server?.Server?.Shutdown(SocketShutdown.Receive);
				}
			}
			catch (ObjectDisposedException e) {
				Trace.WriteLine(e);
			}

			try {
				this._server?.Server?.Dispose();
			}
			catch (ObjectDisposedException e) {
				Trace.WriteLine(e);
			}
		}

		/// <summary>
		/// Sets the listener down and in case of Server.Connected the socket aswell.
		/// </summary>
		private void Close() {
			this._server?.Stop();

			if (this._server?.Server.Connected ?? false) {
				this._server?.Server?.Shutdown(SocketShutdown.Receive);
			}
		}
	}
}
