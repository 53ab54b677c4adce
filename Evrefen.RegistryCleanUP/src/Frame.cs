/*
 * Gathers the settings and services of the application around one main form, building each on
 * first access and caching it for later calls. Settings files that are missing or fail to
 * deserialize fall back to defaults after the error is traced, so the getters never return null.
 * The constructor reads the user settings at once to set the trace level, and hooks the form's
 * closing, where those settings are written back. SetCulture switches the thread's language and
 * raises the culture event that dialogs such as the password form listen to.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Lima;
using Evrefen.Registry.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.RegistryCleanUP
{
    /// <summary>
    /// The program's frame around the main form: its settings (AppSettings.xml beside the
    /// program, UserSettings.xml and ScanExceptions.xml in the data folder), the licence checker,
    /// the fader and the names of the backup files.
    /// </summary>
    public sealed class Frame : FrameBase, IFrame
    {
        public const string SCANEXCEPTION_FILENAME = "ScanExceptions.xml";
        public const string SCHEDULE_AUTO_PARAM = "/auto";
        /// <summary>
        /// The value name under the machine-wide Run key, whose entries Windows starts at logon.
        /// IsUpdateServerEnabled checks for it by name.
        /// </summary>
        private const string UPDATE_SERVER_RUN_VALUE = "Evrefen-UpdateServer";
        private const string RUN_KEY = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        private FormFader _formFader;
        private AppSettings _appSettings;
        private UserSettings _userSettings;
        private ScanExceptionList _scanExceptionList;
        private LicenseChecker _licenseChecker;
        private LicensingFacade _licensingFacade;

        public Frame(Form form)
            : base(form)
        {
            // This first read loads the user settings and subscribes to their trace level event,
            // so the switch matches the saved level and follows later changes.
            TraceSwitch.Level = UserSettings.TraceLevel;
            // User settings are saved only through this handler, when the main form closes.
            Form.FormClosing += Form_FormClosing;
        }

        public FormFader FormFader
        {
            get { return _formFader ?? (_formFader = new FormFader()); }
        }

        public AppSettings AppSettings
        {
            get
            {
                if (_appSettings == null)
                {
                    // The path is joined by plain concatenation, so StartupPath must end with a
                    // directory separator.
                    string file = StartupPath + AppSettingsBase.FILENAME;
                    try
                    {
                        if (File.Exists(file))
                        {
                            using (FileStream stream = File.OpenRead(file))
                            {
                                _appSettings = (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, exception);
                    }
                    // A missing file, unreadable XML or a null result all end here. The defaults
                    // are not written to disk.
                    if (_appSettings == null)
                    {
                        _appSettings = new AppSettings();
                    }
                }
                return _appSettings;
            }
        }

        public UserSettings UserSettings
        {
            get
            {
                if (_userSettings == null)
                {
                    try
                    {
                        if (File.Exists(DataPath + UserSettings.FILENAME))
                        {
                            _userSettings = UserSettings.Deserialize(DataPath + UserSettings.FILENAME);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    if (_userSettings == null)
                    {
                        // Defaults are used when there is no file yet or it failed to load. The
                        // error is traced at Error level, where application settings use Info.
                        _userSettings = new UserSettings(Form);
                        // A first start takes the language the controller chose (de, en or fr).
                        _userSettings.Culture = ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName;
                    }
                    // The getter builds the instance only once, so this handler is attached only
                    // once.
                    _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                }
                return _userSettings;
            }
        }

        public bool IsUpdateServerEnabled
        {
            get
            {
                bool is64BitOsKey;
                // True whenever the value exists, whatever path it holds. The 64-bit flag is not
                // used.
                return RegistryFunction.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, RUN_KEY, UPDATE_SERVER_RUN_VALUE, false, out is64BitOsKey) != null;
            }
            set
            {
                if (value)
                {
                    // The Run entry points to the update server in the program folder.
                    RegistryFunction.SetRegistryValue(Microsoft.Win32.Registry.LocalMachine, RUN_KEY, UPDATE_SERVER_RUN_VALUE, StartupPath + "Evrefen.UpdateServer.exe");
                }
                else
                {
                    RegistryFunction.DelRegistryValue(Microsoft.Win32.Registry.LocalMachine, RUN_KEY, UPDATE_SERVER_RUN_VALUE);
                }
            }
        }

        public ScanExceptionList ScanExceptionList
        {
            get
            {
                if (_scanExceptionList == null)
                {
                    try
                    {
                        if (File.Exists(DataPath + SCANEXCEPTION_FILENAME))
                        {
                            _scanExceptionList = ScanExceptionList.Deserialize(DataPath + SCANEXCEPTION_FILENAME);
                        }
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(Form, TraceLevel.Info, exception, "Deserialization error in ScanExceptionList", "ScanExceptionList");
                    }
                    if (_scanExceptionList == null)
                    {
                        // Missing or broken exception files yield an empty list, which
                        // SaveScanExceptionList can write out later.
                        _scanExceptionList = new ScanExceptionList();
                    }
                }
                return _scanExceptionList;
            }
        }

        /// <summary>
        /// Folder for the backups of autostart entries, below the backup folder.
        /// </summary>
        public string AutostartBackupPath
        {
            get
            {
                string path = BackupPath + "Autostart\\";
                // Called on every read, and it does nothing if the folder already exists, so
                // callers can write into the path at once.
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public LicenseChecker LicenseChecker
        {
            get { return _licenseChecker ?? (_licenseChecker = new LicenseChecker(InternalProductName, InternalProductVersion.ToString())); }
        }

        public LicensingFacade LicensingFacade
        {
            get { return _licensingFacade ?? (_licensingFacade = new LicensingFacade(this)); }
        }

        public bool IsRestorePointCreated { get; set; }

        public bool IsFreeware
        {
            // A null IsFreeware in the application settings counts as not freeware.
            get { return AppSettings.IsFreeware ?? false; }
        }

        /// <summary>
        /// A new backup file name in the backup folder: a time stamp, ".reg" for a registry
        /// export, ".xml" for every other backup.
        /// </summary>
        public string CreateRegistryBackupFile(BackupTypes backupType)
        {
            // Eighteen digits, down to ten-thousandths of a second, so names sort by creation time
            // as text.
            string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // Only RegeditFormat gets ".reg". Every other backup type is written as XML.
            string extension = backupType == BackupTypes.RegeditFormat ? ".reg" : ".xml";
            Trace.WriteLine(Form, TraceLevel.Info, string.Format("save file: {0}{1}{2}", BackupPath, timeStamp, extension));
            return string.Format("{0}{1}{2}", BackupPath, timeStamp, extension);
        }

        public void SetCulture(string twoLetterISOLanguageName)
        {
            // Anything other than exactly two characters is ignored without change. For example,
            // "en-US" has five characters, so it is dropped.
            if (string.IsNullOrEmpty(twoLetterISOLanguageName) || twoLetterISOLanguageName.Length != 2)
            {
                return;
            }
            UserSettings.Culture = twoLetterISOLanguageName;
            // The culture is set on the calling thread only.
            Thread.CurrentThread.CurrentCulture = UserSettings.CultureInfo;
            Thread.CurrentThread.CurrentUICulture = UserSettings.CultureInfo;
            // This is raised after the thread culture is set, so handlers such as SetCultureTexts
            // in the password form read resources in the new language.
            OnCultureChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Saves the scan exceptions to the data folder.
        /// </summary>
        public void SaveScanExceptionList()
        {
            try
            {
                // Failures are traced and swallowed, so callers get no signal that the save
                // failed.
                ScanExceptionList.Serialize(DataPath + SCANEXCEPTION_FILENAME);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(Form, TraceLevel.Error, ex);
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user and not yet cancelled by an earlier handler saves
            // settings. Shutdown and programmatic closes skip this.
            if (e.CloseReason != CloseReason.UserClosing || e.Cancel)
            {
                return;
            }
            try
            {
                // The size is kept only in the normal state, so a maximized or minimized size
                // never replaces the restored one. The location is stored in every state.
                if (Form.WindowState == FormWindowState.Normal)
                {
                    UserSettings.Size = Form.Size;
                }
                UserSettings.Location = Form.Location;
                // The culture is taken from the thread, not from UserSettings.Culture.
                UserSettings.Culture = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                UserSettings.ColorScheme = ThemeManager.ColorScheme;
                // First-start mode, such as the forced password setup in the protection dialog,
                // lasts until the first save here.
                UserSettings.IsFirstStart = false;
                UserSettings.Serialize(DataPath + UserSettings.FILENAME);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void UserSettings_TraceLevelChanged(object sender, EventArgs e)
        {
            TraceSwitch.Level = UserSettings.TraceLevel;
        }
    }
}
