/*
 * Holds the program-wide state behind the main form: the lazily loaded user settings, a
 * process-wide DeviceManager, the update web service proxy, cached data-access objects and a list
 * of downloaded temp files. The constructor migrates an older settings file, trims the log, hooks
 * the form's FormClosing and applies the saved trace level. The IDevice getter prepares the mobile
 * device service and library paths once, then creates the DeviceManager and relays its connect,
 * disconnect and system events as Frame events, marshalling the connect events to the thread of
 * each UI handler. Update checks run through the web service, synchronously or asynchronously. On
 * closing the settings are saved, the data-access objects are disposed and the cached downloads
 * are deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneExplorer.EvrefenWebservice;
using Evrefen.IPhoneLib;
using Evrefen.Serialization;
using Evrefen.Web.Service.Contracts;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneExplorer
{
    public sealed class Frame : FrameBase
    {
        #region Fields

        /// <summary>
        /// Guards creation of the static device manager; because the field is static, every Frame
        /// in the process shares one DeviceManager.
        /// </summary>
        private static readonly object _iDeviceLock = new object();

        public const string VERSIONS_HISTORY_FILE = "versionshistory.rtf";
        /// <summary>
        /// Looked up under the executable path by InstallUpdate; when it is absent the setup is
        /// started directly.
        /// </summary>
        private const string INSTALL_RESTARTER = "Evrefen.Restart.exe";
        /// <summary>
        /// Used for the formatting culture only, whatever UI language the user picks.
        /// </summary>
        internal const string DEFAULT_SYSTEM_CULTURE = "en-US";
        public const byte SUPPORTED_MAJOR_VERSION_NUMBER = 5;

        public const string FACEBOOK_FAN_PAGE_URL =
            "http://www.facebook.com/pages/example-page/000000000000000";

        /// <summary>
        /// Raised through OnIPhoneConnected and OnIPhoneDisconnected, which call each handler on
        /// its control's thread.
        /// </summary>
        public event ConnectEventHandler IPhoneConnected;
        public event ConnectEventHandler IPhoneDisconnected;
        public event EventHandler<EventArgs<ApplicationInfoResponse>> UpdateAvailable;
        public event EventHandler<EventArgs<SystemVersion>> Device_Detected;
        /// <summary>
        /// Static and created lazily, so the device manager, the ITunes object and the slider form
        /// exist once per process.
        /// </summary>
        private static DeviceManager _iDevice;
        private static ITunes _iTunes;
        private static FormSlider _formSlider;
        private UserSettings _userSettings;
        private Evrefen.IPhoneExplorer.EvrefenWebservice.OverviewV1 _webServiceOverview;
        /// <summary>
        /// Filled elsewhere; entries are cleared on disconnect and each value is disposed when the
        /// main form closes.
        /// </summary>
        private Dictionary<string, IDataAccess> _dataAccessDictionary;
        /// <summary>
        /// Paths of temporary files; when the main form closes, each one that still exists is
        /// deleted.
        /// </summary>
        private List<string> _downloadCache;

        #endregion

        #region Constructors

        public Frame(Form mainForm)
            : base(mainForm)
        {
            // Runs first because it may replace the settings file and then drops the cached
            // settings, which the lines below read again.
            Migration();
            CheckAndDeleteLogFile();

            // Bind for unloading and dispose
            mainForm.FormClosing += MainForm_FormClosing;

            // Log level is then set, after UserSettings are initialized
            TraceSwitch.Level = UserSettings.TraceLevel;

            // Writing the environment details only when the level is not Warning keeps them out of
            // the log at that level.
            if (TraceSwitch.Level != TraceLevel.Warning)
                // Only on debug mode, it is necessary to write the log
            {
                WriteBaseLogInfos();
            }

            try
            {
                // Runs only for administrators; any failure is logged as a warning and
                // construction goes on.
                if (Windows.UserIsAdmin)
                {
                    AuthorizeThisProgram();
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(TraceLevel.Warning, exc);
            }
        }

        private void Migration()
        {
            // Runs only while the settings report a first start; SaveUserSettingsFile clears that
            // flag on every close, so migration normally happens once.
            if (!UserSettings.IsFirstStart)
                return;

            string oldSettingsFilePath =
                string.Format("{0}\\Evrefen\\iPhone Explorer\\{1}",
                              Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                              "UserSettings.xml");
            if (File.Exists(oldSettingsFilePath))
            {
                try
                {
                    // Overwrites any settings file already in DataPath, then deletes the whole old
                    // folder with everything in it; a failure of either step is only logged.
                    File.Copy(oldSettingsFilePath, Path.Combine(DataPath, "UserSettings.xml"), true
                        );
                    Directory.Delete(Path.GetDirectoryName(oldSettingsFilePath), true);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(TraceLevel.Warning, e, "Migration failed");
                }
            }
            // Reading IsFirstStart above loaded the settings; clearing the cache makes the next
            // access deserialize the copied file and apply its culture, window bounds and colours.
            _userSettings = null;
        }

        #endregion

        #region Properties

        public DeviceManager IDevice
        {
            get
            {
                // Double-checked creation: the unlocked test skips the lock once the manager
                // exists, and the second test inside the lock stops a thread that waited from
                // creating a second manager.
                if (_iDevice == null)
                {
                    lock (_iDeviceLock)
                    {
                        if (_iDevice != null)
                            return _iDevice;

                        // Every failure below is logged and swallowed, so the getter can return
                        // null; if the DeviceManager constructor throws, the field stays null and
                        // the next read runs all the steps again.
                        try
                        {
                            try
                            {
                                // Mono: there is no Windows service manager; the phone stand-in needs no service.
                                if (RunsOnMono)
                                {
                                }
                                else if (WinService.Exists("Apple Mobile Device"))
                                {
                                    // Starts the service if it exists but is stopped, waiting at
                                    // most ten seconds; a timeout lands in the TimeoutException
                                    // handler below.
                                    if (!WinService.IsRunning("Apple Mobile Device"))
                                    {
                                        Trace.WriteLine(
                                            TraceLevel.Verbose,
                                            "Starting Mobile device service ->");
                                        WinService.Start("Apple Mobile Device", TimeSpan.FromSeconds(10));
                                        Trace.WriteLine(
                                            TraceLevel.Verbose,
                                            "Starting Mobile device service <-");
                                    }
                                }
                                else
                                {
                                    Trace.WriteLine(Form, TraceLevel.Error, Strings.MobileDeviceNotFound);
                                }
                            }
                            catch (TimeoutException exception)
                            {
                                // All three handlers log the exception and show the same firewall
                                // message, then the steps below still run.
                                Trace.WriteLine(TraceLevel.Warning, exception, Strings.ERROR_ServiceBlockedByFirewall);
                                MessageBox.Show(Form, Strings.ERROR_ServiceBlockedByFirewall, Strings.Info
                                               , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            catch (SecurityException securityException)
                            {
                                Trace.WriteLine(TraceLevel.Warning, securityException,
                                                Strings.ERROR_ServiceBlockedByFirewall);
                                MessageBox.Show(Form, Strings.ERROR_ServiceBlockedByFirewall, Strings.Info
                                               , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            catch (Exception exception)
                            {
                                Trace.WriteLine(TraceLevel.Warning, exception,
                                                Strings.ERROR_ServiceBlockedByFirewall);
                                MessageBox.Show(Form, Strings.ERROR_ServiceBlockedByFirewall, Strings.Info
                                               , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }

                            try
                            {
                                // When mobile support is not registered, its folder is taken from
                                // the running service process so that the library can still be
                                // found.
                                if (!ITunes.MobileSupportIsInstalled)
                                {
                                    var processes =
                                        Process.GetProcessesByName(
                                            Path.GetFileNameWithoutExtension("AppleMobileDeviceService.exe"));
                                    Trace.WriteLine(TraceLevel.Verbose,
                                                    "Get Mobile device service file path from process ->");
                                    // Uses the folder of the first matching process's main module;
                                    // with no such process the result is null, except on Mono,
                                    // where the program's own folder is used.
                                    string mobileDevicePath =
                                        processes.Select(
                                            process => Path.GetDirectoryName(process.MainModule.FileName))
                                                 .FirstOrDefault()
                                                 // Mono: the phone stand-in library sits beside the program.
                                                 ?? (RunsOnMono ? Path.GetDirectoryName(typeof(Frame).Assembly.Location) : null);
                                    Trace.WriteLine(TraceLevel.Verbose,
                                                    "Get Mobile device service file path from process <- Result:{0}"
                                                        .FormatPlaceHolders(mobileDevicePath));
                                    // The component path and environment variables are set only
                                    // when a folder was found; otherwise the device manager below
                                    // is created without them.
                                    if (!mobileDevicePath.IsNullOrTrimmedEmpty())
                                    {
                                        Trace.WriteLine(TraceLevel.Verbose,
                                                        "Set Mobile device service file path");
                                        ITunes.SetMobileDeviceComponent(mobileDevicePath);
                                        Trace.WriteLine(TraceLevel.Verbose,
                                                        "Set environment variables");
                                        ITunes.SetEnvironmentVariableForiTunes();
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(TraceLevel.Error, e);
                                // Logs the path variable at machine, user and process scope, the
                                // places where library folders are looked up, to help diagnose a
                                // failed setup.
                                Trace.WriteLine(TraceLevel.Error,
                                                "Current Machine 'path' Environment Variables: {0}"
                                                    .FormatPlaceHolders(
                                                        Environment.GetEnvironmentVariable("path",
                                                                                           EnvironmentVariableTarget
                                                                                               .Machine)));

                                Trace.WriteLine(TraceLevel.Error,
                                                "Current User 'path' Environment Variables: {0}"
                                                    .FormatPlaceHolders(
                                                        Environment.GetEnvironmentVariable("path",
                                                                                           EnvironmentVariableTarget
                                                                                               .User)));
                                Trace.WriteLine(TraceLevel.Error,
                                                "Current Process 'path' Environment Variables: {0}"
                                                    .FormatPlaceHolders(
                                                        Environment.GetEnvironmentVariable("path",
                                                                                           EnvironmentVariableTarget
                                                                                               .Process)));
                            }

                            try
                            {
                                Trace.WriteLine(TraceLevel.Verbose,
                                                "Initialize device manager =>");
                                // The device events are wired before OpenConnect, so a connection
                                // reported while the connection is being opened reaches the
                                // handlers.
                                _iDevice = new DeviceManager(ITunes, UserSettings.CustomTempPath);
                                _iDevice.Connect += Device_Connected;
                                _iDevice.Disconnect += Device_Disconnected;
                                _iDevice.SystemDetected += Device_SystemDetected;
                                _iDevice.OpenConnect();
                                Trace.WriteLine(TraceLevel.Verbose,
                                                "Initialize device manager <=");
                            }
                            catch (COMException e)
                            {
                                // The message depends on whether mobile support is registered: an
                                // unknown version at the install path, or not found at all.
                                Trace.WriteLine(Form, TraceLevel.Error, e,
                                                ITunes.MobileSupportIsInstalled
                                                    ? Strings.MobileDeviceUnknownVersion
                                                        .FormatPlaceHolders(
                                                            ITunes.
                                                                MobileSupportInstallPath,
                                                            ITunes.
                                                                MobileSupportInstallPath)
                                                    : Strings.MobileDeviceNotFound);
                            }
                            catch (DllNotFoundException e)
                            {
                                Trace.WriteLine(Form, TraceLevel.Error, e,
                                                Strings.MobileDeviceNotFound);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(Form, TraceLevel.Error, e,
                                                Strings.UnknownMobileDeviceConnectionException);
                            }
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(Form, TraceLevel.Error, e, Strings.FatalError);
                        }
                    }
                }
                return _iDevice;
            }
        }

        /// <summary>
        /// The Mono.Runtime type exists only under the Mono runtime, so this check is true there
        /// and false on the .NET Framework.
        /// </summary>
        private static bool RunsOnMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        public static ITunes ITunes
        {
            // Created on first use without a lock and then shared by all Frames.
            get { return _iTunes ?? (_iTunes = ITunes.CreateInstance()); }
        }

        public FormSlider FormSlider
        {
            get { return _formSlider ?? (_formSlider = new FormSlider()); }
        }

        public UserSettings UserSettings
        {
            get
            {
                try
                {
                    // The first successful load applies the saved cultures, window position, size
                    // and colour scheme to the form; later reads return the cached object.
                    if (_userSettings == null)
                    {
                        try
                        {
                            Trace.WriteLine(TraceLevel.Info,
                                            "Deserialize user setting =>");
                            // The file name is appended directly to DataPath to form the settings
                            // path.
                            _userSettings =
                                XMLSerializerAbstract<UserSettings>.Deserialize(
                                    DataPath + "UserSettings.xml", SerializedFormats.Xml);
                            Trace.WriteLine(TraceLevel.Info,
                                            "Deserialize user setting <=");
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(TraceLevel.Error, ex);
                        }
                        // A file that cannot be deserialized is deleted, so the next save writes a
                        // fresh one instead of failing again on the next start.
                        if (_userSettings == null) // file damaged
                        {
                            Trace.WriteLine(TraceLevel.Info,
                                            "Delete UserSettings file, because can't deserialize it");
                            string fileName = DataPath + "UserSettings.xml";
                            if (FileFunction.FileExists(fileName))
                            {
                                Trace.WriteLine(TraceLevel.Info,
                                                "UserSettings does exists");
                                FileFunction.Delete(fileName);
                            }
                            else
                            {
                                Trace.WriteLine(TraceLevel.Info,
                                                "UserSettings does not exists");
                            }
                        }
                        else
                        {
                            Trace.WriteLine(TraceLevel.Info, "Set culture from user settings: '{0}'"
                                           .FormatPlaceHolders(_userSettings.CultureInfo));
                            // Both cultures come from the settings before any text is shown, so
                            // the form starts in the saved language.
                            CurrentCultureInfo = _userSettings.CultureInfo;
                            Trace.WriteLine(TraceLevel.Info,
                                            "Set cultureUI from user settings: '{0}'"
                                                .FormatPlaceHolders(_userSettings.CultureUIInfo));
                            CurrentUICultureInfo = _userSettings.CultureUIInfo;
                            Trace.WriteLine(TraceLevel.Info,
                                            "Binding user settings events and set color and window size =>");
                            _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                            // The saved position is used only when the whole window fits the
                            // working area. With a working area 1920 wide and a window 1000 wide,
                            // X must lie between 0 and 919.
                            if (_userSettings.Location.X >= 0
                                && _userSettings.Location.Y >= 0
                                && _userSettings.Location.X < Screen.GetWorkingArea(Form).Width - Form.Width
                                && _userSettings.Location.Y < Screen.GetWorkingArea(Form).Height - Form.Height
                                )
                            {
                                Form.Location = _userSettings.Location;
                            }

                            // Both limits are strict: a saved 800 by 600 is applied, 700 by 600 is
                            // not and the form keeps its designed size.
                            if (_userSettings.Size.Height > 500 &&
                                _userSettings.Size.Width > 700)
                            {
                                Form.Size = _userSettings.Size;
                            }

                            ThemeManager.ColorScheme = _userSettings.ColorScheme;
                            Trace.WriteLine(TraceLevel.Info,
                                            "Binding user settings events and set color and window size <=");
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(TraceLevel.Error, e);
                }
                // The fallback only binds the trace-level handler; no culture, position, size or
                // colour is applied from it.
                if (_userSettings == null) // this is in case the deserialization fails
                {
                    _userSettings = new UserSettings(Form);
                    _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                }
                return _userSettings;
            }
        }

        private OverviewV1 WebServiceOverview
        {
            get
            {
                // One proxy per Frame; the completion handler is attached once, at creation, so
                // repeated asynchronous checks do not add handlers.
                if (_webServiceOverview == null)
                {
                    _webServiceOverview = new OverviewV1();
                    _webServiceOverview.CheckForUpdateCompleted
                        += WebServiceOverview_CheckForUpdateCompleted;
                }
                return _webServiceOverview;
            }
        }
        public List<string> DownloadCache
        {
            get { return _downloadCache ?? (_downloadCache = new List<string>()); }
        }

        #endregion

        #region Event ConnectivityChanged

        private void OnIPhoneConnected(ConnectEventArgs e)
        {
            if (IPhoneConnected != null)
            {
                // Each handler is called on its own, so one that throws is logged and the rest
                // still run.
                foreach (Delegate d in IPhoneConnected.GetInvocationList())
                {
                    var synch = d.Target as ISynchronizeInvoke;
                    try
                    {
                        // A handler owned by a control on another thread runs there through the
                        // synchronous Invoke, so this thread waits until it returns; others are
                        // called directly.
                        if (synch != null && synch.InvokeRequired)
                        {
                            synch.Invoke(d, new object[] { this, e });
                        }
                        else
                        {
                            var handler = (ConnectEventHandler)d;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(TraceLevel.Warning, ex);
                    }
                }
            }
        }

        private void OnIPhoneDisconnected(ConnectEventArgs e)
        {
            if (IPhoneDisconnected != null)
            {
                // Same per-handler dispatch as OnIPhoneConnected.
                foreach (Delegate d in IPhoneDisconnected.GetInvocationList())
                {
                    var synch = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synch != null && synch.InvokeRequired)
                        {
                            synch.Invoke(d, new object[] { this, e });
                        }
                        else
                        {
                            var handler = (ConnectEventHandler)d;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(TraceLevel.Warning, ex);
                    }
                }
            }
        }

        #endregion

        #region Event UpdateAvailable

        private void OnUpdateAvailable(EventArgs<ApplicationInfoResponse> e)
        {
            if (UpdateAvailable != null)
            {
                // Unlike the connect events, handlers here are called directly on the thread that
                // raises the event.
                UpdateAvailable(this, e);
            }
        }

        #endregion

        #region Private Methods

        private void SaveUserSettingsFile()
        {
            try
            {
                // Size and location are stored only in the normal state, so a maximized or
                // minimized window keeps the last normal bounds.
                if (Form.WindowState == FormWindowState.Normal)
                {
                    UserSettings.Size = Form.Size;
                    UserSettings.Location = Form.Location;
                }
                // The UI culture is saved, which SetCulture sets to the chosen language.
                UserSettings.Culture = Thread.CurrentThread.CurrentUICulture.ToString();
                UserSettings.ColorScheme = ThemeManager.ColorScheme;
                // Clearing the flag keeps Migration from running on later starts.
                UserSettings.IsFirstStart = false;
                UserSettings.Serialize(DataPath + "UserSettings.xml", SerializedFormats.Xml);
            }
            catch (Exception e)
            {
                Trace.WriteLine(TraceLevel.Error, e);
            }
        }

        /// <summary>
        /// Event: Changing of log level
        /// Descr: On changing of log level, only changing to "info" is interesting, because theirs the environment infos 
        ///        are written to the log
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserSettings_TraceLevelChanged(object sender, EventArgs e)
        {
            // Any level other than Warning writes the environment details again, so they appear in
            // the log after the level changes.
            if (UserSettings.TraceLevel != TraceLevel.Warning)
                // Only on debug mode, it is necessary to write the log
            {
                WriteBaseLogInfos();
            }
        }

        /// <summary>
        /// Logs the product name and version, the runtime version, every referenced assembly, the
        /// culture, the log level, the window bounds and the user's rights; any failure is logged
        /// and does not stop the caller.
        /// </summary>
        private void WriteBaseLogInfos()
        {
            try
            {
                Trace.TraceInformation("{0} Name: {1} Version: {2} Assembly: {3}", DateTime.Now,
                                       InternalProductName, InternalProductVersion, Assembly.GetEntryAssembly().GetName().Version);
                Trace.WriteLine(TraceLevel.Info, string.Format("DOTNET: {0}",
                                                               Assembly.GetAssembly(
                                                                   GetType()).ImageRuntimeVersion));
                foreach (
                    var assemblyName in
                        Assembly.GetAssembly(GetType()).GetReferencedAssemblies())
                {
                    Trace.WriteLine(TraceLevel.Info,
                                    string.Format("Referenced Assemblys: {0}: {1}",
                                                  assemblyName.Name, assemblyName.Version));
                }
                Trace.WriteLine(TraceLevel.Info, string.Format("Language: {0}",
                                                               Application.CurrentCulture));
                Trace.WriteLine(TraceLevel.Info, string.Format("Log Level: {0}",
                                                               TraceSwitch.Level));
                Trace.WriteLine(TraceLevel.Info, string.Format("Location: {0}",
                                                               Form.Location));
                Trace.WriteLine(TraceLevel.Info, string.Format("Size: {0}",
                                                               Form.Size));
                Trace.WriteLine(TraceLevel.Info, string.Format("User is admin: {0}",
                                                               Windows.UserIsAdmin));
                Trace.WriteLine(TraceLevel.Info, string.Format("User right: {0}",
                                                               Windows.UserRight));
            }
            catch (Exception exception)
            {
                Trace.WriteLine(TraceLevel.Error, exception);
            }
        }

        private void CheckAndDeleteLogFile()
        {
            try
            {
                Trace.WriteLine(TraceLevel.Info, "CheckAndDeleteLogFile =>");
                // log file to big, it has to be deleted
                const double MAX_LOG_FILE_SIZE = 5000000;
                var logFile = new FileInfo(Path.Combine(DataPath, "log.txt"));
                if (logFile.Exists && logFile.Length > MAX_LOG_FILE_SIZE)
                {
                    Trace.WriteLine(TraceLevel.Info, "Delete log file");
                    logFile.Delete();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(TraceLevel.Warning, ex);
            }
            Trace.WriteLine(TraceLevel.Info, "CheckAndDeleteLogFile <=");
        }

        #endregion

        #region Event Handlers

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Saved first, so the settings are written even if releasing the resources below
                // fails.
                SaveUserSettingsFile();
            }
            catch (IOException ex)
            {
                Trace.WriteLine(TraceLevel.Error, ex);
            }

            // Testing the field instead of the property avoids creating an empty dictionary just
            // to close.
            if (_dataAccessDictionary != null)
            {
                foreach (KeyValuePair<string, IDataAccess> pair in DataAccessDictionary)
                {
                    try
                    {
                        // Each disposal has its own catch, so one failing object does not keep the
                        // others from being released.
                        pair.Value.Dispose();
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(TraceLevel.Error, exception);
                    }
                }
            }
            if (_downloadCache != null)
                _downloadCache.ForEach(file =>
                                           {
                                               try
                                               {
                                                   if (File.Exists(file))
                                                       File.Delete(file);
                                               }
                                               catch (IOException exception)
                                               {
                                                   Trace.WriteLine(TraceLevel.Verbose, exception);
                                               }
                                           });
        }

        private void WebServiceOverview_CheckForUpdateCompleted(object sender,
                                                                CheckForUpdateCompletedEventArgs e)
        {
            try
            {
                // A cancelled call, an error and a null result are each logged and end the check
                // without raising UpdateAvailable.
                if (e.Cancelled)
                {
                    Trace.WriteLine(TraceLevel.Warning,
                                    new Exception(
                                        "WebServiceOverview_CheckForUpdateCompleted: call was cancelled"));
                    return;
                }
                if (e.Error != null)
                {
                    Trace.WriteLine(TraceLevel.Warning, e.Error);
                    return;
                }
                if (e.Result == null)
                {
                    Trace.WriteLine(TraceLevel.Warning,
                                    new Exception(
                                        "WebServiceOverview_CheckForUpdateCompleted: result is null"));
                    return;
                }
                // Only a version newer than this assembly's raises UpdateAvailable.
                if (NewerVersionOnline(e.Result))
                {
                    OnUpdateAvailable(new EventArgs<ApplicationInfoResponse>(e.Result));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(TraceLevel.Error, ex);
            }
        }

        #endregion

        #region DataAccess Interface

        private Dictionary<string, IDataAccess> DataAccessDictionary
        {
            get
            {
                return _dataAccessDictionary ?? (_dataAccessDictionary = new Dictionary<string, IDataAccess>());
            }
        }

        #endregion

        #region Methods

        private void Device_Connected(object sender, ConnectEventArgs args)
        {
            // The version details are only logged; a failure here is logged too and never keeps
            // the connect event from being raised.
            try
            {
                Trace.WriteLine(TraceLevel.Info,
                                string.Format("iTunes installed: {0}", ITunes.ITunesIsInstalled));
                Trace.WriteLine(TraceLevel.Info,
                                string.Format("iTunes version: {0}",
                                              ITunes.ITunesFileInfo != null
                                                  ? ITunes.ITunesFileInfo.ReadProductVersion
                                                  : "ITunesFileInfo is null"));
            }
            catch (Exception e)
            {
                Trace.WriteLine(TraceLevel.Info, e);
            }
            OnIPhoneConnected(args);
        }

        private void Device_Disconnected(object sender, ConnectEventArgs args)
        {
            // Drops cached data-access entries tied to the device that just left, before the
            // handlers hear of the disconnect.
            if (_dataAccessDictionary != null)
                DataAccessDictionary.Clear();

            OnIPhoneDisconnected(args);
        }

        private void Device_SystemDetected(object sender, EventArgs<SystemVersion> e)
        {
            // Relays the detected system version unchanged, with this Frame as sender.
            if (Device_Detected != null)
            {
                Device_Detected(this, e);
            }
        }

        #endregion

        #region Public Methods

        public bool Connect()
        {
            try
            {
                // Mono: iTunes itself cannot be installed; the IDevice getter finds the phone stand-in beside the program.
                if ((RunsOnMono && IDevice != null && ITunes.MobileSupportIsInstalled) || (ITunes.MobileSupportIsInstalled && ITunes.ITunesIsInstalled))
                {
                    try
                    {
                        // Reading IDevice here may create the device manager; true is returned
                        // only when a device is already connected.
                        if ((IDevice != null) && (IDevice.IsConnected))
                            return true;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(TraceLevel.Error, e);
                    }
                }
                else
                {
                    // When a component is missing the user is told which and may open a download
                    // page; the method then returns false.
                    if (!ITunes.ITunesIsInstalled)
                    {
                        DialogResult answer = MessageBox.Show(Form, Strings.ITunesNotInstalled,
                                                              Strings.Error,
                                                              MessageBoxButtons.YesNo,
                                                              MessageBoxIcon.Error,
                                                              MessageBoxDefaultButton.Button1);
                        if (answer == DialogResult.Yes)
                        {
                            Processing.LoadURLinBrowser("http://www.apple.com/downloads/");
                        }
                    }
                    else if (!ITunes.MobileSupportIsInstalled)
                    {
                        DialogResult answer =
                            MessageBox.Show(Form, Strings.ITunesMobileDeviceNotFound, Strings.Error,
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        if (answer == DialogResult.Yes)
                        {
                            Processing.LoadURLinBrowser("http://www.apple.com/downloads/");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(TraceLevel.Error, ex);
            }
            return false;
        }

        /// <summary>
        /// Version of this program (its own assembly, whichever process hosts it).
        /// </summary>
        public override Version InternalProductVersion
        {
            // Read from the assembly that holds this class, so the version does not depend on
            // which program started the process.
            get { return typeof(Frame).Assembly.GetName().Version; }
        }

        public void ShowNoConnectionToiPhone()
        {
            MessageBox.Show(Form, Strings.UnknownConnection, Strings.Info
                           , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Check whether a new version on the webserver is available or not
        /// </summary>
        /// <param name="asynchronousWebCall">true, event UpdateAvailable is raised, if new version is available</param>
        /// <returns>Newer version information, null, if not exist, connot connect to the Internet or another error</returns>
        public ApplicationInfoResponse CheckForUpdates(bool asynchronousWebCall)
        {
            try
            {
                // Sends all parts of this assembly's version so the server can compare it.
                var version = new VersionRequest
                {
                    Major = InternalProductVersion.Major,
                    MajorRevision = InternalProductVersion.MajorRevision,
                    Minor = InternalProductVersion.Minor,
                    MinorRevision = InternalProductVersion.MinorRevision,
                    Revision = InternalProductVersion.Revision,
                    Build = InternalProductVersion.Build
                };
                // The asynchronous call returns null at once; a newer version arrives later
                // through the completed handler and UpdateAvailable.
                if (asynchronousWebCall)
                {
                    WebServiceOverview.CheckForUpdateAsync(InternalProductName, version);
                }
                else
                {
                    // Any failure, such as having no network, is logged and turns into a null
                    // result.
                    return WebServiceOverview.CheckForUpdate(InternalProductName, version);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(TraceLevel.Error, e);
            }
            return null;
        }

        /// <summary>
        /// False for null and for a response that carries an error reason. Otherwise it compares
        /// major, minor, build and revision in that order, stopping at the first part that differs.
        /// </summary>
        public bool NewerVersionOnline(ApplicationInfoResponse applicationInfo)
        {
            if (applicationInfo == null)
                return false;

            if (!string.IsNullOrEmpty(applicationInfo.ErrorReason))
            {
                Trace.WriteLine(TraceLevel.Error, applicationInfo.ErrorReason);
                return false;
            }

            if (applicationInfo.OnlineVersion.Major > InternalProductVersion.Major)
                return true;

            if (applicationInfo.OnlineVersion.Major == InternalProductVersion.Major)
                if (applicationInfo.OnlineVersion.Minor > InternalProductVersion.Minor)
                    return true;
                else if (applicationInfo.OnlineVersion.Minor == InternalProductVersion.Minor)
                    if (applicationInfo.OnlineVersion.Build > InternalProductVersion.Build)
                        return true;
                    else if (applicationInfo.OnlineVersion.Build == InternalProductVersion.Build)
                        if (applicationInfo.OnlineVersion.Revision > InternalProductVersion.Revision)
                            return true;
            return false;
        }

        /// <summary>
        /// Execute the setup file, to update the application
        /// </summary>
        /// <param name="updateFilePath">Path to the setup (exe) file</param>
        public void InstallUpdate(string updateFilePath)
        {
            if (updateFilePath == null)
                throw new ArgumentNullException("updateFilePath");

            // When the restarter exists it starts the setup; otherwise, or when preparing it
            // fails, the setup is started directly.
            string sourceFile = Path.Combine(CurrentDataVersion.ExecutablePath, INSTALL_RESTARTER);
            bool normalStart = true;
            if (File.Exists(sourceFile))
            {
                try
                {
                    // Runs a copy in the temporary folder, so the restarter under the executable
                    // path is not in use while the setup replaces files there.
                    string restarter = "{0}.exe".FormatPlaceHolders(Path.GetTempFileName());
                    File.Copy(sourceFile, restarter, true);
                    string configSrc = "{0}.config".FormatPlaceHolders(sourceFile);
                    // The restarter's config file is copied beside the copy; if it is missing,
                    // File.Copy throws and the setup is started directly instead.
                    File.Copy(configSrc, "{0}.config".FormatPlaceHolders(restarter), true);
                    var processInfo = new ProcessStartInfo(restarter);
                    // Passes the setup path, its silent switches and the application path for the
                    // restarter to use.
                    processInfo.Arguments =
                        ("setup=\"{0}\" setupargs=\"/silent /SP- /NoRestart\" app=\"{1}\"").FormatPlaceHolders(
                            updateFilePath,
                            CurrentDataVersion.
                                ApplicationPath);
                    Processing.ProgramStart(processInfo);
                    // Set only after the start call returns, so a failure while starting still
                    // falls back to the direct start.
                    normalStart = false;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(TraceLevel.Error, ex);
                }
            }
            if (normalStart)
            {
                // The same silent switches that the restarter is given for the setup.
                Processing.ProgramStart(updateFilePath, "/silent", "/SP-", "/NoRestart");
            }
        }

        public string SelectAndSetITunesMediaPath(bool reNew)
        {
            // The dialog appears only when asked for or when no media folder is saved; otherwise
            // the saved path is returned as is.
            if (reNew || UserSettings.ITunesMediaPath.IsNullOrTrimmedEmpty())
            {
                var folderDialog = new FolderBrowserDialog
                {
                    Description = Strings.ITunesMediaAutomaticallyAddDirSelection
                };

                if (UserSettings.ITunesMediaPath.IsNullOrTrimmedEmpty())
                {
                    // With no saved path, the dialog starts in the media folder under the user's
                    // music folder, or in its first subfolder whose name contains Auto.
                    string path = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.MyMusic),
                        @"iTunes\iTunes Media");
                    string dynamicPath;
                    if (Directory.Exists(path))
                    {
                        string[] dirs = Directory.GetDirectories(path, "*Auto*",
                                                                 SearchOption.TopDirectoryOnly);
                        const int index = 0;
                        if (index < dirs.Length)
                        {
                            dynamicPath = dirs[index];
                            // Directory.GetDirectories returns full paths and Path.Combine returns
                            // a rooted second argument as it is, so this yields the found
                            // subfolder itself.
                            path =
                                Path.Combine(path,
                                             dynamicPath);
                        }
                    }
                    folderDialog.SelectedPath = path;
                }
                else
                {
                    folderDialog.SelectedPath = UserSettings.ITunesMediaPath;
                }

                DialogResult dialogResult;
                // The dialog reopens until an existing folder is chosen; Cancel warns the user,
                // clears the saved path and leaves the loop.
                do
                {
                    dialogResult = folderDialog.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        MessageBox.Show(Form, Strings.SorryCannotSynchroWithITunes,
                                        Strings.Info, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        folderDialog.SelectedPath = null;
                        UserSettings.ITunesMediaPath = null;
                        break;
                    }
                } while (!Directory.Exists(folderDialog.SelectedPath));
                // Only an existing folder is saved; after Cancel the null path is returned.
                if (folderDialog.SelectedPath != null
                    && Directory.Exists(folderDialog.SelectedPath))
                {
                    UserSettings.ITunesMediaPath = folderDialog.SelectedPath;
                }
            }
            return UserSettings.ITunesMediaPath;
        }

        public string SelectAndSetITunesMediaPath()
        {
            // Asks only when no media folder is saved yet.
            return SelectAndSetITunesMediaPath(false);
        }

        public void SetCulture(string twoLetterISOLanguageName)
        {
            // Accepts only codes of two or five characters, such as de or de-DE; empty or
            // three-letter input changes nothing and raises no event.
            if (twoLetterISOLanguageName.IsNullOrTrimmedEmpty()
                || twoLetterISOLanguageName.Length != 2
                && twoLetterISOLanguageName.Length != 5)
                return;
            // Stored in the settings right away; SaveUserSettingsFile later overwrites it with the
            // current UI culture.
            UserSettings.Culture = twoLetterISOLanguageName;

            // set always the default system culture to english, because we don't want have more translate problems with the system,
            // when the user uses another language that is installed on the system
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(DEFAULT_SYSTEM_CULTURE);

            // A neutral code gives a specific culture, so de becomes de-DE, which selects the
            // resource strings used for the texts.
            Thread.CurrentThread.CurrentUICulture =
                CultureInfo.CreateSpecificCulture(twoLetterISOLanguageName);
            // Raised last, so handlers such as the main form's read their texts in the new UI
            // culture.
            OnCultureChanged(EventArgs.Empty);
        }

        #endregion
    }
}
