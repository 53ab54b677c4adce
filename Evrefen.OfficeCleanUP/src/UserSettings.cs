// Settings of the user (DataPath\UserSettings.xml); port of Evrefen.SystemControl UserSettings with the members Evrefen.OfficeCleanUP reads.
namespace Evrefen.OfficeCleanUP
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    using Evrefen.Controls.Forms;
    using Evrefen.Controls.Forms.Themes;

    using Common;

    #pragma warning disable 1591

    /// <summary>
    /// Nullable backing fields tell "never set" apart from a stored value, so each getter can
    /// return its own default.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(UserSettings))]
    [SoapInclude(typeof(UserSettings))]
    public class UserSettings : XMLSerializerAbstract<UserSettings>
    {
        [XmlIgnore]
        public const string FILENAME = "UserSettings.xml";

        public event EventHandler TraceLevelChanged;

        protected virtual void OnTraceLevelChanged(EventArgs e)
        {
            if (this.TraceLevelChanged != null)
            {
                this.TraceLevelChanged(this, e);
            }
        }

        private Point? _location;

        private Size? _size;

        private ColorScheme? _colorScheme;

        private TraceLevel? _traceLevel;

        private string _culture;

        [NonSerialized]
        private CultureInfo _cultureInfo;

        private string _updateSavePath;

        private bool? _useAPIFolderDialog;

        private bool? _lookForUpdates;

        private bool? _disableFormOpacity;

        [NonSerialized]
        [XmlIgnore]
        private Form _form;

        [XmlElement("ColorScheme")]
        public ColorScheme ColorScheme
        {
            get
            {
                // Green when no scheme was stored.
                return !_colorScheme.HasValue ? ColorScheme.Orange : _colorScheme.Value;
            }
            set
            {
                _colorScheme = value;
                // Pushes the change to an attached glass form and repaints it.
                if (_form != null && _form is FormGlass)
                {
                    ((FormGlass)_form).ColorScheme = value;
                    _form.Invalidate();
                }
            }
        }

        [XmlElement("Location")]
        public Point Location
        {
            get
            {
                // An unset location reports the form's current position. Without a form it is
                // (0,0).
                if (!_location.HasValue && _form != null)
                {
                    return _form.Location;
                } 
                
                return !_location.HasValue ? new Point(0, 0) : _location.Value;
            }
            set
            {
                _location = value;
                if (_form != null)
                {
                    _form.Location = value;
                }
            }
        }

        [XmlElement("Size")]
        public Size Size
        {
            get
            {
                if (!_size.HasValue && _form != null)
                {
                    return _form.Size;
                }

                // Defaults to 800x600 when there is neither a stored size nor a form.
                return !_size.HasValue ? new Size(800, 600) : _size.Value;
            }
            set
            {
                _size = value;
                if (_form != null)
                {
                    _form.Size = value;
                }
            }
        }

        public TraceLevel TraceLevel
        {
            get
            {
                // Defaults to Warning; Frame copies this into TraceSwitch at startup.
                return !_traceLevel.HasValue ? TraceLevel.Warning : _traceLevel.Value;
            }
            set
            {
                _traceLevel = value;
                // Raised on every set, even when the level is unchanged.
                this.OnTraceLevelChanged(EventArgs.Empty);
            }
        }

        public string Culture
        {
            get
            {
                // Reading an empty culture picks the installed UI language and, as a side effect,
                // switches the current thread's culture and UI culture.
                if (string.IsNullOrEmpty(_culture))
                {
                    this._culture = InstalledLanguage;
                    this._cultureInfo = CultureInfo.CreateSpecificCulture(this._culture);
                    Thread.CurrentThread.CurrentCulture = this._cultureInfo;
                    Thread.CurrentThread.CurrentUICulture = this._cultureInfo;
                }

                return _culture;
            }
            set
            {
                this._culture = value;
                // CreateSpecificCulture turns a neutral name into a specific one, e.g. "de"
                // becomes "de-DE"; an unknown name throws.
                this._cultureInfo = CultureInfo.CreateSpecificCulture(value);
                Thread.CurrentThread.CurrentCulture = this._cultureInfo;
                Thread.CurrentThread.CurrentUICulture = this._cultureInfo;
            }
        }

        /// <summary>
        /// Language of the installed UI; English where the system names none (invariant culture).
        /// </summary>
        private static string InstalledLanguage
        {
            get
            {
                string language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                return language == CultureInfo.InvariantCulture.TwoLetterISOLanguageName ? "en" : language;
            }
        }

        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if (this._cultureInfo == null)
                {
                    if (string.IsNullOrEmpty(this._culture))
                    {
                        // Goes through the Culture setter so the thread cultures change too.
                        this.Culture = InstalledLanguage;
                    }
                    else
                    {
                        this._cultureInfo = CultureInfo.CreateSpecificCulture(this._culture);
                    }
                }

                return this._cultureInfo;
            }
        }

        public string UpdateSavePath
        {
            get
            {
                if (string.IsNullOrEmpty(this._updateSavePath))
                {
                	// Defaults to the Temp folder under local application data.
                	this._updateSavePath = string.Format(@"{0}\Temp", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                }

                return this._updateSavePath;
            }
            set
            {
                this._updateSavePath = value;
            }
        }

        public bool UseAPIFolderDialog
        {
            get
            {
                return this._useAPIFolderDialog ?? false;
            }
            set
            {
                this._useAPIFolderDialog = value;
            }
        }

        public bool LookForUpdates
        {
            get
            {
                return this._lookForUpdates ?? true;
            }
            set
            {
                this._lookForUpdates = value;
            }
        }

        public bool DisableFormOpacity
        {
            get
            {
                return this._disableFormOpacity ?? false;
            }
            set
            {
                this._disableFormOpacity = value;
            }
        }

        private bool? _showExportSuccess;
        private bool? _showImportSuccess;
        private bool? _showRepairSuccess;
        private List<RecentFolder> _outlookBackupFolders;

        public bool ShowExportSuccess
        {
            get { return this._showExportSuccess ?? true; }
            set { this._showExportSuccess = value; }
        }

        public bool ShowImportSuccess
        {
            get { return this._showImportSuccess ?? true; }
            set { this._showImportSuccess = value; }
        }

        public bool ShowRepairSuccess
        {
            get { return this._showRepairSuccess ?? true; }
            set { this._showRepairSuccess = value; }
        }

        /// <summary>
        /// Folders the Outlook backup wizard wrote to, offered again by the backup and restore wizards.
        /// </summary>
        public List<RecentFolder> OutlookBackupFolders
        {
            get { return this._outlookBackupFolders ?? (this._outlookBackupFolders = new List<RecentFolder>()); }
            set { this._outlookBackupFolders = value; }
        }

        public bool IsBackupFolderExists(string destinationPath)
        {
            return this.OutlookBackupFolders.Exists(folder => string.Compare(folder.DestinationPath, destinationPath, true) == 0);
        }

        public bool IsFirstStart { get; set; }

        /// <summary>
        /// Day of the last licence registration on the web; FormMain registers again after 14 days.
        /// </summary>
        public DateTime WebValidated { get; set; }

        /// <summary>
        /// XmlSerializer uses this constructor, so IsFirstStart starts true and is overwritten only
        /// when the file contains it.
        /// </summary>
        public UserSettings()
        {
            this.IsFirstStart = true;
        }

        public UserSettings(Form form)
            : this()
        {
            // This constructor binds the settings to a live form and requires one.
            if (form == null)
            {
                throw new NullReferenceException("The passed parameter form is null.");
            }

            this._form = form;

            if (this._size.HasValue)
            {
                this._form.Size = this._size.Value;
            }

            if (this._location.HasValue)
            {
                this._form.Location = this._location.Value;
            }

            // The cast is unchecked, so a stored scheme requires the form to be a FormGlass.
            if (this._colorScheme.HasValue)
            {
                ((FormGlass)this._form).ColorScheme = this._colorScheme.Value;
            }
        }
    }
}
