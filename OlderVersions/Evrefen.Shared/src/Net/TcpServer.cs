namespace Evrefen.Shared.Net {
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
	using System.Threading.Tasks;
	using Evrefen.Shared.Data;

	/// <summary>
	/// Diese Klasse gestattet das zuhoeren auf einem Port im Netzwerk
	/// </summary>
	public class TcpServer : ServerBase, ITcpServer, IDisposable {
		/// <summary>
		/// A reference to a listener. (Objekt referenz)
		/// </summary>
		private TcpListener _server;

		/// <summary>
		/// Defines the start of the HTTP Status.
		/// </summary>
		private bool _sendHttpStatus;

		/// <summary>
		/// Gets or sets a flag if the header for sending via HTTP is necessary.
		/// </summary>
		bool ITcpServer.SendHttpStatus {
			get { return this._sendHttpStatus; }
			set { this._sendHttpStatus = value; }
		}
		/// <summary>
		/// This method starts the listener async.
		/// </summary>
		/// <param name="cancellationToken">The cancellation token to stop the listener anywhere.</param>
		/// <param name="config">Configuration which are required to start the server on the right ip.</param>
		/// <param name="processor">This action will be executed to handle the received data.</param>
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
		///			Task serverTask = ConnectionOBD.Instance.TcpObj.StartAsync(config, this.Processor, cancel.Token);
		///		}
		///		
		///		private TcpRequest Processor(TcpResponse argument)
		///		{
		///			if (argument != null) 
		///			{
		///				TcpRequest temp = "200 OK".CreateTcpRequest();
		///				return temp;
		///			}
		///
		///			return new TcpRequest();
		///		}
		/// </example>
		Task ITcpServer.StartAsync(Communication config, Func<TcpResponse, TcpRequest> processor, CancellationToken cancellationToken) {
			if (config == null) {
				throw new ArgumentNullException(nameof(config));
			}

			if (config.Port < Defaults.TCPPortMinValue || config.Port > Defaults.TCPPortMaxValue) {
				throw new ArgumentOutOfRangeException($"The given port {config.Port} is out of range. The value must be between 1024 and 65534");
			}

			this._server = new TcpListener(IPAddress.Parse(config.IPAddress), config.Port);

			if (processor == null) {
				throw new ArgumentNullException(nameof(processor), $"The argument '{nameof(processor)}' can not be null. To receive and process the transferred file blocks, is this argument required.");
			}

			// Start listening for client requests.
			return Task.Factory.StartNew(async () => {
				try {
					this._server.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

					this._server.Start();

					// Enter the listening loop.
					while (this._server.Server.IsBound) {
						Trace.Write("Waiting for a connection... ");

						Socket socket = await this._server.AcceptSocketAsync();

						socket.SendTimeout = (int)this.Timeout.TotalMilliseconds;
						socket.ReceiveTimeout = (int)this.Timeout.TotalMilliseconds;

						await Task.Delay(50, cancellationToken);
						socket.Poll((int)this.Timeout.TotalMilliseconds * 1000, SelectMode.SelectRead);
						using (MemoryStream stream = new MemoryStream()) {
							// Read the response stream.
							while (socket.Available > 0) {
								byte[] buffer = new byte[this.BodyBufferSize];
								int readBytes = socket.Receive(buffer, SocketFlags.Partial);

								byte[] receivedBytes = new byte[readBytes];
								Buffer.BlockCopy(buffer, 0, receivedBytes, 0, readBytes);
								await stream.WriteAsync(receivedBytes, 0, readBytes, cancellationToken);
							}

							stream.Seek(0, SeekOrigin.Begin);

							TcpResponse response = new TcpResponse {
								ReadBytes = stream.ToArray(),
							};

							// Calling the deleg.
							TcpRequest request = processor(response);

							string headerString;
							if (this._sendHttpStatus) {
								headerString = "HTTP/1.1 200 OK\r\n";

								if (request?.Body == null) {
									headerString += "CONTENT-LENGTH:0\r\n\r\n";
								}
								else {
									headerString += $"CONTENT-LENGTH:{request.Body.Length}\r\n\r\n{request.Body}";
								}
							}
							else {
								headerString = request?.Body ?? string.Empty;
							}

							// Process the data sent by the client.
							byte[] responseData = this.TransferEncoding.GetBytes(headerString);
							socket.Send(responseData, responseData.Length, SocketFlags.None);
						}

						// Shutdown and end connection
						socket.Shutdown(SocketShutdown.Receive);
						socket.Close();
					}
				}
				catch (SocketException e) {
					Trace.WriteLine($"TcpServer - SocketException: {e}");
					this._server?.Stop();
					this._server?.Server?.Shutdown(SocketShutdown.Receive);
				}
				catch (Exception e) {
					Trace.WriteLine($"TcpServer - Exception: {e}");
					throw;
				}
			}, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);
		}

		/// <summary>
		/// This method starts the listener async.
		/// </summary>
		/// <param name="cancellationToken">The cancellation token to stop the listener anywhere.</param>
		/// <param name="config">Configuration which are required to start the server on the right ip.</param>
		/// <param name="processor">This action will be executed to handle the received data.</param>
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
		///			Task serverTask = ConnectionOBD.Instance.TcpObj.StartAsync(config, this.Processor, cancel.Token);
		///		}
		///		
		///		private void Processor(TcpResponse argument) { }
		/// </example>
		Task ITcpServer.StartAsync(Communication config, Action<TcpResponse> processor, CancellationToken cancellationToken) {
			if (config == null) {
				throw new ArgumentNullException(nameof(config));
			}

			if (config.Port < Defaults.TCPPortMinValue || config.Port > Defaults.TCPPortMaxValue) {
				throw new ArgumentOutOfRangeException($"The given port {config.Port} is out of range. The value must be between 1024 and 65534");
			}

			this._server = new TcpListener(IPAddress.Parse(config.IPAddress), config.Port);

			if (processor == null) {
				throw new ArgumentNullException(nameof(processor), $"The argument '{nameof(processor)}' can not be null. To receive and process the transferred file blocks, is this argument required.");
			}

			// Start listening for client requests.
			return Task.Factory.StartNew(async () => {
				try {
					this._server.Start();

					// Enter the listening loop.
					while (this._server.Server.IsBound) {
						Trace.Write("Waiting for a connection... ");

						Socket socket = await this._server.AcceptSocketAsync();

						socket.SendTimeout = (int)this.Timeout.TotalMilliseconds;
						socket.ReceiveTimeout = (int)this.Timeout.TotalMilliseconds;

						socket.Poll((int)this.Timeout.TotalMilliseconds * 1000, SelectMode.SelectRead);
						using (MemoryStream stream = new MemoryStream()) {
							// Read the response stream.
							while (socket.Available > 0) {
								byte[] buffer = new byte[this.BodyBufferSize];
								int readBytes = socket.Receive(buffer, SocketFlags.Partial);

								byte[] receivedBytes = new byte[readBytes];
								Buffer.BlockCopy(buffer, 0, receivedBytes, 0, readBytes);
								await stream.WriteAsync(receivedBytes, 0, readBytes, cancellationToken);
							}

							stream.Seek(0, SeekOrigin.Begin);

							TcpResponse response = new TcpResponse {
								ReadBytes = stream.ToArray(),
							};

							// Calling the delegate.
							processor(response);

							string headerString;
							if (this._sendHttpStatus) {
								headerString = "HTTP/1.1 200 OK\r\nCONTENT-LENGTH:0\r\n\r\n";
							}
							else {
								headerString = string.Empty;
							}

							// Process the data sent by the client.
							byte[] responseData = this.TransferEncoding.GetBytes(headerString);
							socket.Send(responseData, responseData.Length, SocketFlags.None);
						}
						socket.Close();
					}
				}
				catch (SocketException e) {
					Trace.WriteLine($"TcpServer - SocketException: {e}");
					this._server?.Stop();
				}
			}, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);
		}

		/// <summary>
		/// Closes the listening and the sockets.
		/// </summary>
		void ITcpServer.Close() {
			this._server?.Stop();

			if (this._server?.Server.Connected ?? false) {
				this._server?.Server?.Shutdown(SocketShutdown.Receive);
			}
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
	}
}
