/*
 * Runs the updater: Main builds a Controller from the command line, and Start shows a tray icon,
 * opens the main window on its own STA thread unless silent mode is set, connects, fetches the
 * online version and compares it. A newer version leads to a download on a separate thread, then
 * to saving the file and running the setup. The window drives later steps through its events
 * (ReConnect, StartDownload, StartSetup, Exit), and the Controller reports back through Connected,
 * SaveError and SaveSuccessfully. In silent mode no window exists, so each step calls the next one
 * directly.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.ComponentModel;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Application = System.Windows.Forms.Application;
using Trace = System.Diagnostics.Trace;

namespace Evrefen.Update {
    [Serializable]
    public class Controller : MarshalByRefObject {
        #region Lognamen
        /// <summary>
        /// Log file name, used both for logging and by ShowLogFile, which opens it from the
        /// settings path.
        /// </summary>
        private String PROTOKOLLFILE = "protokoll.txt";
        #endregion

        #region XMLSektionen
        /// <summary>
        /// Section under which every updater key (silentmodus, autodownload, autoinstall, savepath)
        /// is read from and written to the settings.
        /// </summary>
        internal String XMLSECTION = "Update";
        #endregion

        #region Eigenschaften
        private LogConfig _config;
        private Log _logger;
        private UpdaterNotifyIcon _updaterNotifyIcon;

        private Forms.FormMain _formmain;
        private DownloadThread _downloadthread;
        private Online.Connect _connect;
        private Online.OnlineVersion _onlinever;
        private FileFunctions _filefunctions;
        private CompareVersions _compareversions;

        private Thread _formmainthread;
        private Thread _dlthread;

        private String _calledprogramname;
        private String _calledprogramversion;

        private Boolean _formmain_loaded = false;
            
        private String _savepath;
        private String _downloadfilename;
        private String _downloadurl;
        private Int64 _downloadfilesize;
        private String _onlinefileversion;
            
        /// <summary>
        /// Set by Exit. Start checks it between the connect and version steps and stops once the
        /// window has closed.
        /// </summary>
        private Boolean _closing = false;
        #endregion

        #region Ereignisdeklarationen
        /// <summary>
        /// These three events get handlers only in the oFormMain getter, so they stay null in
        /// silent mode and are raised only when a window exists.
        /// </summary>
        internal event SaveErrorHandler SaveError;
        internal event SaveSuccessfullyHandler SaveSuccessfully;
        internal event ConnectedHandler Connected;
        #endregion

        #region Konstruktoren
        public Controller(ref String[] args) {
            _config = new LogConfig();
            // Arguments are read before LogManager.Config, so a loglevel argument changes the
            // level the logger starts with.
            _config.LogPath = Settings.UpdateSettings.SettingsPath;
            _config.LogFile = PROTOKOLLFILE;
            _config.ExceptionChecker = new LogManagerExceptionChecker();
            ReadHandleParam(ref args);
            LogManager.Config(_config);
            _logger = LogManager.GetLogger(typeof(Controller));

            // Read after ReadHandleParam, so a lang argument decides this thread's culture.
            Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;
            Thread.CurrentThread.Name = "Updater-Controller";
        }
        #endregion

        #region Attribute
        internal String CalledProgramName {
            get { return _calledprogramname; }
            set { _calledprogramname = value; }
        }

        internal String CalledProgramVersion {
            get { return _calledprogramversion; }
            set { _calledprogramversion = value; }
        }

        private Forms.FormMain oFormMain {
            get {
                // Created on first access and never in silent mode, where it returns null. Inside
                // this block _formmain is already set, so the nested oFormMain reads return it
                // instead of building a second form.
                if (_formmain == null && SilentModus == false) {
                    _formmain = new Forms.FormMain(this);
                    _formmain.Exit += new ExitHandler(this.Exit);
                    _formmain.ReConnect += new ReConnectHandler(this.Start);
                    _formmain.StartDownload += new StartDownloadHandler(this.StartDownload);
                    _formmain.StartSetup += new StartSetupHandler(this.StartSetup);
                    _formmain.ShowLogFile += new ShowLogFileHandler(this.ShowLogFile);
                    Connected += new ConnectedHandler(oFormMain.Connected);
                    SaveError += new SaveErrorHandler(oFormMain.SaveError);
                    SaveSuccessfully += new SaveSuccessfullyHandler(oFormMain.SaveSuccessfully);
                }
                return _formmain;
            }
            set { _formmain = value; }
        }

        private UpdaterNotifyIcon oUpdaterNotifyIcon {
            get {
                if (_updaterNotifyIcon == null) {
                    _updaterNotifyIcon = new UpdaterNotifyIcon();
                }
                return _updaterNotifyIcon;
            }
        }

        private Online.Connect oConnect {
            get {
                if (_connect == null) {
                    _connect = new Update.Online.Connect(this);
                }
                return _connect;
            }
        }

        private DownloadThread oDownloadThread {
            get {
                if (_downloadthread == null) {
                    // DownloadURL is read only when the instance is first built; a later change to
                    // it does not reach this instance.
                    _downloadthread = new DownloadThread(DownloadURL);
                    _downloadthread.CompleteCallback += new DownloadCompleteHandler(this.DownloadComplete);
                    // Progress goes to the window only when one exists.
                    if (SilentModus == false) {
                        _downloadthread.ProgressCallback += new DownloadProgressHandler(oFormMain.DownloadProgess);
                    }
                }
                return _downloadthread;
            }
        }

        private FileFunctions oFileFunctions {
            get {
                if (_filefunctions == null) {
                    _filefunctions = new FileFunctions();
                }
                return _filefunctions;
            }
        }

        private CompareVersions oCompareVersions {
            get {
                if (_compareversions == null) {
                    _compareversions = new CompareVersions(this);
                }
                return _compareversions;
            }
        }

        private Boolean FormMainLoaded {
            get { return _formmain_loaded; }
            set { _formmain_loaded = value;}
        }

        private Boolean SilentModus {
            get {
                // Read from the settings on each access, not cached; false when the key is
                // missing.
                return (Boolean)Settings.UpdateSettings.GetValue(XMLSECTION, "silentmodus", false);
            }
        }
        internal Boolean AutoDownload {
            get {
                return (Boolean)Settings.UpdateSettings.GetValue(XMLSECTION, "autodownload", false);
            }
        }
        internal Boolean AutoInstall {
            get {
                return (Boolean)Settings.UpdateSettings.GetValue(XMLSECTION, "autoinstall", false);
            }
        }

        private Online.OnlineVersion oOnlineVersion {
            get {
                if ( _onlinever == null) {
                    _onlinever = new Update.Online.OnlineVersion(this);
                }
                return _onlinever;
            }
        }

        internal String SavePath {
            get {
            // Read from the settings once and cached; falls back to Computerinfo.TempPath. The
            // setter writes the new value back to the settings.
            if (_savepath == null)
            {
                _savepath = (String)Settings.UpdateSettings.GetValue(XMLSECTION, "savepath", Computerinfo.TempPath);
            }
                return _savepath;
            }
            set {
                _savepath = value;
                Settings.UpdateSettings.SetValue(XMLSECTION, "savepath", value);
            }
        }

        internal String DownloadFileName {
            get { return _downloadfilename; }
            set { _downloadfilename = value; }
        }
        internal String DownloadURL {
            get { return _downloadurl; }
            set { _downloadurl = value; }
        }
        internal String OnlineFileVersion {
            get { return _onlinefileversion; }
            set { _onlinefileversion = value; }
        }            
        internal Int64 DownloadFileSize {
            get { return _downloadfilesize; }
            set { _downloadfilesize = value; }
        }

        private Thread oDLThread {
            get { return _dlthread; }
            set { _dlthread = value; }
        }
        
        private Thread oFormMainThread {
            get { return _formmainthread; }
            set { _formmainthread = value; }
        }

        private Boolean Closing {
            get { return _closing; }
            set { _closing = value; }
        }
        #endregion

        #region Methoden
        [STAThread]
        public static void Main(String[] args) {
            Controller oController=null;
            try {
                Application.EnableVisualStyles();
                // With fewer than two arguments the updater exits without doing anything.
                if (args.Length < 2) {
                    return;
                }
                oController = new Controller(ref args);
                oController.Start();
            } catch (ObjectDisposedException oEx) {
                Trace.WriteLine(oEx.Message);
            } catch {
                MessageBox.Show(Language.GetString(10001), Language.GetString(10000), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        private void Start() {
            try {
                oUpdaterNotifyIcon.ShowNotifyIcon();
                // FormMainLoaded keeps a reconnect, which calls Start again from the window, from
                // opening a second window.
                if (SilentModus == false && FormMainLoaded == false) {
                    FormMainLoaded = true;
                    // The window runs its own message loop on an STA thread so this thread can
                    // keep connecting while the window stays responsive.
                    oFormMainThread = new Thread(new ThreadStart(ShowFormMain));
                    oFormMainThread.Name = "Updater-Fenster";
                    oFormMainThread.CurrentCulture = ApplicationCulture.GetAppCulture;
                    oFormMainThread.Priority = ThreadPriority.Normal;
                    oFormMainThread.SetApartmentState(ApartmentState.STA);
                    oFormMainThread.Start();
                    // The connection reports to the window: its thread first creates it with its handlers (oFormMain).
                    while (oFormMainThread.IsAlive && (_formmain == null || !_formmain.IsHandleCreated)) {
                        Thread.Sleep(50);
                    }
                }
                try {

                    // Closing is checked after each blocking step because the user may have closed
                    // the window meanwhile.
                    if (oConnect.StartConnection()) {
                        if (Closing == true) {
                            return;
                        }
                        // Raised only with a window, since the event has no handlers in silent
                        // mode.
                        if (SilentModus == false)
                            Connected(true);
                        oOnlineVersion.Get();
                        if (Closing == true) {
                            return;
                        }
                        if (oCompareVersions.IsNewer() == true) {
                            if (SilentModus == false) { 
                                oFormMain.NewerVersionYes();
                            } else {
                                StartDownload();
                            }
                        } else {
                            if (SilentModus == false) {
                                oFormMain.NewerVersionNo(); 
                            }
                            // Shown in silent mode too, before the updater exits.
                            MessageBox.Show(Language.GetString(10003), Language.GetString(10002), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Exit();
                        }
                    } else {
                        if (SilentModus == false)
                            Connected(false);
                        // A failed connection becomes a WebException for the handler below. Silent
                        // mode exits; with a window the updater stays open so the user can
                        // reconnect.
                        throw new WebException(Language.GetString(10004), WebExceptionStatus.ConnectFailure);
                    }
                } catch (WebException oEx) {
                    _logger.Warn("Start", oEx);
                    if (SilentModus) {
                        Exit();
                    }
                }
            } catch (ObjectDisposedException oEx) {
                Trace.WriteLine(oEx.Message);
            } catch (NullReferenceException oEx) {
                _logger.Debug("Start", oEx);
            } catch (Exception oEx) {
                _logger.Debug("Start", oEx);
                Exit();
            }
        }

        private void Exit() {
            try {
                Closing = true;
                oUpdaterNotifyIcon.CloseNotifyIcon();
                // Drops the window reference; the getter would build a new form if it were read
                // again.
                oFormMain = null;
                // Aborts a running download before the application loops end.
                if (oDLThread != null && oDLThread.ThreadState != System.Threading.ThreadState.Aborted) {
                    oDLThread.Abort();
                }    
                // ExitThread ends the loop of the calling thread, and Exit closes the loops on all
                // threads, including the form thread.
                Application.ExitThread();
                Application.Exit();
            } catch (Exception oEx) {
                // Checked because a failure can occur before the logger exists.
                if (_logger != null) {
                    _logger.Debug("Exit", oEx);
                }
            }
        }

        private void ShowFormMain() {
            ApplicationContext oContext=null;
            try {
                // oFormMain is read on this thread, so the form is created here and belongs to
                // this thread's message loop.
                oContext = new ApplicationContext(oFormMain);
                Application.Run(oContext);    
            } catch (ObjectDisposedException oEx) {
                Trace.WriteLine(oEx.Message);
            } catch (Exception oEx) {
                _logger.Info("ShowFormMain", oEx);
            }
        }

        /// <summary>
        /// Handler with the RunWorkerCompleted signature; it opens the window only when the work
        /// finished without error or cancellation.
        /// </summary>
        private void ShowFormMain(object sender, RunWorkerCompletedEventArgs e) {
            ApplicationContext contex = null;
            try {
                if (e.Error != null || e.Cancelled == true) {
                    return;
                }
                contex = new ApplicationContext(oFormMain);
                Application.Run(contex);
           } catch (Exception oEx) {
                _logger.Info("ShowFormMain2", oEx);
            }
        }

        /// <summary>Liest die Argumente</summary>
        /// <param name="args">String[]-Array</param>
        /// <code>
        /// Programm:xxx Programname
        /// Programversion:xxx Programmversion
        /// </code>
        private void ReadHandleParam(ref String[] args) {
            try {
                String[] arrStr = new String[args.Length];
                // Each argument is matched by substring, ignoring case, and its value is the part
                // after '='. For example, "programm=Foo" sets CalledProgramName to "Foo". An
                // argument without '=' throws at arrStr[1], and the empty catch then skips all
                // remaining arguments.
                for (Byte i = 0; i < args.Length; i++) {
                    if (args[i].ToLower().IndexOf("programm") != -1) {
                        arrStr = args[i].Split('=');
                        CalledProgramName = arrStr[1];
                    }
                    if (args[i].ToLower().IndexOf("version") != -1) {
                        arrStr = args[i].Split('=');
                        CalledProgramVersion = arrStr[1];
                    }
                    if (args[i].ToLower().IndexOf("loglevel") != -1) {
                        arrStr = args[i].Split('=');
                        if (arrStr[1].ToLower() == "warn") {
                            _config.SetLogLevel(Level.WARN);
                        } else if (arrStr[1].ToLower() == "error") {
                            _config.SetLogLevel(Level.ERROR);
                        } else if (arrStr[1].ToLower() == "fatal") {
                            _config.SetLogLevel(Level.FATAL);
                        } else if (arrStr[1].ToLower() == "info") {
                            _config.SetLogLevel(Level.INFO);
                        } else if (arrStr[1].ToLower() == "debug") {
                            _config.SetLogLevel(Level.DEBUG);
                        } else {
                            _config.SetLogLevel(Level.WARN);
                        }
                    }
                    if (args[i].ToLower().IndexOf("lang") != -1) {
                        arrStr = args[i].Split('=');
                        // Sets the application culture that the constructor and new threads read
                        // afterwards.
                        ApplicationCulture.SetAppCulture(arrStr[1]);
                    }
                }
            } catch {
            }
        }

        private void StartDownload() {
            try {
                // Each call starts a new thread but reuses the same DownloadThread instance. When
                // the download finishes, that instance calls DownloadComplete.
                oDLThread= new Thread(new ThreadStart(oDownloadThread.Download));
                oDLThread.Priority = ThreadPriority.Normal;
                oDLThread.CurrentCulture = ApplicationCulture.GetAppCulture;
                oDLThread.Name = "Download Thread";
                oDLThread.SetApartmentState(ApartmentState.STA);
                oDLThread.Start();
            } catch (Exception oEx) {
                _logger.Warn("Download", oEx);
            }
        }

        private void StartSetup() {
            Processing oProcess=null;
            try {
                // The "$" placeholder in the message is replaced by the calling program's name.
                MessageBox.Show(Language.GetString(10036).Replace("$",CalledProgramName), Language.GetString(10002), MessageBoxButtons.OK, MessageBoxIcon.Information);    
                oProcess = new Processing();
                // Runs the saved file from SavePath with the "/silent" argument, then ends the
                // updater.
                Processing.ProgramStart(DownloadFileName, SavePath, "/silent");
                oProcess = null;
                Exit(); 
            } catch (Exception oEx) {
                _logger.Info("StartSetup", oEx);
            }
        }

        internal void DownloadComplete(Byte[] dataDownloaded) {
            try {
                // With a window, success or failure is reported to it, and the user starts the
                // setup from there. Without a window, success leads straight to StartSetup.
                if (oFileFunctions.WriteBinaryFile(SavePath, DownloadFileName, dataDownloaded, true) == true) {
                    if (FormMainLoaded == true) {
                        SaveSuccessfully();
                    } else {
                        StartSetup();
                    }
                } else {
                    if (FormMainLoaded == true) {
                        SaveError();
                    } else {
                        // In silent mode a failed write ends here; the catch below logs it
                        // together with the downloaded byte count.
                        throw new System.IO.FileLoadException(Language.GetString(10005)+CalledProgramName+Language.GetString(10006), SavePath + DownloadFileName);
                    }
                }
            } catch (Exception oEx) {
                _logger.Error("Downloadgröße: " + dataDownloaded.Length.ToString(), oEx);
            }
        }

        private void ShowLogFile() {
            Processing oProcess=null;
            try {
                oProcess = new Processing();
                // Opens the log file from the settings path, the same file and folder the
                // constructor set up for logging.
                Processing.ProgramStart(PROTOKOLLFILE, Settings.UpdateSettings.SettingsPath);
            } catch (Exception oEx) {
                _logger.Error("ShowLogFile", oEx);
            }
        }
        #endregion
    }
}
