/*
 * Shows the PC's local addresses as a QR code for a phone app to scan, and rotates on-screen
 * instructions until the phone reports that it has synchronized. OnLoaded builds the address list,
 * draws the QR code from its serialized form, fills the address hint text, starts the instruction
 * timer and subscribes to synchronization messages. Each message is posted to the application
 * dispatcher. It either finishes pairing (stop the timer, check the app version, invoke
 * CloseWindow) or resets it (restart the timer, redraw the code). OnUnloaded stops the timer and
 * removes the OnLoaded subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice;
using Evrefen.Shared;
using Evrefen.Shared.Data;
using Communication = Evrefen.Shared.Data.Communication;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class IManagerConnectivityViewModel : ViewModelBase
    {
        private readonly IQRCodeGenerator _qrCodeGenerator;
        private readonly IMessagingService _messagingService;
        private readonly DispatcherTimer _toDoTextRotationTimer;
        private readonly ResourceLoader _iManagerConnectivityResourceLoader;
        private readonly Shared.Net.IHostDetector _hostDetector;
        private readonly Shared.IJsonSerializer _serializer;
        /// <summary>
        /// Supplies the device name for the instruction texts and may be null; it is replaced
        /// whenever a MobileDevice.DeviceInfo message with Notification.DeviceInfo arrives.
        /// </summary>
        private MobileDevice.DeviceInfo _deviceInfo;
        public BitmapSource QrCode { get => this.GetValue<BitmapSource>(); set => this.SetValue(value); }
        public bool IsConnected { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public string MyIpAddress { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string ToDoMessage { get => this.GetValue<string>(); set => this.SetValue(value); }
        /// <summary>
        /// Public field that receives the synchronized device's info when pairing completes with a
        /// current app; if it is null, the call is skipped.
        /// </summary>
        public Action<Shared.Data.DeviceInfo> CloseWindow;
        public IManagerConnectivityViewModel(IQRCodeGenerator qrCodeGenerator, IMessagingService messagingService, Shared.Net.IHostDetector hostDetector,
            Shared.IJsonSerializer serializer, MobileDevice.DeviceInfo deviceInfo, ILogging logging) : base(logging)
        {
            _qrCodeGenerator = qrCodeGenerator;
            _messagingService = messagingService;
            _hostDetector = hostDetector;
            _serializer = serializer;
            _deviceInfo = deviceInfo;
            _iManagerConnectivityResourceLoader = ResourceLoader.GetForCurrentView("IManagerConnectivity");
            IsConnected = false;
            // This subscription is made at construction and is not removed in OnUnloaded; it only
            // keeps _deviceInfo current so the rotating texts use the latest device name.
            messagingService.Subscribe<MobileDevice.DeviceInfo>(this, message =>
            {
                if (message.Notification == Notification.DeviceInfo)
                {
                    _deviceInfo = message.Content;
                }
            });
            // The first tick comes after one second, and each tick then sets the interval to ten
            // seconds, so the first instruction appears quickly and later ones change slowly.
            _toDoTextRotationTimer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(1)};
            _toDoTextRotationTimer.Tick += ToDoTextRotationTimerOnTick;
        }

        private CancellationTokenSource _cancellationTokenSource;
        protected override void OnLoaded()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                var localIpAddresses = GetLocalIpAddresses();
                var myLocalIpAddress = localIpAddresses.FirstOrDefault();
                // With no local address there is nothing to encode, so the method returns early
                // with no QR code, no timer and no synchronization subscription.
                if (myLocalIpAddress == null)
                {
                    return;
                }

                DrawIManagerUnpairedImage();
                var splitIpAddress = myLocalIpAddress.IPAddress.Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
                MyIpAddress = string.Format(_iManagerConnectivityResourceLoader.GetString("MyIpAddress"),
                    string.Join(",", localIpAddresses.Select(i => i.IPAddress)), $"{string.Join(".", splitIpAddress.Take(3))}.2",
                    $"{string.Join(".", splitIpAddress.Take(3))}.254");
                _toDoTextRotationTimer.Start();
                // The handler posts its work to the application dispatcher; if there is no
                // dispatcher, the message is dropped.
                _messagingService.Subscribe<Shared.Data.DeviceInfo>(this, async message =>
                {
                    try
                    {
                        var dispatcher = Application.Current.Dispatcher;
                        if (dispatcher == null)
                        {
                            return;
                        }

                        await dispatcher.InvokeAsync(() =>
                        {
                            if (message.Notification == Notification.SynchronizedDevice)
                            {
                                IsConnected = true;
                                var deviceInfo = message.Content;
                                // A phone app that reports no version, or a version below 2.6,
                                // counts as outdated; the same flag opens the outdated-app message
                                // and keeps the window open below.
                                IsOpenOutdatedIManagerAppMessage = deviceInfo.IManagerAppVersion == null
                                                                   || deviceInfo.IManagerAppVersion < Version.Parse("2.6");
                                IsOutdatedIManagerApp = IsOpenOutdatedIManagerAppMessage;
                                OutdatedIManagerAppMessage = string.Format(
                                    _iManagerConnectivityResourceLoader.GetString("OutdatedIManagerAppMessage"), deviceInfo.UserName,
                                    deviceInfo.IManagerAppVersion);
                                _toDoTextRotationTimer.Stop();
                                ToDoMessage = null;
                                if (!IsOutdatedIManagerApp)
                                {
                                    CloseWindow?.Invoke(deviceInfo);
                                }
                            }
                            else if (message.Notification == Notification.Synchronizing)
                            {
                                // Synchronizing resets the pairing state and restarts the texts
                                // after one second; the QR code is then redrawn below from freshly
                                // read addresses.
                                IsConnected = false;
                                IsOutdatedIManagerApp = false;
                                _toDoTextRotationTimer.Interval = TimeSpan.FromSeconds(1);
                                _toDoTextRotationTimer.Start();
                            }

                            if (message.Notification == Notification.Synchronizing)
                            {
                                DrawIManagerUnpairedImage();
                            }
                        }, DispatcherPriority.Normal);
                    }
                    catch (Exception updateException)
                    {
                        Logging.Error(updateException);
                    }
                });
            }
            catch (Exception exception)
            {
                Logging.Error(exception);
            }
        }

        protected override void OnUnloaded()
        {
            try
            {
                _cancellationTokenSource?.Cancel(false);
                // Removes the subscription made in OnLoaded, so each load is paired with one
                // unload; the constructor's subscription is left in place.
                _messagingService.Unsubscribe<Shared.Data.DeviceInfo>(this);
                _toDoTextRotationTimer.Stop();
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
        }

        /// <summary>
        /// Re-reads the local addresses instead of reusing OnLoaded's list, serializes them with
        /// the injected serializer and draws that text as a 200 by 200 QR code. The resulting GDI
        /// bitmap is converted to a WPF BitmapSource for binding.
        /// </summary>
        private void DrawIManagerUnpairedImage()
        {
            var communications = GetLocalIpAddresses();
            var qrCodeContent = _serializer.Serialize(communications);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                var bitmap = _qrCodeGenerator.Draw(qrCodeContent, 200, 200);
                QrCode = Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            });
        }

        /// <summary>
        /// Each distinct address string from the host detector becomes one entry with the fixed
        /// port 8000, in detector order and logged; the list is empty when no address is found.
        /// </summary>
        private IReadOnlyCollection<Shared.Data.Communication> GetLocalIpAddresses()
        {
            var communications = new List<Shared.Data.Communication>();
            foreach (var localIPAddress in _hostDetector.GetLocalIPAddressStrings(true).Distinct())
            {
                Logging.Information($"Shakehands address: {localIPAddress}:{8000}");
                communications.Add(new Shared.Data.Communication {IPAddress = localIPAddress, Port = 8000});
            }

            return communications;
        }

        /// <summary>
        /// All texts are formatted again on every tick so a changed device name is picked up; until
        /// device info arrives, the name falls back to "iPhone".
        /// </summary>
        private void ToDoTextRotationTimerOnTick(object sender, EventArgs e)
        {
            var deviceName = _deviceInfo?.Name ?? "iPhone";
            try
            {
                var toDoDescription1 = string.Format(_iManagerConnectivityResourceLoader.GetString("ScanCodeDescription1"), deviceName);
                var toDoDescription2 = string.Format(_iManagerConnectivityResourceLoader.GetString("ScanCodeDescription2"), deviceName);
                var toDoDescription3 = string.Format(_iManagerConnectivityResourceLoader.GetString("ScanCodeDescription3"), deviceName);
                var toDoDescription4 = _iManagerConnectivityResourceLoader.GetString("ScanCodeDescription4");

                _toDoTextRotationTimer.Interval = TimeSpan.FromSeconds(10);
                // Per tick, an empty text or the third text moves to the first, the first to the
                // second and the second to the third, so the three formatted texts cycle every ten
                // seconds.
                if (string.IsNullOrEmpty(ToDoMessage) || ToDoMessage == toDoDescription3)
                {
                    ToDoMessage = toDoDescription1;
                }
                else if (ToDoMessage == toDoDescription1)
                {
                    ToDoMessage = toDoDescription2;
                }
                else if (ToDoMessage == toDoDescription2)
                {
                    ToDoMessage = toDoDescription3;
                }
                else if (ToDoMessage == toDoDescription3)
                {
                    ToDoMessage = toDoDescription4;
                }
            }
            catch (Exception exception)
            {
                Logging.Error(exception);
            }
        }

        /// <summary>
        /// Both flags are set from the same version check on SynchronizedDevice, but only
        /// IsOutdatedIManagerApp is cleared again on Synchronizing.
        /// </summary>
        public bool IsOpenOutdatedIManagerAppMessage { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool IsOutdatedIManagerApp { get => this.GetValue<bool>(); set => this.SetValue(value); }
        /// <summary>
        /// Filled from the OutdatedIManagerAppMessage resource with the user name and the reported
        /// app version on every synchronized message, even when the app is current.
        /// </summary>
        public string OutdatedIManagerAppMessage { get => this.GetValue<string>(); set => this.SetValue(value); }
    }
}
