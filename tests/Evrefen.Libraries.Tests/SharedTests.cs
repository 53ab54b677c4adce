/*
 * Loopback integration tests for Evrefen.Shared.Net. The file-transfer tests send a file from
 * FileTransferSocketClient to FileTransferSocketServer, which passes the data to a callback as
 * FileTransferPartial pieces; one test also checks that the server serves a second client after
 * the first one drops mid-file. The TcpServer tests use two kinds of processor: one that returns a
 * TcpRequest whose Body is sent back, and one that only receives the request. Every test starts
 * its server, waits 200 ms before connecting, and in finally closes and disposes the server and
 * then cancels the token.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class SharedTests
    {
        [Fact]
        public async Task FileTransfer_SendsFileOverLoopback()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped at once so the server under test can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var content = new byte[10000];
            // A fixed seed makes the 10000 random bytes the same on every run.
            new Random(1).NextBytes(content);
            var filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(filePath, content);

            var received = new MemoryStream();
            // The source completes with the last partial once the bytes collected equal the
            // announced FileSize. TrySetResult does not throw if the callback fires again after
            // that.
            var done = new TaskCompletionSource<FileTransferPartial>();
            var communication = new Communication { IPAddress = IPAddress.Loopback.ToString(), Port = port };
            using (var cancel = new CancellationTokenSource())
            {
                IFileTransferServer server = new FileTransferSocketServer(cancel.Token);
                IFileTransferClient client = new FileTransferSocketClient();
                try
                {
                    await server.StartAsync(communication, partial =>
                    {
                        // The callback receives the file in pieces, and each piece's ReadBytes is
                        // appended in arrival order.
                        received.Write(partial.ReadBytes, 0, partial.ReadBytes.Length);
                        if (received.Length == partial.FileSize)
                        {
                            done.TrySetResult(partial);
                        }
                    });
                    await Task.Delay(200);

                    var sent = await client.SendAsync(communication, new TransferFile
                    {
                        FilePath = filePath,
                        FileNumber = 1,
                        TotalFileCount = 1,
                        Type = JobType.Photo,
                        DeviceISOCulture = "de-DE",
                        IDMVersion = new Version(1, 2)
                    }, CancellationToken.None);

                    // The wait is capped at 10 seconds. A timeout leaves last null, so
                    // Assert.NotNull fails instead of the test hanging.
                    var last = await Task.WhenAny(done.Task, Task.Delay(10000)) == done.Task ? done.Task.Result : null;
                    Assert.True(sent);
                    Assert.NotNull(last);
                    Assert.Equal(Path.GetFileName(filePath), last.FileName);
                    // The server must derive the two-letter "de" from the client's "de-DE"
                    // culture.
                    Assert.Equal("de", last.LanguageISOa2);
                    Assert.Equal(content, received.ToArray());
                }
                finally
                {
                    server.Close();
                    server.Dispose();
                    cancel.Cancel();
                    File.Delete(filePath);
                }
            }
        }

        [Fact]
        public async Task FileTransfer_ServesTheNextClientAfterOneLeavesMidFile()
        {
            // FreePort repeats the port-0 trick from the first test.
            var port = FreePort();

            var content = new byte[10000];
            new Random(2).NextBytes(content);
            var filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(filePath, content);

            var received = new MemoryStream();
            var done = new TaskCompletionSource<bool>();
            var communication = new Communication { IPAddress = IPAddress.Loopback.ToString(), Port = port };
            using (var cancel = new CancellationTokenSource())
            {
                IFileTransferServer server = new FileTransferSocketServer(cancel.Token);
                try
                {
                    await server.StartAsync(communication, partial =>
                    {
                        // Pieces from the cut-off client arrive under the name cut.jpg and are
                        // ignored. Only the second client's file is collected.
                        if (partial.FileName != Path.GetFileName(filePath))
                        {
                            return;
                        }
                        received.Write(partial.ReadBytes, 0, partial.ReadBytes.Length);
                        // AllBytesRead marks the final piece. This test relies on that flag rather
                        // than comparing lengths.
                        if (partial.AllBytesRead)
                        {
                            done.TrySetResult(true);
                        }
                    });
                    await Task.Delay(200);

                    // The first client announces 10000 bytes, sends 100 and leaves.
                    using (var client = new TcpClient())
                    {
                        await client.ConnectAsync(IPAddress.Loopback, port);
                        // The header is sent as one 1024-byte block: CRLF-separated NAME:VALUE
                        // lines ending with an empty line, then zero padding. Only 100 of the
                        // announced 10000 bytes follow before the using block closes the
                        // connection.
                        var header = new byte[1024];
                        var headerText = Encoding.UTF8.GetBytes("CONTENT-LENGTH:10000\r\nFILE-NAME:cut.jpg\r\nIDM-VERSION:1.2\r\nDEVICE-ISO-CULTURE:de-DE\r\n"
                            + "OPERATION:\r\nTYPE:Photo\r\nUNIQUE-IMANAGER-ID:\r\nFILE-NUMBER:1\r\nTOTAL-FILE-COUNT:1\r\n\r\n");
                        Buffer.BlockCopy(headerText, 0, header, 0, headerText.Length);
                        client.GetStream().Write(header, 0, header.Length);
                        client.GetStream().Write(content, 0, 100);
                    }

                    // The same server must then accept a full transfer. The received bytes must
                    // equal the whole file, with nothing left over from the cut transfer.
                    var sent = await ((IFileTransferClient)new FileTransferSocketClient()).SendAsync(communication, new TransferFile
                    {
                        FilePath = filePath,
                        FileNumber = 1,
                        TotalFileCount = 1,
                        Type = JobType.Photo,
                        DeviceISOCulture = "de-DE",
                        IDMVersion = new Version(1, 2)
                    }, CancellationToken.None);

                    Assert.True(sent);
                    // WhenAny returns done.Task only if AllBytesRead was seen within 10 seconds.
                    Assert.True(await Task.WhenAny(done.Task, Task.Delay(10000)) == done.Task);
                    Assert.Equal(content, received.ToArray());
                }
                finally
                {
                    server.Close();
                    server.Dispose();
                    cancel.Cancel();
                    File.Delete(filePath);
                }
            }
        }

        [Fact]
        public async Task TcpServer_EndsEachConnectionAfterItsAnswer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The processor ignores the request and always answers with the Body "pong".
            ITcpServer server = new TcpServer();
            using (var cancel = new CancellationTokenSource())
            {
                try
                {
                    await server.StartAsync(new Communication { IPAddress = IPAddress.Loopback.ToString(), Port = port }, request => new TcpRequest { Body = "pong" }, cancel.Token);
                    await Task.Delay(200);
                    using (var client = new TcpClient())
                    {
                        await client.ConnectAsync(IPAddress.Loopback, port);
                        // The timeout makes ReadToEnd throw rather than hang if the server never
                        // closes the connection.
                        client.ReceiveTimeout = 5000;
                        var ping = Encoding.UTF8.GetBytes("ping");
                        client.GetStream().Write(ping, 0, ping.Length);
                        // The answer ends where the server closes the connection.
                        Assert.Equal("pong", new StreamReader(client.GetStream()).ReadToEnd());
                    }
                }
                finally
                {
                    server.Close();
                    server.Dispose();
                    cancel.Cancel();
                }
            }
        }

        /// <summary>
        /// A client that sends its request a moment after connecting, to both servers: the one that answers with the
        /// processor's reply and the one that only hands the data to its processor.
        /// </summary>
        [Fact]
        public async Task TcpServer_ReadsARequestSentAMomentAfterConnecting()
        {
            // The answering server echoes the request bytes back as its Body. The listening
            // server's processor returns nothing and only records what it heard.
            ITcpServer answering = new TcpServer(), listening = new TcpServer();
            var heard = new TaskCompletionSource<string>();
            using (var cancel = new CancellationTokenSource())
            {
                try
                {
                    var answeringPort = FreePort();
                    await answering.StartAsync(new Communication { IPAddress = IPAddress.Loopback.ToString(), Port = answeringPort },
                        request => new TcpRequest { Body = Encoding.UTF8.GetString(request.ReadBytes) }, cancel.Token);
                    var listeningPort = FreePort();
                    await listening.StartAsync(new Communication { IPAddress = IPAddress.Loopback.ToString(), Port = listeningPort },
                        request => { heard.TrySetResult(Encoding.UTF8.GetString(request.ReadBytes)); }, cancel.Token);
                    await Task.Delay(200);

                    // SendLateAsync writes 300 ms after connecting. The answering server must
                    // still read "ping" and echo it.
                    Assert.Equal("ping", await SendLateAsync(answeringPort));
                    // The reply is discarded here. ReadToEnd returns once the listening server
                    // closes the connection, and the test then checks what its processor heard.
                    await SendLateAsync(listeningPort);
                    Assert.Equal("ping", await heard.Task);
                }
                finally
                {
                    answering.Close();
                    answering.Dispose();
                    listening.Close();
                    listening.Dispose();
                    cancel.Cancel();
                }
            }
        }

        /// <summary>
        /// Returns a port that was free at the moment it was checked, found by binding to port 0
        /// and then releasing it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Connects, waits 300 ms, sends "ping" and returns what the server answers until it closes the connection.
        /// </summary>
        private static async Task<string> SendLateAsync(int port)
        {
            using (var client = new TcpClient())
            {
                await client.ConnectAsync(IPAddress.Loopback, port);
                client.ReceiveTimeout = 5000;
                // This gap between connecting and writing is the delay the late-request test
                // exercises.
                await Task.Delay(300);
                var ping = Encoding.UTF8.GetBytes("ping");
                client.GetStream().Write(ping, 0, ping.Length);
                return new StreamReader(client.GetStream()).ReadToEnd();
            }
        }
    }
}
