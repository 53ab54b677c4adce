using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.Net;
using Unity;
using Xunit;

namespace Evrefen.iDeviceManager.Tests
{
    /// <summary>
    /// The update check, licence validation and rating of MainViewModel and LicenseViewModel, through the program's
    /// container, against stubs/EvrefenUpdateServer on a free port that the setting WebApiHost names.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class WebApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own answer file and server.
        /// </summary>
        private readonly string _answer = Path.Combine(Path.GetTempPath(), "idm-webapi-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Process _server;
        private readonly IUnityContainer _container = ContainerTests.Register();

        public WebApiTests()
        {
            // Port 0 makes the system pick a free port. The listener is stopped again so the stub
            // server can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // WebApiService reads the runner's appSettings. Under Mono these are read-only until System.Web's encoder (which
            // Webservice's UrlEncode asks for first) takes over the configuration; from then on they are one writable collection.
            _ = System.Web.Util.HttpEncoder.Current;
            // This must be set before any service reads WebApiHost, and Dispose removes it so
            // other tests do not see it.
            ConfigurationManager.AppSettings.Set("WebApiHost", $"http://127.0.0.1:{port}");
            string server = Path.Combine(Path.GetDirectoryName(typeof(WebApiTests).Assembly.Location), "EvrefenUpdateServer.exe");
            // The stub answers with the contents of the answer file, which each test rewrites
            // before calling.
            _server = Process.Start(new ProcessStartInfo("mono", $"\"{server}\" http://127.0.0.1:{port}/ \"{_answer}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server has printed its first line, so no request goes out before it
            // listens.
            _server.StandardOutput.ReadLine(); // "listening on ..."
        }

        public void Dispose()
        {
            ConfigurationManager.AppSettings.Remove("WebApiHost");
            _server.Kill();
            _server.Dispose();
            File.Delete(_answer);
        }

        [Fact]
        public async Task UpdateCheck_ComparesTheOnlineVersionWithTheProgramsOwn()
        {
            var watcher = _container.Resolve<IUpdateWatcher>();

            File.WriteAllText(_answer, "<OnlineVersion><Major>1</Major><Minor>2</Minor><Build>0</Build><Revision>0</Revision></OnlineVersion><Name>iDevice Manager</Name><DownloadUrl>http://127.0.0.1/setup.exe</DownloadUrl>");
            Assert.True(await watcher.HasUpdatesAsync());
            Assert.Equal("http://127.0.0.1/setup.exe", (await watcher.GetUpdateFileInfoAsync()).DownloadUrl);

            File.WriteAllText(_answer, "<OnlineVersion><Major>1</Major><Minor>0</Minor><Build>0</Build><Revision>0</Revision></OnlineVersion><Name>iDevice Manager</Name>");
            Assert.False(await watcher.HasUpdatesAsync());
        }

        [Fact]
        public async Task LicenceValidation_IsRefused()
        {
            IWebservice webservice = _container.Resolve<IWebservice>();

            var authorization = await webservice.GetAuthorizationAsync(new AuthorizationRequest { ProductId = Constants.ProductId, ProductName = "iDevice Manager" });
            var validation = await webservice.ValidateLicenseAsync(new ValidationRequest { LicenseKey = "ABCDE-12345", ApplicationName = "iDevice Manager", PCToken = new byte[1] });

            // The stub refuses both calls, and the validation names the reason.
            Assert.False(authorization.Success);
            Assert.False(validation.Success);
            Assert.Equal(Evrefen.Web.Service.Contracts.ErrorType.LicenseNotValid, validation.ErrorType);
        }

        [Fact]
        public async Task Rating_ArrivesAtTheServer()
        {
            var request = _container.Resolve<Evrefen.Core.IMapper>().Map<RatingModel, RatingRequest>(new RatingModel { Rating = 5, Review = "Works well" });

            await _container.Resolve<IRatingService>().SendAsync(request);

            string line;
            // The server prints other lines too. If its output ends first, line is null and the
            // assertion fails.
            while ((line = _server.StandardOutput.ReadLine()) != null && !line.StartsWith("rating "))
            {
            }
            // The rating reaches the server as JSON.
            Assert.Contains("\"Review\":\"Works well\"", line);
        }
    }
}
