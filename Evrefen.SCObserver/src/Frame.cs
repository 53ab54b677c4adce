/*
 * Lazily builds and caches the observer's settings, version data and registry scanner the first
 * time each property is read. AppSettings comes from AppSettings.xml in the startup folder, while
 * UserSettings and CurrentData.xml come from a per-user folder under the roaming application data
 * directory. A file that cannot be read is logged and replaced with a default instance, and an
 * unreadable user-settings or version file is also deleted. The constructor reads UserSettings at
 * once to set the trace switch level, and the form's Load event later logs runtime and assembly
 * details. Backup file paths are built from BackupPath, a timestamp and the backup type.
 */
namespace Evrefen.SCObserver
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    using Common;
    using Common.Update;

    using Evrefen.Registry;

    using Trace = Evrefen.Common.Trace;
    using Application = System.Windows.Forms.Application;

    #pragma warning disable 1591

    /// <summary>
    /// StartupPath, Form, FileFunction, BackupPath and InternalProductVersion are inherited members
    /// used below.
    /// </summary>
    public class Frame: FrameBase
    {
        private string _dataPath;

        private CurrentVersionData _currentDataVersion;

        private AppSettings _appSettings;

        private UserSettings _userSettings;

        private RegScan _regScan;

        public string MainApplicationExe
        {
            get
            {
                return "Evrefen.RegistryCleanUP.exe";
            }
        }

        public override string InternalProductName
        {
            get
            {
                return "Registry CleanUP 6 Suite";
            }
        }

        /// <summary>
        /// Computed once and cached. Combining with an empty string leaves the path as it is, so
        /// the result ends with a backslash, as in ...\Evrefen\Registry CleanUP 6 Suite\, and
        /// CurrentDataVersion relies on that when it appends a file name by plain concatenation.
        /// </summary>
        public override string DataPath
        {
            get
            {
                if (string.IsNullOrEmpty(_dataPath))
                {
                    _dataPath = Path.Combine(
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $@"Evrefen\{this.InternalProductName}\"),
                        string.Empty);
                }

                return _dataPath;
            }
        }

        public AppSettings AppSettings
        {
            get
            {
                // A read or parse failure is logged only at Info level, and the same call
                // substitutes a default instance, so the file is read at most once per frame.
                try
                {
                    if (_appSettings == null)
                    {
                        _appSettings = XMLSerializer<AppSettings>.Deserialize(Path.Combine(this.StartupPath, "AppSettings.xml"));
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Info, ex);
                }

                if (_appSettings == null)
                {
                    _appSettings = new AppSettings();
                }

                // Runs on every access, not only after loading: whenever CompanyLogo is empty, the
                // display name is reset to InternalProductName, overriding any value read from the
                // file.
                if (string.IsNullOrEmpty(_appSettings.CompanyLogo))
                {
                    _appSettings.AppDisplayName = this.InternalProductName;
                }

                return _appSettings;
            }
        }

        public UserSettings UserSettings
        {
            get
            {
                try
                {
                    if (_userSettings == null)
                    {
                        try
                        {
                            _userSettings = XMLSerializerAbstract<UserSettings>.Deserialize(Path.Combine(this.DataPath, UserSettings.FILENAME));
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }

                        // A null result, from a missing file or a failed parse, leads to deleting
                        // the file if it exists, so the next load does not meet the same content.
                        if (_userSettings == null)
                        {
                            Trace.WriteLine(null, TraceLevel.Info, "Delete UserSettings file, because can't deserialize it");

                            string file = Path.Combine(this.DataPath, UserSettings.FILENAME);

                            if (this.FileFunction.FileExists(file))
                            {
                                Trace.WriteLine(null, TraceLevel.Info, "UserSettings does exists");

                                this.FileFunction.Delete(file);
                            }
                            else
                            {
                                Trace.WriteLine(null, TraceLevel.Info, "UserSettings does not exists");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }

                // Only the fallback instance is built with the form, so only its setters drive the
                // window. This line sits outside both try blocks, and UserSettings(Form) throws
                // when the form is null.
                return _userSettings ?? (_userSettings = new UserSettings(this.Form));
            }
        }

        public override CurrentVersionData CurrentDataVersion
        {
            get
            {
                // Loading is attempted only while nothing is cached and CurrentData.xml exists.
                if (_currentDataVersion == null
                    && File.Exists(Path.Combine(this.DataPath, "CurrentData.xml")))
                {
                    try
                    {
                        _currentDataVersion = XMLSerializer<CurrentVersionData>.Deserialize(
                            this.DataPath + "CurrentData.xml");
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);

                        // A file that fails to load is deleted so the next attempt does not fail
                        // on it again; if the delete itself fails, that is only logged.
                        try
                        {
                            this.FileFunction.Delete(Path.Combine(this.DataPath, "CurrentData.xml"));
                        }
                        catch (Exception ex2)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, "CurrentVersionData Datei konnte nicht gelöscht werden");
                            Trace.WriteLine(null, TraceLevel.Error, ex2);
                        }
                    }
                }

                // Without a usable file, a fresh instance is built from the display name, the
                // startup folder, the product version and the current working directory. Reading
                // AppSettings here may load AppSettings.xml at this point.
                return
                    _currentDataVersion ?? (_currentDataVersion = new CurrentVersionData(
                        this.AppSettings.AppDisplayName,
                        this.StartupPath,
                        this.InternalProductVersion,
                        Environment.CurrentDirectory));
            }
        }

        public RegScan RegScan
        {
            get
            {
                // Created on first use with ThrowCurrentScanedKeyEvent turned off.
                return this._regScan ?? (this._regScan = new RegScan { ThrowCurrentScanedKeyEvent = false });
            }
        }

        /// <summary>
        /// Reading UserSettings here loads or creates the settings during construction, so the
        /// trace level is in effect before the form loads.
        /// </summary>
        public Frame(Form form)
            : base(form)
        {
            // The Load handler is attached only for a non-null form.
            if (form != null)
            {
                form.Load += new EventHandler(this.Form_Load);
            }

            TraceSwitch.Level = this.UserSettings.TraceLevel;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            this.WriteBaseLogInfos();
        }

        private void WriteBaseLogInfos()
        {
            // Reading Culture below may set the thread culture when no culture is stored, as a
            // side effect of logging.
            Trace.TraceInformation(
                "{0} Name: {1} Version: {2} Assembly: {3}",
                DateTime.Now,
                Application.ProductName,
                Application.ProductVersion,
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version);

            Trace.WriteLine(null, TraceLevel.Info, $"DOTNET: {System.Reflection.Assembly.GetAssembly(this.GetType()).ImageRuntimeVersion}");
            foreach (System.Reflection.AssemblyName item in System.Reflection.Assembly.GetAssembly(this.GetType()).GetReferencedAssemblies())
            {
                Trace.WriteLine(null, TraceLevel.Info, $"Referenced Assemblys: {item.Name}: {item.Version}");
            }

            Trace.WriteLine(null, TraceLevel.Info, $"Language: {this.UserSettings.Culture}");
            Trace.WriteLine(null, TraceLevel.Info, $"Log Level: {this.UserSettings.TraceLevel}");
            Trace.WriteLine(null, TraceLevel.Info, $"Location: {this.UserSettings.Location}");
        }

        public string CreateRegistryBackupFile(BackupTypes backupType)
        {
            // Builds a path only and writes nothing. The timestamp goes down to ten-thousandths of
            // a second and is appended to BackupPath without adding a separator.
            string now = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // Every type other than RegeditFormat gets ".xml".
            string value = backupType == BackupTypes.RegeditFormat ? ".reg" : ".xml";

            Trace.WriteLine(this.Form, TraceLevel.Info, $"save file: {this.BackupPath}{now}{value}");

            return $"{this.BackupPath}{now}{value}";
        }
    }
}
