/*
 * Starts and runs a Windows Forms application. Main builds a Controller and runs PreLoad to
 * prepare the per-user folders, settings, logging, language and help. It then checks the license
 * and either exits or runs the message loop on the main form. Forms and helper objects are created
 * lazily by properties on first access, and are closed or disposed when those properties are set
 * to null, which Dispose does for each of them. The main form's events are wired to private
 * handlers that open dialogs, web pages, the log file, the config folder or the updater. Those
 * handlers share the folder paths, the settings file and the logger that PreLoad sets up, so
 * PreLoad has to run before any of them.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using  System.Resources;


using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.Settings;
using Evrefen.Common.RegistryLib;
using Evrefen.OfficeCleanUP.Common;
using Evrefen.OfficeCleanUP.Common.Forms;
using Evrefen.OfficeCleanUP.Attributs;
using Evrefen.Lima;

namespace Evrefen.OfficeCleanUP
{
  /// <summary>
  /// Hauptkontroller
  /// </summary>
  public class Controller :  IDisposable
  {
    #region Variablen

    /* Globale Variablen */
    internal string FIRMENNAME             = "Evrefen";
    /// <summary>
    /// Settings and log file names are resolved against ConfigPath; HELPFILE, TRAFOEXE,
    /// UPDATEPROGRAM and SELLERFILE are looked up in Application.StartupPath.
    /// </summary>
    internal string PROTOKOLLXML           = "protokoll.config";
    internal string PROTOKOLLFILE          = "protokoll.txt";
    internal string CONFIGFILE             = "settings.xml";
    /// <summary>
    /// Not const: PreLoad overwrites it with the full path of the help file it configures.
    /// </summary>
    internal string HELPFILE               = "Evrefen.OfficeCleanUP.chm";
    internal string BACKUPPATH_NAME        = @"Backup\";
    internal string XMLSECTION             = "Main";
    private  string TRAFOEXE               = "Evrefen.OCTrafo.exe";
    internal const  string UPDATEPROGRAM   = "Evrefen.Update.exe";
    private  string SELLERFILE             = "seller.txt";
    
    #endregion

    /* private Variablen */
    private const int PROTOKOLLFILESIZE =  4000000;
    /// <summary>
    /// Built in PreLoad and kept, because ChangeLoggingOption changes its level and OnUpdaterStart
    /// reads it later.
    /// </summary>
    private LogConfig _config;
    /// <summary>
    /// Null until PreLoad fetches it from LogManager; replaced each time the logging configuration
    /// is applied again.
    /// </summary>
    private Log _logger;
    private ApplicationContext _ac;
    private Evrefen.OfficeCleanUP.Forms.FormMain _formmain;
    private FormOptions _formoptions;
    private Evrefen.OfficeCleanUP.Forms.FormProgramInfo _forminfo;
    private GetWindowsVersion _getwinversion;
    private Evrefen.Common.Computerinfo _computerinfo;
    private string _currentuserdatapath;
    private Processing _processing;
    private string _configpath;
    private LicenseStatus _licensestatus;
    private LicenseChecker _licensechecker;
    /// <summary>
    /// Set by CheckLicense so that validation runs at most once per Controller.
    /// </summary>
    private bool _isLicensevalidated;
    private RegistryFunctions _registryfunc;
    private SellerDatas _seller;
	
    /* Properties */
    #region private oAppCxtFrmMain
    private ApplicationContext oAppCxtFrmMain
    {
      // Creating the context reads oFormMain, so the first access here also creates the main form
      // and its event wiring; ShowFormMain triggers this through Application.Run.
      get 
      {
        if ( null == _ac)
          _ac = new ApplicationContext(oFormMain);
        return _ac;
      }
      set
      {
        // Only a null assignment disposes the current context; any other value just replaces the
        // reference.
        if ((null == value) && (null != _ac))
          _ac.Dispose();
        _ac = value;
      }
    }
    #endregion
    #region internal oFormMain
    internal Evrefen.OfficeCleanUP.Forms.FormMain oFormMain
    {
      get 
      {
        if ( null == _formmain)
        {
          // The form gets this controller so it can read its properties; its requests come back
          // through the events wired below.
          _formmain = new Evrefen.OfficeCleanUP.Forms.FormMain(this);
          _formmain.OnExit += new EventHandler(Exit);
          // Exit handles both the explicit exit request and the form closing, so it can be called
          // twice for one shutdown.
          _formmain.Closed += new EventHandler(Exit);
          _formmain.OnShowFormOptions += new EventHandler(ShowFormOptions);
          _formmain.OnShowFormInfo += new EventHandler(ShowformInfo);
          _formmain.OnShowProtokoll += new EventHandler(ShowProtokoll);
          _formmain.OnShowConfigPath += new EventHandler(OnShowConfigPath);
          _formmain.OnShowRegisterForm += new EventHandler(OnShowRegisterForm);
          _formmain.OnShowServicecenter += new EventHandler(OnShowServicecenter);
          _formmain.OnShowEvrefenInWeb += new EventHandler(OnShowEvrefenInWeb);
          _formmain.OnUpdaterStart += new EventHandler(OnUpdaterStart);
          _formmain.OnShowOrderPage += new EventHandler(OnShowOrderPage);
          // The splash screen stays up until this Load event, where AboutSplashForm closes it.
          _formmain.Load += new EventHandler(AboutSplashForm);
        }
        return _formmain;
      }
      set 
      {
        // Assigning null closes and disposes the form; Dispose relies on this to tear down the
        // main window.
        if ((null == value) && (null != _formmain))
        {
          _formmain.Close();
          _formmain.Dispose();
        }
        _formmain = value;
      }
    }
    #endregion
    #region private oFormOptions
    private FormOptions oFormOptions
    {
      get 
      {
        if (null == _formoptions)
        {
          // The options form gets the same settings section that PreLoad uses for Language and
          // Version.
          _formoptions = new FormOptions(XMLSECTION);
          // Ereignis oFormMain_OnChangeStatusBar registrieren damit die Statusleiste aktiviert wird wenn die Optionen geschlossen 
          // und vorher Statusleiste kein haken hatte
          _formoptions.OnChangeStatusBar += new EventHandler(oFormMain.ShowStatusBar);
        }
        return _formoptions;
      }
      set 
      {
        if ((null == value) && (null != _formoptions))
        {
          _formoptions.Close();
          _formoptions.Dispose();
        }
        _formoptions = value;
      }
    }
    #endregion
    #region private oFormInfo
    private Evrefen.OfficeCleanUP.Forms.FormProgramInfo oFormInfo
    {
      get 
      {
        if ( null == _forminfo)
        {
          _forminfo = new Evrefen.OfficeCleanUP.Forms.FormProgramInfo(this);
          // Both handlers run in subscription order: the log level is toggled first, then the main
          // form updates its log menu.
          _forminfo.OnActivateLogging += new EventHandler(ChangeLoggingOption);
          _forminfo.OnActivateLogging += new EventHandler(oFormMain.ShowMenuProtokoll);
          _forminfo.OnSendEMail += new EventHandler(OpenNewEMail);
          _forminfo.OnGoToWeb += new EventHandler(ShowHomepage);
        }
        return _forminfo;
      }
      set 
      {
        if ((null == value) && (null != _forminfo))
        {
          _forminfo.Close();
          _forminfo.Dispose();
        }
        _forminfo = value;
      }
    }
    #endregion
    #region internal CurrentUserDataPath
    internal string CurrentUserDataPath
    {
      get 
      {
        // Cached after the first call; exceptions are logged and the value reached so far is
        // returned, which stays null if GetFolderPath itself failed.
        if (null == _currentuserdatapath)
        {
          try
          {
            _currentuserdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Checks only the last character for a backslash, so the result always ends in
            // "\Evrefen\". For example, "C:\Users\x\AppData\Roaming" becomes
            // "C:\Users\x\AppData\Roaming\Evrefen\".
            if(_currentuserdatapath.LastIndexOf(@"\", (_currentuserdatapath.Length -1), 1) == -1)
            {
              _currentuserdatapath += @"\" +  FIRMENNAME + @"\";
            }
            else
            {
              _currentuserdatapath += FIRMENNAME + @"\";   
            }
            if(!Directory.Exists(_currentuserdatapath))
            {
              Directory.CreateDirectory(_currentuserdatapath);
            }
          }
          catch(Exception ex)
          {
            _logger.Error("Get CurrentUserDataPath", ex);
          }
        }
        return _currentuserdatapath;
      }
    }
    #endregion
    #region internal ConfigPath
    internal string ConfigPath
    {
      get 
      {
        if (null == _configpath)
        {
          try
          {
            // Yields <user data>\<FIRMENNAME>\<ProductName>\; settings, log files and backups all
            // live below this folder.
            _configpath = this.CurrentUserDataPath + Application.ProductName + @"\";
            if(!Directory.Exists(_configpath))
            {
              Directory.CreateDirectory(_configpath);
            }
          }
          catch(Exception ex)
          {
            _logger.Error("Get ConfigPath", ex);
          }
        }
        return _configpath;
      }
    }
    #endregion
    #region internal BackupPath
    internal string BackupPath
    {
      get 
      {
        // Unlike ConfigPath this is not cached: every read rebuilds the path and recreates the
        // folder if it is missing.
        string ret;
        ret = this.ConfigPath + BACKUPPATH_NAME;
        try
        {
          if(!Directory.Exists(ret))
          {
            Directory.CreateDirectory(ret);
          }      
        }
        catch(Exception ex)
        {
          _logger.Error("Get BackupPath", ex);
        }
        return ret;
      }
    }
    #endregion
    #region internal oGetWinVersion
    internal GetWindowsVersion  oGetWinVersion 
    {	get 
      {
        if (null == _getwinversion)
        {
          _getwinversion = new GetWindowsVersion();  
        }
        return _getwinversion;	
      }
      set { _getwinversion = value; }
    }
    #endregion
    #region internal oPC_Info
    internal Evrefen.Common.Computerinfo oPC_Info
    {	get 
      {
        if (null == _computerinfo)
        {
          _computerinfo = new Evrefen.Common.Computerinfo();
        }
        return _computerinfo;	
      }
    }
    #endregion
    #region internal UserName
    internal string UserName
    {
      get
      {
        return Environment.UserName;
      }
    }
    #endregion
    #region internal UserRights
    internal WindowsBuiltInRole  UserRights
    {
      get
      {
        // PreLoad logs the role returned by the lazily created computer-info helper.
        return this.oPC_Info.GetUserRight();
      }
    }
    #endregion
    #region internal oProcessing
    internal Processing  oProcessing 
    {	
      get 
      {
        if (null == _processing)
        {
          _processing = new  Processing();
        }
        return _processing;	
      }
      set { _processing = value; }
    }
    #endregion
    #region internal oLicenseStatus
    /// <summary>
    /// Holds its default until CheckLicense or OnShowRegisterForm stores a result; Main reads it
    /// right after CheckLicense.
    /// </summary>
    internal LicenseStatus oLicenseStatus
    {
      get { return _licensestatus; }
      set { _licensestatus = value; }
    }
    #endregion
    #region internal oLicenseChecker
    internal LicenseChecker oLicenseChecker
    {
      get
      {
        if (null == _licensechecker)
        {
          // A new checker is built from product name and version whenever the field is null, which
          // is the case again after OnShowRegisterForm disposes the old one.
          _licensechecker = new LicenseChecker( Application.ProductName ,Application.ProductVersion);
        }
        return _licensechecker;
      }
      set 
      {
        _licensechecker = value;
      }
    }
    #endregion
    #region internal DemoDays
    internal int DemoDays
    {
      // Reading this creates the license checker if there is none.
      get { return this.oLicenseChecker.DemoDays; }
    }
    #endregion
    #region internal oRegistryFunc
    internal RegistryFunctions oRegistryFunc
    {
      get
      {
        if (null == _registryfunc)
        {
          _registryfunc = new RegistryFunctions();
        }
        return _registryfunc;
      }
      set
      {
        // Only a null assignment disposes the registry helper.
        if ((null == value) && (null != _registryfunc))
        {
          _registryfunc.Dispose();
        }
        _registryfunc = value;
      }
    }
    #endregion
    #region internal oSeller
    internal SellerDatas oSeller
    {
      get
      {
        if (null == _seller)
        {
          // Seller data is read from SELLERFILE beside the executable; LoadSplash reads its
          // "splash" entry, which makes it the first access during startup.
          _seller = new SellerDatas(Application.StartupPath + '\\' + SELLERFILE);
        }
        return _seller;
      }
      set
      {
        if ((null == value) && (null != _seller))
        {
          _seller.Dispose();
        }
        _seller = value;
      }
    }
    #endregion
    
    public Controller()
    {
      // Visual styles have to be enabled before any form is created, and this runs before PreLoad
      // shows the splash.
      Application.EnableVisualStyles();
      Application.DoEvents();
      // A thread's Name can be set only once, so constructing a second Controller on the same
      // thread throws InvalidOperationException.
      Thread.CurrentThread.Name = "Controller";
    }

    /// <summary>
    /// The finalizer reuses Dispose; running it again is harmless because each setter only closes
    /// or disposes a non-null object.
    /// </summary>
    ~Controller()
    {
      this.Dispose();
    }

    /// -----------------------------------------------------------------------
    /// <summary>
    /// Gibt alle Objekte frei
    /// </summary>
    /// -----------------------------------------------------------------------
    public void Dispose()
    {
      // Dialogs are released before the main form and the application context last; any exception
      // is swallowed.
      try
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
      catch
      {
      }
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main() 
    {
      Controller oController = null;
      try
      {
        oController = new Controller();
        // PreLoad returns true on every path, so the license check always follows it.
        if ( true == oController.PreLoad() )
        {
          oController.CheckLicense();
          // If the stored status equals the value 2, the program ends without a message loop; any
          // other status opens the main form.
          if ((LicenseStatus)2 == oController.oLicenseStatus)
            Application.Exit();
          else
            oController.ShowFormMain();
        }
      }
      catch(Exception e)
      {
        // The logger exists only if PreLoad got far enough to create it; the error message box is
        // shown in either case.
        if (null != oController)
          if (null != oController._logger)
            oController._logger.Debug("Main", e);
        MessageBox.Show(Language.GetString(10048), Language.GetString(10049), MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    /// <summary>
    /// Startup sequence whose order matters: the splash is shown first, the data converter runs
    /// before the settings file is loaded, and logging is configured before anything is logged.
    /// </summary>
    private bool PreLoad()
    {
      string sParam;
      try
      {
        this.LoadSplash();
        // Runs before Settings.Config so the converter can update stored data before it is read.
        this.DataTrafo();
        /* Config laden. Wird später noch einhandelt*/
        Evrefen.Common.Settings.Settings.Config(this.ConfigPath, CONFIGFILE);
        // Protokolldatei löschen wenn sie größer als 4 MBytes wird
        LoggingFile.Delete(this.ConfigPath, this.PROTOKOLLFILE, PROTOKOLLFILESIZE);

        // Erstellt die Konfiguration in der das Logging konfiguriert wird
        _config = new LogConfig();   // Das Loggen!
        // The logging configuration file and the log files are kept in ConfigPath.
        _config.LogPath = this.ConfigPath;
        _config.LogSettingsFile = PROTOKOLLXML;
        _config.ExceptionChecker = new LogManagerExceptionChecker();
        ConfigLogManager();
        _logger = LogManager.GetLogger(typeof(Controller));
        // When the stored logging configuration already enables debug output, the user is asked
        // with text 10002; on Yes the Debug level is set explicitly and the manager reconfigured.
        if(true == _logger.IsDebugEnabled)
        {
          if(DialogResult.Yes == MessageBox.Show(Language.GetString(10002), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
          {
            // Debugmodus einschalten.
            _config.SetLogLevel(Level.Debug);
            ConfigLogManager();
            // The logger is fetched again after each reconfiguration so _logger follows the new
            // settings.
            _logger = LogManager.GetLogger(typeof(Controller));
          }
        }
        _logger.PermanentLog("gestartet am: " + DateTime.Now.ToString());
        _logger.Debug("Programmname: " + Application.ProductName );
        _logger.Debug("Programmversion: " + Application.ProductVersion);
        _logger.Debug("Programmpfad: " + Application.StartupPath);
        _logger.Debug("Datenpfad: " + this.ConfigPath);
        _logger.Debug("Backuppfad: " + this.BackupPath);
        _logger.Debug("Betriebssystem: " + this.oGetWinVersion.WindowsNamePlusServicePack);
        _logger.Debug("Version: " + this.oGetWinVersion.WindowsVersionLong);
        _logger.Debug("Benutzername: " + this.UserName);
        _logger.Debug("Rechte: " + this.UserRights.ToString());
        // "<>" marks a missing Language entry, in which case the installed Windows UI language is
        // used. Only de and en are accepted; otherwise the entry is read again with en as default.
        // Example: no entry on a French system gives "fr", which is then replaced by "en".
        if( String.Compare(Settings.GetValue(XMLSECTION, "Language", "<>").ToString(), "<>") == 0)
        {
          sParam = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
        }
        else
        {
          sParam = Settings.GetValue(XMLSECTION, "Language", "en").ToString();
        }
        if(  ( String.Compare(sParam, "de", true ) != 0) &&
          ( String.Compare(sParam, "en", true ) != 0) )
        {
          sParam = (string) Settings.GetValue(XMLSECTION, "Language", "en");
        }
        _logger.Debug("Sprache: " + sParam);
        // Writing the choice back means the next start finds an entry and skips the
        // installed-culture lookup.
        Settings.SetValue(XMLSECTION, "Language", sParam);
        ApplicationCulture.SetAppCulture(sParam);
        string sHelpFile;
        try
        {
          // Looks for the language-specific help file first, e.g. "Evrefen.OfficeCleanUP.chm"
          // becomes "Evrefen.OfficeCleanUP.de.chm". If it is absent, the neutral file is used.
          sHelpFile = Application.StartupPath + '\\' + HELPFILE.Replace(".chm","."+sParam+".chm");
          if (File.Exists(sHelpFile))
          {
            ApplicationHelp.Config(sHelpFile);
            HELPFILE = sHelpFile;
          }
          else
          {
            ApplicationHelp.Config(Application.StartupPath + '\\' + HELPFILE);
            HELPFILE = Application.StartupPath + '\\' + HELPFILE;
          }
        }
        catch (FileNotFoundException e)
        {
          this._logger.Info("PreLoad", e);
        }
        // Runs after the settings are loaded because it reads the DelFileAfterDays options.
        this.DelBackupFiles();
        ApplicationCulture.SetAppCulture(sParam);
        // Storing the current version tells DataTrafo on the next start that no conversion is
        // needed.
        Settings.SetValue(XMLSECTION, "Version", Application.ProductVersion);
      }
      catch(Exception e)
      {
        this._logger.Error("PreLoad", e);
      }
      return true;
    }

    private void LoadSplash()
    {
      Stream oStream = null;
      string sSplash = null;
      try
      {
        // The image name comes from the seller data's "splash" entry; if that file is missing, the
        // image embedded in the assembly is used.
        sSplash = Application.StartupPath + '\\' + this.oSeller["splash"];
        if (File.Exists(sSplash))
          oStream = new FileStream(sSplash, FileMode.Open);
        else 
          oStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.OfficeCleanUP.Resources.splash.gif");
        // Any exception in this method is ignored, and startup continues without a splash.
        Forms.FormSplash.StartSplash(oStream);
      }
      catch
      {
        //Wenn Splash nicht geladen wird, natürlich egal...
      }
    }

    private void AboutSplashForm(object sender, System.EventArgs e)
    {
      // Ends the splash shown by LoadSplash and brings the main form to the front.
      Forms.FormSplash.CloseSplash();
      this.oFormMain.Activate();
    }

    private void ShowFormMain()
    {
      try
      {
        // Blocks until the message loop ends, which Exit triggers when the main form closes or
        // exit is requested.
        Application.Run(this.oAppCxtFrmMain);
      }
        // Behandle Strande Fehler falls bei der MainForm-Anzeige probleme auftreten werden.
      catch(Exception e)
      {
        this._logger.Error("ShowFormMain", e);
      }
    }

    private void ShowFormOptions(object sender, System.EventArgs e)
    {
      // Modal; afterwards the form is disposed and the settings file is loaded again from disk.
      this.oFormOptions.ShowDialog();
      this.oFormOptions = null;
      Evrefen.Common.Settings.Settings.Config(this.ConfigPath, CONFIGFILE);
    }
    /// -----------------------------------------------------------------------
    /// <summary>
    /// Zeigt aktuelle Form als 'Dialog' an
    /// </summary>
    /// -----------------------------------------------------------------------
    private void ShowformInfo(object sender, System.EventArgs e)
    {
      // Assigning null disposes the dialog, so the next request builds a new one with fresh event
      // wiring.
      this.oFormInfo.ShowDialog();
      this.oFormInfo = null;
    }

    private void Exit(object sender, System.EventArgs e)
    {
      try
      {
        // ExitThread ends this thread's message loop and Exit closes all windows; errors from
        // either are ignored.
        Application.ExitThread(); 
        Application.Exit();
      }
      catch
      {
      }
    }

    private void OnShowServicecenter(object sender, System.EventArgs e)
    {
      // The support, home and order addresses come from assembly attributes read by
      // GetAssemblyAttributs.
      this.oProcessing.GoToWeb(GetAssemblyAttributs.GetWWWSupportAttribut());
    }

    private void OnShowEvrefenInWeb(object sender, System.EventArgs e)
    {
      this.oProcessing.GoToWeb(GetAssemblyAttributs.GetWWWAttribut());
    }

    private  void OnUpdaterStart(object sender, System.EventArgs e)
    {
      // The updater receives three key=value arguments: product name, product version and the
      // current log level.
      string[]sUpdateParam = new string[3];
      sUpdateParam[0] = "Programm=" + Application.ProductName;
      sUpdateParam[1] = "Version=" + Application.ProductVersion;
      sUpdateParam[2] = "Loglevel=" + this._config.LogLevel.ToString();
      oProcessing.ProgramStart( UPDATEPROGRAM ,Application.StartupPath, sUpdateParam );
      Settings.GetValue(XMLSECTION, "LastUpdate", DateTime.Today);
    }

    private void OnShowOrderPage(object sender, System.EventArgs e)
    {
      this.oProcessing.GoToWeb(GetAssemblyAttributs.GetWWWOrderAttribut());
    }

    /// -----------------------------------------------------------------------
    /// <summary>
    /// Freigabe prüfen/Registrieren
    /// </summary>
    /// -----------------------------------------------------------------------
    private void OnShowRegisterForm(object sender, System.EventArgs e)
    {
      try
      {
        try
        {
          // The registration form gets the current UI language and the main form; its result
          // replaces the stored license status, and failures are only logged as warnings.
          oLicenseStatus = oLicenseChecker.ShowForm(Evrefen.Common.ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName, this.oFormMain);
        }
        catch (Exception ex)
        {
          _logger.Warn("OnShowRegisterForm", ex);
        }
      }
      finally
      {
        // The checker is always disposed and cleared, so the next use of oLicenseChecker creates a
        // new one.
        if (null != this.oLicenseChecker )
        {
          this.oLicenseChecker.Dispose();
          this.oLicenseChecker = null;
        }
      }
    }

    private void CheckLicense()
    {
      // The flag is set before Validate, so even a validation that throws is not repeated by this
      // controller.
      if (false == this._isLicensevalidated)
      {
        this._isLicensevalidated = true;
        // Called from Main while the splash is still visible, so the splash instance is what gets
        // passed to Validate.
        oLicenseStatus = oLicenseChecker.Validate(Evrefen.Common.ApplicationCulture.GetAppCulture.TwoLetterISOLanguageName, Forms.FormSplash.GetInstance());
      }
    }
    /// <summary>
    /// Ändert die Protokollierungsstufe
    /// </summary>
    private void ChangeLoggingOption(object sender, EventArgs e)
    {
      // Toggles between two levels only, Debug and Warn, judged by the current logger rather than
      // by _config.
      if(true == _logger.IsDebugEnabled)
      {
        _config.SetLogLevel(Level.Warn);
        MessageBox.Show(Language.GetString(10005),Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        _config.SetLogLevel(Level.Debug);
        MessageBox.Show(Language.GetString(10006),Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      // The new level takes effect only once the manager is reconfigured and the logger fetched
      // again.
      LogManager.Config(_config);
      _logger = LogManager.GetLogger(typeof(Controller));
    }

    private void OpenNewEMail(object sender, EventArgs e)
    {
      // A mailto: link built from the assembly's e-mail attribute is handed to GoToWeb.
      this.oProcessing.GoToWeb("mailto:" + GetAssemblyAttributs.GetInfoEMailAttribut());
    }

    private void ShowHomepage(object sender, EventArgs e)
    {
      this.oProcessing.GoToWeb(GetAssemblyAttributs.GetWWWAttribut());
    }
    /// -----------------------------------------------------------------------
    /// <summary>
    /// Zeigt die Protokolldatei an
    /// </summary>
    /// -----------------------------------------------------------------------
    private void ShowProtokoll(object sender, EventArgs e)
    {
      FileFunctions oFF =null ;
      try 
      {
        oFF = new FileFunctions();
        // An existing log file is opened through ProgramStart with ConfigPath as its folder;
        // otherwise message 10008 is shown.
        if (true == oFF.FileExists(this.ConfigPath + PROTOKOLLFILE))
        {
          oProcessing.ProgramStart(PROTOKOLLFILE, this.ConfigPath);
        }
        else
        {
          MessageBox.Show(Language.GetString(10008), Language.GetString(10007), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      catch(Exception ex)
      {
        _logger.Warn("OnShowProtokoll", ex);
      }
      finally
      {
        if (null != oFF)
        {
          oFF.Dispose();
        }
        oFF = null;
        // The helper is disposed in every case, and a garbage collection is forced afterwards.
        GC.Collect();
      }
    }
    /// -----------------------------------------------------------------------
    /// <summary>
    /// Zeigt der Verzeichnis der Config an
    /// </summary>
    /// -----------------------------------------------------------------------
    private void OnShowConfigPath(object sender, EventArgs e)
    {
      String winpath = null;
      FileFunctions oFF =null ;
      try 
      {
        // The Windows path is joined to "explorer.exe" without a separator, so GetWindowsPath is
        // expected to end in a backslash.
        winpath = oPC_Info.GetWindowsPath();
        oFF = new FileFunctions(); 
        if (true == oFF.FileExists(winpath  + "explorer.exe"))
        {
          // ConfigPath is passed as the argument so Explorer opens that folder.
          oProcessing.ProgramStart("explorer.exe", winpath, this.ConfigPath);
        }
        else
        {
          // Message 10050 contains a "$" placeholder that is replaced with the configuration path.
          MessageBox.Show(Language.GetString(10050).Replace("$",this.ConfigPath), Language.GetString(10068), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      catch(Exception ex)
      {
        _logger.Warn("OnShowConfigPath", ex);
      }
      finally
      {
        if (null != oFF)
        {
          oFF.Dispose();
        }
        oFF = null;
        GC.Collect();
      }
    }

    private void ConfigLogManager()
    {
      LogManager.Config(_config);
    }

    private void DelBackupFiles()
    {
      BackupFiles oBackupFiles = null;
      try
      { 
        // Old backups are purged only when DelFileAfterDays is enabled; the defaults are 30 days
        // and moving files to the recycle bin.
        if((bool)Settings.GetValue(XMLSECTION, "DelFileAfterDays", false))
        {
          oBackupFiles = new BackupFiles(this.BackupPath);
          oBackupFiles.DeleteAfterDays((int)Settings.GetValue(XMLSECTION, "DelFileAfterDays_Days", 30), (bool)Settings.GetValue(XMLSECTION, "DelToRecycleBin", true));
          oBackupFiles.Dispose();
          oBackupFiles = null;
        }
      }
      catch(Exception e)
      {
        // Nothing. Diese Information ist unwichtig Informiere nur Log-Datei!!!
        Settings.GetValue(XMLSECTION, "DelFileAfterDays", false);
        Settings.GetValue(XMLSECTION, "DelFileAfterDays_Days", 30);
        Settings.GetValue(XMLSECTION, "DelToRecycleBin", true);
        // Failures here are only logged at Info level and do not stop startup.
        this._logger.Info("DelBackupFiles", e);
      }
    }

    private void DataTrafo()
    {
      string sVersion = null;
      Process oProcess = null;
      ProcessStartInfo startInfo = null;
      try
      {
        // Without the converter next to the executable, nothing is done.
        if (false == File.Exists(Application.StartupPath + '\\' + TRAFOEXE))
          return;
        // Reads the stored Version straight from the file, because PreLoad calls this before
        // Settings.Config; a missing entry counts as 2.0.0.0.
        sVersion = (string) Settings.GetValue(this.ConfigPath, CONFIGFILE, XMLSECTION, "Version", "2.0.0.0" );
        if( false == sVersion.Equals(Application.ProductVersion))
        {
          startInfo = new ProcessStartInfo();
          startInfo.FileName = TRAFOEXE;
          startInfo.WorkingDirectory = Application.StartupPath;
          startInfo.Arguments = "\"" + Application.ProductName + "\" " + Application.ProductVersion + " " + sVersion;
          oProcess = Process.Start(startInfo);
          if (null == oProcess)
            return;
          // Startup waits for the converter to finish so later steps load the converted data; any
          // error in this method is swallowed.
          oProcess.WaitForExit();
        }
      }
      catch
      {
      }
      finally
      {
        oProcess = null;
      }
    }
  }
}
