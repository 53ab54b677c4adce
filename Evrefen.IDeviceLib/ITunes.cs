/*
 * Works out whether Apple Mobile Device Support, iTunes and QuickTime are present on a Windows
 * machine and where their files are, and keeps the result in one shared ITunes instance.
 * GetInstance builds that instance once, under a lock. Registry searches under the uninstall key
 * raise RegistrySearch_RegistryKeyFound, which fills in paths and flags. Fixed folders are then
 * probed for iTunesMobileDevice.dll and iTunes.exe, falling back as far as the application's
 * startup folder. SetEnvironmentVariableForiTunes then extends PATH, and the QuickTime folder is
 * read last. The file also defines a packed struct for native device notification data and event
 * args copied from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;


namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Descripes infos and component file of an iTunes installation
    /// </summary>
    public class ITunes
    {
        #region Constants

        /// <summary>
        /// Name of the Apple Mobile Device Service
        /// </summary>
        public const string MOBILEDEVICE_X64_SERVICENAME = "Apple Mobile Device Service";

        /// <summary>
        /// Name of the Apple Mobile Device Service
        /// </summary>
        public const string MOBILEDEVICE_X86_SERVICENAME = "Apple Mobile Device";

        /// <summary>
        /// Filename of the Apple MobileDevice.dll
        /// </summary>
        public const string MOBILEDEVICE_DLL = "iTunesMobileDevice.dll";

        /// <summary>
        /// Service file name for the newer versions of iTunes (version newer 9.2) which use a service/client concept instead of driectly calling MobileDevice.dll
        /// </summary>
        public const string MOBILEDEVICE_SERVICE_EXE = "AppleMobileDeviceService.exe";

        /// <summary>
        /// Filename of the Apple CoreFoundation.dll
        /// </summary>
        internal const string CORE_FOUNDATION = "CoreFoundation.dll";

        /// <summary>
        /// Filename of the Quicktime QTOControl.dll
        /// </summary>
        public const string QUICKTIME_DLL = "QTOControl.dll";

        /// <summary>
        /// X86 Path of the Apple MobileDevice.dll or AppleMobileDeviceService.exe files
        /// </summary>
        private const string X86MobileDevicePath = @"%CommonProgramFiles(x86)%\Apple\Mobile Device Support";

        /// <summary>
        /// X64 Path of the Apple MobileDevice.dll or AppleMobileDeviceService.exe files
        /// </summary>
        private const string X64MobileDevicePath = @"%CommonProgramFiles%\Apple\Mobile Device Support";

        /// <summary>
        /// X86 Path of the Apple Application Support
        /// </summary>
        private const string X86ApplicationSupportPath = @"%CommonProgramFiles(x86)%\Apple\Apple Application Support";

        /// <summary>
        /// X64 Path of the Apple Application Support
        /// </summary>
        private const string X64ApplicationSupportPath = @"%CommonProgramFiles%\Apple\Apple Application Support";

        #endregion Constants

        #region Private Static Fields

        /// <summary>
        /// Guards the one-time build in GetInstance, including the lazy creation of _regFunc.
        /// _iTunes is assigned before the registry searches start because the static event handler
        /// writes straight into it. _isInitialized is volatile and is set only after all detection
        /// has run, so the unlocked fast path only returns an instance whose build has finished.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// For read registry infos
        /// </summary>
        private static RegistryFunctions _regFunc = null;

        /// <summary>
        /// The singleton reference of the ITunes class
        /// </summary>
        private static ITunes _iTunes = null;

        /// <summary>
        /// Set once the singleton reference is completely built
        /// </summary>
        private static volatile bool _isInitialized = false;

        #endregion Private Static Fields

        #region Public Properties

        /// <summary>
        /// Structure of an iTunesMobileDevice.dll or AppleMobileDeviceService.exe file
        /// </summary>
        public FileInfoSpecial MobileFileInfo
        {
            // Null until iTunesMobileDevice.dll is found in one of the probed folders; it then
            // describes that dll, including its product version.
            get;
            private set;
        }

        /// <summary>
        /// The path of the support for mobiles
        /// </summary>
        public string MobileSupportInstallPath
        {
            // Can hold a registry InstallLocation, the application's startup folder on 64-bit
            // Windows (set by the registry handler), the Apple\Mobile Device Support folder under
            // common program files with a trailing backslash, or the startup folder plus a
            // backslash when GetInstance falls back to it.
            get;
            private set;
        }

        /// <summary>
        /// Indicator that the iPhone support is installed
        /// </summary>
        public bool IsMobileSupportInstalled
        {
            // The registry handler sets this to true as soon as an uninstall value mentions Apple
            // Mobile Device Support, before any file is checked. SetMobileDeviceComponent clears
            // it and sets it again only when the dll exists.
            get;
            private set;
        }

        /// <summary>
        /// Structure of an iTunes.exe file
        /// </summary>
        public FileInfoSpecial ITunesFileInfo
        {
            // Null when iTunes.exe was not found; DefaultMobileDeviceSupportPath checks for that
            // before reading the version numbers.
            get;
            private set;
        }

        /// <summary>
        /// The path of the installed iTunes
        /// </summary>
        public string ITunesInstallPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Full path to iTunes.exe
        /// </summary>
        public string ITunesExecutable
        {
            // Full path of iTunes.exe, set only when that file exists on disk.
            get;
            private set;
        }

        /// <summary>
        /// Path to the Lockdown files (ID keys)
        /// </summary>
        public string LockdownPath
        {
            // Built from the common application data folder, not from the iTunes folder. It is set
            // only when iTunes.exe was found and is null otherwise.
            get;
            private set;
        }

        /// <summary>
        /// Indicator that ITunes is installed
        /// </summary>
        public bool IsITunesInstalled
        {
            // Can become true through the uninstall search, the Installer\Folders values or the
            // App Paths key, and again when iTunes.exe is found on disk.
            get;
            private set;
        }

        /// <summary>
        /// Uninstall String for iTunes
        /// </summary>
        public string ITunesUninstallString
        {
            // Copied from the UninstallString value of an uninstall entry whose value text starts
            // with iTunes. When several entries match, the last one read wins.
            get;
            private set;
        }

        /// <summary>
        /// Modify Path for iTunes
        /// </summary>
        public string ITunesModifyPath
        {
            // Copied from the ModifyPath value of the matching iTunes uninstall entry; null when
            // none was found.
            get;
            private set;
        }

        /// <summary>
        /// Uninstall String for Apple Mobile Device
        /// </summary>
        public string MobileDeviceUninstallString
        {
            // Copied from the UninstallString of an uninstall entry mentioning Apple Mobile Device
            // Support. Later hits overwrite earlier ones.
            get;
            private set;
        }

        /// <summary>
        /// Modify Path for Apple Mobile Device
        /// </summary>
        public string MobileDeviceModifyPath
        {
            // Copied from the ModifyPath of the matching Apple Mobile Device Support uninstall
            // entry; null when none was found.
            get;
            private set;
        }

        /// <summary>
        /// Default path to Apple Mobile Device Suport Installation
        /// </summary>
        public string DefaultMobileDeviceSupportPath
        {
            get
            {
                // On 64-bit Windows the (x86) common files folder is chosen; on 32-bit Windows the
                // plain one.
                string defaultPath = Windows.Is64Bit ? X86MobileDevicePath : X64MobileDevicePath;

                // The \bin suffix is added only when both version tests hold. Version 9.0 gives
                // major 9 and minor 0, so \bin is added. Versions 9.2 and 8.2 both fail the minor
                // test and get no suffix. With no iTunes.exe found there is no suffix either.
                if (this.ITunesFileInfo != null && this.ITunesFileInfo.ReadProductMajorInfo <= 9 && this.ITunesFileInfo.ReadProductMinorInfo < 1)
                {
                    return Environment.ExpandEnvironmentVariables(defaultPath + @"\bin");
                }

                return Environment.ExpandEnvironmentVariables(defaultPath);
            }
        }

        /// <summary>
        /// Default path to Apple Application Support
        /// </summary>
        public string DefaultAppleApplicationSupportPath
        {
            get
            {
                // Uses the same architecture rule as the mobile path. Because the environment
                // variables are expanded, the result is an absolute folder path.
                return Environment.ExpandEnvironmentVariables(Windows.Is64Bit ? X86ApplicationSupportPath : X64ApplicationSupportPath);
            }
        }

        /// <summary>
        /// Path of the Quicktime installation
        /// </summary>
        public string QuicktimeInstallPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicator that the Quicktime is installed
        /// </summary>
        public bool IsQuicktimeInstalled
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the name of the service for Windows XP, Vista, 7, 8 x86
        /// </summary>
        public static string MobileDeviceServiceName
        {
            get
            {
                // The service name depends only on the Windows architecture, not on the installed
                // iTunes version.
                if (Windows.Is64Bit == false)
                {
                    return ITunes.MOBILEDEVICE_X86_SERVICENAME;
                }
                else
                {
                    return ITunes.MOBILEDEVICE_X64_SERVICENAME;
                }
            }
        }

        #endregion public Properties

        #region Public Static Methods

        /// <summary>
        /// Gets an 'ITunes' instance based on search constraints
        /// </summary>
        /// <returns></returns>
        public static ITunes GetInstance()
        {
            // This check is outside the lock and passes only once the instance is fully built.
            // The check inside the lock keeps later callers from building it again.
            if (_isInitialized)
            {
                return _iTunes;
            }

            lock (_lockObject)
            {
                if (_isInitialized)
                {
                    return _iTunes;
                }

                // _regFunc is shared static state; it is created here, inside the lock, during the
                // first build.
                if (_regFunc == null)
                {
                    _regFunc = new RegistryFunctions();
                }

                // Must be assigned before the searches start, because
                // RegistrySearch_RegistryKeyFound is static and writes everything it finds into
                // _iTunes.
                _iTunes = new ITunes();

                try
                {
                    // The first search looks for the exact phrase of the 32-bit service name below
                    // the HKLM uninstall key, ignoring case. The handler receives every hit and
                    // decides for itself whether the hit belongs to Mobile Device Support or to
                    // iTunes.
                    SearchParams searchPara = new SearchParams()
                    {
                        CaseSensitiv = false,
                        MainKeys = new RegistryKey[] { Registry.LocalMachine },
                        StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
                        SearchWord = ITunes.MOBILEDEVICE_X86_SERVICENAME,
                        Phrase = true
                    };

                    SearchAPI regSearch = new SearchAPI(true);
                    // The handler stays attached for both searches, so hits from the second search
                    // also pass through its Mobile Device Support branch.
                    regSearch.RegistryKeyFound += new EventHandler<EventArgs<RegKey>>(RegistrySearch_RegistryKeyFound);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device ->");
                    regSearch.Start(searchPara);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device <-");

                    // The second search reuses the same parameters but looks for the word iTunes
                    // with Phrase off. The handler then accepts only values that start with
                    // iTunes.
                    searchPara.SearchWord = "iTunes";
                    searchPara.Phrase = false;
                    searchPara.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes ->");
                    regSearch.Start(searchPara);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes <-");

                    // Fallback when no uninstall entry started with iTunes. Every value under
                    // Installer\Folders whose text ends with iTunes\ is taken as the install
                    // folder, so with several matches the last one enumerated is kept.
                    if (_iTunes.IsITunesInstalled == false)
                    {
                        /* Older iTunes version */
                        searchPara.SearchWord = "iTunes";
                        searchPara.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Installer\Folders";
                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Installer\\Folders ->");

                        RegKeyList keyList2;
                        // Reads the values directly below Installer\Folders in HKLM. The value
                        // text, not the value name, is compared.
                        keyList2 = _regFunc.GetRegistryValues(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Installer\Folders", false, false);
                        if (keyList2 != null)
                        {
                            foreach (RegKey regKey in keyList2)
                            {
                                if (regKey.KeyValue != null)
                                {
                                    if (regKey.KeyValue.ToString().EndsWith("iTunes\\"))
                                    {
                                        _iTunes.IsITunesInstalled = true;
                                        // The stored folder keeps its trailing backslash, for
                                        // example C:\Program Files\iTunes\, and Path.Combine below
                                        // accepts it as it is.
                                        _iTunes.ITunesInstallPath = regKey.KeyValue.ToString();
                                    }
                                }
                            }
                        }

                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Installer\\Folders <-");
                    }

                    if (_iTunes.IsITunesInstalled == false)
                    {
                        /* Still not found: Last way -> seek in App paths */
                        searchPara.SearchWord = "iTunes";
                        searchPara.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\iTunes.exe";
                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for App Paths\\iTunes.exe ->");

                        // Last registry fallback: the unnamed default value of the App Paths entry
                        // is read as the path of the executable, and only its folder is kept. For
                        // example, C:\Program Files\iTunes\iTunes.exe yields C:\Program
                        // Files\iTunes.
                        var keyValue = _regFunc.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\App Paths\iTunes.exe", string.Empty);
                        if (keyValue != null)
                        {
                            _iTunes.IsITunesInstalled = true;
                            _iTunes.ITunesInstallPath = Path.GetDirectoryName(keyValue.ToString());
                        }

                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for App Paths\\iTunes.exe <-");
                    }
                    #region Mobile Device Support

                    // From here on, the registry results are only hints. The dll location is
                    // verified on disk in up to three steps.
                    if (!_iTunes.IsMobileSupportInstalled)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, @"Apple Mobile Device Support Installation in Registry not found");
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Installation from Registry: {0}", _iTunes.MobileSupportInstallPath);

                    // Part one detect path                
                    var path = _iTunes.IsMobileSupportInstalled == true && !_iTunes.MobileSupportInstallPath.IsNullOrTrimmedEmpty() ? _iTunes.MobileSupportInstallPath : Path.Combine(GetCommonProgramFilesFolderPath(), @"Apple\Mobile Device Support\");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 1): {0}", path);
                    var mobileDeviceDLL = Path.Combine(path, ITunes.MOBILEDEVICE_DLL);

                    // Part two detect path
                    if (!File.Exists(mobileDeviceDLL))
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, "{0} not found on Part 1", mobileDeviceDLL);

                        var partTwoSuccessful = false;
                        // Step two runs only when the registry had an entry, because otherwise
                        // step one has already tried the common program files folder.
                        if (_iTunes.IsMobileSupportInstalled)
                        {
                            path = Path.Combine(GetCommonProgramFilesFolderPath(), @"Apple\Mobile Device Support\");
                            Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 2): {0}", path);
                            mobileDeviceDLL = Path.Combine(path, ITunes.MOBILEDEVICE_DLL);

                            // Part three detect path
                            if (!File.Exists(mobileDeviceDLL))
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, "{0} not found on Part 2", mobileDeviceDLL);
                            }
                            else
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 2");
                                partTwoSuccessful = true;
                            }
                        }


                        // Step three falls back to the application's startup folder. path is
                        // switched there even when the dll is missing there too, but in that case
                        // nothing is stored.
                        if (partTwoSuccessful == false)
                        {
                            // if not found, failover to devicelib version
                            mobileDeviceDLL = Path.Combine(Application.StartupPath, ITunes.MOBILEDEVICE_DLL);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 3): {0}", mobileDeviceDLL);

                            // Application.StartupPath has no trailing backslash, so one is added
                            // to keep path in the same form as the other candidates.
                            path = Application.StartupPath + @"\";

                            if (!File.Exists(mobileDeviceDLL))
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, "{0} not found on Part 3", mobileDeviceDLL);
                            }
                            else
                            {
                                Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 3");
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 1");
                    }

                    // found
                    if (File.Exists(mobileDeviceDLL))
                    {
                        _iTunes.IsMobileSupportInstalled = true;
                        _iTunes.MobileSupportInstallPath = path;
                        _iTunes.MobileFileInfo = new FileInfoSpecial(mobileDeviceDLL);

                        // Repeats the directory and dll checks on the same path. Since the dll was
                        // just found there, it ends with IsMobileSupportInstalled true and the
                        // same path and file info.
                        _iTunes.SetMobileDeviceComponent(path);

                        Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}", _iTunes.MobileFileInfo.ReadProductVersion);
                    }

                    #endregion Mobile Device Support

                    #region iTunes

                    if (!_iTunes.IsITunesInstalled)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, @"iTunes Installation in Registry not found");
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Installation from Registry: {0}", _iTunes.ITunesInstallPath);

                    // Part one detect path                
                    path = _iTunes.IsITunesInstalled == true && !String.IsNullOrWhiteSpace(_iTunes.ITunesInstallPath) ? _iTunes.ITunesInstallPath : (Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\iTunes\");
                    Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 1): {0}", path);
                    var iTunesExe = Path.Combine(path, @"iTunes.exe");

                    // Part two detect path
                    if (!File.Exists(iTunesExe) && _iTunes.IsITunesInstalled)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe in Part 1 Path not found");
                        path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\iTunes\";
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 2): {0}", path);
                        iTunesExe = Path.Combine(path, @"iTunes.exe");

                        // Part three detect path
                        if (!File.Exists(iTunesExe))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe in Part 2 Path not found");
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe found on Part 2");
                        }
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe found on Part 1");
                    }

                    // found
                    if (File.Exists(iTunesExe))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe found in '{0}'", iTunesExe);
                        _iTunes.IsITunesInstalled = true;
                        _iTunes.ITunesInstallPath = iTunesExe;
                        _iTunes.ITunesFileInfo = new FileInfoSpecial(iTunesExe);
                        _iTunes.ITunesExecutable = iTunesExe;

                        _iTunes.LockdownPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Apple", "Lockdown");
                        Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}", _iTunes.ITunesFileInfo.ReadProductVersion);
                    }
                    else
                    {
                        // When iTunes.exe is missing, IsITunesInstalled keeps its registry result,
                        // while ITunesExecutable, ITunesFileInfo and LockdownPath stay null.
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes.exe not found in '{0}'", iTunesExe);
                    }

                    // Setze nun die iTunes Environment Variable(n)
                    _iTunes.SetEnvironmentVariableForiTunes();

                    #endregion

                    #region Quicktime

                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Quicktime ->");
                    // The Wow6432Node key is tried first; the native key is tried only when
                    // InstallDir is missing there.
                    string qtPath = @"Software\Wow6432Node\Apple Computer, Inc.\Quicktime";
                           var keyQT = _regFunc.GetRegistryValue(Registry.LocalMachine, qtPath, "InstallDir");
                    
                    if (keyQT == null)
                    {
                        qtPath = @"Software\Apple Computer, Inc.\Quicktime";
                        keyQT = _regFunc.GetRegistryValue(Registry.LocalMachine, qtPath, "InstallDir");
                    }

                    if (keyQT != null)
                    {
                        // InstallDir is taken as a folder, and QTOControl.dll must exist directly
                        // inside it before QuickTime counts as installed.
                        string qtControlPath = System.IO.Path.Combine(keyQT.ToString(), QUICKTIME_DLL);
                        if (File.Exists(qtControlPath))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Quicktime install path found in: '{0}'", qtControlPath);
                            _iTunes.IsQuicktimeInstalled = true;
                            _iTunes.QuicktimeInstallPath = keyQT.ToString();
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Quicktime control path not found: '{0}'", qtControlPath);
                        }
                    }
                    else
                    {
                        // When both lookups failed, qtPath names the last key tried, which is the
                        // native one.
                        Trace.WriteLine(null, TraceLevel.Verbose, "Quicktime in registry under path '{0}' not found", qtPath);
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Quicktime <-");

                    #endregion
                }
                catch (Exception ex)
                {
                    // Any exception ends detection early; the instance keeps the properties set up
                    // to that point.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }

                // Set even after an exception, so a failed detection is not retried and later
                // calls get the partial instance.
                _isInitialized = true;
            }

            return _iTunes;
        }

        #endregion Public Static Methods

        #region Public Methods

        /// <summary>
        /// Overrides Apple Mobile Device informations based on the given support path
        /// </summary>
        /// <param name="mobileSupportPath"></param>
        public void SetMobileDeviceComponent(string mobileSupportPath)
        {
            // Lets callers point the instance at another support folder. The flag is cleared
            // first, so a blank path, a missing directory or a missing dll leaves
            // IsMobileSupportInstalled false, while MobileSupportInstallPath and MobileFileInfo
            // keep their earlier values.
            Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent ->");
            Trace.WriteLine(null, TraceLevel.Verbose, "Argument: {0}", mobileSupportPath);
            this.IsMobileSupportInstalled = false;

            if (mobileSupportPath.IsNullOrTrimmedEmpty() || Directory.Exists(mobileSupportPath) == false)
                return;

            var completePath = Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL);
            Trace.WriteLine(null, TraceLevel.Verbose, "Mobile device dll path: {0}", completePath);
            if (File.Exists(Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL)) == false)
                return;

            Trace.WriteLine(null, TraceLevel.Verbose, "Set properties");
            // Path and flag are stored only after both the directory and the dll inside it have
            // been confirmed.
            this.MobileSupportInstallPath = mobileSupportPath;
            this.IsMobileSupportInstalled = true;
        
            Trace.WriteLine(null, TraceLevel.Verbose, "Set MobileFileInfo property");
            this.MobileFileInfo = new FileInfoSpecial(Path.Combine(mobileSupportPath, ITunes.MOBILEDEVICE_DLL));
            
            Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent <-");
        }

        /// <summary>
        /// This search is only to get the paths from RegistryEntries
        /// </summary>
        private static void RegistrySearch_RegistryKeyFound(object sender, EventArgs<RegKey> e)
        {
            #region MobileDevice Support

            // Hits are matched on their value text. Any value containing Apple Mobile Device
            // Support, ignoring case, marks support as installed, and then all values of that same
            // subkey are read.
            if (e.Value.KeyValue != null && e.Value.KeyValue.ToString().IndexOf(@"Apple Mobile Device Support", 0, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                _iTunes.IsMobileSupportInstalled = true;
                // Uses the static RegistryAPI helper rather than _regFunc, rereading the hit's own
                // main key and subkey.
                RegKeyList keyList = RegistryAPI.GetRegistryValues(RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey), e.Value.SubKey);
                if (keyList != null)
                {
                    foreach (RegKey regKey in keyList)
                    {
                        if (regKey.KeyName != null && regKey.KeyValue != null)
                        {
                            if (regKey.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
                            {
                                _iTunes.MobileSupportInstallPath = regKey.KeyValue.ToString();
                                // On 64-bit Windows a found InstallLocation is replaced by the
                                // application's startup folder.
                                if (Windows.Is64Bit && _iTunes.MobileSupportInstallPath != null)
                                {
                                    _iTunes.MobileSupportInstallPath = Application.StartupPath;
                                }
                            }

                            if (regKey.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
                            {
                                _iTunes.MobileDeviceModifyPath = regKey.KeyValue.ToString();
                            }

                            if (regKey.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
                            {
                                _iTunes.MobileDeviceUninstallString = regKey.KeyValue.ToString();
                            }
                        }
                    }
                }
            }

            #endregion MobileDevice Support

            #region iTunes

            // A value that starts with iTunes marks iTunes as installed. For example, a display
            // name iTunes matches, while a text that only contains iTunes further in does not.
            if (e.Value.KeyValue != null && e.Value.KeyValue.ToString().StartsWith("iTunes", StringComparison.InvariantCultureIgnoreCase))
            {
                _iTunes.IsITunesInstalled = true;
                RegKeyList keyList = RegistryAPI.GetRegistryValues(RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey), e.Value.SubKey);
                if (keyList != null)
                {
                    foreach (RegKey regKey in keyList)
                    {
                        if (regKey.KeyName != null && regKey.KeyValue != null)
                        {
                            if (regKey.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
                            {
                                _iTunes.ITunesModifyPath = regKey.KeyValue.ToString();
                            }

                            if (regKey.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
                            {
                                _iTunes.ITunesUninstallString = regKey.KeyValue.ToString();
                            }

                            if (regKey.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // This InstallLocation feeds step one of the iTunes.exe probe in
                                // GetInstance.
                                _iTunes.ITunesInstallPath = regKey.KeyValue.ToString();
                            }
                        }
                    }
                }
            }

            #endregion iTunes
        }

        /// <summary>
        /// Configures environment settings
        /// </summary>
        public void SetEnvironmentVariableForiTunes()
        {
            // Falls back to DefaultMobileDeviceSupportPath only when the property is null.
            var mobilePath = this.MobileSupportInstallPath ?? this.DefaultMobileDeviceSupportPath;
            Trace.WriteLine(null, TraceLevel.Verbose, "Current Machine 'path' Environment Variables: {0}", Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine));
            Trace.WriteLine(null, TraceLevel.Verbose, "Current User 'path' Environment Variables: {0}", Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.User));
            Trace.WriteLine(null, TraceLevel.Verbose, "Current Process 'path' Environment Variables: {0}", Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process));
            

            Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes ->");
            // The directory checks only feed the trace; a folder that does not exist is still
            // added to PATH below.
            Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(mobilePath, Directory.Exists(mobilePath) ? null : @"not "));

            var appleAppSupport = this.DefaultAppleApplicationSupportPath;
            Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(appleAppSupport, Directory.Exists(appleAppSupport) ? null : @"not "));


            // Only the machine-level PATH is edited here and possibly written back; the process
            // PATH is handled separately at the end.
            var envVarPath = Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine);
            var anythingChanged = false;

            #region Apple Mobile Device

            // The mobile folder is appended unless it lies under the startup folder or already
            // appears, ignoring case, followed by ; or \; or at the very end with or without a
            // trailing backslash. For example, with mobilePath C:\Apple\MDS, the PATH
            // C:\A;C:\Apple\MDS\;C:\B matches the \; test and nothing is added. A null PATH always
            // takes this branch.
            if (envVarPath == null || 
                (!mobilePath.StartsWith(Application.StartupPath) 
                && envVarPath.IndexOf(mobilePath + ";", StringComparison.InvariantCultureIgnoreCase) == -1 
                && envVarPath.IndexOf(mobilePath + @"\;", StringComparison.InvariantCultureIgnoreCase) == -1
                && !envVarPath.EndsWith(mobilePath, StringComparison.InvariantCultureIgnoreCase) 
                && !envVarPath.EndsWith(mobilePath + @"\", StringComparison.InvariantCultureIgnoreCase)))
            {
                // With a null PATH no separator is added, and concatenating null with a string
                // gives just mobilePath.
                if (envVarPath != null && envVarPath.EndsWith(";") == false)
                {
                    envVarPath = envVarPath + ";";
                }
                envVarPath = envVarPath + mobilePath;
                anythingChanged = true;
                Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir set");
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir exists or IDM mobile device dll used");
            }

            #endregion Apple Mobile Device

            #region Apple Application Support

            // envVarPath cannot be null here, because a null PATH always took the branch above and
            // received mobilePath. The same four presence tests decide whether the application
            // support folder is appended.
            if (envVarPath.IndexOf(appleAppSupport + ";", StringComparison.InvariantCultureIgnoreCase) == -1 
                && envVarPath.IndexOf(appleAppSupport + @"\;", StringComparison.InvariantCultureIgnoreCase) == -1 
                && !envVarPath.EndsWith(appleAppSupport, StringComparison.InvariantCultureIgnoreCase) 
                && !envVarPath.EndsWith(appleAppSupport + @"\", StringComparison.InvariantCultureIgnoreCase))
            {
                if (envVarPath.EndsWith(";") == false)
                {
                    envVarPath = envVarPath + ";";
                }
                envVarPath = envVarPath + appleAppSupport;
                anythingChanged = true;
                Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport set");
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport exists");
            }

            #endregion Apple Application Support

            // Sometimes there is a wrong path to CommonProgramFiles
            var newEnvironmentVariable = RemoveInvalidMobileDevicePath(envVarPath);

            // Even when nothing was appended, a PATH changed by RemoveInvalidMobileDevicePath
            // counts as a change and is written back.
            if (!anythingChanged)
            {
                anythingChanged = newEnvironmentVariable != envVarPath;
            }
            // The machine PATH is written only with admin rights; without them it stays as it was.
            // Writing the Machine target persists the value for processes started later, not for
            // this one.
            if (anythingChanged && Computerinfo.HasAdminRights())
            {
                Environment.SetEnvironmentVariable("path", newEnvironmentVariable, EnvironmentVariableTarget.Machine);
                Trace.WriteLine(null, TraceLevel.Verbose, "EnvironmentVariable set");
            }

            // QuickTime
            var quicktimePath = Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\\QuickTime\QTSystem");            

            // The mobile, application support and QuickTime folders are put in front of the
            // existing process PATH.
            Environment.SetEnvironmentVariable("path", String.Format("{0};{1};{2};{3}", mobilePath, appleAppSupport, quicktimePath, Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process)), EnvironmentVariableTarget.Process);
            // The process PATH set above gets mobilePath even when it was not added to the machine
            // PATH, for example when it lies under the startup folder. Each call prepends the
            // three folders again, while GetInstance calls this only during its single build.
            Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes <-");
        }

        #endregion Public Methods

        #region Private Methods


        /// <summary>
        /// Try to remove the wrong mobiledevice support path
        /// </summary>
        /// <param name="environmentVariable"></param>
        /// <returns>The sanitized string without any mobiledevice paths</returns>
        private string RemoveInvalidMobileDevicePath(string environmentVariable)
        {
            if (environmentVariable == null)
            {
                return null;
            }

            // On 64-bit Windows the (x86) Mobile Device Support folder is removed, first in its
            // unexpanded form and then expanded. Removal is a plain substring replace, so the text
            // is cut out wherever it occurs, even inside a longer entry. On 64-bit Windows the
            // expanded form is also what DefaultMobileDeviceSupportPath returns.
            if (Windows.Is64Bit && environmentVariable.IndexOf(X86MobileDevicePath, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                environmentVariable = environmentVariable.Replace(X86MobileDevicePath, null);
                Trace.WriteLine(null, TraceLevel.Verbose, "delete %CommonProgramFiles(x86)%\\Apple\\Mobile Device Support from environment variables");
            }

            if (Windows.Is64Bit && environmentVariable.IndexOf(Environment.ExpandEnvironmentVariables(X86MobileDevicePath), StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                environmentVariable = environmentVariable.Replace(Environment.ExpandEnvironmentVariables(X86MobileDevicePath), null);
                Trace.WriteLine(null, TraceLevel.Verbose, "delete " + Environment.ExpandEnvironmentVariables(X86MobileDevicePath) + " from environment variables");
            }

            // Entries equal to the startup folder are removed; longer entries are kept whole.
            if (environmentVariable.IndexOf(Application.StartupPath, StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                environmentVariable = String.Join(";", Array.FindAll(environmentVariable.Split(';'), entry => !entry.Trim().TrimEnd('\\').Equals(Application.StartupPath.TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase)));
                Trace.WriteLine(null, TraceLevel.Verbose, "delete IDM mobile device dll from environment variables");
            }

            // Collapses the gaps left by the removals in one pass. For example, C:\A;;C:\B becomes
            // C:\A;C:\B, while three separators in a row only shrink to two.
            environmentVariable = environmentVariable.Replace(";;", ";");

            return environmentVariable;
        }

        /// <summary>
        /// Returns the complete path to the common program files folder which takes care of the operating system architecture system
        /// </summary>
        /// <returns></returns>
        private static string GetCommonProgramFilesFolderPath()
        {
            // On Vista, on Windows 7 and on any 32-bit Windows the plain CommonProgramFiles folder
            // is used; on other 64-bit versions the x86 folder is used.
            Environment.SpecialFolder commonProgramFiles;
            string folderPath;

            
            // Vista and W7 and windows webserver k8 do not have x64 or x86 appendix at common program files folder
            if ((Windows.WindowsVersion == WinOSName.WindowsVista) || (Windows.WindowsVersion == WinOSName.Windows7) || !Windows.Is64Bit)
            {
                commonProgramFiles = Environment.SpecialFolder.CommonProgramFiles;
                folderPath = Environment.GetFolderPath(commonProgramFiles);
            }
            else
            {
                commonProgramFiles = Environment.SpecialFolder.CommonProgramFilesX86;
                folderPath = Environment.GetFolderPath(commonProgramFiles);
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "Used special folder: {0}".FormatPlaceHolders(commonProgramFiles));
            Trace.WriteLine(null, TraceLevel.Verbose, "CommonProgramFiles path: {0}".FormatPlaceHolders(folderPath));
            return folderPath;
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Maps to am_device_notification_callback_info
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct AMDeviceNotificationCallbackInfo
    {
        /// <summary>
        /// am_device *
        /// </summary>
        internal nint _dev_ptr;

        /// <summary>
        /// 1, 2, or 3; see notify_type_t
        /// </summary>
        public NotificationMessage Message;

        /// <summary>
        /// Gets the device directly from native pointer
        /// </summary>
        /// <value>The device.</value>
        public nint Device
        {
            // Returns the native device pointer exactly as received; nothing here owns or frees
            // it. Because the struct is sequential with Pack = 1, the fields sit back to back
            // without padding, so their order and types must match the native data the struct is
            // read from.
            get { return _dev_ptr; }
        }
    }

    /// <summary>
    /// Hands a device notification to event subscribers as a copy of the native callback data.
    /// </summary>
    public class ConnectEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only library code can create it. Message and the device pointer are copied
        /// once and cannot change afterwards.
        /// </summary>
        internal ConnectEventArgs(AMDeviceNotificationCallbackInfo cbi)
        {
            Message = cbi.Message;
            Device = cbi.Device;
        }

        /// <summary>
        /// A raw native device pointer; it is valid only as long as the native side keeps the
        /// device alive.
        /// </summary>
        public nint Device { get; }

        public NotificationMessage Message { get; }
    }
}
