/*
 * Loads the settings, licence objects, limit providers and device lazily on first access and keeps
 * one of each for the life of the object. The constructor reads UserSettings, so the settings file
 * is loaded and the thread cultures are set while the frame is being built. ConnectAsync prepares
 * the Mobile Device support on a pool thread and then connects. The device's notifications come
 * back through Device_Connected, Device_Disconnected and Device_ConnectingFailed, and Raise passes
 * them on to subscribers on their own control threads. CheckForUpdatesAsync talks to the web
 * service through CallWebServiceAsync and ToElement. When the main form closes, the settings are
 * saved and the providers are disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Lima;
using Evrefen.Web.Service.Contracts;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// The program's hub: settings, licence, limits, the device and its connection events.
    /// </summary>
    public sealed class Frame : FrameBase
    {
        /// <summary>
        /// Only number and date formatting is pinned to this culture. The UI culture comes from the
        /// user settings, so resource texts follow the chosen language while formatting stays
        /// fixed.
        /// </summary>
        internal const string DEFAULT_SYSTEM_CULTURE = "en-US";
        /// <summary>
        /// Every request element, the SOAPAction header and the expected result element are
        /// qualified with this namespace.
        /// </summary>
        private const string WEBSERVICE_NAMESPACE = "http://tempuri.org/";

        /// <summary>
        /// This lock is static, so it is shared by every Frame, and it only guards the one-time
        /// creation of _device.
        /// </summary>
        private static readonly object _deviceLock = new object();
        /// <summary>
        /// Holds at most one provider per limitation type. The dictionary is also the lock object
        /// for GetLimitProvider and ResetLimitProviders.
        /// </summary>
        private readonly Dictionary<LimitationType, DefaultLimitProvider> _limitProviders = new Dictionary<LimitationType, DefaultLimitProvider>();
        private Device _device;
        private UserSettings _userSettings;
        private LicenseChecker _licenseChecker;
        private ProEdition _proEdition;
        private ShakeHandsEngine _shakeHandsEngine;
        private FormSlider _formSlider;

        public event ConnectEventHandler IPhoneConnected;
        public event ConnectEventHandler IPhoneDisconnected;
        public event EventHandler<EventArgs<Error>> ConnectingFailed;
        public event EventHandler PreInitialized;

        /// <summary>
        /// The log size check comes first, so an oversized log is removed before anything else
        /// runs.
        /// </summary>
        public Frame(Form mainForm)
            : base(mainForm)
        {
            CheckAndDeleteLogFile();
            mainForm.FormClosing += MainForm_FormClosing;
            // This is the first read of UserSettings, so the settings file is deserialized and the
            // thread cultures are set right here.
            TraceSwitch.Level = UserSettings.TraceLevel;
            // Gives the license settings a reference back to this frame.
            UserSettings.License.Frame = this;
        }

        private static bool RunsOnMono
        {
            // Mono is detected by whether the type Mono.Runtime can be found.
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>
        /// This program's own version (the base reads the version of whichever program started
        /// the process).
        /// </summary>
        public override Version InternalProductVersion
        {
            get { return typeof(Frame).Assembly.GetName().Version; }
        }

        public static ITunes ITunes
        {
            get { return ITunes.GetInstance(); }
        }

        /// <summary>
        /// The device; its connect and disconnect notifications are passed on as IPhoneConnected
        /// and IPhoneDisconnected.
        /// </summary>
        public Device Device
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the device exists.
                // The inner check stops a thread that waited on the lock from creating a second
                // device.
                if (_device == null)
                {
                    lock (_deviceLock)
                    {
                        if (_device == null)
                        {
                            // The device is created with the user's custom temp path, which loads
                            // the settings first if they are not yet loaded.
                            var device = Device.GetInstance(UserSettings.CustomTempPath);
                            device.Connected += Device_Connected;
                            device.Disconnected += Device_Disconnected;
                            device.ConnectingFailed += Device_ConnectingFailed;
                            // The field is assigned only after all three handlers are attached, so
                            // no caller ever gets a device without its subscriptions.
                            _device = device;
                        }
                    }
                }
                return _device;
            }
        }

        public UserSettings UserSettings
        {
            get
            {
                // A missing file, or a file that fails to deserialize, both end in default
                // settings. The failure is traced, not rethrown.
                if (_userSettings == null)
                {
                    try
                    {
                        if (File.Exists(Path.Combine(DataPath, UserSettings.FILENAME)))
                            _userSettings = XMLSerializerAbstract<UserSettings>.Deserialize(Path.Combine(DataPath, UserSettings.FILENAME), SerializedFormats.Xml);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    _userSettings = _userSettings ?? new UserSettings();
                    // The cultures are set only on the thread that first reads the settings.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(DEFAULT_SYSTEM_CULTURE);
                    Thread.CurrentThread.CurrentUICulture = _userSettings.CultureInfo;
                }
                return _userSettings;
            }
        }

        public LicenseChecker LicenseChecker
        {
            // The checker is built from this program's name and its own assembly version, not the
            // version of the host process.
            get { return _licenseChecker ?? (_licenseChecker = new LicenseChecker(InternalProductName, InternalProductVersion.ToString())); }
        }

        public ProEdition ProEdition
        {
            get { return _proEdition ?? (_proEdition = new ProEdition(this)); }
        }

        public ShakeHandsEngine ShakeHandsEngine
        {
            get { return _shakeHandsEngine ?? (_shakeHandsEngine = new ShakeHandsEngine(this)); }
        }

        public FormSlider FormSlider
        {
            get { return _formSlider ?? (_formSlider = new FormSlider()); }
        }

        /// <summary>
        /// The address of the maker's web service (update check, licence validation): the
        /// setting WebServiceUrl of the program's config.
        /// </summary>
        internal static string WebServiceUrl
        {
            // ConfigurationManager.AppSettings returns null when the key is absent from the config
            // file.
            get { return ConfigurationManager.AppSettings["WebServiceUrl"]; }
        }

        public DefaultLimitProvider GetLimitProvider(LimitationType limitationType)
        {
            lock (_limitProviders)
            {
                DefaultLimitProvider provider;
                // The first request for a type creates the provider. Later requests return the
                // same instance until ResetLimitProviders clears it. Default and any unlisted type
                // get the base DefaultLimitProvider.
                if (!_limitProviders.TryGetValue(limitationType, out provider))
                {
                    switch (limitationType)
                    {
                        case LimitationType.Download:
                            provider = new DownloadLimitProvider(LicenseChecker);
                            break;
                        case LimitationType.Upload:
                            provider = new UploadLimitProvider(LicenseChecker);
                            break;
                        case LimitationType.Export:
                            provider = new ExportLimitProvider(LicenseChecker);
                            break;
                        case LimitationType.RingtoneCreating:
                            provider = new RingtoneCreatingLimitProvider(LicenseChecker);
                            break;
                        default:
                            provider = new DefaultLimitProvider(LicenseChecker);
                            break;
                    }
                    _limitProviders.Add(limitationType, provider);
                }
                return provider;
            }
        }

        /// <summary>
        /// Drops the providers, so they are made again for the licence status of now.
        /// </summary>
        public void ResetLimitProviders()
        {
            lock (_limitProviders)
            {
                // Each provider is disposed before the dictionary is cleared. The next
                // GetLimitProvider call then builds a new one against the current licence state.
                foreach (var provider in _limitProviders.Values)
                    provider.Dispose();
                _limitProviders.Clear();
            }
        }

        public string GetFormatedFileSize(ulong fileSize, bool withUnit)
        {
            return GetFormatedFileSize((long)fileSize, withUnit);
        }

        /// <summary>
        /// Readies the Mobile Device support (its service, or the library path when it is not
        /// installed) and subscribes to the device notifications.
        /// </summary>
        public Task ConnectAsync()
        {
            // The work runs on a pool thread, so the UI stays responsive while the service starts
            // and the device connects. The task completes normally even when connecting fails,
            // because both catch blocks report the error through ConnectingFailed instead.
            return Task.Run(() =>
            {
                try
                {
                    // An already connected device is left alone and no events are raised.
                    if (Device.IsConnected)
                        return;
                    // The Mobile Device service is started only on Windows, only when it is
                    // installed and stopped, and with a 10-second wait.
                    if (!RunsOnMono && WinService.Exists(ITunes.MobileDeviceServiceName) && !WinService.IsRunning(ITunes.MobileDeviceServiceName))
                        WinService.Start(ITunes.MobileDeviceServiceName, TimeSpan.FromSeconds(10));
                    if (!ITunes.IsMobileSupportInstalled)
                    {
                        // Without installed mobile support, the folder of a running Mobile Device
                        // service process is used. On Mono the program's own folder is used
                        // instead. When neither applies, the path stays null and nothing is set.
                        string mobileDevicePath = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ITunes.MOBILEDEVICE_SERVICE_EXE))
                            .Select(process => Path.GetDirectoryName(process.MainModule.FileName)).FirstOrDefault()
                            // Mono: the phone stand-in library sits beside the program.
                            ?? (RunsOnMono ? Path.GetDirectoryName(typeof(Frame).Assembly.Location) : null);
                        if (!mobileDevicePath.IsNullOrTrimmedEmpty())
                        {
                            ITunes.SetMobileDeviceComponent(mobileDevicePath);
                            ITunes.SetEnvironmentVariableForiTunes();
                        }
                    }
                    Device.Connect();
                }
                catch (DeviceException e)
                {
                    Trace.WriteLine(null, TraceLevel.Error, e);
                    // Device errors go through the same mapping as connection refusals, so a
                    // locked or unpaired device is reported as NoAccess. Any other exception is
                    // reported as Unknown.
                    Device_ConnectingFailed(this, new EventArgs<DeviceException>(e));
                }
                catch (Exception e)
                {
                    Trace.WriteLine(null, TraceLevel.Error, e);
                    OnConnectingFailed(new EventArgs<Error>(Error.Unknown));
                }
            });
        }

        /// <summary>
        /// Asks the web service for the newest version; null when there is none or the service
        /// cannot be reached.
        /// </summary>
        public async Task<ApplicationInfoResponse> CheckForUpdatesAsync()
        {
            try
            {
                // Every part of the running version is copied into the request.
                var version = new VersionRequest
                {
                    Major = InternalProductVersion.Major,
                    MajorRevision = InternalProductVersion.MajorRevision,
                    Minor = InternalProductVersion.Minor,
                    MinorRevision = InternalProductVersion.MinorRevision,
                    Revision = InternalProductVersion.Revision,
                    Build = InternalProductVersion.Build
                };
                XElement result = await CallWebServiceAsync("CheckForUpdate",
                    new XElement(XName.Get("applicationName", WEBSERVICE_NAMESPACE), InternalProductName), ToElement("version", version));
                // The serializer's root is named after the returned element, so it accepts the
                // CheckForUpdateResult element in place of its usual root name.
                var response = (ApplicationInfoResponse)new XmlSerializer(typeof(ApplicationInfoResponse), new XmlRootAttribute(result.Name.LocalName) { Namespace = result.Name.NamespaceName })
                    .Deserialize(result.CreateReader());
                // The time of the last check is recorded only when the call and the
                // deserialization both succeed.
                UserSettings.LastUpdateCheck = DateTime.Now;
                return NewerVersionOnline(response) ? response : null;
            }
            catch (Exception e)
            {
                // Network, HTTP, parse and deserialization errors all lead to null, the same as
                // when no update exists.
                Trace.WriteLine(null, TraceLevel.Warning, e);
                return null;
            }
        }

        public bool NewerVersionOnline(ApplicationInfoResponse applicationInfo)
        {
            // A missing response, a missing version or any error text means there is no update.
            if (applicationInfo == null || applicationInfo.OnlineVersion == null || !string.IsNullOrEmpty(applicationInfo.ErrorReason))
                return false;
            return new Version(applicationInfo.OnlineVersion.Major, applicationInfo.OnlineVersion.Minor, applicationInfo.OnlineVersion.Build, applicationInfo.OnlineVersion.Revision)
                   > new Version(InternalProductVersion.Major, InternalProductVersion.Minor, Math.Max(InternalProductVersion.Build, 0), Math.Max(InternalProductVersion.Revision, 0));
        }

        /// <summary>
        /// One SOAP call to the web service; the element of its result. A fault ends in an
        /// HttpRequestException.
        /// </summary>
        internal static async Task<XElement> CallWebServiceAsync(string action, params XElement[] parameters)
        {
            // The request uses the SOAP 1.1 envelope, with the action element as the only child of
            // Body.
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            var envelope = new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(XName.Get(action, WEBSERVICE_NAMESPACE), parameters)));
            using (var client = new HttpClient())
            using (var content = new StringContent(envelope.ToString(), Encoding.UTF8, "text/xml"))
            {
                // SOAP 1.1 expects the action as the service namespace followed by the action
                // name, wrapped in double quotes.
                content.Headers.Add("SOAPAction", "\"" + WEBSERVICE_NAMESPACE + action + "\"");
                using (HttpResponseMessage response = await client.PostAsync(WebServiceUrl, content))
                {
                    // A non-success status throws HttpRequestException before the body is read.
                    response.EnsureSuccessStatusCode();
                    XDocument answer = XDocument.Parse(await response.Content.ReadAsStringAsync());
                    // The result is the first element named after the action plus "Result". If
                    // none exists, First throws InvalidOperationException.
                    return answer.Descendants(XName.Get(action + "Result", WEBSERVICE_NAMESPACE)).First();
                }
            }
        }

        internal static XElement ToElement(string name, object value)
        {
            var document = new XDocument();
            // The value is serialized with its runtime type into an element with the given name in
            // the service namespace, and that element becomes the document root.
            using (var writer = document.CreateWriter())
                new XmlSerializer(value.GetType(), new XmlRootAttribute(name) { Namespace = WEBSERVICE_NAMESPACE }).Serialize(writer, value);
            return document.Root;
        }

        /// <summary>
        /// Asks for the iTunes media folder when none (or no existing one) is set, or always when
        /// the user chose to select it.
        /// </summary>
        public string SelectAndSetITunesMediaPath(bool select = false)
        {
            // The dialog opens when the caller asks for it, or when the stored path is empty or no
            // longer exists.
            if (select || UserSettings.ITunesMediaPath.IsNullOrTrimmedEmpty() || !Directory.Exists(UserSettings.ITunesMediaPath))
            {
                using (var folderDialog = new FolderBrowserDialog { SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) })
                {
                    // The path is taken only when the user confirms an existing folder. On cancel
                    // the old setting, possibly empty, is returned unchanged.
                    if (folderDialog.ShowDialog(Form) == DialogResult.OK && Directory.Exists(folderDialog.SelectedPath))
                        UserSettings.ITunesMediaPath = folderDialog.SelectedPath;
                }
            }
            return UserSettings.ITunesMediaPath;
        }

        public void SetCulture(string twoLetterISOLanguageName)
        {
            // Only two- or five-character values such as "de" or "de-DE" are accepted. Any other
            // value is ignored and no culture event is raised.
            if (twoLetterISOLanguageName.IsNullOrTrimmedEmpty()
                || twoLetterISOLanguageName.Length != 2 && twoLetterISOLanguageName.Length != 5)
                return;
            UserSettings.Culture = twoLetterISOLanguageName;
            OnCultureChanged(EventArgs.Empty);
        }

        public void SaveUserSettings()
        {
            try
            {
                // The window size and position are saved only in the Normal state, so maximized or
                // minimized bounds never replace the restored ones.
                if (Form.WindowState == FormWindowState.Normal)
                {
                    UserSettings.Size = Form.Size;
                    UserSettings.Location = Form.Location;
                }
                // Cleared before the settings are written, so the next start is no longer treated
                // as the first one.
                UserSettings.IsFirstStart = false;
                UserSettings.Serialize(Path.Combine(DataPath, UserSettings.FILENAME), SerializedFormats.Xml);
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
        }

        private void CheckAndDeleteLogFile()
        {
            try
            {
                // The log is dropped once it grows beyond 5 MB.
                var logFile = new FileInfo(Path.Combine(DataPath, "log.txt"));
                // The log is deleted once it exceeds 5,000,000 bytes.
                if (logFile.Exists && logFile.Length > 5000000)
                    logFile.Delete();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The settings are saved before the providers are disposed.
            SaveUserSettings();
            ResetLimitProviders();
        }

        private void Device_Connected(object sender, ConnectEventArgs args)
        {
            Trace.WriteLine(null, TraceLevel.Info, "iTunes installed: " + ITunes.IsITunesInstalled);
            // PreInitialized is raised before IPhoneConnected, so its listeners finish preparing
            // before the connect handlers run.
            Raise(PreInitialized, EventArgs.Empty);
            Raise(IPhoneConnected, args);
        }

        /// <summary>
        /// The device refused the connection (on its attach, after Connect returned).
        /// </summary>
        private void Device_ConnectingFailed(object sender, EventArgs<DeviceException> e)
        {
            // A password-protected or unpaired device is reported as NoAccess, and every other
            // device error as Unknown.
            OnConnectingFailed(new EventArgs<Error>(e.Value.ErrorCode == DeviceException.Error.DevicePasswordProtected || e.Value.ErrorCode == DeviceException.Error.NotPaired
                ? Error.NoAccess : Error.Unknown));
        }

        private void Device_Disconnected(object sender, ConnectEventArgs args)
        {
            Raise(IPhoneDisconnected, args);
        }

        private void OnConnectingFailed(EventArgs<Error> e)
        {
            Raise(ConnectingFailed, e);
        }

        /// <summary>
        /// Calls each handler, on its control's thread where it has one; a failing handler is
        /// traced and the others still run.
        /// </summary>
        private void Raise(Delegate handlers, EventArgs e)
        {
            // A null delegate means there are no subscribers.
            if (handlers == null)
                return;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                // Handlers on Windows Forms controls have an ISynchronizeInvoke target, and Invoke
                // runs them on that control's thread and waits for them to finish. Other handlers
                // run on the calling thread.
                var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                try
                {
                    // Each handler is called inside its own try block, so one failing subscriber
                    // is traced and the rest still receive the event.
                    if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        synchronizeInvoke.Invoke(handler, new object[] { this, e });
                    else
                        handler.DynamicInvoke(this, e);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
            }
        }
    }
}
