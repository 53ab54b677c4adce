/*
 * Tracks which connected device is active and turns that into bound UI state: a paired or unpaired
 * icon, a connected flag, a hint or "connected with" message, a device-type label and a
 * locked-device dialog. The constructor wires two dispatcher timers and two message subscriptions,
 * then starts the observer with DeviceConnectionChanged as its callback. Each connection event
 * rebuilds the device list registered in the Unity container and picks the active device by
 * comparing it against the DeviceInfo resolved from the container. It then either shows the device
 * name or restarts the rotating hints. A change of active device is announced one second later by
 * a timer, and lockdown failures are sent as UnrecoverableError messages that this instance
 * answers itself by opening the repair dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FontAwesome.WPF;
using GalaSoft.MvvmLight.CommandWpf;
using iMobileDevice.Lockdown;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Windows;
using Evrefen.MobileDevice;
using Unity;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class ConnectivityViewModel : ViewModelBase
    {
        #region Private readonly fields

        private readonly IConnector _connector;
        private readonly IUnityContainer _container;
        private readonly IMessagingService _messagingService;
        private readonly ConnectivitySettings _connectivitySettings;
        private readonly ResourceLoader _connectivityResources;
        private readonly DispatcherTimer _toDoTextRotationTimer;
        /// <summary>
        /// Used as a one-shot delay: DeviceConnectionChanged starts it when the active device
        /// changes, and its tick handler stops it before sending, so each start yields one
        /// notification about a second later.
        /// </summary>
        private readonly DispatcherTimer _sendConnectivityNotificationTimer;

        private readonly FontAwesomeIcon PairedIcon = FontAwesomeIcon.Link;
        private readonly FontAwesomeIcon UnpairedIcon = FontAwesomeIcon.Mobile;
        /// <summary>
        /// How long the plug-in hint stays up; the unlock hint and the one after it stay up for the
        /// extended interval.
        /// </summary>
        private readonly TimeSpan _defaultTextChangeInterval = TimeSpan.FromSeconds(6);
        private readonly TimeSpan _extendedTextChangeInterval = TimeSpan.FromSeconds(10);

        #endregion Private readonly fields

        #region Data Bindable properties

        public FontAwesomeIcon ConnectivityIcon
        {
            get => GetValue<FontAwesomeIcon>(nameof(ConnectivityIcon));
            set => SetValue(value, nameof(ConnectivityIcon));
        }

        public bool IsConnected
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string ToDoMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string DeviceType
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Bound flag for the locked-device dialog. CheckConnectivity sets it when the device
        /// reports a state other than None, and CloseDeviceLockedDialog clears it.
        /// </summary>
        public bool IsDeviceLocked
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string DeviceLockedMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Created lazily on first read and cached in the backing field below. The true argument is
        /// MvvmLight's keepTargetAlive flag for the closure.
        /// </summary>
        public ICommand CloseDeviceLockedDialog => _closeDeviceLockedDialog ??
                                                   (_closeDeviceLockedDialog = new RelayCommand(() =>
                                                   {
                                                       try
                                                       {
                                                           IsDeviceLocked = false;
                                                       }
                                                       catch (Exception error)
                                                       {
                                                           Logging.Error(error);
                                                       }
                                                   }, true));

        private ICommand _closeDeviceLockedDialog;

        #endregion Data Bindable properties

        #region Constructor

        public ConnectivityViewModel(IConnectivityObserver observer, IConnector connector, IUnityContainer container,
            IMessagingService messagingService,
            ConnectivitySettings connectivitySettings, ILogging logging)
            : base(logging)
        {
            _connector = connector;
            _container = container;
            _messagingService = messagingService;
            _connectivitySettings = connectivitySettings;

            // All hint and status strings come from the "Connectivity" resource set. ConnectedWith
            // and UnlockKnownDevice get the device name as their only format argument.
            _connectivityResources = ResourceLoader.GetForCurrentView("Connectivity");

            // The view starts out unpaired until the first connection event arrives.
            ConnectivityIcon = UnpairedIcon;
            IsConnected = false;

            _sendConnectivityNotificationTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _sendConnectivityNotificationTimer.Tick += SendConnectivityNotification;

            _toDoTextRotationTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            _toDoTextRotationTimer.Tick += ToDoTextRotationTimerOnTick;
            _toDoTextRotationTimer.Start();

            // Starts subscribers from a disconnected state before any device event arrives.
            messagingService.Send(new NotificationMessage(this, Notification.DeviceDisconnected));

            // Name and type are refreshed only for messages carrying the DeviceInfo notification;
            // other DeviceInfo messages are ignored.
            messagingService.Subscribe<DeviceInfo>
            (
                this,
                notification =>
                {
                    try
                    {
                        if (notification.Notification != Notification.DeviceInfo)
                            return;

                        SetDeviceName(notification.Content);
                    }
                    catch (Exception error)
                    {
                        Logging.Error(error);
                    }
                }, true);

            // Reacts only to UnrecoverableError messages sent by this same instance; errors from
            // other senders are ignored here.
            messagingService.Subscribe<string>
            (
                this,
                message =>
                {
                    if (message.Notification != Notification.UnrecoverableError || message.Sender != this)
                        return;

                    OpenRepairWindow();
                }, false);

            // Started last, so every callback finds the timers, resources and subscriptions
            // already in place.
            observer.Start(DeviceConnectionChanged);
        }

        #endregion Constructor

        #region Lifecycle management methods

        protected override void OnLoaded()
        {
            // Do nothing
        }

        protected override void OnUnloaded()
        {
            // Do nothing
        }

        #endregion Lifecycle management methods

        #region Process device (dis)connection

        /// <summary>
        /// Handles every add or remove event from the observer. It updates the registered device
        /// list, tells listeners the tags changed, chooses the active device and updates icon, text
        /// and timers. Any exception is logged and the event is dropped.
        /// </summary>
        private void DeviceConnectionChanged(ListenerResult result)
        {
            try
            {
                // Refresh current device list
                IReadOnlyCollection<DeviceInfo> devices;
                // On removal the existing list is filtered instead of querying the connector. For
                // example, {A, B} with result.UUID B becomes {A}. If no list is registered yet,
                // the result is empty.
                if (result.ActionType == DeviceActionType.Remove)
                {
                    var resolved = new List<DeviceInfo>();
                    if (_container.IsRegistered<IReadOnlyCollection<DeviceInfo>>())
                        resolved = _container.Resolve<IReadOnlyCollection<DeviceInfo>>().ToList();

                    devices = resolved.Where(d => d.UUID != result.UUID).ToList().AsReadOnly();
                    _container.RegisterInstance(devices);
                }
                else
                {
                    // Any other action reloads from the connector. If loading fails, LoadDevices
                    // returns an empty collection, which then counts as disconnected.
                    devices = LoadDevices();
                    _container.RegisterInstance(devices);
                }

                // Send notification device tags changed
                _messagingService.Send(new NotificationMessage(this, Notification.DeviceTagsChanged));

                // Determine selected device
                var selectedDeviceInfo = _container.Resolve<DeviceInfo>();
                // The selected device stays active while it is still in the list; otherwise the
                // first device takes over, or null if the list is empty. For example, selected A
                // with list {B, C} gives B.
                var activeDeviceInfo = devices.Any(d => d.UUID == selectedDeviceInfo.UUID)
                    ? selectedDeviceInfo
                    : devices.FirstOrDefault();

                // Update connectivity status (icon & todotext)
                IsConnected = activeDeviceInfo != null;
                ConnectivityIcon = IsConnected ? PairedIcon : UnpairedIcon;
                if (IsConnected)
                {
                    // A device that passes the check stops the hint rotation and shows its name.
                    // Otherwise the hints keep rotating, behind the locked dialog if one was
                    // raised.
                    if (CheckConnectivity(activeDeviceInfo))
                    {
                        _toDoTextRotationTimer.Stop();
                        SetDeviceName(activeDeviceInfo);
                    }
                    else
                    {
                        _toDoTextRotationTimer.Start();
                    }
                }
                else
                {
                    ToDoMessage = null;
                    DeviceType = null;
                    _toDoTextRotationTimer.Interval = TimeSpan.FromSeconds(0.5);
                    _toDoTextRotationTimer.Start();
                }

                Logging.Information($"UUID {result.UUID} received as {result.ActionType} ({result.ConnectionType})");

                // Send ConnectionStatusChanged notification
                if (selectedDeviceInfo.UUID != activeDeviceInfo?.UUID)
                {
                    // Sent only when the active UUID differs from the selected one; for example,
                    // selected A with nothing left after its removal. The timer handler reads
                    // IsConnected when it fires, so it reports the state at that moment.
                    _sendConnectivityNotificationTimer.Start();
                }
            }
            catch (Exception error)
            {
                Logging.Error(error);
            }
        }

        #endregion Process device (dis)connection   

        #region Update connectivity details

        private void SetDeviceName(DeviceInfo deviceInfo)
        {
            Logging.Information($"Connected with: {deviceInfo}");

            ToDoMessage = string.Format(_connectivityResources.GetString("ConnectedWith"), deviceInfo.Name);
            // Version.TryParse needs at least major and minor parts, so "17" or a null version
            // gives 0, as does any "0.x" version, and these are treated as unknown.
            var osMajor = Version.TryParse(deviceInfo.OsVersion, out var osVersion) ? osVersion.Major : 0;
            // Four cases. "iPhone" with "17.2" gives "iPhone (iOS 17.2)", an empty type with
            // "17.2" gives "iOS 17.2", "iPhone" with an unparsable version gives "iPhone", and
            // neither gives null.
            if (string.IsNullOrWhiteSpace(deviceInfo.DeviceType) && osMajor > 0)
            {
                DeviceType = $"iOS {deviceInfo.OsVersion}";
            }
            else if (string.IsNullOrWhiteSpace(deviceInfo.DeviceType) && osMajor == 0)
            {
                DeviceType = null;
            }
            else if (!string.IsNullOrWhiteSpace(deviceInfo.DeviceType) && osMajor == 0)
            {
                DeviceType = deviceInfo.DeviceType ?? "";
            }
            else
            {
                DeviceType = $"{deviceInfo.DeviceType} (iOS {deviceInfo.OsVersion})";
            }
        }

        /// <summary>
        /// Stops the timer first, so this fires once per start.
        /// </summary>
        private void SendConnectivityNotification(object sender, EventArgs args)
        {
            _sendConnectivityNotificationTimer.Stop();
            _messagingService.Send(new NotificationMessage(this, IsConnected ? Notification.DeviceConnected : Notification.DeviceDisconnected));
        }

        /// <summary>
        /// Advances the hint by comparing the current text. Empty, "ensure" or "unknown device" go
        /// to "plug" for 6s, "plug" goes to "unlock" for 10s, and "unlock" goes to "ensure", which
        /// keeps the 10s interval. Any other text, such as the "connected with" message, is left
        /// unchanged.
        /// </summary>
        private void ToDoTextRotationTimerOnTick(object sender, object e)
        {
            try
            {
                var pleaseConnectDeviceToTypeOnKeyBoard = _connectivityResources.GetString("PlugDeviceOnUSB");
                var pleaseUnlockDevice = _connectivityResources.GetString("UnlockDevice");
                var pleaseEnsureConnectivity = _connectivityResources.GetString("EnsureConnectivity");
                var statusConnectedUnknownDevice = _connectivityResources.GetString("ConnectedWithUnknownDevice");

                if (string.IsNullOrEmpty(ToDoMessage) || ToDoMessage == pleaseEnsureConnectivity ||
                    ToDoMessage == statusConnectedUnknownDevice)
                {
                    ToDoMessage = pleaseConnectDeviceToTypeOnKeyBoard;
                    _toDoTextRotationTimer.Interval = _defaultTextChangeInterval;
                }
                else if (ToDoMessage == pleaseConnectDeviceToTypeOnKeyBoard)
                {
                    ToDoMessage = pleaseUnlockDevice;
                    _toDoTextRotationTimer.Interval = _extendedTextChangeInterval;
                }
                else if (ToDoMessage == pleaseUnlockDevice)
                {
                    ToDoMessage = pleaseEnsureConnectivity;
                }
            }
            catch (Exception error)
            {
                Logging.Error(error);
            }
        }

        #endregion Update connectivity details

        #region Connection helper methods

        private IReadOnlyCollection<DeviceInfo> LoadDevices()
        {
            try
            {
                // AllowWireless from the settings decides whether the connector includes wireless
                // devices.
                var connectivityOptions = new ConnectivityOptions { AllowWireless = _connectivitySettings.AllowWireless };
                return _connector.GetDevices(connectivityOptions);
            }
            catch (LockdownException lockdownException)
            {
                Logging.Error(
                    $"ConnectivityViewModel.LoadDevices: Show lockdown error: {lockdownException.ErrorCode} - {lockdownException.Message}",
                    lockdownException);
                _messagingService.Send(new NotificationMessage<string>(this,
                    $"{lockdownException.ErrorCode} - {lockdownException.Message}", Notification.UnrecoverableError));
            }
            catch (Exception error)
            {
                Logging.Error($"ConnectivityViewModel.LoadDevices: AllowWireless:{_connectivitySettings.AllowWireless}; Error:{error}", error);
            }

            return Array.Empty<DeviceInfo>();
        }

        /// <summary>
        /// Returns true only when the connector reports ConnectivityState.None. Any other state
        /// raises the locked dialog with the device name and returns false, as do a null device and
        /// any exception.
        /// </summary>
        private bool CheckConnectivity(DeviceInfo device)
        {
            try
            {
                if (device == null)
                    return false;

                if (_connector.CheckConnectivityState(device) == ConnectivityState.None)
                    return true;

                DeviceLockedMessage = string.Format(_connectivityResources.GetString("UnlockKnownDevice"), device.Name);
                IsDeviceLocked = true;
            }
            catch (LockdownException ex)
            {
                Logging.Error($"ConnectivityViewModel.CheckConnectivity: lockdown error: {ex.ErrorCode} - {ex.Message}", ex);
                _messagingService.Send(new NotificationMessage<string>(this, $"{ex.ErrorCode} - {ex.Message}", Notification.UnrecoverableError));

                DeviceLockedMessage = ex.Message;
                // A lockdown error leaves IsDeviceLocked false and the method returns false, so
                // the hints keep rotating while the repair window is requested.
                IsDeviceLocked = false;
            }
            catch (Exception error)
            {
                Logging.Error(error);
            }

            return false;
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself on the application dispatcher so the
        /// window is created there. Without a current Application it runs on the calling thread.
        /// ShowDialog blocks until the window closes.
        /// </summary>
        private void OpenRepairWindow()
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(OpenRepairWindow);
                return;
            }

            var repairWindow = new LockdownRepair();
            repairWindow.Closed += (sender, args) => { repairWindow = null; };
            repairWindow.ShowDialog();
        }

        #endregion Connection helper methods
    }
}
