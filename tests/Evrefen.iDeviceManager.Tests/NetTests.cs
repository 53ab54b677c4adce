using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Configuration;
using Evrefen.Net;
using Evrefen.Net.IManager;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    public class NetTests : IDisposable
    {
        /// <summary>
        /// A unique folder for each instance, so tests never share the downloaded or sent files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "idm-net-tests-" + Guid.NewGuid().ToString("N"));

        public NetTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public async Task UpdateDownloaderReportsTheDownloadedFile()
        {
            var source = Path.Combine(_dir, "setup.exe");
            File.WriteAllText(source, "update");
            var destination = Path.Combine(_dir, "download.exe");
            IDownloader downloader = new Downloader();
            string completed = null;
            downloader.Completed += (sender, e) => completed = e.Value;

            // A file path as the Uri, so the download reads a local file and needs no network.
            await downloader.StartAsync(new Uri(source), destination);

            Assert.Equal(destination, completed);
            Assert.Equal("update", File.ReadAllText(destination));
        }

        [Fact]
        public async Task FileIsSentToThePhoneAppWithItsHeader()
        {
            var file = Path.Combine(_dir, "photo.jpg");
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes("JPEGDATA"));
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var received = Task.Run(async () =>
            {
                using (var peer = await listener.AcceptTcpClientAsync())
                using (var stream = peer.GetStream())
                {
                    // The header is a fixed 1024 bytes, padded with zeros that are trimmed below.
                    // ReadAsync may return fewer bytes, hence the loop.
                    var header = new byte[1024];
                    var read = 0;
                    while (read < header.Length)
                        read += await stream.ReadAsync(header, read, header.Length - read);
                    // The peer answers the header with a single byte before reading the body.
                    await stream.WriteAsync(new byte[] { 1 }, 0, 1);
                    var body = new MemoryStream();
                    // CopyToAsync ends only when the client closes its side, so the body is
                    // everything after the header.
                    await stream.CopyToAsync(body);
                    return Encoding.ASCII.GetString(header).TrimEnd('\0') + "|" + Encoding.ASCII.GetString(body.ToArray());
                }
            });
            IFileTransferClient client = new FileTransferTcpClient(null);

            var sent = await client.SendAsync(new Communication { IPAddress = "127.0.0.1", Port = port },
                new TransferFile { FilePath = file, FileNumber = 1, TotalFileCount = 1 }, CancellationToken.None);
            var result = await received;
            listener.Stop();

            Assert.True(sent);
            // 8 is the byte length of "JPEGDATA".
            Assert.Contains("CONTENT-LENGTH:8\r\n", result);
            Assert.Contains("FILE-NAME:photo.jpg\r\n", result);
            Assert.EndsWith("\r\n\r\n|JPEGDATA", result);
        }

        [Fact]
        public void AppRatingIsAskedAgainOnlyAfterThePause()
        {
            var settings = new AppRatingSettings();
            var file = Path.Combine(new SystemConfiguration().LocalFolder.Path, "Settings", "AppRating.json");
            try
            {
                settings.SetRating(0, null, null, null, 7);
                // A fresh instance reads the saved file, so this checks the stored setting rather
                // than the object's memory.
                Assert.False(new AppRatingSettings().CanRate());

                settings.SetRating(5, "fine", null, null, 0);
                Assert.True(new AppRatingSettings().CanRate());
                Assert.Equal(5, new AppRatingSettings().Rating);
            }
            finally
            {
                // The settings file lives in the user's local folder, not in _dir, so it is
                // removed even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
