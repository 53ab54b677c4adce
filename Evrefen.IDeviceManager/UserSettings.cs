using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Evrefen.Common;

namespace Evrefen.IDeviceManager
{
    /// <summary>
    /// The user's settings of iDevice Manager, kept as UserSettings.xml in the data folder.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(UserSettings))]
    public class UserSettings : XMLSerializerAbstract<UserSettings>
    {
        public const string FILENAME = "UserSettings.xml";

        private string _culture;
        private CultureInfo _cultureInfo;
        private string _customTempPath;
        private Lic _license;

        public UserSettings()
        {
            IsFirstStart = true;
            CreateDate = DateTime.Today;
            LookForUpdates = true;
            VisitVersionsHistory = new Version(0, 0, 0, 0);
            TraceLevel = TraceLevel.Warning;
        }

        public TraceLevel TraceLevel { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool IsFirstStart { get; set; }
        public DateTime CreateDate { get; set; }
        public bool LookForUpdates { get; set; }
        public string ITunesMediaPath { get; set; }
        public DateTime LastUpdateCheck { get; set; }

        /// <summary>
        /// The stored language; the first read without one takes the installed UI language. The
        /// formatting culture stays en-US, the UI culture follows the language.
        /// </summary>
        public string Culture
        {
            get
            {
                // A system without a language (the invariant culture, "iv", e.g. LANG=C under
                // Mono) starts in the program's default language.
                if (string.IsNullOrEmpty(_culture))
                    Culture = (CultureInfo.InstalledUICulture.Equals(CultureInfo.InvariantCulture) ? CultureInfo.GetCultureInfo(Frame.DEFAULT_SYSTEM_CULTURE) : CultureInfo.InstalledUICulture).TwoLetterISOLanguageName;
                return _culture;
            }
            set
            {
                _culture = value;
                _cultureInfo = CultureInfo.CreateSpecificCulture(value);
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Frame.DEFAULT_SYSTEM_CULTURE);
                Thread.CurrentThread.CurrentUICulture = _cultureInfo;
            }
        }

        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if (_cultureInfo == null)
                    _ = Culture;
                return _cultureInfo;
            }
        }

        [XmlIgnore]
        public CultureInfo CultureUIInfo
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }

        /// <summary>
        /// Unset means the system temp folder; a custom folder is created when it is read.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string CustomTempPath
        {
            get
            {
                if (string.IsNullOrEmpty(_customTempPath))
                    return Path.GetTempPath();
                if (!Directory.Exists(_customTempPath))
                    Directory.CreateDirectory(_customTempPath);
                return _customTempPath;
            }
            set { _customTempPath = string.Equals(value, Path.GetTempPath()) ? null : value; }
        }

        [XmlElement(ElementName = "VisitVersionsHistory")]
        public string VisitVersionsHistoryString
        {
            get { return VisitVersionsHistory == null ? null : VisitVersionsHistory.ToString(); }
            set
            {
                Version version;
                VisitVersionsHistory = Version.TryParse(value, out version) ? version : new Version(0, 0, 0, 0);
            }
        }

        [XmlIgnore]
        public Version VisitVersionsHistory { get; set; }

        /// <summary>
        /// The online checks of the Pro-Edition licence.
        /// </summary>
        public Lic License
        {
            get { return _license ?? (_license = new Lic()); }
            set { _license = value; }
        }
    }
}
