/*
 * Acts as the program's shared hub: settings, licence checker, Office finder and form slider, each
 * built on first read, plus culture switching and web calls for licence registration and update
 * checks. It hooks the main form's Load and FormClosing events. On load it sets the trace level
 * and writes a log header, and when the user closes the window it writes the user settings back.
 * User settings read from disk also restore the form's location, size and colour scheme on first
 * access. Each web call runs on a pool thread, so the caller only awaits it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Lima;
using Evrefen.Office;
using Evrefen.OfficeCleanUP.Webservice;
using Evrefen.Web.Service.Contracts;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.OfficeCleanUP
{
    /// <summary>
    /// Frame of the program (port of Evrefen.SystemControl.Frame to Evrefen.OfficeCleanUP's IFrame): settings,
    /// licence checker, Office finder, culture, and the web calls for updates and licence registration.
    /// </summary>
    [Serializable]
    public sealed class Frame : FrameBase, IFrame
    {
        /// <summary>
        /// The extension of account backups in the current format; CreateRegistryBackupFile picks
        /// it for every backup type except XmlFormat.
        /// </summary>
        public const string OUTLOOK_EXPORT_EXTENSION = ".ocb2";
        public const string OUTLOOK_EXPORT_EXTENSION_OLD = ".ocb";

        #region Events

        /// <summary>
        /// Raised by LookForUpdates with the service answer, only when NewerVersionOnline finds the
        /// online version higher than the running one.
        /// </summary>
        public event EventHandler<EventArgs<ApplicationInfoResponse>> UpdateAvailable;

        /// <summary>
        /// Raised when the web service reports the licence as disabled; FormMain then closes.
        /// </summary>
        public event EventHandler LicenseDisabled;

        #endregion

        /// <summary>
        /// Each field below is created on the first read of its property and then reused for the
        /// life of the frame.
        /// </summary>
        private FormSlider _formSlider;
        private AppSettings _appSettings;
        private UserSettings _userSettings;
        private LicenseChecker _licenseChecker;
        private AutoFinder _autoFinder;
        private OverviewService _webservice;

        public AppSettings AppSettings
        {
            get
            {
                try
                {
                    // Read from the file in the startup folder on first use; once a value is
                    // cached, the file is not checked again.
                    if (_appSettings == null && FileFunction.FileExists(StartupPath + AppSettings.FILENAME))
                    {
                        _appSettings = AppSettings.Deserialize(StartupPath + AppSettings.FILENAME);
                    }
                }
                catch (Exception exception)
                {
                    // A broken file is only traced at Info level, and default settings are used
                    // instead.
                    Trace.WriteLine(null, TraceLevel.Info, exception);
                }
                if (_appSettings == null)
                {
                    // Defaults are cached too, so a missing file is not looked for again on later
                    // reads.
                    _appSettings = new AppSettings();
                }

                return _appSettings;
            }
        }

        public UserSettings UserSettings
        {
            get
            {
                // Unlike AppSettings, the user file lives in DataPath, and the whole load runs at
                // most once.
                if (_userSettings == null)
                {
                    try
                    {
                        if (FileFunction.FileExists(DataPath + UserSettings.FILENAME))
                        {
                            _userSettings = UserSettings.Deserialize(DataPath + UserSettings.FILENAME);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }

                    // Only settings loaded from disk push their stored location, size and colour
                    // scheme onto the form; new settings are built from the form instead.
                    if (_userSettings != null)
                    {
                        _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                        Form.Location = _userSettings.Location;
                        Form.Size = _userSettings.Size;
                        ThemeManager.ColorScheme = _userSettings.ColorScheme;
                    }
                    else
                    {
                        // Both branches subscribe to TraceLevelChanged, so level changes are
                        // handled whether the file existed or not.
                        _userSettings = new UserSettings(Form);
                        _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                    }
                }

                return _userSettings;
            }
        }

        public FormSlider FormSlider
        {
            get { return _formSlider ?? (_formSlider = new FormSlider()); }
        }

        public LicenseChecker LicenseChecker
        {
            get
            {
                if (_licenseChecker == null)
                {
                    _licenseChecker = new LicenseChecker(InternalProductName, InternalProductVersion.ToString());
                }

                return _licenseChecker;
            }
        }

        public AutoFinder AutoFinder
        {
            get { return _autoFinder ?? (_autoFinder = new AutoFinder()); }
        }

        public List<LoadBehavior> LoadBehaviorList
        {
            get { return LoadBehavior.LoadBehaviorList; }
        }

        public override TraceSwitch TraceSwitch
        {
            get
            {
                // Each read copies the user's trace level onto the base switch, so the returned
                // switch matches the current setting; the first read also loads the user settings.
                base.TraceSwitch.Level = UserSettings.TraceLevel;
                return base.TraceSwitch;
            }
        }

        /// <summary>
        /// Name and version of this program (its own assembly, whichever process hosts it).
        /// </summary>
        public override string InternalProductName
        {
            // The cast result is dereferenced directly, so the assembly must carry an
            // AssemblyProductAttribute.
            get { return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(typeof(Frame).Assembly, typeof(AssemblyProductAttribute))).Product; }
        }

        public override Version InternalProductVersion
        {
            get { return typeof(Frame).Assembly.GetName().Version; }
        }

        private OverviewService Webservice
        {
            // The Timeout is in milliseconds: a web service call takes at most 10 seconds.
            get { return _webservice ?? (_webservice = new OverviewService { Timeout = 10000 }); }
        }

        public Frame(Form form)
            : base(form)
        {
            // These handlers are attached here, so the frame must be built before the form loads
            // for Form_Load to run.
            Form.FormClosing += Form_FormClosing;
            Form.Load += Form_Load;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Reading UserSettings here loads the file, which restores the window's location and
            // size before the form is first shown.
            base.TraceSwitch.Level = UserSettings.TraceLevel;
            WriteBaseLogInfos();
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user saves settings; other close reasons, such as Windows
            // shutting down or Application.Exit, leave the file unwritten.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                SaveUserSettingsFile();
            }
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            Form.Invalidate();
        }

        private void SaveUserSettingsFile()
        {
            try
            {
                // Size is stored only from a normal window, so a maximised or minimised size never
                // becomes the restored size; location is stored in every state.
                if (Form.WindowState == FormWindowState.Normal)
                {
                    UserSettings.Size = Form.Size;
                }
                UserSettings.Location = Form.Location;
                // The culture saved is the two-letter name of the current thread's culture, the
                // same form SetCulture accepts.
                UserSettings.Culture = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                UserSettings.ColorScheme = ThemeManager.ColorScheme;
                // Any save marks the first start as over, so the next run reads false.
                UserSettings.IsFirstStart = false;

                UserSettings.Serialize(DataPath + UserSettings.FILENAME);
            }
            catch (Exception ex)
            {
                // A failed save is only traced, and closing goes on.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void UserSettings_TraceLevelChanged(object sender, EventArgs e)
        {
            base.TraceSwitch.Level = UserSettings.TraceLevel;
            // Any level except Warning writes the log header again, so the new log section starts
            // with name, version, runtime and language.
            if (UserSettings.TraceLevel != TraceLevel.Warning)
            {
                WriteBaseLogInfos();
            }
        }

        private void WriteBaseLogInfos()
        {
            Trace.WriteLine(null, TraceLevel.Info, string.Format("{0} Name: {1} Version: {2}", DateTime.Now, InternalProductName, InternalProductVersion));
            Trace.WriteLine(null, TraceLevel.Info, string.Format("DOTNET: {0}", Assembly.GetAssembly(GetType()).ImageRuntimeVersion));
            Trace.WriteLine(null, TraceLevel.Info, string.Format("Language: {0}", UserSettings.Culture));
            Trace.WriteLine(null, TraceLevel.Info, string.Format("Log Level: {0}", UserSettings.TraceLevel));
        }

        #region Functions

        /// <summary>
        /// Name of a new Outlook account backup file in destinationPath (BackupPath when empty):
        /// a time stamp with .ocb for the old settings format (XmlFormat), else .ocb2.
        /// </summary>
        public string CreateRegistryBackupFile(string destinationPath, BackupTypes backupType)
        {
            if (string.IsNullOrEmpty(destinationPath))
            {
                // An empty or null destination falls back to BackupPath.
                destinationPath = BackupPath;
            }
            // A trailing backslash is added when missing, so a folder given with or without one
            // yields the same file name.
            if (!destinationPath.EndsWith("\\"))
            {
                destinationPath += '\\';
            }
            // An 18-digit stamp runs from the four-digit year down to ten-thousandths of a second,
            // so names sort in time order.
            string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string backupFileExtension = backupType == BackupTypes.XmlFormat ? OUTLOOK_EXPORT_EXTENSION_OLD : OUTLOOK_EXPORT_EXTENSION;
            Trace.WriteLine(Form, TraceLevel.Info, string.Format("save file: {0}{1}{2}", destinationPath, timeStamp, backupFileExtension));
            // No file is created here; only the path is built and returned.
            return string.Format("{0}{1}{2}", destinationPath, timeStamp, backupFileExtension);
        }

        public void SetCulture(string twoLetterISOLanguageName)
        {
            // Only exactly two letters are accepted: "de" passes, while "" or "deu" return with
            // nothing changed.
            if (string.IsNullOrEmpty(twoLetterISOLanguageName) || twoLetterISOLanguageName.Length != 2)
            {
                return;
            }
            UserSettings.Culture = twoLetterISOLanguageName;
            // Only the calling thread's culture and UI culture change; other threads keep theirs.
            Thread.CurrentThread.CurrentCulture = UserSettings.CultureInfo;
            Thread.CurrentThread.CurrentUICulture = UserSettings.CultureInfo;
            // LoadBehavior is told before listeners receive CultureChanged.
            LoadBehavior.CultureChanged();
            OnCultureChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Registers a licensed copy on the web; a successful answer stores the day in
        /// UserSettings.WebValidated, an answer that the licence is blocked raises LicenseDisabled.
        /// </summary>
        public async Task RegisterLicense()
        {
            // Nothing is sent unless registration is enabled in the app settings and the licence
            // is currently Licensed.
            if (!AppSettings.EnableRegisterLicense || LicenseChecker.LicenseStatus != LicenseStatus.Licensed)
            {
                return;
            }
            try
            {
                // The blocking service call runs on a pool thread; the code after the await
                // resumes on the caller's captured context, so with a UI caller LicenseDisabled is
                // raised on the UI thread.
                LicenseCheckResponse response = await Task.Run(() => Webservice.ValidateLicense(LicenseChecker.LicenseKey));
                if (response == null)
                {
                    // A null answer leaves WebValidated unchanged.
                    return;
                }
                if (response.ErrorType == ErrorType.LicenseDisabled)
                {
                    OnLicenseDisabled(EventArgs.Empty);
                    return;
                }
                // Any other answer, including other error types, stores today's date as the
                // validation day.
                UserSettings.WebValidated = DateTime.Today;
            }
            catch (Exception exception)
            {
                // Network and service failures are only traced at Warning, and the caller's await
                // completes normally.
                Trace.WriteLine(null, TraceLevel.Warning, exception);
            }
        }

        /// <summary>
        /// Asks the web service for the current version when the user allows it; raises
        /// UpdateAvailable when a newer one is online.
        /// </summary>
        public async Task LookForUpdates()
        {
            // No web call is made when the user has turned update checks off.
            if (!UserSettings.LookForUpdates)
            {
                return;
            }
            // A failed call gives null, which NewerVersionOnline turns into false, so no event is
            // raised.
            ApplicationInfoResponse response = await CheckForUpdates();
            if (NewerVersionOnline(response))
            {
                OnUpdateAvailable(new EventArgs<ApplicationInfoResponse>(response));
            }
        }

        /// <summary>
        /// The answer of the web service to the running version; null when the call failed.
        /// </summary>
        public async Task<ApplicationInfoResponse> CheckForUpdates()
        {
            try
            {
                return await Task.Run(() => Webservice.CheckForUpdate(InternalProductName, new VersionRequest(InternalProductVersion)));
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Warning, exception);
            }
            return null;
        }

        public bool NewerVersionOnline(ApplicationInfoResponse applicationInfo)
        {
            if (applicationInfo == null || applicationInfo.OnlineVersion == null)
            {
                return false;
            }
            // A service error is traced and counts as no newer version, even if a version was
            // sent.
            if (!string.IsNullOrEmpty(applicationInfo.ErrorReason))
            {
                Trace.WriteLine(null, TraceLevel.Error, applicationInfo.ErrorReason);
                return false;
            }
            // Components are compared from Major down, and the first one that differs decides:
            // with equal Major and online Minor 1 against running Minor 0, the result is true
            // without looking at Build.
            if (applicationInfo.OnlineVersion.Major != InternalProductVersion.Major)
            {
                return applicationInfo.OnlineVersion.Major > InternalProductVersion.Major;
            }
            if (applicationInfo.OnlineVersion.Minor != InternalProductVersion.Minor)
            {
                return applicationInfo.OnlineVersion.Minor > InternalProductVersion.Minor;
            }
            if (applicationInfo.OnlineVersion.Build != InternalProductVersion.Build)
            {
                return applicationInfo.OnlineVersion.Build > InternalProductVersion.Build;
            }
            // Equal versions reach this line with equal revisions, so they return false.
            return applicationInfo.OnlineVersion.Revision > InternalProductVersion.Revision;
        }

        private void OnUpdateAvailable(EventArgs<ApplicationInfoResponse> e)
        {
            if (UpdateAvailable != null)
            {
                UpdateAvailable(this, e);
            }
        }

        private void OnLicenseDisabled(EventArgs e)
        {
            if (LicenseDisabled != null)
            {
                LicenseDisabled(this, e);
            }
        }

        #endregion Functions
    }
}
