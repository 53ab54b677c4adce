namespace Evrefen.OneClick
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.Common.PluginBase;
    using Evrefen.FileSystem;
    using Evrefen.Lima;
    using Evrefen.RAMDefrag;
    using Evrefen.Registry;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// The wizard's helper object: settings, licence state and the cleaning tasks it offers.
    /// </summary>
    public class Frame : FrameBase
    {
        private AppSettings _appSettings;
        private UserSettings _userSettings;
        private LicenseChecker _licenseChecker;

        public Frame(Form form)
            : base(form)
        {
        }

        /// <summary>AppSettings.xml next to the program; defaults when missing or unreadable.</summary>
        public AppSettings AppSettings
        {
            get
            {
                if (_appSettings == null)
                {
                    try
                    {
                        string file = Path.Combine(this.StartupPath, AppSettingsBase.FILENAME);
                        if (File.Exists(file))
                            _appSettings = XMLSerializer<AppSettings>.Deserialize(file);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
                return _appSettings ?? (_appSettings = new AppSettings());
            }
        }

        /// <summary>UserSettings.xml in DataPath; defaults when missing or unreadable.</summary>
        public UserSettings UserSettings
        {
            get
            {
                if (_userSettings == null)
                {
                    try
                    {
                        string file = Path.Combine(this.DataPath, UserSettings.FILENAME);
                        if (File.Exists(file))
                            _userSettings = UserSettings.Deserialize(file);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
                return _userSettings ?? (_userSettings = new UserSettings());
            }
        }

        public LicenseChecker LicenseChecker
        {
            get { return _licenseChecker ?? (_licenseChecker = new LicenseChecker(this.InternalProductName, this.InternalProductVersion.ToString())); }
        }

        /// <summary>True while the program is licensed or its trial is running.</summary>
        public bool IsLicensend
        {
            get
            {
                LicenseStatus status = this.LicenseChecker.LicenseStatus;
                return status == LicenseStatus.Licensed || status == LicenseStatus.DemoOn;
            }
        }

        /// <summary>The cleaning tasks the wizard offers.</summary>
        public List<ICleaning> GetAvailablePlugins()
        {
            return new List<ICleaning>
            {
                new RegScan { ThrowCurrentScanedKeyEvent = false, CultureInfo = this.CurrentCultureInfo },
                new Optimize(this.CurrentCultureInfo),
                new HDDDefragAnalysis(),
                new TempFileAutoCleaner(this.CurrentCultureInfo),
                new RecycleBinCleaner(this.CurrentCultureInfo),
                new RecentFilesCleaner()
            };
        }

        /// <summary>
        /// A new backup file name in BackupPath: a timestamp, ".reg" for a regedit backup, else ".xml".
        /// </summary>
        public string CreateRegistryBackupFile(BackupTypes backupType)
        {
            string now = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string extension = backupType == BackupTypes.RegeditFormat ? ".reg" : ".xml";
            return $"{this.BackupPath}{now}{extension}";
        }
    }
}
