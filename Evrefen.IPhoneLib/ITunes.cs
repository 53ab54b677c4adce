/*
 * Finds where iTunes and Apple Mobile Device Support are installed, keeps the result in one shared
 * instance, and puts the device library folders on PATH. CreateInstance searches the registry
 * uninstall entries; a static handler receives each hit and writes into the shared instance, which
 * is why that instance is created before any search starts. If the uninstall search does not
 * report iTunes, two other registry keys are tried. Next, the library file and iTunes.exe are each
 * looked for in up to three or two candidate folders, and only a file that is found sets the final
 * paths and version info. SetEnvironmentVariableForiTunes then extends the machine PATH and the
 * process PATH. All of this runs at most once per process, and any failure is only traced.
 */
using System;
using System.Diagnostics;
using System.IO;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneLib {
    /// <summary>
    /// This class holds the installation properties of iTunes.
    /// </summary>
    public class ITunes {
        #region #  Static Readonly Field  #
        /// <summary>
        /// Guards the one-time filling, so only one thread runs the registry and file probes.
        /// </summary>
        private static readonly object _lockObject = new object();
        /// <summary>
        /// Set once CreateInstance has finished filling the shared instance.
        /// </summary>
        private static volatile bool _isFilled;
        #endregion
        /// <summary>
        /// Name of Apple Mobile Device Support Service (AMDS)
        /// </summary>
        public const string MOBILEDEVICE_SERVICENAME = "Apple Mobile Device";
        /// <summary>
        /// Name of MobileDevice dll.
        /// </summary>
        public const string MOBILEDEVICE_DLL = "iTunesMobileDevice.dll";
        /// <summary>
        /// Name of Apple Mobile Device Support App (AMDS)
        /// </summary>
        public const string MOBILEDEVICE_SERVICE_EXE = "AppleMobileDeviceService.exe";
        /// <summary>
        /// Version data from mobile device support file informations.
        /// </summary>
        public FileInfoSpecial MobileFileInfo { get; private set; }
        /// <summary>
        /// Mobile Device Support install path.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string MobileSupportInstallPath { get; private set; }
        /// <summary>
        /// Mobile Device Support is intalled
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public bool MobileSupportIsInstalled { get; private set; }
        /// <summary>
        /// Version data from iTunes file informations.
        /// </summary>
        public FileInfoSpecial ITunesFileInfo { get; private set; }
        /// <summary>
        /// iTunes install path.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string ITunesInstallPath { get; private set; }
        /// <summary>
        /// iTunes is intalled
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public bool ITunesIsInstalled { get; private set; }
        /// <summary>
        /// iTunes un-install string.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string ITunesUninstallString { get; private set; }
        /// <summary>
        /// iTunes modify string.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string ITunesModifyPath { get; private set; }
        /// <summary>
        /// Apple Mobile Device un-install string.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string MobileDeviceUninstallString { get; private set; }
        /// <summary>
        /// Apple Mobile Device modify string.
        /// </summary>
        /// <remarks>Used in Windows Registry for query information.</remarks>
        public string MobileDeviceModifyPath { get; private set; }
        /// <summary>
        /// Gets the default mobile device support path.
        /// </summary>
        /// <value>The default mobile device support path.</value>
        public string DefaultMobileDeviceSupportPath {
            get {
                // Chooses the "bin" subfolder only when iTunes file info is known, the major
                // version is at most 9 and the minor version is 0. For example, 9.0 gives the bin
                // folder, while 9.1, 8.2 and an unknown version give the folder without bin.
                if (ITunesFileInfo != null && ITunesFileInfo.ReadProductMajorInfo <= 9 && ITunesFileInfo.ReadProductMinorInfo < 1)
                    return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Mobile Device Support\bin");
                return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Mobile Device Support");
            }
        }
        /// <summary>
        /// Gets the default apple application support path.
        /// </summary>
        /// <value>The default apple application support path.</value>
        public string DefaultAppleApplicationSupportPath {
            get {
                return Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\Apple\Apple Application Support");
            }
        }

        #region Singleton
        /// <summary>
        /// Created once, inside the lock, and kept for later use.
        /// </summary>
        private static RegistryFunctions _regFunc;
        /// <summary>
        /// The shared instance that CreateInstance returns; the static registry handler writes its
        /// results into this same object.
        /// </summary>
        private static ITunes _iTunes;

        /// <summary>
        /// Creates the single instance holding the iTunes properties or returns the existing one.
        /// </summary>
        public static ITunes CreateInstance() {
            #region Precondition
            // Once the instance is filled it is returned as it is, and the registry and file probes
            // are not repeated.
            if (_isFilled)
                return _iTunes;
            #endregion
            #region #  Lock  #
            lock (_lockObject) {
            #endregion
                // Checked again because another thread may have filled the instance while this one
                // waited for the lock.
                if (_isFilled)
                    return _iTunes;
                if (_regFunc == null)
                    _regFunc = new RegistryFunctions();
                // Must exist before the searches start, because RegistrySearch_RegistryKeyFound
                // writes straight into _iTunes.
                _iTunes = new ITunes();
                try {
                    #region // Mobile Device Support
                    // First search: a case-insensitive search under the local machine uninstall
                    // key for the mobile device service name, with Phrase set.
                    SearchParams searchParams = new SearchParams() {
                        CaseSensitiv = false,
                        MainKeys = new[]{Microsoft.Win32.Registry.LocalMachine},
                        StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall",
                        SearchWord = MOBILEDEVICE_SERVICENAME,
                        Phrase = true
                    };
                    // Create a SearchAPI object with constructor's parameter setted to True.
                    // This allow multithreading search.
                    SearchAPI search = new SearchAPI(true);
                    // Each key the search reports goes to the static handler, which decides from
                    // the key's value whether it belongs to iTunes or to Mobile Device Support.
                    search.RegistryKeyFound += RegistrySearch_RegistryKeyFound;
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device ->");
                    search.Start(searchParams);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Apple Mobile Device <-");
                    #endregion
                    #region // iTunes
                    // The same search object and parameters are reused; only the word and Phrase
                    // change. The handler stays attached, so its checks for both products run on
                    // every hit from this second search as well.
                    searchParams.SearchWord = "iTunes";
                    searchParams.Phrase = false;
                    searchParams.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes ->");
                    search.Start(searchParams);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Looking for iTunes <-");
                    #endregion
                    #region // If missing
                    // These fallbacks run only when neither search led the handler to mark iTunes
                    // as installed.
                    if (!_iTunes.ITunesIsInstalled) {
                        #region ## Installer\Folders ##
                        searchParams.SearchWord = "iTunes";
                        searchParams.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\Installer\Folders";
                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Installer\\Folders ->");
                        // Only StartSubKey of the search parameters is used here. Every value
                        // under Installer\Folders whose text ends in "iTunes\" marks iTunes as
                        // installed, and because the loop does not stop, the last such value
                        // becomes the install path.
                        RegKeyList regValues = _regFunc.GetRegistryValues(Microsoft.Win32.Registry.LocalMachine, searchParams.StartSubKey,
                                                                         false, false);
                        if (regValues != null) {
                            foreach (var r in regValues)
                                if (r.KeyValue != null && r.KeyValue.ToString().EndsWith(@"iTunes\")) {
                                    _iTunes.ITunesIsInstalled = true;
                                    _iTunes.ITunesInstallPath = r.KeyValue.ToString();
                                }
                        }
                        Trace.WriteLine(null, TraceLevel.Verbose, "Looking for Installer\\Folders <-");
                        #endregion
                        #region ## App Paths\Itunes ##
                        if (!_iTunes.ITunesIsInstalled) {
                            searchParams.SearchWord = "iTunes";
                            searchParams.StartSubKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\iTunes.exe";
                            Trace.WriteLine(null, TraceLevel.Verbose, "Looking for App Paths\\iTunes.exe ->");
                            // Reads the unnamed default value of the iTunes.exe App Paths key and
                            // keeps its folder; for example, "C:\Program Files\iTunes\iTunes.exe"
                            // gives "C:\Program Files\iTunes".
                            object regValue = _regFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, searchParams.StartSubKey, string.Empty);
                            if (regValue != null) {
                                _iTunes.ITunesIsInstalled = true;
                                _iTunes.ITunesInstallPath = Path.GetDirectoryName(regValue.ToString());
                            }
                            Trace.WriteLine(null, TraceLevel.Verbose, "Looking for App Paths\\iTunes.exe <-");
                        }
                        #endregion
                    }
                    #endregion
                    #region // Mobile Device Support
                    #region #  Debug_ Data  #
                    if (!_iTunes.MobileSupportIsInstalled)
                        Trace.WriteLine(null, TraceLevel.Error, "Apple Mobile Device Support Installation in Registry not found");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Installation from Registry: {0}".FormatPlaceHolders(_iTunes.MobileSupportInstallPath));
                    #endregion
                    #region #  MobileSupportPath  #
                    // Uses the registry install folder when one was found and is not blank;
                    // otherwise it uses Apple\Mobile Device Support under Common Program Files.
                    string mobileSupportDir = _iTunes.MobileSupportIsInstalled && !_iTunes.MobileSupportInstallPath.IsNullOrTrimmedEmpty()
                                         ? _iTunes.MobileSupportInstallPath
                                         : string.Format(@"{0}\Apple\{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Mobile Device Support");
                    #endregion
                    #region #  Path MobileDeviceSupport  #
                    string mobileDevicePath = Path.Combine(mobileSupportDir, MOBILEDEVICE_DLL);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 1): {0}".FormatPlaceHolders(mobileDevicePath));
                    #region // Part-1
                    // Part 2 is tried only when the registry reported the component, and it uses
                    // the Common Program Files folder with a trailing backslash. Part 3 tries its
                    // bin subfolder whenever Part 2 was skipped or failed. After this block,
                    // mobileDevicePath holds the last path that was tried.
                    if (!File.Exists(mobileDevicePath)) {
                        Trace.WriteLine(null, TraceLevel.Warning, string.Format("{0} not found on Part 1", mobileDevicePath));
                        bool boolPart2 = false;
                        #region # Part-2 //
                        if (_iTunes.MobileSupportIsInstalled) {
                            mobileSupportDir = string.Format(@"{0}\Apple\{1}\", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Mobile Device Support");
                            mobileDevicePath = Path.Combine(mobileSupportDir, MOBILEDEVICE_DLL);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 2): {0}".FormatPlaceHolders(mobileDevicePath));
                            if (!File.Exists(mobileDevicePath))
                                Trace.WriteLine(null, TraceLevel.Warning, string.Format("{0} not found on Part 2", mobileDevicePath));
                            else {
                                Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 2");
                                boolPart2 = true;
                            }
                        }
                        #endregion
                        #region # Part-3 //
                        if (!boolPart2) {
                            mobileSupportDir = string.Format(@"{0}\Apple\{1}\bin\", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Mobile Device Support");
                            mobileDevicePath = Path.Combine(mobileSupportDir, MOBILEDEVICE_DLL);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Apple Mobile Device Support Path (Part 3): {0}".FormatPlaceHolders(mobileDevicePath));
                            if (!File.Exists(mobileDevicePath))
                                Trace.WriteLine(null, TraceLevel.Warning, string.Format("{0} not found on Part 3", mobileDevicePath));
                            else
                                Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 3");
                        }
                        #endregion
                    }
                    else
                        Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 1");
                    #endregion
                    #endregion
                    #region #  Exists  #
                    // Only a library file that is actually found overwrites the registry results.
                    // If no candidate holds it, MobileSupportIsInstalled and the path keep
                    // whatever the handler set.
                    if (File.Exists(mobileDevicePath)) {
                        _iTunes.MobileSupportIsInstalled = true;
                        _iTunes.MobileSupportInstallPath = mobileSupportDir;
                        _iTunes.MobileFileInfo = new FileInfoSpecial(mobileDevicePath);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}".FormatPlaceHolders(_iTunes.MobileFileInfo.ReadProductVersion));
                    }
                    #endregion
                    #endregion
                    #region // iTunes
                    #region #  Debug_ Data  #
                    if (!_iTunes.ITunesIsInstalled)
                        Trace.WriteLine(null, TraceLevel.Error, "iTunes Installation in Registry not found");
                    Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Installation from Registry: {0}".FormatPlaceHolders(_iTunes.ITunesInstallPath));
                    #endregion
                    #region #  AppleMobileDirectoryPath  #
                    // Uses the iTunes folder from the registry if one is known; otherwise it uses
                    // iTunes under Program Files.
                    string applePath = _iTunes.ITunesIsInstalled && !_iTunes.ITunesInstallPath.IsNullOrTrimmedEmpty()
                                      ? _iTunes.ITunesInstallPath
                                      : string.Format(@"{0}\iTunes\", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                    string iTunesPath = Path.Combine(applePath, "iTunes.exe");
                    Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 1): {0}".FormatPlaceHolders(iTunesPath));
                    #region // Part-1
                    // The Program Files fallback is tried only when the registry reported iTunes;
                    // otherwise Part 1 has already used that same folder.
                    if (!File.Exists(iTunesPath) && _iTunes.ITunesIsInstalled) {
                        applePath = string.Format(@"{0}\iTunes\", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                        iTunesPath = Path.Combine(applePath, "iTunes.exe");
                        Trace.WriteLine(null, TraceLevel.Verbose, "iTunes Path (Part 2): {0}".FormatPlaceHolders(iTunesPath));
                        if (!File.Exists(iTunesPath))
                            Trace.WriteLine(null, TraceLevel.Warning, string.Format("Not found on Part 2: {0}", iTunesPath));
                        else
                            Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 2");
                    }
                    else
                        Trace.WriteLine(null, TraceLevel.Verbose, "Found on Part 1");
                    #endregion
                    #endregion
                    #region #  Exists  #
                    // From here on, ITunesInstallPath holds the full path to iTunes.exe, not its
                    // folder, while the fallbacks above stored folders.
                    if (File.Exists(iTunesPath)) {
                        _iTunes.ITunesIsInstalled = true;
                        _iTunes.ITunesInstallPath = iTunesPath;
                        _iTunes.ITunesFileInfo = new FileInfoSpecial(iTunesPath);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Version: {0}".FormatPlaceHolders(_iTunes.ITunesFileInfo.ReadProductVersion));
                    }
                    #endregion
                    #region #  AppleMobile  #
                    // Runs inside the try block, so a failure while setting PATH is also only
                    // traced.
                    _iTunes.SetEnvironmentVariableForiTunes();
                    #endregion
                    #endregion
                } catch (Exception ex) {
                    // Errors are traced and not rethrown. The instance is still marked as filled
                    // below, so callers get whatever was collected so far, and later calls do not
                    // probe again.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
                _isFilled = true;
            #region #  Lock  #
            }
            #endregion
            // Every call returns the same object, including calls made after a failed probe.
            return _iTunes;
        }

        /// <summary>
        /// Sets the mobile device component from the given path. Use it at your own risk.
        /// </summary>
        /// <param name="mobileSupportPath">The mobile support path.</param>
        public void SetMobileDeviceComponent(string mobileSupportPath) {
            Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent ->");
            Trace.WriteLine(null, TraceLevel.Verbose, "Argument: {0}".FormatPlaceHolders(mobileSupportPath));
            // A blank or missing folder leaves all properties unchanged and gives the caller no
            // signal.
            if (mobileSupportPath.IsNullOrTrimmedEmpty() || !Directory.Exists(mobileSupportPath))
                return;

            var targetCompFile = Path.Combine(mobileSupportPath, MOBILEDEVICE_DLL);
            Trace.WriteLine(null, TraceLevel.Verbose, "Mobile device dll path: {0}".FormatPlaceHolders(targetCompFile));
            // The folder is accepted only if the device library file is in it; otherwise the
            // method returns silently.
            if (!File.Exists(Path.Combine(mobileSupportPath, MOBILEDEVICE_DLL)))
                return;

            Trace.WriteLine(null, TraceLevel.Verbose, "Set properties");
            // Overrides what CreateInstance found but does not update PATH;
            // SetEnvironmentVariableForiTunes has to be called again for the new folder to be
            // used.
            MobileSupportInstallPath = mobileSupportPath;
            MobileSupportIsInstalled = true;
            Trace.WriteLine(null, TraceLevel.Verbose, "Set MobileFileInfo property");
            MobileFileInfo = new FileInfoSpecial(Path.Combine(mobileSupportPath, MOBILEDEVICE_DLL));
            Trace.WriteLine(null, TraceLevel.Info, "SetMobileDeviceComponent <-");
        }

        /// <summary>
        /// Registry search event for searching the iTunes informations to store in ITunes INSTANCE
        /// </summary>
        static void RegistrySearch_RegistryKeyFound(object sender, EventArgs<RegKey> e) {
            // A key value containing "Apple Mobile Device Support" anywhere, in any letter case,
            // marks the component as installed. Then all values of that registry key are read, and
            // three of them are copied. Later hits overwrite the values from earlier ones.
            if (e.Value.KeyValue != null && e.Value.KeyValue.ToString().IndexOf("Apple Mobile Device Support", 0, StringComparison.InvariantCultureIgnoreCase) > -1) {
                _iTunes.MobileSupportIsInstalled = true;
                // Turns the reported main key into the handle form that the RegistryAPI calls
                // need.
                UIntPtr registryValue = RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey);
                RegKeyList values = RegistryAPI.GetRegistryValues(registryValue, e.Value.SubKey);
                if (values != null)
                    foreach (RegKey r in values) {
                        if (r.KeyName != null && r.KeyValue != null) {
                            if(r.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.MobileSupportInstallPath = r.KeyValue.ToString();
                            if (r.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.MobileDeviceModifyPath = r.KeyValue.ToString();
                            if (r.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.MobileDeviceUninstallString = r.KeyValue.ToString();
                        }
                    }
            }
            // This check is separate from the one above, so one key whose value starts with
            // "iTunes" and also contains the support name fills both sets of properties.
            if (e.Value.KeyValue != null && e.Value.KeyValue.ToString().StartsWith("iTunes", StringComparison.InvariantCultureIgnoreCase)) {
                _iTunes.ITunesIsInstalled = true;
                UIntPtr registryValue = RegistryAPI.ConvertRegistryMainkey(e.Value.MainKey);
                RegKeyList values = RegistryAPI.GetRegistryValues(registryValue, e.Value.SubKey);
                if (values != null)
                    foreach (RegKey r in values) {
                        if (r.KeyName != null && r.KeyValue != null) {
                            if (r.KeyName.Equals("ModifyPath", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.ITunesModifyPath = r.KeyValue.ToString();
                            if (r.KeyName.Equals("UninstallString", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.ITunesUninstallString = r.KeyValue.ToString();
                            if (r.KeyName.Equals("InstallLocation", StringComparison.InvariantCultureIgnoreCase))
                                _iTunes.ITunesInstallPath = r.KeyValue.ToString();
                        }
                    }
            }
        }
        #endregion
        /// <summary>
        /// Sets the environment variable for ITunesaccessibility (for iPhone tester)
        /// </summary>
        public void SetEnvironmentVariableForiTunes() {
            // Only null falls back to the default; a blank install path is used as it is.
            string appleMobileDir = MobileSupportInstallPath ?? DefaultMobileDeviceSupportPath;
            Trace.WriteLine(null, TraceLevel.Verbose, "Current Machine 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine)));
            Trace.WriteLine(null, TraceLevel.Verbose, "Current User 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.User)));
            Trace.WriteLine(null, TraceLevel.Verbose, "Current Process 'path' Environment Variables: {0}".FormatPlaceHolders(Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process)));
            Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes ->");
            // These existence checks are only traced; the folders are added to PATH whether or not
            // they exist.
            Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(appleMobileDir, Directory.Exists(appleMobileDir) ? null : "not "));
            string appleCommonAppDir = DefaultAppleApplicationSupportPath;
            Trace.WriteLine(null, TraceLevel.Verbose, "Directory '{0}' {1}found".FormatPlaceHolders(appleCommonAppDir, Directory.Exists(appleCommonAppDir) ? null : "not "));

            // This reads the machine PATH. That text, plus any added folders, is what gets
            // written as the machine PATH below.
            string currentMachineValue = Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine);
            bool envVarSet = false;
            // A folder counts as present if it appears followed by ";", or by "\;", or at the very
            // end with or without a trailing backslash, in any case. For example, PATH
            // "C:\X;C:\Apple\MDS\;C:\Y" already contains "C:\Apple\MDS". A null machine PATH
            // always takes this branch.
            if (currentMachineValue == null
                || currentMachineValue.IndexOf(string.Format("{0};", appleMobileDir), StringComparison.InvariantCultureIgnoreCase) == -1
                && currentMachineValue.IndexOf(string.Format("{0}\\;", appleMobileDir), StringComparison.InvariantCultureIgnoreCase) == -1
                && !currentMachineValue.EndsWith(appleMobileDir, StringComparison.InvariantCultureIgnoreCase)
                && !currentMachineValue.EndsWith(string.Format("{0}\\", appleMobileDir), StringComparison.InvariantCultureIgnoreCase))
            {
                // A separator is added only when the text does not already end with one; a null
                // PATH becomes just the folder.
                if (currentMachineValue != null && !currentMachineValue.EndsWith(";"))
                    currentMachineValue += ";";
                currentMachineValue += appleMobileDir;
                envVarSet = true;
                Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir set");
            }
            else
                Trace.WriteLine(null, TraceLevel.Verbose, "appleMobileDir exists");
            // currentMachineValue cannot be null here, because a null value took the first branch
            // and had the folder appended to it. The same four presence tests are applied to the
            // application support folder.
            if (currentMachineValue.IndexOf(string.Format("{0};", appleCommonAppDir), StringComparison.InvariantCultureIgnoreCase) == -1
                && currentMachineValue.IndexOf(string.Format("{0}\\;", appleCommonAppDir), StringComparison.InvariantCultureIgnoreCase) == -1
                && !currentMachineValue.EndsWith(appleCommonAppDir, StringComparison.InvariantCultureIgnoreCase)
                && !currentMachineValue.EndsWith(string.Format("{0}\\", appleCommonAppDir), StringComparison.InvariantCultureIgnoreCase))
            {
                if (!currentMachineValue.EndsWith(";"))
                    currentMachineValue += ";";
                currentMachineValue += appleCommonAppDir;
                envVarSet = true;
                Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport set");
            }
            else
                Trace.WriteLine(null, TraceLevel.Verbose, "appleAppSupport exists");
            // The machine PATH is written only when a folder was added. Changing the machine
            // environment needs matching rights and throws otherwise; such a failure is only
            // traced.
            if (envVarSet) {
                try {
                    Environment.SetEnvironmentVariable("path", currentMachineValue, EnvironmentVariableTarget.Machine);
                    Trace.WriteLine(null, TraceLevel.Verbose, "EnvironmentVariable set");
                } catch (Exception ex) {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }

            // QuickTime's QTSystem folder is added only to the process PATH below and never to the
            // machine PATH.
            string quickTimeDir = Environment.ExpandEnvironmentVariables(@"%CommonProgramFiles%\\QuickTime\QTSystem");
            // Puts these three folders in front of the process PATH, so the device libraries
            // load in this process. A machine PATH change does not reach running processes.
            Environment.SetEnvironmentVariable("path", "{0};{1};{2};{3}".FormatPlaceHolders(appleMobileDir, appleCommonAppDir, quickTimeDir, Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process)), EnvironmentVariableTarget.Process);
            // The new process PATH has the form "mobile;appSupport;quickTime;old PATH", so these
            // folders are searched before any earlier entries.
            Trace.WriteLine(null, TraceLevel.Verbose, "SetEnvironmentVariableForiTunes <-");
        }
    }
}
