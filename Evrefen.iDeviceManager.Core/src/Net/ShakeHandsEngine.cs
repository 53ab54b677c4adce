using System;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.Shared.Data;
using Evrefen.Shared.Net;

namespace Evrefen.iDeviceManager.Net
{
    /// <summary>
    /// The PC side of the hand-shake with the iManager phone app: answers the app's hand-shake on every local
    /// address (Defaults.ShakeHandsPort, the address the QR code shows), answers its alive checks
    /// (Defaults.IDMAlivePort), and checks the paired app in turn (Defaults.IManagerAlivePort).
    /// </summary>
    public sealed class ShakeHandsEngine
    {
        private readonly IShakeHandsService _shakeHandsService;
        private readonly IEchoService _echoService;
        private readonly ILogging _logging;
        private CancellationTokenSource _cancellationTokenSource;

        public event EventHandler<DeviceInfo> Connected;

        public event EventHandler ConnectionAlive;

        public event EventHandler Disconnected;

        public ShakeHandsEngine(IShakeHandsService shakeHandsService, IEchoService echoService, ILogging logging)
        {
            _shakeHandsService = shakeHandsService;
            _echoService = echoService;
            _logging = logging;
        }

        /// <summary>
        /// IsConnected follows AppInfo, so it turns false again once CheckAliveAsync clears AppInfo
        /// after a failed echo.
        /// </summary>
        public bool IsConnected => AppInfo != null;

        /// <summary>
        /// The app that shook hands last (its address and port); null until one does.
        /// </summary>
        public DeviceInfo AppInfo { get; private set; }

        public async Task StartAsync(Version version, string userName)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var thisComputer = new DeviceInfo
            {
                MachineName = Environment.MachineName,
                UserName = userName,
                Version = version?.ToString()
            };

            // The echo server starts before the hand-shake server, so it already answers when an
            // app shakes hands.
            var echoConfig = new CommunicationConfiguration { Timeout = Defaults.AliveTimeout };
            echoConfig.DeviceCommunications.Add(new Communication { Port = Defaults.IDMAlivePort });
            await _echoService.StartEchoServerAsync(echoConfig);

            var config = new CommunicationConfiguration { Timeout = Defaults.Timeout };
            config.DeviceCommunications.Add(new Communication { Port = Defaults.ShakeHandsPort });
            await _shakeHandsService.StartServerAsync(config, thisComputer, OnShakeHands);
            _logging.Information($"ShakeHandsEngine started: {thisComputer}");

            // Not awaited: the loop runs until StopAsync cancels. It catches and logs its own
            // exceptions, so the discarded task never faults.
            _ = CheckAliveAsync(_cancellationTokenSource.Token);
        }

        public Task StopAsync()
        {
            // Cancel comes before the services stop, so an echo that fails because of Stop is not
            // taken as a disconnect. Before StartAsync the source is null, and only the services
            // are stopped.
            _cancellationTokenSource?.Cancel();
            _shakeHandsService.Stop();
            _echoService.Stop();
            return Task.CompletedTask;
        }

        private void OnShakeHands(ShakeHandsRequest request)
        {
            // A hand-shake without device info changes nothing: AppInfo stays as it was and
            // Connected is not raised.
            if (request.DeviceInfo == null)
            {
                return;
            }

            AppInfo = request.DeviceInfo;
            _logging.Information($"ShakeHandsEngine connected with {AppInfo} (app {request.AppVersion})");
            Connected?.Invoke(this, AppInfo);
        }

        private async Task CheckAliveAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // The wait comes first, so the first check runs one AliveTimeout after start,
                    // not right after a hand-shake.
                    await Task.Delay(Defaults.AliveTimeout, token);
                    // AppInfo is read once, so a hand-shake during the check cannot switch the
                    // address that this round uses.
                    var appInfo = AppInfo;
                    if (appInfo == null)
                    {
                        continue;
                    }

                    var config = new CommunicationConfiguration { Timeout = Defaults.AliveTimeout };
                    config.DeviceCommunications.Add(new Communication { IPAddress = appInfo.IPAddress, Port = Defaults.IManagerAlivePort });
                    if (await _echoService.StartEchoClientAsync(config, token))
                    {
                        ConnectionAlive?.Invoke(this, EventArgs.Empty);
                    }
                    else if (!token.IsCancellationRequested)
                    {
                        AppInfo = null;
                        Disconnected?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception e)
                {
                    // One failed round is only logged. AppInfo is kept and the loop goes on.
                    _logging.Error(e);
                }
            }
        }
    }
}
