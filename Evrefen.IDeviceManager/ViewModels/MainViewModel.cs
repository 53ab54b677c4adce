/*
 * Drives the main window: it tracks connected mobile devices, keeps one of them selected, checks
 * for and installs program updates, validates the license online, and shows the rating and
 * limit-reached dialogs. Most state travels through the messaging service and the Unity container.
 * Device lists and the selected device are registered in the container and read back from it, and
 * selection changes are broadcast as messages that this same view model also handles. OnLoaded
 * starts the handshake service and the one-shot update and license timers. The constructor wires
 * the downloader, handshake events and message subscriptions beforehand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.CommandWpf;
using MaterialDesignThemes.Wpf;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Net;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Lic;
using Evrefen.MobileDevice;
using Evrefen.Net;
using Unity;
using DeviceInfo = Evrefen.MobileDevice.DeviceInfo;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class MainViewModel : ViewModelBase
    {
        #region Fields

        private readonly ResourceLoader _globalResourceLoader;
        /// <summary>
        /// Serves both as a resolver for services and values such as the app version, and as a
        /// shared store that the selected device and handshake device are written into for other
        /// components to read.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly IMessagingService _messagingService;
        private readonly ShakeHandsEngine _shakeHandsEngine;
        private readonly IUserDetector _userDetector;
        private readonly IUpdateWatcher _updateWatcher;
        private readonly IDownloader _downloader;
        private readonly IRatingService _ratingService;
        private readonly IMapper _autoMapper;
        private readonly IWebservice _webservice;
        private readonly SystemConfiguration _systemConfiguration;
        private readonly AppRatingSettings _appRating;
        private readonly IProgramLicense _programLicense;
        private readonly DispatcherTimer _checkForUpdatesTimer;
        private readonly DispatcherTimer _validateLicenseTimer;
        private ICommand _startUpdateCommand;
        private ICommand _saveRating;
        private ICommand _cancelRating;
        private ICommand _showShop;
        private ICommand _closeLimitReachedDialog;

        #endregion

        #region Properties

        public bool IsConnected
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public ObservableCollection<DeviceInfoModel> Devices
        {
            get => GetValue<ObservableCollection<DeviceInfoModel>>();
            private set => SetValue(value);
        }

        public DeviceInfoModel SelectedDevice
        {
            get => GetValue<DeviceInfoModel>();
            set
            {
                SetValue(value);

                // Clearing the selection only stores null; no container registration or message
                // happens, which Disconnected relies on when it resets the selection.
                if (value is null) { return; }

                // The model is only a display entry, so the matching discovered device is looked
                // up by UUID and connection type; if it is no longer discovered, nothing is
                // registered or announced.
                DeviceInfo deviceInfo = GetDeviceInfo(value);

                if (deviceInfo is null) { return; }

                _container.RegisterInstance(deviceInfo);

                // This view model subscribes to DeviceSelected itself, so this send also updates
                // the connection icon, Wi-Fi hint and recordings menu and runs a database
                // migration.
                _messagingService.Send(new NotificationMessage<DeviceInfo>(this, deviceInfo, Notification.DeviceSelected));
            }
        }

        public bool IsUpdating
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public double UpdateProgressValue
        {
            get => GetValue<double>();
            private set => SetValue(value);
        }

        public double UpdateProgressMaximum
        {
            get => GetValue<double>();
            private set => SetValue(value);
        }

        public string UpdateProgressText
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public bool IsUpdateAvailable
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public bool NoUpdateAvailable
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public bool ShowAppRating
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public bool IsProEdition
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public bool IsLimitReached
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string LimitReachedMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public PackIconKind SelectedDeviceConnectionType
        {
            get => GetValue<PackIconKind>();
            set => SetValue(value);
        }

        public bool ShowWiFiConnectivityInformation
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public MainPageSettings Settings
        {
            get => GetValue<MainPageSettings>();
            set => SetValue(value);
        }

        public bool ShowRecordingsMenuItem
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the StartUpdate.
        /// </summary>
        public ICommand StartUpdate
        {
            get
            {
                // Created lazily on first access and then reused, so bindings always get the same
                // command instance; the other commands follow the same pattern.
                return _startUpdateCommand ?? (_startUpdateCommand = new RelayCommand(
                    async () =>
                    {
                        try
                        {
                            await LoadProgramUpdateAsync();
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }));
            }
        }

        /// <summary>
        ///     Gets the SaveRating.
        /// </summary>
        public ICommand SaveRating
        {
            get
            {
                return _saveRating ?? (_saveRating = new RelayCommand<RatingModel>(
                    async rating =>
                    {
                        try
                        {
                            await SendRatingAsync(rating);
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }));
            }
        }

        /// <summary>
        ///     Gets the CancelRating.
        /// </summary>
        public ICommand CancelRating
        {
            get
            {
                return _cancelRating ?? (_cancelRating = new RelayCommand(
                    () =>
                    {
                        try
                        {
                            // Stores an empty rating with no review, publisher or city, so a
                            // cancelled dialog is still recorded through the rating settings.
                            _appRating.SetRating(0, null, null, null, 7);
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }));
            }
        }

        /// <summary>
        ///     Gets the ShowShop.
        /// </summary>
        public ICommand ShowShop
        {
            get
            {
                return _showShop ?? (_showShop = new RelayCommand(
                    () =>
                    {
                        try
                        {
                            Process.Start(WebPaths.UpgradeUrl());
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }));
            }
        }

        /// <summary>
        ///     Gets the CloseLimitReachedDialog.
        /// </summary>
        public ICommand CloseLimitReachedDialog
        {
            get
            {
                return _closeLimitReachedDialog ?? (_closeLimitReachedDialog = new RelayCommand(
                    () =>
                    {
                        try
                        {
                            // Only hides the dialog; LimitReachedMessage keeps its last text until
                            // the next limit message overwrites it.
                            IsLimitReached = false;
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Assigns the dependencies and creates both timers without starting them. If counter lies
        /// outside -99 to 999 it returns before any event handler or subscription is wired, leaving
        /// Devices unset. With the default of 99 the full wiring always runs.
        /// </summary>
        public MainViewModel
        (
            IUnityContainer container,
            IMessagingService messagingService,
            ShakeHandsEngine shakeHandsEngine,
            IUserDetector userDetector,
            IUpdateWatcher updateWatcher,
            IDownloader downloader,
            IRatingService ratingService,
            IMapper autoMapper,
            IWebservice webservice,
            SystemConfiguration systemConfiguration,
            AppRatingSettings appRating,
            ILogging logging,
            IProgramLicense programLicense,
            float counter = 99.0f,
            MainPageSettings settings = null
        )
            : base(logging)
        {
            _container = container;
            _messagingService = messagingService;
            _shakeHandsEngine = shakeHandsEngine;
            _userDetector = userDetector;
            _updateWatcher = updateWatcher;
            _downloader = downloader;
            _ratingService = ratingService;
            _autoMapper = autoMapper;
            _webservice = webservice;
            _systemConfiguration = systemConfiguration;
            _appRating = appRating;
            _programLicense = programLicense;
            Settings = settings;
            _checkForUpdatesTimer = new DispatcherTimer();
            _validateLicenseTimer = new DispatcherTimer( );
            _globalResourceLoader = ResourceLoader.GetForCurrentView();

            SelectedDeviceConnectionType = PackIconKind.SubMenuDown;

            if (counter < -99.0f || counter > 999.0f) { return; }

            _downloader.Progress += (sender, args) =>
            {
                UpdateProgressMaximum = args.Maximum;
                UpdateProgressValue = args.Value;
            };

            // When the download finishes, args.Value is run as the installer with silent-restart
            // switches. After three seconds a Restart notification is sent, and the using block
            // only disposes the Process handle, not the started installer.
            _downloader.Completed += async (sender, args) =>
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = args.Value;
                    process.StartInfo.Arguments = "/SILENT /RESTARTAPPLICATIONS";
                    process.StartInfo.CreateNoWindow = false;

                    process.Start();
                }

                await Task.Delay(TimeSpan.FromSeconds(3));

                _messagingService.Send(new NotificationMessage(Notification.Restart));
            };

            _downloader.Error += (sender, args) => Logging.Error(args.Value);

            shakeHandsEngine.Connected += ShakeHandsEngineOnConnected;
            shakeHandsEngine.ConnectionAlive += ShakeHandsEngineOnConnectionAlive;
            shakeHandsEngine.Disconnected += ShakeHandsEngineOnDisconnected;

            Devices = new ObservableCollection<DeviceInfoModel>();
            // Handles plain notifications. DeviceConnected and DeviceDisconnected update
            // IsConnected before rebuilding or clearing the list, while RequestRemoveRestrictions
            // only rebuilds the list and leaves IsConnected as it is.
            messagingService.Subscribe(this, async notification =>
            {
                try
                {
                    if (notification.Notification == Notification.RequestRemoveRestrictions)
                    {
                        Connected();
                    }
                    else if (notification.Notification == Notification.DeviceConnected)
                    {
                        IsConnected = true;
                        Connected();
                    }
                    else if (notification.Notification == Notification.DeviceDisconnected)
                    {
                        IsConnected = false;
                        Disconnected();
                    }
                    else if (notification.Notification == Notification.AskForRating)
                    {
                        if (_appRating.CanRate())
                        {
                            ShowAppRating = true;
                        }
                    }
                    else if (notification.Notification == Notification.MigrateDatabase)
                    {
                        await RunDatabaseMigrationAsync();
                    }
                    else if (notification.Notification == Notification.CheckForUpdatesReload)
                    {
                        await SearchForUpdateAsync();

                        // Set after the search so the "no update" state is shown only for an
                        // explicitly requested reload, not for the automatic timer check.
                        NoUpdateAvailable = !IsUpdateAvailable;
                    }
                    else if (notification.Notification == Notification.ProgramLicenseChanged)
                    {
                        // A license change to any status other than Valid leaves IsProEdition and
                        // the saved information untouched.
                        if (_programLicense.LicenseStatus == LicenseStatus.Valid)
                        {
                            IsProEdition = true;
                            _programLicense.SaveInformation();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            });
            messagingService.Subscribe<DeviceInfo>(
                this,
                async notification =>
                {
                    try
                    {
                        if (notification.Notification == Notification.DeviceSelected)
                        {
                            // Any connection type other than USB, including a missing content,
                            // shows the Wi-Fi icon.
                            SelectedDeviceConnectionType =
                                notification.Content?.ConnectionType == DeviceConnectionType.USB
                                ? PackIconKind.Usb
                                : PackIconKind.Wifi;
                            ShowWiFiConnectivityInformation =
                                notification.Content?.ConnectionType == DeviceConnectionType.WiFi &&
                                !Settings.HideWifiConnectivityInformation;
                            // Recordings are offered only when the OS version parses with a major
                            // below 15, for example "14.8" gives true, while "15.0", null or an
                            // unparseable string give false.
                            ShowRecordingsMenuItem = Version.TryParse(notification.Content?.OsVersion, out var osVersion) && osVersion.Major < 15;

                            await RunDatabaseMigrationAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                });
            messagingService.Subscribe<LimitationReachedModel>(this, notification =>
            {
                try
                {
                    if (notification.Notification == Notification.LimitReachedDuringTransfer
                        || notification.Notification == Notification.FileExplorerLimitReached
                        || notification.Notification == Notification.DownloadLimitReached || notification.Notification == Notification.PhotoFileLimitReached)
                    {
                        // The localized template receives the transferred count as the first
                        // argument and the total as the second, for example 50 and 200 for a
                        // transfer stopped at 50 of 200 items.
                        LimitReachedMessage = string.Format(_globalResourceLoader.GetString("RemoveRestrictionMessage"),
                                                            notification.Content.TransferredItems,
                                                            notification.Content.TotalItemsToTransfer);

                        IsLimitReached = true;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            }, false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order matters little here because the update and license work is deferred by timers, but
        /// the handshake start runs on a background task and is not awaited.
        /// </summary>
        protected override void OnLoaded()
        {
            StartShakeHandsService();
            CheckForUpdates();
            ValidateLicenseOnline();
        }

        protected override void OnUnloaded()
        {
            // Stopping is started but not awaited, so unloading does not wait for the handshake
            // engine to shut down.
            _shakeHandsEngine?.StopAsync();
        }

        /// <summary>
        /// The update query may resume off the UI thread, so the result is applied to
        /// IsUpdateAvailable through the application dispatcher; without a running Application the
        /// result is dropped.
        /// </summary>
        private async Task SearchForUpdateAsync()
        {
            var updateAvailable = await _updateWatcher.HasUpdatesAsync();

            var window = Application.Current?.Dispatcher;

            if (window != null)
            {
                await window.InvokeAsync(() => IsUpdateAvailable = updateAvailable);
            }
        }

        /// <summary>
        /// IsUpdating stays true from the update lookup through the StartAsync call and is reset in
        /// finally even when the lookup returns nothing or throws.
        /// </summary>
        private async Task LoadProgramUpdateAsync()
        {
            try
            {
                IsUpdating = true;

                var updateFileInfo = await _updateWatcher.GetUpdateFileInfoAsync();

                if (updateFileInfo is null)
                {
                    Logging.Information("No ApplicationUpdateResponse object found.");
                    return;
                }

                var tempFolder = _systemConfiguration.TempFolder;
                var url = new Uri(updateFileInfo.DownloadUrl);
                // Picks the first URL path segment containing ".exe", for example segments "/",
                // "files/", "setup.exe" give "setup.exe"; GetFileName then strips any trailing
                // path part so the name is usable in the temp folder.
                var fileName = url.Segments.FirstOrDefault(s => s.Contains(".exe"));

                fileName = Path.GetFileName(fileName);

                var file = await tempFolder.CreateFileAsync(fileName);

                // The update's display name becomes the progress caption, while the Progress
                // handler wired in the constructor fills value and maximum.
                UpdateProgressText = updateFileInfo.Name;

                await _downloader.StartAsync(new Uri(updateFileInfo.DownloadUrl), file.FilePath);
            }
            finally
            {
                IsUpdating = false;
            }
        }

        /// <summary>
        /// Schedules a single update check 15 seconds after loading; the tick handler stops the
        /// timer before searching, so it does not repeat.
        /// </summary>
        private void CheckForUpdates()
        {
            _checkForUpdatesTimer.Tick += async (sender, o) =>
            {
                try
                {
                    _checkForUpdatesTimer.Stop();

                    await SearchForUpdateAsync();
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            };

            _checkForUpdatesTimer.Interval = TimeSpan.FromSeconds(15);

            _checkForUpdatesTimer.Start();
        }

        /// <summary>
        /// Validate license key online
        /// </summary>
        private void ValidateLicenseOnline()
        {
            // Without a key, or with an unknown status, the stored license data is removed and no
            // online check is scheduled.
            if (String.IsNullOrEmpty(_programLicense.LicenseKey) ||
                _programLicense.LicenseStatus == LicenseStatus.Unkwown)
            {
                _programLicense.DeleteInformation();

                return;
            }

            // Runs once, half a second after start, as two calls. An authorization request obtains
            // a token, and the token is then sent with the license validation request. If
            // authorization fails, the edition state is left unchanged.
            _validateLicenseTimer.Tick += async ( sender, o ) =>
            {
                try
                {
                    _validateLicenseTimer.Stop( );

                    var authRequest = new AuthorizationRequest
                    {
                        ProductId         = Evrefen.App.Constants.ProductId
                      , LanguageISOa2     = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
                      , ProductName       = _container.Resolve<string>( RegisteredNames.AppName )
                      , CallerToken       = _container.Resolve<string>( RegisteredNames.CallerToken )
                    };

                    var authResponse = await _webservice.GetAuthorizationAsync( authRequest );

                    if ( authResponse.Success )
                    {
                        var windir = Environment.GetEnvironmentVariable( "SystemRoot" );
                        // Treats the system as 64-bit when a SysWOW64 folder exists under the
                        // Windows directory; a missing SystemRoot variable gives false.
                        var is64Bit = windir != null && Directory.Exists( Path.Combine( windir, "SysWOW64" ) );

                        var validationRequest = new ValidationRequest
                        {
                            LicenseKey          = _programLicense.LicenseKey
                          , AppVersion          = _container.Resolve<Version>( RegisteredNames.AppVersion ).ToString( )
                          , ApplicationName     = authRequest.ProductName
                          , CallerToken         = authRequest.CallerToken
                          , ProductId           = ( int )Evrefen.App.Constants.ProductId
                          , LanguageISOa2       = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
                          , AuthorizationToken  = authResponse.AuthorizationToken
                          , UserName            = Environment.UserName
                          , Is64Bit             = is64Bit
                          , WindowsFullName     = _container.Resolve<string>( RegisteredNames.WindowsName )
                          , PCToken             = _container.Resolve<byte[]>( RegisteredNames.PCToken )
                        };

                        var validationResponse = await _webservice.ValidateLicenseAsync(validationRequest);

                        // A successful validation still defers to the local license status for the
                        // edition flag, whereas a failed one deletes the stored license and drops
                        // to the non-pro edition.
                        if (validationResponse.Success)
                        {
                            IsProEdition = _programLicense.LicenseStatus == LicenseStatus.Valid;
                        }
                        else
                        {
                            _programLicense.DeleteInformation();

                            IsProEdition = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            };

            _validateLicenseTimer.Interval = TimeSpan.FromSeconds( 0.5 );

            _validateLicenseTimer.Start();
        }

        /// <summary>
        /// The user name lookup and engine start run on a thread-pool task that nobody awaits, so
        /// any failure in them is not logged here.
        /// </summary>
        private void StartShakeHandsService()
        {
            Task.Run(async () =>
            {
                var whoami = await _userDetector.GetUserNameAsync();
                var version = _container.Resolve<Version>( RegisteredNames.AppVersion );

                await _shakeHandsEngine.StartAsync(version, whoami);
            });
        }

        /// <summary>
        /// Reconciles the observable list with the discovered devices registered in the container,
        /// on the UI thread because the collection is bound to the view.
        /// </summary>
        private async Task SetDevices()
        {
            var window = Application.Current.Dispatcher;

            if (window is null)
            {
                Logging.Error($"{ nameof( MainViewModel ) }.Connected: Dispatcher is null");

                return;
            }

            await window.InvokeAsync(() =>
            {
                var discoverdDevices = _container.Resolve<IReadOnlyCollection<DeviceInfo>>();

                if (Devices is null)
                {
                    Devices = new ObservableCollection<DeviceInfoModel>();
                }

                // Ausstecken
                for (var i = Devices.Count - 1; i >= 0; i--)
                {
                    var device = Devices[i];

                    if (discoverdDevices.All(d => d.UUID != device.UUID))
                    {
                        Devices.Remove(device);
                    }
                }

                // Einstecken oder FastStart
                foreach (var device in discoverdDevices)
                {
                    // Adds a device unless an entry with both the same UUID and connection type
                    // exists, so one device seen over USB and over Wi-Fi gets two entries.
                    if (Devices.All(d => d.UUID != device.UUID || d.ConnectionType != (Int32)device.ConnectionType))
                    {
                        Devices.Add(CreateDeviceInfoModel(device));
                    }
                }
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Called without awaiting from message handlers; after refreshing the list it auto-selects
        /// a device only when nothing is selected yet.
        /// </summary>
        private async void Connected()
        {
            await SetDevices();

            // Takes a non-null snapshot so the selection below is made from a fixed list even if
            // Devices changes meanwhile.
            List<DeviceInfoModel> devices = new List<DeviceInfoModel>(Devices.Where(c => c != null));

            if (!devices.Any())
            {
                SelectedDeviceConnectionType = PackIconKind.SubMenuDown;

                return;
            }

            var window = Application.Current.Dispatcher;

            if (window is null)
            {
                Logging.Error( $"{ nameof( MainViewModel ) }.Connected: Dispatcher is null" );

                return;
            }

            await window.InvokeAsync(() =>
            {
                if (SelectedDevice is null)
                {
                    // Prefers the entry with the lowest connection type value; assigning it runs
                    // the SelectedDevice setter and so announces the selection.
                    SelectedDevice = devices.Where(c => c != null)
                                            .OrderBy(c => c.ConnectionType)
                                            .FirstOrDefault();
                }
            }, DispatcherPriority.Normal);
        }

        private DeviceInfoModel CreateDeviceInfoModel(DeviceInfo deviceInfo)
        {
            // Display names carry the enum name of the connection, for example a device "iPhone"
            // over USB becomes "iPhone (USB)".
            var connectionName = Enum.GetName(typeof(DeviceConnectionType), deviceInfo.ConnectionType);
            var device = new DeviceInfoModel
            {
                Name = deviceInfo.Name + " (" + connectionName + ")",
                UUID = deviceInfo.UUID,
                ConnectionType = (Int32)deviceInfo.ConnectionType
            };

            return device;
        }

        private DeviceInfo GetDeviceInfo(DeviceInfoModel deviceInfo)
        {
            var discoverdDevices = _container.Resolve<IReadOnlyCollection<DeviceInfo>>();
            // Both UUID and connection type must match because the same device can appear once per
            // connection; returns null when no discovered device matches.
            var targetDevice = discoverdDevices.FirstOrDefault(d => d.UUID == deviceInfo.UUID && (Int32)d.ConnectionType == deviceInfo.ConnectionType);

            return targetDevice;
        }

        /// <summary>
        /// Resets the selection before clearing the list, so the bound selection never points at a
        /// removed entry; setting null does not trigger a DeviceSelected message.
        /// </summary>
        private async void Disconnected()
        {
            var window = Application.Current.Dispatcher;

            if (window is null)
            {
                Logging.Error( $"{ nameof( MainViewModel ) }.Disconnected: Dispatcher is null" );

                return;
            }

            await window.InvokeAsync(() =>
            {
                SelectedDeviceConnectionType = PackIconKind.SubMenuDown;
                SelectedDevice = null;
                Devices.Clear();
            }, DispatcherPriority.Normal);
        }

        private void ShakeHandsEngineOnDisconnected(Object sender, EventArgs e)
        {
            // Registers null so later resolves of the handshake device no longer return the lost
            // one.
            _container.RegisterInstance<Evrefen.Shared.Data.DeviceInfo>(null);
            _messagingService.Send(new NotificationMessage<Evrefen.Shared.Data.DeviceInfo>(null, Notification.ConnectionLost));
        }

        private void ShakeHandsEngineOnConnectionAlive(Object sender, EventArgs e)
        {
            _messagingService.Send(new NotificationMessage(Notification.DeviceConnectionAlive));
        }

        /// <summary>
        /// The handshake device type is separate from the mobile device type used for selection, so
        /// both are kept in the container independently.
        /// </summary>
        private void ShakeHandsEngineOnConnected(Object sender, Evrefen.Shared.Data.DeviceInfo e)
        {
            _container.RegisterInstance<Evrefen.Shared.Data.DeviceInfo>(e);
            _messagingService.Send(new NotificationMessage<Evrefen.Shared.Data.DeviceInfo>(e, Notification.DeviceFound));
        }

        /// <summary>
        /// Resolves the maintenance service on each call and logs any failure, so a failed
        /// migration never reaches the message handlers that call this after a device selection or
        /// a MigrateDatabase message.
        /// </summary>
        private async Task RunDatabaseMigrationAsync()
        {
            try
            {
                var maintenance = _container.Resolve<IDatabaseMaintenance>();

                await maintenance.MigrateAsync(CancellationToken.None);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        /// <summary>
        /// Shows a wait cursor while the mapped rating is sent, then records the rating locally
        /// only after the send succeeded. Only HttpException is logged here as a warning; other
        /// exceptions propagate to the SaveRating command, which logs them. The cursor is restored
        /// in every case.
        /// </summary>
        private async Task SendRatingAsync(RatingModel source)
        {
            try
            {
                Cursor = Cursors.Wait;

                var model = _autoMapper.Map<RatingModel, RatingRequest>(source);

                await _ratingService.SendAsync(model);

                _appRating.SetRating(source.Rating, source.Review, source.Publisher, source.City, 90);
            }
            catch (HttpException ex)
            {
                Logging.Warning($"{ nameof( MainViewModel ) }.SendRatingAsync: { ex.Message }", ex);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        #endregion
    }
}
