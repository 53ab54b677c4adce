/*
 * Sends one file to a TCP endpoint. It first checks the arguments and that the file exists, then
 * opens the file and connects a SocketClient. It sends a header from the inherited CreateHeader,
 * waits for a reply of the same length, and then streams the body in BodyBufferSize chunks.
 * Argument and missing-file errors reach the caller; any exception inside the try block is logged
 * through the injected logger and yields false.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.IO;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;

namespace Evrefen.Net.IManager
{
    public class FileTransferTcpClient : FileTransferService, IFileTransferClient
    {
        private readonly ILogging _logging;

        public FileTransferTcpClient(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// Explicit interface implementation, so it is callable only through an IFileTransferClient
        /// reference. True means every chunk was handed to the client.
        /// </summary>
        async Task<bool> IFileTransferClient.SendAsync(Communication config, TransferFile transferFile, CancellationToken cancellationToken)
        {
            if ( config == null )
                throw new ArgumentNullException(nameof(config));

            // Both bounds are inclusive; a port equal to either default limit is accepted.
            if ( config.Port < Defaults.TCPPortMinValue || config.Port > Defaults.TCPPortMaxValue )
                throw new ArgumentOutOfRangeException(
                    $"The given port {config.Port} is out of range. The value must be between {Defaults.TCPPortMinValue} and {Defaults.TCPPortMaxValue}"
                );

            if (transferFile == null)
                throw new ArgumentNullException(nameof(transferFile));
            if (string.IsNullOrWhiteSpace(transferFile.FilePath))
                throw new ArgumentException("The given transferFile.FilePath argument can not be null or empty.");

            var folderPath = Path.GetDirectoryName(transferFile.FilePath);
            var sourceFileName = Path.GetFileName(transferFile.FilePath);

            // This existence check runs before the try block, so its FileNotFoundException goes to
            // the caller instead of being logged.
            var storageFile = new StorageFile(await StorageFolder.GetFolderFromPathAsync(folderPath), sourceFileName);
            if ( !(await storageFile.ExistsAsync()) )
                throw new FileNotFoundException($"The file {transferFile.FilePath} could not be found.");

            try
            {
                var source = await StorageFile.GetFileFromPathAsync(transferFile.FilePath);
                var fileName = source.Name;
                using (Stream stream = await source.OpenReadAsync())
                {
                    if (!stream.CanRead)
                        throw new IOException($"Stream of file {transferFile.FilePath} is not readable.");

                    using (ITransferClient client = new SocketClient(config.IPAddress, config.Port))
                    {
                        // Number of chunks, rounded up: a 10000-byte file with a 4096-byte buffer
                        // gives 2.44, so 3 chunks. An empty file gives 0, so only the header is
                        // sent.
                        int bufferCount = Convert.ToInt32(Math.Ceiling((double)stream.Length / (double)BodyBufferSize));
                        byte[] header = CreateHeader(fileName, stream.Length, transferFile);
                        await client.SendAsync(
                            header,
                            header.Length,
                            System.Net.Sockets.SocketFlags.None,
                            cancellationToken
                            );

                        // The reply overwrites the header buffer and is never inspected; it only
                        // makes the body wait until the peer has answered.
                        await client.ReceiveAync(
                            header,
                            header.Length,
                            System.Net.Sockets.SocketFlags.None,
                            cancellationToken
                        );

                        for (int i = 0; i < bufferCount; i++)
                        {
                            byte[] buffer = new byte[BodyBufferSize];
                            int bytesRead = 0;
                            int read;
                            // ReadAsync may return fewer bytes than asked, so this loops until the
                            // buffer is full or the stream ends.
                            while (bytesRead < BodyBufferSize && (read = await stream.ReadAsync(
                                buffer,
                                bytesRead,
                                BodyBufferSize - bytesRead,
                                cancellationToken
                                )) > 0)
                            {
                                bytesRead += read;
                            }

                            // Only bytesRead bytes are sent. In the 10000-byte example the last
                            // chunk carries 1808 bytes, not the whole buffer.
                            await client.SendAsync(
                                buffer,
                                bytesRead,
                                System.Net.Sockets.SocketFlags.Partial,
                                cancellationToken
                            );
                        }
                    }

                    return true;
                }
            }
            catch (Exception exc)
            {
                // After logging, control falls through to return false.
                _logging.Error(exc);
            }

            return false;
        }
    }
}
