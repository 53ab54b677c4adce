/*
 * Wraps a Windows Forms form with the application's shared services: lazily loaded settings,
 * help-file lookup, autostart of the update server through the registry, backup file naming,
 * license registration and online update checks. The settings and scan-exception getters fall back
 * to fresh defaults when their XML file cannot be read, so they never return null. The constructor
 * reads the user settings first, which restores the form's position, size and colour scheme, and
 * then hooks the form's Load and FormClosing events. On load, one-shot timers check the stored
 * data version after 1.5 s and, if enabled, purge old XML rescue files after 20 s. Closing by the
 * user writes both files back, and asynchronous update checks end in a handler that compares
 * versions and raises UpdateAvailable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Lima;
using Evrefen.Office;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Forms;
using Evrefen.SystemControl.Resources;
using Evrefen.SystemControl.Webservice;
using Evrefen.Web.Service.Contracts;
using Application=System.Windows.Forms.Application;
using Directory=System.IO.Directory;
using Timer=System.Windows.Forms.Timer;
using Trace=Evrefen.Common.Trace;
using IconHelper=Evrefen.Common.IconHelper;

namespace Evrefen.SystemControl
{
    [Serializable]
    public sealed partial class Frame : FrameBase, IFrame
    {
        public const string UPDATE_SERVER_NAME = "Evrefen.UpdateServer.exe";
        public const string ONECLICK_APPLICATION = "Evrefen.OneClick.exe";

        public const string SCANEXCEPTION_FILENAME = "ScanExceptions.xml";
        public const string SCHEDULE_REGSITRYCLEAN_PARAM = "/reg";
        public const string SCHEDULE_AUTOFOLDERCLEAR_PARAM = "/dir";
        /// <summary>
        /// Extensions chosen by CreateOutlookBackupFile: the old one only for
        /// BackupTypes.XmlFormat, the new one for every other backup type.
        /// </summary>
        public const string OUTLOOK_EXPORT_EXTENSION = ".ocb2";
        public const string OUTLOOK_EXPORT_EXTENSION_OLD = ".ocb";

        #region Events

        /// <summary>
        /// Declared with new, so it hides any base event of the same name; only handlers attached
        /// through a Frame-typed reference receive what OnUpdateAvailable raises.
        /// </summary>
        public new event EventHandler<EventArgs<ApplicationInfoResponse>> UpdateAvailable;

        #endregion

        /// <summary>
        /// Backing fields for the lazily created properties below; each stays null until its
        /// property is first read.
        /// </summary>
        private FormSlider _formSlider;
        private AppSettings _appSettings;
        private UserSettings _userSettings;
        private ScanExceptionList _scanExceptionList;
        private LicenseChecker _licenseChecker;
        private Timer _deleteTimer;
        private Timer _versionCheckTimer;
        private AutoFinder _autoFinder;
        private OverviewV1 _webServiceOverview;

        /// <summary>
        /// Loads AppSettings.xml from the startup folder on first access; a read failure is logged
        /// at Info level only.
        /// </summary>
        public AppSettings AppSettings
        {
            get
            {
                try
                {
                    if (_appSettings == null)
                    {
                        _appSettings = AppSettings.Deserialize(StartupPath + "AppSettings.xml");
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(null, TraceLevel.Info, exception);
                }
                // A failed or null load is replaced by defaults here, so later reads return those
                // defaults and do not try the file again.
                if (_appSettings == null)
                {
                    _appSettings = new AppSettings();
                }

                return _appSettings;
            }
        }

        /// <summary>
        /// Loads the per-user settings from the data folder once and, on success, applies the saved
        /// window location, size and colour scheme to the form and the theme manager.
        /// </summary>
        public UserSettings UserSettings
        {
            get
            {
                try
                {
                    if (_userSettings == null)
                    {
                        #region Try to deserialize

                        try
                        {
                            _userSettings = UserSettings.Deserialize(DataPath + UserSettings.FILENAME);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }

                        #endregion Try to deserialize

                        #region Hack because sometimes the deserialize is null and nobody knows why

                        // Subscribing here keeps the trace switch in step with later trace-level
                        // changes made through the settings object.
                        if (_userSettings != null)
                        {
                            _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                            Form.Location = _userSettings.Location;
                            Form.Size = _userSettings.Size;
                            ThemeManager.ColorScheme = _userSettings.ColorScheme;
                        }
                        else
                        {
                            // The unreadable file is removed so it is not read again; the defaults
                            // created below take its place and are written on the next user close.
                            Trace.WriteLine(null, TraceLevel.Info, "Delete UserSettings file, because can't deserialize it");
                            var userSettingsXmlFile = DataPath + UserSettings.FILENAME;
                            if (FileFunction.FileExists(userSettingsXmlFile))
                            {
                                Trace.WriteLine(null, TraceLevel.Info, "UserSettings does exists");
                                FileFunction.Delete(userSettingsXmlFile);
                            }
                            else
                            {
                                Trace.WriteLine(null, TraceLevel.Info, "UserSettings does not exists");
                            }
                        }

                        #endregion Hack because sometimes the deserialize is null and nobody knows why
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }

                // Fallback settings are bound to the form; the startup colour scheme from
                // AppSettings is used only when these defaults report a first start.
                if (_userSettings == null)
                {
                    _userSettings = new UserSettings(Form);
                    _userSettings.TraceLevelChanged += UserSettings_TraceLevelChanged;
                    if (AppSettings.StartupColorScheme != null
                        && _userSettings.IsFirstStart)
                    {
                        _userSettings.ColorScheme = AppSettings.StartupColorScheme.Value;
                    }
                }

                return _userSettings;
            }
        }

        public FormSlider FormSlider
        {
            get
            {
                if (_formSlider == null)
                {
                    _formSlider = new FormSlider();
                }

                return _formSlider;
            }
        }

        /// <summary>
        /// Resolves the help file path in three steps: a culture-specific file in the startup
        /// folder, then a file named like the executable, and finally the PDF name even if it does
        /// not exist.
        /// </summary>
        public string HelpFile
        {
            get
            {
                String[] helpFiles;
                String fileToFind;
                switch (AppSettings.HelpFileFormat)
                {
                    case HelpfileFormat.CHM:
                        #region CompiledHtml

                        helpFiles = Directory.GetFiles(StartupPath, "*.chm", SearchOption.TopDirectoryOnly);
                        // The culture code is put in front of the extension, for example
                        // c:\app\tool.exe with culture de becomes c:\app\tool.de.chm; the file
                        // list is compared case-insensitively against this name.
                        fileToFind = ExecutablePath.ToLower().Replace("exe", this.UserSettings.Culture + ".chm");
                        if (helpFiles != null && helpFiles.Length > 0)
                        {
                            // The culture-specific file is searched only when the folder holds at
                            // least one CHM file; otherwise the CHM branch falls through to the
                            // final PDF fallback.
                            if (Array.Exists(helpFiles, chmFile =>
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("CHM file: {0}", chmFile));
                                return (string.Compare(chmFile, fileToFind, true) == 0);
                            }))
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Help file: {0}", fileToFind));
                                return fileToFind;
                            }
                            else if (File.Exists(ExecutablePath.ToLower().Replace("exe", "chm")))
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Emergency chm help file: {0}", ExecutablePath.ToLower().Replace("exe", "chm")));
                                return ExecutablePath.ToLower().Replace("exe", "chm");
                            }
                        }
                        break;

                        #endregion CompiledHtml
                    // Handles PDF and every format other than CHM, using the same lookup order
                    // with the .pdf extension.
                    default: // case HelpfileFormat.PortableDocumentFormat:
                        #region PortableDocumentFormat

                        helpFiles = Directory.GetFiles(StartupPath, "*.pdf", SearchOption.TopDirectoryOnly);
                        fileToFind = ExecutablePath.ToLower().Replace("exe", this.UserSettings.Culture + ".pdf");
                        if (helpFiles != null && helpFiles.Length > 0)
                        {
                            if (Array.Exists(helpFiles, pdfFile =>
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("PDF file: {0}", pdfFile));
                                return (string.Compare(pdfFile, fileToFind, true) == 0);
                            }))
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Help file: {0}", fileToFind));
                                return fileToFind;
                            }
                            else if (File.Exists(ExecutablePath.ToLower().Replace("exe", "pdf")))
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Emergency pdf help file: {0}", ExecutablePath.ToLower().Replace("exe", "pdf")));
                                return ExecutablePath.ToLower().Replace("exe", "pdf");
                            }
                        }
                        break;

                        #endregion PortableDocumentFormat
                }
                // Reached when no matching file was found in either branch, including CHM mode, so
                // callers get a PDF path that may not exist.
                Trace.WriteLine(null, TraceLevel.Verbose, "Emergency 2 pdf help file");
                return ExecutablePath.ToLower().Replace("exe", "pdf");
            }
        }

        public string UpdateServer
        {
            get { return StartupPath + UPDATE_SERVER_NAME; }
        }

        /// <summary>
        /// The update server counts as enabled when a value named Evrefen-UpdateServer exists under
        /// the machine-wide Run key; setting true writes the update server path there and setting
        /// false deletes the value.
        /// </summary>
        public bool IsUpdateServerEnabled
        {
            get
            {
                bool is64BitOsKey;
                return (RegistryFunction.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Run", "Evrefen-UpdateServer", false, out is64BitOsKey) != null);
            }
            set
            {
                if (value)
                {
                    RegistryFunction.SetRegistryValue(Microsoft.Win32.Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Run", "Evrefen-UpdateServer", UpdateServer);
                }
                else
                {
                    RegistryFunction.DelRegistryValue(Microsoft.Win32.Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Run", "Evrefen-UpdateServer");
                }
            }
        }

        public ScanExceptionList ScanExceptionList
        {
            get
            {
                try
                {
                    if (_scanExceptionList == null)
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
                    _scanExceptionList = new ScanExceptionList();
                }

                return _scanExceptionList;
            }
        }

        /// <summary>
        /// Treated as installed when the .pdf class key in HKEY_CLASSES_ROOT has at least one
        /// subkey under ShellEx.
        /// </summary>
        public bool IsPDFReaderInstalled
        {
            get
            {
                return RegistryFunction.GetRegistrySubKeyCount(Microsoft.Win32.Registry.ClassesRoot, ".pdf\\ShellEx") > 0;
            }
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
            get
            {
                if (_autoFinder == null)
                {
                    _autoFinder = new AutoFinder();
                }

                return _autoFinder;
            }
        }

        public List<LoadBehavior> LoadBehaviorList
        {
            get { return LoadBehavior.LoadBehaviorList; }
        }

        /// <summary>
        /// The level is copied from the user settings on every read, so the switch always reflects
        /// the current setting even if it was changed elsewhere.
        /// </summary>
        public override TraceSwitch TraceSwitch
        {
            get
            {
                base.TraceSwitch.Level = UserSettings.TraceLevel;
                return base.TraceSwitch;
            }
        }

        public string OneClickApplicationPath
        {
            get { return Path.Combine(StartupPath, ONECLICK_APPLICATION); }
        }

        /// <summary>
        /// Creates the web service client once, with a 10000 ms timeout; both completion handlers
        /// are attached only here, so each asynchronous call reports to them exactly once.
        /// </summary>
        private OverviewV1 WebServiceOverview
        {
            get
            {
                if (_webServiceOverview == null)
                {
                    _webServiceOverview = new OverviewV1();
                    _webServiceOverview.Timeout = 10000;
                    _webServiceOverview.CheckForUpdateCompleted += WebServiceOverview_CheckForUpdateCompleted;
                    _webServiceOverview.RegisterLicenseCompleted += Webservice_RegisterLicenseCompleted;
                }
                return _webServiceOverview;
            }
        }

        /// <summary>
        /// One-shot timer for purging old rescue files: it fires 20 s after being started and its
        /// tick handler clears it again.
        /// </summary>
        private Timer DeleteTimer
        {
            get
            {
                if (_deleteTimer == null)
                {
                    _deleteTimer = new Timer();
                    _deleteTimer.Interval = 20000;
                    _deleteTimer.Tick += DeleteTimer_Tick;
                }
                return _deleteTimer;
            }
            // Setting null stops the current timer before dropping it; the next read then builds a
            // new timer.
            set
            {
                if (value == null && _deleteTimer != null)
                {
                    _deleteTimer.Stop();
                }
                _deleteTimer = value;
            }
        }

        /// <summary>
        /// One-shot timer that runs the data-version check 1.5 s after the form loads.
        /// </summary>
        private Timer VersionCheckTimer
        {
            get
            {
                if (_versionCheckTimer == null)
                {
                    _versionCheckTimer = new Timer();
                    _versionCheckTimer.Interval = 1500;
                    _versionCheckTimer.Tick += VersionCheckTimer_Tick;
                }
                return _versionCheckTimer;
            }
            set
            {
                if (value == null && _versionCheckTimer != null)
                {
                    _versionCheckTimer.Stop();
                }
                _versionCheckTimer = value;
            }
        }

        protected void OnUpdateAvailable(EventArgs<ApplicationInfoResponse> e)
        {
            if (UpdateAvailable != null)
            {
                UpdateAvailable(this, e);
            }
        }

        /// <summary>
        /// UserSettings must be read after the base constructor has set Form, because its first
        /// read moves and resizes the form.
        /// </summary>
        public Frame(Form form)
            : base(form)
        {
            TraceSwitch.Level = UserSettings.TraceLevel;

            Form.FormClosing += Form_FormClosing;
            Form.Load += Form_Load;

            //Init Colorscheme eventhandler
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
        }

        /// <summary>
        /// Writes the environment header to the log, starts the version check, and starts the purge
        /// timer only when rescue files are to be deleted after a number of days.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            WriteBaseLogInfos();
            VersionCheckTimer.Start();
            if (UserSettings.DeleteRescueFileAfterXDays)
                DeleteTimer.Start();
        }

        /// <summary>
        /// Settings and data version are saved only when the user closes the window; other close
        /// reasons such as a Windows shutdown skip saving.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                SaveUserSettingsFile();
                SaveCurrentDataVersionFile();
            }
        }

        /// <summary>
        /// Repaints the form so a changed colour scheme becomes visible at once.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            Form.Invalidate();
        }

        private void SaveCurrentDataVersionFile()
        {
            try
            {
                CurrentDataVersion.Serialize(DataPath + "CurrentData.xml");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Copies the form's current state into the settings and serializes them; any error is
        /// logged and swallowed.
        /// </summary>
        private void SaveUserSettingsFile()
        {
            try
            {
                // The size is stored only in the normal window state, so a maximized or minimized
                // size is never saved as the restore size.
                if (Form.WindowState == FormWindowState.Normal)
                {
                    UserSettings.Size = Form.Size;
                }
                UserSettings.Location = Form.Location;
                UserSettings.ColorScheme = ThemeManager.ColorScheme;
                UserSettings.IsFirstStart = false;

                UserSettings.Serialize(DataPath + UserSettings.FILENAME);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Re-applies the new level to the trace switch and, for any level other than Warning,
        /// writes the environment header again so the log has it at the new level.
        /// </summary>
        private void UserSettings_TraceLevelChanged(object sender, EventArgs e)
        {
            TraceSwitch.Level = UserSettings.TraceLevel;
            if (UserSettings.TraceLevel != TraceLevel.Warning)
            {
                WriteBaseLogInfos();
            }
        }

        /// <summary>
        /// Logs the entry assembly version, this assembly's runtime version and the versions of all
        /// assemblies it references, followed by the language, trace level and window geometry from
        /// the user settings.
        /// </summary>
        private void WriteBaseLogInfos()
        {
            Evrefen.Common.Trace.TraceInformation(
                "{0} Name: {1} Version: {2} Assembly: {3}", DateTime.Now, InternalProductName, InternalProductVersion, Assembly.GetEntryAssembly().GetName().Version);
            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, String.Format("DOTNET: {0}", Assembly.GetAssembly(GetType()).ImageRuntimeVersion));
            foreach (AssemblyName assemblyName in Assembly.GetAssembly(GetType()).GetReferencedAssemblies())
            {
                Trace.WriteLine(null, TraceLevel.Info, String.Format("Referenced Assemblys: {0}: {1}", assemblyName.Name, assemblyName.Version));
            }

            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, String.Format("Language: {0}", UserSettings.Culture));
            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, String.Format("Log Level: {0}", UserSettings.TraceLevel));
            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, String.Format("Location: {0}", UserSettings.Location));
            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, String.Format("Size: {0}", UserSettings.Size));
        }

        /// <summary>
        /// Compares the stored data version with this program's version once after load, tells the
        /// user about an update when the stored one is older, and then stores the current version.
        /// </summary>
        private void VersionCheckTimer_Tick(object sender, EventArgs e)
        {
            // Clearing the property stops the timer, which makes this handler run only once.
            VersionCheckTimer = null;
            try
            {
                // The message box appears only on the main form; other forms still get the stored
                // version updated below.
                if (CurrentDataVersion.CurrentVersion.CompareTo(InternalProductVersion) < 0)
                {
                    if (Form is FormMain)
                    {
                        MessageBox.Show(Form, strings.UpdateMsgBoxText, strings.UpdateMsgBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                CurrentDataVersion.CurrentVersion = InternalProductVersion;
                SaveCurrentDataVersionFile();
            }
            catch
            {
                // If the comparison fails, the current version is still stored so the next start
                // compares against a valid value.
                CurrentDataVersion.CurrentVersion = InternalProductVersion;
                SaveCurrentDataVersionFile();
            }
        }

        /// <summary>
        /// Completion of the asynchronous license registration: cancellation and errors are only
        /// logged as warnings, and success needs no action.
        /// </summary>
        private void Webservice_RegisterLicenseCompleted(object sender, RegisterLicenseCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, "RegisterLicense was cancelled");
            }
            if (e.Error != null)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, e.Error);
            }
        }

        /// <summary>
        /// Asks the Windows shell for the type name of a file, such as its display text for the
        /// extension; returns null for a null argument or when the call throws.
        /// </summary>
        private string GetFileTypName(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                return null;
            }

            try
            {
                var shinfo = new IconHelper.Shell32.SHFILEINFO();

                // The type name and the display name are asked for together, for a file with
                // normal attributes.
                const uint flags = IconHelper.Shell32.SHGFI_TYPENAME | IconHelper.Shell32.SHGFI_DISPLAYNAME;

                // FILE_ATTRIBUTE_NORMAL is passed together with the file's full path, and
                // Marshal.SizeOf supplies the structure size the shell call expects.
                IconHelper.Shell32.SHGetFileInfo(fileInfo.FullName,
                                                 IconHelper.Shell32.FILE_ATTRIBUTE_NORMAL,
                                                 ref shinfo,
                                                 (uint)Marshal.SizeOf(shinfo),
                                                 flags);

                // Copy the file type name out of the SHFILEINFO structure

                return Convert.ToString(shinfo.szTypeName);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(Form, TraceLevel.Info, exception);
            }

            return null;
        }

        #region Functions

        /// <summary>
        /// Builds a new registry backup path from the current time without creating the file;
        /// RegeditFormat gives .reg and any other type gives .xml.
        /// </summary>
        public string CreateRegistryBackupFile(BackupTypes backupType)
        {
            String timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string backupFileExtension = null;
            switch (backupType)
            {
                case BackupTypes.RegeditFormat:
                    backupFileExtension = ".reg";
                    break;
                default:
                    backupFileExtension = ".xml";
                    break;
            }
            Trace.WriteLine(Form, TraceLevel.Info, string.Format("save file: {0}{1}{2}", BackupPath, timeStamp, backupFileExtension));
            // BackupPath is joined without a separator, so the name ends up inside that folder
            // only if BackupPath already ends with one. The timestamp has 18 digits, down to
            // ten-thousandths of a second.
            return string.Format("{0}{1}{2}", BackupPath, timeStamp, backupFileExtension);
        }

        /// <summary>
        /// Builds an Outlook backup path in the given folder, or in BackupPath when none is given;
        /// the file itself is not created.
        /// </summary>
        public string CreateOutlookBackupFile(string destinationPath, BackupTypes backupType)
        {
            if (String.IsNullOrEmpty(destinationPath))
            {
                destinationPath = BackupPath;
            }
            // A trailing backslash is added so the timestamp becomes a file name inside the folder
            // rather than part of the folder name.
            if (!destinationPath.EndsWith("\\"))
            {
                destinationPath += '\\';
            }
            String timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string backupFileExtension = null;
            switch (backupType)
            {
                case BackupTypes.XmlFormat:
                    backupFileExtension = OUTLOOK_EXPORT_EXTENSION_OLD;
                    break;
                default:
                    backupFileExtension = OUTLOOK_EXPORT_EXTENSION;
                    break;
            }
            Trace.WriteLine(Form, TraceLevel.Info, string.Format("save file: {0}{1}{2}", destinationPath, timeStamp, backupFileExtension));
            return string.Format("{0}{1}{2}", destinationPath, timeStamp, backupFileExtension);
        }

        /// <summary>
        /// Accepts only a two-character code such as de; null, empty or longer values such as de-DE
        /// are ignored without any change.
        /// </summary>
        public void SetCulture(String twoLetterISOLanguageName)
        {
            if (String.IsNullOrEmpty(twoLetterISOLanguageName) || twoLetterISOLanguageName.Length != 2)
            {
                return;
            }
            UserSettings.Culture = twoLetterISOLanguageName;
            // Only the calling thread's culture is switched; listeners of the culture-changed
            // event are notified afterwards.
            Thread.CurrentThread.CurrentCulture = UserSettings.CultureInfo;
            Thread.CurrentThread.CurrentUICulture = UserSettings.CultureInfo;
            OnCultureChanged(EventArgs.Empty);
        }

        #endregion Functions

        #region DeleteBackupFilesTimer

        /// <summary>
        /// Collects XML files in the backup folder whose age in whole days has reached the
        /// configured limit and hands them to DeleteFiles in one call.
        /// </summary>
        private void DeleteTimer_Tick(object sender, EventArgs e)
        {
            // Clearing the timer first makes the purge run once per load.
            DeleteTimer = null;
            var files = new List<string>();
            var backupDirectory = new DirectoryInfo(BackupPath);
            TimeSpan difference;

            foreach (FileInfo fileInfo in backupDirectory.GetFiles("*.xml"))
            {
                difference = DateTime.Now.Subtract(fileInfo.CreationTime);
                // Days counts only whole days, for example a file created 3 days and 5 hours ago
                // has Days 3 and is removed when the limit is 3.
                if (difference.Days >= UserSettings.DaysToDeleteRescueFiles)
                {
                    files.Add(fileInfo.FullName);
                }
            }

            DeleteFiles(files.ToArray());
        }

        #endregion DeleteBackupFilesTimer

        #region IFrame Members

        /// <summary>
        /// Sends license and system details to the web service, but only when registration is
        /// enabled in AppSettings and the license is registered.
        /// </summary>
        public void RegisterLicense()
        {
            if (!AppSettings.EnableRegisterLicense || LicenseChecker.LicenseStatus != LicenseStatus.Registered)
            {
                return;
            }
            var registerDataRequest = new RegisterDataRequest();
            registerDataRequest.ApplicationName = AppSettings.AppDisplayName;
            registerDataRequest.AppVersion = CurrentDataVersion.CurrentVersionAsString;
            registerDataRequest.Is64Bit = Evrefen.Common.Windows.Is64Bit;
            registerDataRequest.LicenseKey = LicenseChecker.LicenseKey;
            registerDataRequest.UserName = Environment.UserName;
            registerDataRequest.WindowsFullName = Windows.WindowsNamePlusServicePack;

            try
            {
                // The call returns at once and its outcome arrives in
                // Webservice_RegisterLicenseCompleted; only exceptions raised while starting the
                // call are caught here.
                WebServiceOverview.RegisterLicenseAsync(registerDataRequest);
            }
            catch (Exception exception)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exception);
            }
        }

        /// <summary>
        /// Sends this program's name and version to the web service. With asynchronous true, it
        /// returns null at once and the answer arrives in
        /// WebServiceOverview_CheckForUpdateCompleted; otherwise it returns the response, or null
        /// if the call throws.
        /// </summary>
        public ApplicationInfoResponse CheckForUpdates(bool asynchronousWebCall)
        {
            try
            {
                var versionRequest = new VersionRequest();
                versionRequest.Major = InternalProductVersion.Major;
                versionRequest.MajorRevision = InternalProductVersion.MajorRevision;
                versionRequest.Minor = InternalProductVersion.Minor;
                versionRequest.MinorRevision = InternalProductVersion.MinorRevision;
                versionRequest.Revision = InternalProductVersion.Revision;
                versionRequest.Build = InternalProductVersion.Build;
                if (asynchronousWebCall)
                {
                    WebServiceOverview.CheckForUpdateAsync(InternalProductName, versionRequest);
                }
                else
                {
                    return WebServiceOverview.CheckForUpdate(InternalProductName, versionRequest);
                }
            }
            catch (Exception exception)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exception);
            }
            return null;
        }

        /// <summary>
        /// Ignores cancelled, failed or empty answers after logging them; a valid answer records
        /// today as the last update check and raises UpdateAvailable only when the online version
        /// is newer.
        /// </summary>
        private void WebServiceOverview_CheckForUpdateCompleted(object sender, CheckForUpdateCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, new Exception("WebServiceOverview_CheckForUpdateCompleted: call was cancelled"));
                return;
            }
            if (e.Error != null)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, e.Error);
                return;
            }
            if (e.Result == null)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, new Exception("WebServiceOverview_CheckForUpdateCompleted: result is null"));
                return;
            }
            // The check date is stored for every valid answer, whether or not a newer version
            // exists.
            CurrentDataVersion.LastUpdate = DateTime.Today;
            if (NewerVersionOnline(e.Result))
            {
                OnUpdateAvailable(new EventArgs<ApplicationInfoResponse>(e.Result));
            }
        }

        public bool NewerVersionOnline(ApplicationInfoResponse applicationInfo)
        {
            if (applicationInfo == null)
            {
                return false;
            }
            // A response that carries an error reason is logged and never counts as newer.
            if (!String.IsNullOrEmpty(applicationInfo.ErrorReason))
            {
                Trace.WriteLine(null, TraceLevel.Error, applicationInfo.ErrorReason);
                return false;
            }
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
            // Reached only when Major, Minor and Build are equal, so equal versions return false.
            if (applicationInfo.OnlineVersion.Revision > InternalProductVersion.Revision)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Version of this program (its own assembly, whichever process hosts it).
        /// </summary>
        public override Version InternalProductVersion
        {
            get { return typeof(Frame).Assembly.GetName().Version; }
        }

        public bool IsRestorePointCreated { get; set; }

        /// <summary>
        /// The explicit interface member forwards to the public property, so both share one stored
        /// value.
        /// </summary>
        bool IFrame.IsRestorePointCreated
        {
            get { return IsRestorePointCreated; }
            set { IsRestorePointCreated = value; }
        }

        #endregion IFrame Members
    }
}
