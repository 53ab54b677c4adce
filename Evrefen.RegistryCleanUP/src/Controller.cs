/*
 * Starting point and hub of a Windows Forms program that cleans up the registry. Main builds a
 * Controller and calls PreLoad, which shows a splash screen, runs a data conversion tool when the
 * program version has changed, loads settings, sets up logging, picks the language and help file
 * and removes old backups. Main then validates the license and runs the message loop on the main
 * form. Forms, path helpers, the license checker and the seller data are created lazily by
 * properties on first access. Those properties' setters close or dispose the old object when given
 * null, and Dispose relies on that. Menu and button events from the forms come back to the private
 * handlers here, which open dialogs or start external programs and web pages.
 */
namespace Evrefen.RegistryCleanUP
{
    using Evrefen.RegistryCleanUP.Attributs;
    using Evrefen.Controls;
    using Evrefen.Common;
    using Evrefen.Common.Logging;
    using Evrefen.Common.RegistryLib;
    using Evrefen.Common.Settings;
    using Evrefen.Lima;
    using Evrefen.RegistryCleanUP.Common;
    using Evrefen.OfficeCleanUP.Common;
    using Evrefen.RegistryCleanUP.Common.Forms;
    using Evrefen.RegistryCleanUP.Forms;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    using System.Security.Principal;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;

    public class Controller : IDisposable
    {
        /// <summary>
        /// Hauptkontroller Programms
        /// </summary>
        #region Felder
        internal string FIRMENNAME = "Evrefen";
        /// <summary>
        /// File names that are joined to ConfigPath: the logging settings file and the plain log
        /// file that ShowProtokoll opens.
        /// </summary>
        internal string PROTOKOLLXML = "protokoll.xml";
        internal string PROTOKOLLFILE = "protokoll.txt";
        internal string CONFIGFILE = "settings.xml";
        /// <summary>
        /// Only a bare file name at first; PreLoad replaces it with a full path, to a
        /// language-specific copy where one exists.
        /// </summary>
        internal string HELPFILE = "Evrefen.RegistryCleanUP.chm";
        /// <summary>
        /// Folder name joined to ConfigPath by BackupPath; the trailing backslash is needed because
        /// the result is used directly as a folder path.
        /// </summary>
        internal string BACKUPPATH_NAME = @"Backup\";
        /// <summary>
        /// Section name used for every Settings read and write in this class, and passed to
        /// FormOptions so it edits the same section.
        /// </summary>
        internal string XMLSECTION = "Main";
        internal const string UPDATEPROGRAM = "Evrefen.Update.exe";
        /// <summary>
        /// Conversion tool that DataTrafo looks for in the startup folder; if it is absent, no
        /// conversion runs.
        /// </summary>
        private string TRAFOEXE = "Evrefen.RCTrafo.exe";
        /// <summary>
        /// Seller data file, read from the startup folder; its "title" and "splash" entries
        /// override the product name and the splash image.
        /// </summary>
        private string SELLERFILE = "seller.txt";

        /// <summary>
        /// Size limit passed to LoggingFile.Delete when PreLoad starts, so the plain log file is
        /// removed once it grows past this.
        /// </summary>
        private const int PROTOKOLLFILESIZE = 4000000;

        /// <summary>
        /// Shared logging configuration: PreLoad builds it, ChangeLoggingOption and the debug
        /// prompt change its level, and OnUpdaterStart reads its level.
        /// </summary>
        private Evrefen.Common.Logging.LogConfig _config;
        private Evrefen.Common.Logging.Log _logger;
        private ApplicationContext _ac;

        private FormMain _formmain;
        private FormOptions _formoptions;
        private FormProgramInfo _forminfo;

        private GetWindowsVersion _getwinversion;
        private Computerinfo _computerinfo;

        private string _currentuserdatapath;

        private Processing _processing;
        private string _configpath;
        private LicenseStatus _licensestatus;
        private LicenseChecker _licensechecker;

        /// <summary>
        /// Set by the first CheckLicense call, so Validate runs at most once per controller.
        /// </summary>
        private bool _isLicensevalidated;
        private RegistryFunctions _registryfunc;
        private SellerDatas _seller;

        #endregion

        #region Propertie

        /// <summary>
        /// Getting this creates an ApplicationContext around oFormMain, so it also builds and wires
        /// the main form. Application.Run in ShowFormMain uses this context.
        /// </summary>
        private ApplicationContext oAppCxtFrmMain
        {
            get
            {
                if (this._ac == null)
                {
                    this._ac = new ApplicationContext(this.oFormMain);
                }
                return this._ac;
            }

            set
            {
                if (value == null && this._ac != null)
                {
                    this._ac.Dispose();
                }
                this._ac = value;
            }
        }

        /// <summary>
        /// First access creates the main form and subscribes each of its events to a handler in
        /// this class. OnExit and Closed both lead to Exit, and Load closes the splash screen.
        /// Setting null closes and disposes the form.
        /// </summary>
        internal FormMain oFormMain
        {
            get
            {
                if (this._formmain == null)
                {
                    this._formmain = new FormMain(this);
                    this._formmain.OnExit += new EventHandler(this.Exit);
                    this._formmain.Closed += new EventHandler(this.Exit);
                    this._formmain.OnShowFormOptions += new EventHandler(this.ShowFormOptions);
                    this._formmain.OnShowFormInfo += new EventHandler(this.ShowformInfo);
                    this._formmain.OnShowProtokoll += new EventHandler(this.ShowProtokoll);
                    this._formmain.OnShowAppPath += new EventHandler(this.OnShowAppPath);
                    this._formmain.OnRegeditStart += new EventHandler(this.StartRegedit);
                    this._formmain.OnShowRegisterForm += new EventHandler(this.OnShowRegisterForm);
                    this._formmain.OnShowServicecenter += new EventHandler(this.OnShowServicecenter);
                    this._formmain.OnShowEvrefenInWeb += new EventHandler(this.OnShowEvrefenInWeb);
                    this._formmain.OnUpdaterStart += new EventHandler(this.OnUpdaterStart);
                    this._formmain.OnShowOrderPage += new EventHandler(this.OnShowOrderPage);

                    this._formmain.Load += new EventHandler(this.AboutSplashForm);
                }
                return this._formmain;
            }

            set
            {
                if (value == null && this._formmain != null)
                {
                    this._formmain.Close();
                    this._formmain.Dispose();
                }
                this._formmain = value;
            }
        }

        /// <summary>
        /// A fresh options form is made on each access after ShowFormOptions has reset it. Wiring
        /// OnChangeStatusBar to oFormMain creates the main form if it does not exist yet.
        /// </summary>
        private FormOptions oFormOptions
        {
            get
            {
                if (this._formoptions == null)
                {
                    this._formoptions = new FormOptions(XMLSECTION);
                    this._formoptions.OnChangeStatusBar += new EventHandler(this.oFormMain.ShowStatusBar);
                }
                return this._formoptions;
            }

            set
            {
                if (value == null && this._formoptions != null)
                {
                    this._formoptions.Close();
                    this._formoptions.Dispose();
                }
                this._formoptions = value;
            }
        }

        /// <summary>
        /// Both OnActivateLogging handlers run in the order they were added: the logging level is
        /// switched before the main form updates its log menu. Unlike the options form, this form
        /// is kept between openings.
        /// </summary>
        private FormProgramInfo oFormInfo
        {
            get
            {
                if (this._forminfo == null)
                {
                    this._forminfo = new FormProgramInfo(this);
                    this._forminfo.OnActivateLogging += new EventHandler(this.ChangeLoggingOption);
                    this._forminfo.OnActivateLogging += new EventHandler(this.oFormMain.ShowMenuProtokoll);
                    this._forminfo.OnSendEMail += new EventHandler(this.OpenNewEMail);
                    this._forminfo.OnGoToWeb += new EventHandler(this.ShowHomepage);
                }
                return this._forminfo;
            }

            set
            {
                if (value == null && this._forminfo != null)
                {
                    this._forminfo.Close();
                    this._forminfo.Dispose();
                }
                this._forminfo = value;
            }
        }

        /// <summary>
        /// Built once and cached: the roaming application data folder plus the FIRMENNAME folder,
        /// created on disk if missing.
        /// </summary>
        internal string CurrentUserDataPath
        {
            get
            {
                if (this._currentuserdatapath == null)
                {
                    try
                    {
                        this._currentuserdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        if (this._currentuserdatapath.LastIndexOf("\\", this._currentuserdatapath.Length - 1, 1) == -1)
                        {
                            this._currentuserdatapath = this._currentuserdatapath + @"\" + this.FIRMENNAME + @"\";
                        }
                        else
                        {
                            this._currentuserdatapath = this._currentuserdatapath + this.FIRMENNAME + @"\";
                        }

                        if (!Directory.Exists(this._currentuserdatapath))
                        {
                            Directory.CreateDirectory(this._currentuserdatapath);
                        }

                    }
                    catch (Exception ex)
                    {
                        this._logger.Error("Get CurrentUserDataPath", ex);

                    }
                }
                return this._currentuserdatapath;
            }
        }

        /// <summary>
        /// Cached data folder: CurrentUserDataPath plus the product name and a backslash, e.g.
        /// "...\Roaming\&lt;FIRMENNAME&gt;\&lt;ProductName&gt;\". Settings, log files and backups
        /// live here.
        /// </summary>
        internal string ConfigPath
        {
            get
            {
                if (this._configpath == null)
                {
                    try
                    {

                        this._configpath = this.CurrentUserDataPath + Application.ProductName + @"\";

                        if (!Directory.Exists(this._configpath))
                        {
                            Directory.CreateDirectory(this._configpath);
                        }
                    }
                    catch (Exception ex)
                    {
                        this._logger.Error("Get ConfigPath", ex);
                    }
                }
                return this._configpath;
            }
        }

        /// <summary>
        /// Not cached: each access rebuilds ConfigPath + BACKUPPATH_NAME and creates the folder
        /// again if it has been removed since.
        /// </summary>
        internal string BackupPath
        {

            get
            {
                string _backuppath = this.ConfigPath + this.BACKUPPATH_NAME;

                try
                {
                    if (!Directory.Exists(_backuppath))
                    {
                        Directory.CreateDirectory(_backuppath);
                    }
                }
                catch (Exception ex)
                {
                    this._logger.Error("Get BackupPath", ex);
                }
                return _backuppath;
            }
        }

        internal GetWindowsVersion oGetWinVersion
        {
            get
            {
                if (this._getwinversion == null)
                {
                    this._getwinversion = new GetWindowsVersion();
                }
                return this._getwinversion;
            }

            set
            {
                this._getwinversion = value;
            }

        }

        internal Computerinfo oPC_Info
        {

            get
            {
                if (this._computerinfo == null)
                {
                    this._computerinfo = new Computerinfo();
                }
                return this._computerinfo;
            }

        }

        internal string UserName
        {
            get
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// Evaluated on every access by asking Computerinfo; PreLoad only logs it.
        /// </summary>
        internal WindowsBuiltInRole UserRights
        {

            get
            {
                return this.oPC_Info.GetUserRight();
            }

        }

        internal Processing oProcessing
        {
            get
            {
                if (this._processing == null)
                {
                    this._processing = new Processing();
                }
                return this._processing;
            }
            set
            {
                this._processing = value;
            }
        }

        internal LicenseStatus oLicenseStatus
        {
            get
            {
                return this._licensestatus;
            }

            set
            {
                this._licensestatus = value;
            }
        }

        /// <summary>
        /// The name given to the checker is the seller "title" when one is set, otherwise
        /// Application.ProductName. OnShowRegisterForm disposes it and resets it to null, so the
        /// next access builds a new checker.
        /// </summary>
        internal LicenseChecker oLicenseChecker
        {
            get
            {
                if (this._licensechecker == null)
                {
                    string _productname = Application.ProductName;
                    if (this.oSeller["title"] != null)
                    {
                        _productname = this.oSeller["title"];
                    }

                    this._licensechecker = new LicenseChecker(_productname, GetAssemblyAttributs.GetProductAttribut());


                }
                return this._licensechecker;
            }

            set
            {
                this._licensechecker = value;
            }
        }

        /// <summary>
        /// Reading this creates the license checker if none exists yet.
        /// </summary>
        internal int DemoDays
        {
            get
            {
                return this.oLicenseChecker.DemoDays;
            }
        }

        internal RegistryFunctions oRegistryFunc
        {
            get
            {
                if (this._registryfunc == null)
                {
                    this._registryfunc = new RegistryFunctions();
                }

                return this._registryfunc;
            }

            set
            {
                if (value == null && this._registryfunc != null)
                {
                    this._registryfunc.Dispose();
                }
                this._registryfunc = value;
            }
        }

        /// <summary>
        /// Loads SELLERFILE from the startup folder on first access. Several members read its
        /// entries and fall back to Application.ProductName or the embedded splash when an entry is
        /// missing.
        /// </summary>
        internal SellerDatas oSeller
        {
            get
            {
                if (this._seller == null)
                {
                    this._seller = new SellerDatas(Application.StartupPath + '\\' + SELLERFILE);
                }

                return this._seller;
            }

            set
            {
                if (value == null && this._seller != null)
                {
                    this._seller.Dispose();
                }
                this._seller = value;
            }
        }

        #endregion

        /// <summary>
        /// Visual styles must be enabled before any control is created, so this runs in the
        /// constructor, ahead of the splash and every form.
        /// </summary>
        public Controller()
        {
            Application.EnableVisualStyles();
            Application.DoEvents();
            Thread.CurrentThread.Name = "Controller";
        }
        ~Controller()
        {
            this.Dispose();
        }

        /// <summary>
        /// Each assignment of null goes through the property setter, which closes or disposes the
        /// old object where that setter does so. The main form is released before its
        /// ApplicationContext.
        /// </summary>
        public void Dispose()
        {
            this.oSeller = null;
            this.oFormInfo = null;
            this.oFormOptions = null;
            this.oFormMain = null;
            this.oGetWinVersion = null;
            this.oLicenseChecker = null;
            this.oProcessing = null;
            this.oRegistryFunc = null;
            this.oAppCxtFrmMain = null;
        }

        /// <summary>
        /// Windows Forms and its dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Controller _controller = null;
            try
            {
                // Order matters: PreLoad sets up settings, logging and culture, which CheckLicense
                // and the main form depend on. When PreLoad returns false, the program ends
                // without a license check or main window.
                _controller = new Controller();

                if (_controller.PreLoad())
                {
                    _controller.CheckLicense();
                    // A DemoDays status from the validation ends the program here, before the main
                    // form is shown.
                    if (_controller.oLicenseStatus == LicenseStatus.DemoDays)
                    {
                        Application.Exit();
                        return;
                    }

                    // Hauptform starten
                    _controller.ShowFormMain();
                }
            }
            catch (Exception ex)
            {
                // The logger may not exist yet if the failure happened early in PreLoad, so the
                // message box is the only report in that case.
                if (_controller != null && _controller._logger != null)
                {
                    _controller._logger.Debug("Main", ex);
                }
                MessageBox.Show(Language.GetString(10048), Language.GetString(10049), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs every startup step in order and returns false only when the Windows version check
        /// fails. The splash must come first so it shows during the later steps. DataTrafo runs
        /// before Settings.Config so the converted settings file is what gets loaded.
        /// </summary>
        private bool PreLoad()
        {
            string _lang = null;
            string _product = null;

            try
            {
                //LoadSplash
                this.LoadSplash();
                //Trafo
                this.DataTrafo();
                //initializing Config
                Settings.Config(this.ConfigPath, this.CONFIGFILE);

                //Logfile löschen, wenn zu groß
                LoggingFile.Delete(this.ConfigPath, this.PROTOKOLLFILE, PROTOKOLLFILESIZE);

                // Logging konfigurieren
                this._config = new LogConfig();
                // Log files and the logging settings file go into the per-user data folder.
                this._config.LogPath = this.ConfigPath;
                this._config.LogSettingsFile = this.PROTOKOLLXML;
                this._config.ExceptionChecker = new LogManagerExceptionChecker();
                this.ConfigLogManager();

                //Logger holen
                this._logger = LogManager.GetLogger(typeof(Controller));
                // A permanent log entry records each start with the current time.
                this._logger.PermanentLog("gestartet am: " + DateTime.Now.ToString());

                // "<>" is a default that means "no language stored yet", which is how the first
                // start is detected.
                if (string.Compare(Settings.GetValue(XMLSECTION, "Language", "<>").ToString(), "<>") == 0)
                {
                    //Mit Sprache aus Betriebssystem starten beim 1. Start des Programms
                    _lang = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                }
                else
                {
                    //Mit Sprache starten, die vom Benutzer eingestellt ist
                    _lang = Settings.GetValue(XMLSECTION, "Language", "en").ToString();
                }

                // Only German, English and French are accepted. On a first start with, say, a
                // Spanish system, nothing is stored yet, so this read returns the default "en".
                if (
                    (string.Compare(_lang, "de", true) != 0)
                    && (string.Compare(_lang, "en", true) != 0)
                    && (string.Compare(_lang, "fr", true) != 0)
                )
                {
                    _lang = (string)Settings.GetValue(XMLSECTION, "Language", "en");
                }

                this._logger.Debug("Sprache: " + _lang);
                // The chosen language is written back, so from now on the stored value is used
                // instead of the system language.
                Settings.SetValue(XMLSECTION, "Language", _lang);

                ApplicationCulture.SetAppCulture(_lang);

                //setze Culture info
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(_lang);
                // The UI culture follows the specific culture built from the two-letter code, e.g.
                // "de" becomes de-DE, for resources and for number and date formats.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;


                // The prompt appears only when the loaded logging settings already enable debug
                // output. Answering Yes sets DEBUG in the shared config and fetches the logger
                // again under the new configuration.
                if (this._logger.IsDebugEnabled)
                {
                    _product = this.oSeller["title"];
                    if (string.IsNullOrEmpty(_product))
                    {
                        _product = Application.ProductName;
                    }

                    if (DialogResult.Yes == MessageBox.Show(Language.GetString(10002), _product, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                    {
                        this._config.SetLogLevel(Level.DEBUG);
                        this.ConfigLogManager();
                        // Logger neu holen
                        this._logger = LogManager.GetLogger(typeof(Controller));
                    }
                }

                // Environment details are logged at debug level to help diagnose problems reported
                // from other machines.
                this._logger.Debug("Programmname: " + Application.ProductName);
                this._logger.Debug("Programmversion: " + Application.ProductVersion);
                this._logger.Debug("Programmpfad: " + Application.StartupPath);
                this._logger.Debug("Datenpfad: " + this.ConfigPath);
                this._logger.Debug("Backuppfad: " + this.BackupPath);
                this._logger.Debug("Betriebssystem: " + this.oGetWinVersion.WindowsNamePlusServicePack);
                this._logger.Debug("Version: " + this.oGetWinVersion.WindowsVersionLong);
                this._logger.Debug("Benutzername: " + this.UserName);
                this._logger.Debug("Rechte: " + this.UserRights);

                //überprüfen ob Betriebssystem unterstützt wird ab Windows 2000
                if (this.oGetWinVersion.WindowsVersionShort.Major < 5)
                {
                    // "$" in the localized message is replaced with the detected Windows name.
                    // Returning false makes Main skip the license check and the main form.
                    MessageBox.Show(Language.GetString(10046).Replace("$", this.oGetWinVersion.WindowsName), Language.GetString(10047), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                try
                {
                    string _helpfilelang;
                    // Builds the language file name by inserting the language before the
                    // extension, e.g. with "fr" "<name>.chm" becomes "<name>.fr.chm" in the
                    // startup folder.
                    _helpfilelang = Application.StartupPath + '\\' + this.HELPFILE.Replace(".chm", "." + _lang + ".chm");
                    if (File.Exists(_helpfilelang))
                    {
                        //include language version of the HelpFile
                        ApplicationHelp.Config(_helpfilelang);
                        this.HELPFILE = _helpfilelang;
                    }
                    else
                    {
                        //English
                        ApplicationHelp.Config(Application.StartupPath + '\\' + this.HELPFILE);
                        // HELPFILE then holds the full path of the help file that was configured,
                        // for later use.
                        this.HELPFILE = Application.StartupPath + '\\' + this.HELPFILE;
                    }
                }
                catch (FileNotFoundException ex)
                {
                    // A missing help file is only logged at info level, so startup continues.
                    this._logger.Info("PreLoad", ex);
                }

                //Delete old Backup files
                this.DelBackupFiles();

                //save productversion
                Settings.SetValue(XMLSECTION, "Version", Application.ProductVersion);

                // The version is saved only after all earlier steps, and DataTrafo compares
                // against it, so the conversion runs once per change of version.
                return true;
            }
            catch (Exception ex)
            {
                this._logger.Error("PreLoad", ex);
            }
            return true;
        }

        /// <summary>
        /// The seller "splash" entry names an image file in the startup folder. If that file does
        /// not exist, the splash image embedded in the assembly is used instead. Any exception is
        /// ignored, so startup goes on without a splash.
        /// </summary>
        private void LoadSplash()
        {
            Stream _stream = null;
            string _filename = null;

            try
            {
                _filename = Application.StartupPath + '\\' + System.Convert.ToString(this.oSeller["splash"]);

                if (File.Exists(_filename))
                {
                    _stream = new FileStream(_filename, FileMode.Open);
                }
                else
                {
                    _stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.RegistryCleanUP.Resources.splash.gif");
                }
                FormSplash.StartSplash(_stream);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wired to the main form's Load event: once the main form is loading, the splash is closed
        /// and the main form is brought to the front.
        /// </summary>
        private void AboutSplashForm(object sender, EventArgs e)
        {
            if (sender is FormMain)
            {
                //der About-Splash und der FormSplash
                FormSplash.CloseSplash();
                this.oFormMain.Activate();
            }
        }

        private void ShowFormMain()
        {
            try
            {
                // Blocks until the context's message loop ends, which happens when Exit runs or
                // the main form closes.
                Application.Run(this.oAppCxtFrmMain);
            }
            catch (Exception ex)
            {
                this._logger.Info("ShowFormMain", ex);
            }
        }

        /// <summary>
        /// The dialog is modal. The form is then reset to null, so the next opening builds a new
        /// one. Settings are loaded again from the file so the changes made in the dialog take
        /// effect.
        /// </summary>
        private void ShowFormOptions(object sender, EventArgs e)
        {
            this.oFormOptions.ShowDialog();
            this.oFormOptions = null;

            //Einstellungen neu einlesen
            Settings.Config(this.ConfigPath, this.CONFIGFILE);
        }

        private void ShowformInfo(object sender, EventArgs e)
        {
            //oFormInfo im Vordergrund
            this.oFormInfo.ShowDialog();
        }

        /// <summary>
        /// ExitThread ends the message loop started by ShowFormMain. Exit then closes the remaining
        /// windows of the application.
        /// </summary>
        private void Exit(object sender, EventArgs e)
        {
            Application.ExitThread();
            Application.Exit();
        }

        /// <summary>
        /// regedit is started from the Windows folder reported by Computerinfo.
        /// </summary>
        private void StartRegedit(object sender, EventArgs e)
        {
            Processing.ProgramStart("regedit.exe", this.oPC_Info.GetWindowsPath());
        }

        private void OnShowServicecenter(object sender, EventArgs e)
        {
            Processing.GoToWeb(GetAssemblyAttributs.GetWWWSupportAttribut());
        }

        private void OnShowEvrefenInWeb(object sender, EventArgs e)
        {
            Processing.GoToWeb(GetAssemblyAttributs.GetWWWAttribut());
        }

        /// <summary>
        /// Launches the updater with name=value arguments, e.g. "Programm=&lt;title&gt;",
        /// "Version=&lt;ProductVersion&gt;", "Loglevel=DEBUG", "lang=de". The title comes from the
        /// seller data with ProductName as fallback. _config must already exist, which PreLoad
        /// ensures.
        /// </summary>
        private void OnUpdaterStart(object sender, EventArgs e)
        {

            string _productname = null;

            List<string> _parameter = new List<string>();

            _productname = this.oSeller["title"];
            if (string.IsNullOrEmpty(_productname))
            {
                _productname = Application.ProductName;
            }


            _parameter.Add("Programm=" + _productname);
            _parameter.Add("Version=" + Application.ProductVersion);
            _parameter.Add("Loglevel=" + this._config.LogLevel.ToString());
            _parameter.Add("lang=" + ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName);

            Processing.ProgramStart(UPDATEPROGRAM, Application.StartupPath, _parameter.ToArray());
            // Today's date is recorded when the updater is launched, without waiting for it to
            // finish.
            Settings.SetValue(this.XMLSECTION, "LastUpdate", DateTime.Today);
        }

        private void OnShowOrderPage(object sender, EventArgs e)
        {
            Processing.GoToWeb(GetAssemblyAttributs.GetWWWOrderAttribut());
        }

        /// <summary>
        /// Shows the license checker's registration dialog over the main form and stores the
        /// resulting status. An exception is only logged as a warning. The checker is always
        /// disposed and reset afterwards, so any later access builds a fresh one.
        /// </summary>
        private void OnShowRegisterForm(object sender, EventArgs e)
        {
            try
            {
                //license validieren
                try
                {
                    this.oLicenseStatus = this.oLicenseChecker.ShowForm(ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName, this.oFormMain);
                }
                catch (Exception ex)
                {
                    this._logger.Warn("OnShowRegisterForm", ex);
                }
            }
            finally
            {
                if (this.oLicenseChecker != null)
                {
                    this.oLicenseChecker.Dispose();
                    this.oLicenseChecker = null;
                }

            }
        }

        /// <summary>
        /// The flag is set before validation runs, so a second call does not validate again even if
        /// the first Validate threw. The splash instance is passed as the owner of any dialog the
        /// checker shows.
        /// </summary>
        private void CheckLicense()
        {
            if (!this._isLicensevalidated)
            {
                this._isLicensevalidated = true;
                //license validieren
                this.oLicenseStatus = this.oLicenseChecker.Validate(ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName, FormSplash.GetInstance());
            }
            this.AboutSplashForm(null, EventArgs.Empty);
        }

        /// <summary>
        /// Toggles logging between OFF and DEBUG depending on whether the current logger has debug
        /// enabled. It then applies the config and fetches the logger again so _logger follows the
        /// new level.
        /// </summary>
        private void ChangeLoggingOption(object sender, EventArgs e)
        {
            if (this._logger.IsDebugEnabled)
            {
                this._config.SetLogLevel(Level.OFF);
                //Message : Logging/Debugging wurde deaktiviert
                MessageBox.Show(Language.GetString(10005), Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                this._config.SetLogLevel(Level.DEBUG);
                //Message : Logging/Debugging wurde aktiviert
                MessageBox.Show(Language.GetString(10006), Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            LogManager.Config(this._config);
            this._logger = LogManager.GetLogger(typeof(Controller));
        }

        private void OpenNewEMail(object sender, EventArgs e)
        {
            // A mailto: link built from the info e-mail address attribute, so the default mail
            // program opens with a new message.
            Processing.GoToWeb("mailto:" + GetAssemblyAttributs.GetInfoEMailAttribut());
        }

        private void ShowHomepage(object sender, EventArgs e)
        {
            Processing.GoToWeb(GetAssemblyAttributs.GetWWWAttribut());
        }

        /// <summary>
        /// The existence check uses ConfigPath plus the file name. If the file is missing, a
        /// warning box is shown instead, and errors while starting are logged as warnings.
        /// </summary>
        private void ShowProtokoll(object sender, EventArgs e)
        {

            //Logdatei anzeigen
            try
            {
                if (File.Exists(this.ConfigPath + this.PROTOKOLLFILE))
                {
                    Processing _processing = new Processing();
                    Processing.ProgramStart(this.PROTOKOLLFILE, this.ConfigPath);
                }
                else
                {
                    //Meldung: Lgdatei konnte nicht geöffnet werden
                    MessageBox.Show(Language.GetString(10008), Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                this._logger.Warn("OnShowProtokoll", ex);
            }
        }

        /// <summary>
        /// WindowsPath is joined to "explorer.exe" directly, so it is expected to end with a
        /// separator. ConfigPath is passed as the argument, so Explorer opens the data folder. If
        /// explorer.exe is not found, a message shows ConfigPath in place of "$" so the user can go
        /// there by hand.
        /// </summary>
        private void OnShowAppPath(object sender, EventArgs e)
        {
            //Pfad zum windows-explorer
            string _savepath = null;

            try
            {
                //standard Windowspath holen
                _savepath = Computerinfo.WindowsPath;

                //Wenn explorer vorhanden
                if (File.Exists(_savepath + "explorer.exe"))
                {
                    Processing _processing = new Processing();
                    Processing.ProgramStart("explorer.exe", _savepath, this.ConfigPath);
                }
                else
                {
                    //Hinweis wie zu programmpfad zu kommen im Desktop  Meldung:   Programmpfad  : $
                    MessageBox.Show(Language.GetString(10050).Replace("$", this.ConfigPath), Language.GetString(10068), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                this._logger.Warn("OnShowAppPath", ex);
            }
        }

        /// <summary>
        /// Applies _config to the LogManager; the logger has to be fetched again afterwards to use
        /// the new settings.
        /// </summary>
        private void ConfigLogManager()
        {
            LogManager.Config(this._config);
        }

        /// <summary>
        /// Runs only when DelFileAfterDays is enabled. Backups older than DelFileAfterDays_Days are
        /// deleted, 30 days by default, to the recycle bin unless DelToRecycleBin is false. The
        /// stored values are cast, so a stored value of another type throws into the catch and is
        /// logged at info level.
        /// </summary>
        private void DelBackupFiles()
        {
            BackupFiles _backupfiles = null;

            try
            {
                if ((bool)Settings.GetValue(this.XMLSECTION, "DelFileAfterDays", false))
                {
                    _backupfiles = new BackupFiles(this.BackupPath);
                    _backupfiles.DeleteAfterDays(
                        (int)Settings.GetValue(this.XMLSECTION, "DelFileAfterDays_Days", 30),
                        (bool)Settings.GetValue(this.XMLSECTION, "DelToRecycleBin", true)
                        );
                    _backupfiles.Dispose();
                    _backupfiles = null;
                }
            }
            catch (Exception ex)
            {
                Settings.GetValue(this.XMLSECTION, "DelFileAfterDays", false);
                Settings.GetValue(this.XMLSECTION, "DelFileAfterDays_Days", 30);
                Settings.GetValue(this.XMLSECTION, "DelToRecycleBin", true);

                this._logger.Info("DelBackupFiles", ex);
            }
        }

        /// <summary>
        /// Runs the external conversion tool when the version stored in the settings file differs
        /// from the running version. The tool does nothing unless it exists in the startup folder.
        /// </summary>
        private void DataTrafo()
        {
            string _version = null;
            Process _process = null;
            ProcessStartInfo _processinfo = null;
            try
            {
                if (!File.Exists(Application.StartupPath + '\\' + this.TRAFOEXE))
                {
                    return;
                }

                _version = (string)Settings.GetValue(this.ConfigPath, this.CONFIGFILE, this.XMLSECTION, "Version", "1.0.0.0");

                if (!_version.Equals(Application.ProductVersion))
                {
                    _processinfo = new ProcessStartInfo();
                    _processinfo.FileName = this.TRAFOEXE;
                    _processinfo.WorkingDirectory = Application.StartupPath;
                    _processinfo.Arguments = "\"" + Application.ProductName + "\" " + Application.ProductVersion + " " + _version.Replace("\"", string.Empty).Replace(" ", string.Empty);
                    _process = Process.Start(_processinfo);
                    if (_process == null)
                    {
                        return;
                    }
                    // Startup waits here until the tool exits, so PreLoad loads the settings only
                    // after the conversion has finished.
                    _process.WaitForExit();
                }
            }
            catch
            {
            }
            finally
            {
                _process = null;
            }

        }

    }
}
