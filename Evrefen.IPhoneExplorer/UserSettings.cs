/*
 * Holds the user's preferences, which are serialized to XML through the base class, and can bind
 * them to a window. Most values live in nullable fields where null means "not set", and the public
 * getter then supplies a default, so a file that lacks an element still yields a defined value.
 * When a bound form exists, setting ColorScheme, Location or Size updates the window at once.
 * Setting Culture also changes the calling thread's culture settings, and setting TraceLevel
 * raises TraceLevelChanged.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Trace = Evrefen.Common.Trace;

// ReSharper disable CheckNamespace
namespace Evrefen.IPhoneExplorer {
// ReSharper restore CheckNamespace
    /// <summary>
    /// The default settings for the root path and the windows size. 
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(UserSettings))]
    [SoapInclude(typeof(UserSettings))]
    public class UserSettings : XMLSerializerAbstract<UserSettings> {
        /// <summary>
        /// Raised on every set of TraceLevel, even when the value does not change.
        /// </summary>
        public event EventHandler TraceLevelChanged;

        protected virtual void OnTraceLevelChanged(EventArgs e) {
            if (TraceLevelChanged != null) TraceLevelChanged(this, e);
        }

        #region colorscheme 

        [XmlElement("ColorScheme")]
        public ColorScheme ColorScheme {
            // Only a FormGlass window receives the scheme. For any other form, and when no form is
            // bound, the value is only stored.
            get { return _colorScheme ?? ColorScheme.VISTA; }
            set {
                _colorScheme = value;
                if (_form == null) return;

                if (_form is FormGlass) {
                    ((FormGlass)_form).ColorScheme = value;
                    _form.Invalidate();
                }
            }
        }
        #endregion

        #region Location Handling

        [XmlElement("Location")]
        public Point Location {
            get {
                // When unset, the location is read once from the bound form and cached, so later
                // moves of the form no longer show up in this getter. With no form bound, the
                // default is (10, 10).
                if (!_location.HasValue && _form!=null) {
                    _location = _form.Location;
                } else if (!_location.HasValue) {
                    _location = new Point(10, 10);
                }
                return _location.Value;
            }
            set {
                _location = value;
                // The value is always stored. The form itself is moved only when its current X and
                // Y are both 0 or more.
                if (_form == null || _form.Location.X <= -1 || _form.Location.Y <= -1) return;

                _form.Location = value;
            }
        }
        #endregion

        #region size handling

        [XmlElement("Size")]
        public Size Size {
            get {
                // Same pattern as Location: the size is taken from the form once, or defaults to
                // 800 by 600 when there is no form.
                if (!_size.HasValue && _form != null) {
                    _size = _form.Size;
                }
                if (!_size.HasValue) {
                    _size = new Size(800, 600);
                } 
                return _size.Value;
            }
            set {
                _size = value;
                if (_form == null) return;

                if (value.Height < 600 && value.Width < 800)
                    _form.Size = value;

            }
        }
        #endregion

        #region TraceLevel handling

        public TraceLevel TraceLevel {
            // Warning is used until a level has been set or loaded.
            get { return _traceLevel ?? TraceLevel.Warning; }
            set {
                _traceLevel = value;
                // The event fires after the field is updated, so handlers read the new level.
                OnTraceLevelChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region Culture handling

        [NonSerialized]
        private CultureInfo _cultureInfo;

        public string Culture {
            get {
                // On the first read with no stored name, takes the installed UI language's
                // two-letter code (for example "en"), builds a specific culture from it and
                // applies it as the thread's UI culture.
                if (string.IsNullOrEmpty(_culture)) {
                    _culture = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                    _cultureInfo = CultureInfo.CreateSpecificCulture(_culture);
                    /*
                     * There used some bugs setting the wrong CurrentCulture.
                     * The CurrentCulture should be en-US because all sort function
                     * are using this to handle datetime formats.
                     */ 
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                    Thread.CurrentThread.CurrentUICulture = _cultureInfo;
                }
                return _culture;
            }
            set {
                _culture = value;
                // Both this setter and the getter above change only the calling thread's cultures.
                // Other threads keep their own.
                _cultureInfo = CultureInfo.CreateSpecificCulture(value);
                /*
                 * There used some bugs setting the wrong CurrentCulture.
                 * The CurrentCulture should be en-US because all sort function
                 * are using this to handle datetime formats.
                 */ 
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                Thread.CurrentThread.CurrentUICulture = _cultureInfo;   
            }
        }

        public string UICulture {
            // Reports the thread's current UI culture, which can differ from Culture if other code
            // has changed it since.
            get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        [XmlIgnore]
        public CultureInfo CultureInfo {
            get {
                if (_cultureInfo != null) return _cultureInfo;
                
                // With no stored name, this goes through the Culture setter, so the thread
                // cultures change as well. With a stored name, only the CultureInfo object is
                // built and the thread is left as it is.
                if (string.IsNullOrEmpty(_culture)) {
                    Culture = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                } else {
                    _cultureInfo = CultureInfo.CreateSpecificCulture(_culture);
                }
                return _cultureInfo;

            }
        }

        [XmlIgnore]
        public CultureInfo CultureUIInfo {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }
        #endregion

        #region UpdateSavePath
        public string UpdateSavePath {
            get {
                // The default, the Temp folder under LocalApplicationData, is stored on first
                // read, so it is then serialized as a concrete path.
                if (string.IsNullOrEmpty(_updateSavePath)) 
                    _updateSavePath = string.Format(@"{0}\Temp", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                return _updateSavePath;
            }
            set { _updateSavePath = value; }
        }
        #endregion

        public bool UseAPIFolderDialog {
            get { return _useAPIFolderDialog ?? false; }
            set { _useAPIFolderDialog = value; }
        }

        [XmlIgnore]
        public const string FILENAME = "UserSettings.xml";

        public bool LookForUpdates {
            get { return _lookForUpdates ?? true; }
            set { _lookForUpdates = value; }
        }

        public bool DisableFormOpacity {
            get { return _disableFormOpacity ?? false; }
            set { _disableFormOpacity = value; }
        }

        public bool IsFirstStart {
            // The constructor sets this to true. A loaded file overwrites it, but a file without
            // the element leaves it true.
            get { return _isFirstStart; }
            set { _isFirstStart = value; }
        }

        public DateTime LastUpdateCheck { get; set; }

        [XmlElement(IsNullable = true)]
        public int? DBRefreshInterval { get; set; }

        /// <summary>
        /// Full path to a folder that will be used as the Temp directory for the application.
        /// This will save space on the system drive because this files increase to Gigabyte volume.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string CustomTempPath {
            get {
                // When no custom path is set, the system temp path is returned and no folder is
                // created. Otherwise the folder is created on any read that finds it missing, so a
                // read can throw the usual directory-creation errors.
                if (string.IsNullOrEmpty(_customTempPath)) {
                    return Path.GetTempPath();
                }
                if (!Directory.Exists(_customTempPath)) {
                    Directory.CreateDirectory(_customTempPath);
                }
                return _customTempPath;
            }
            // Setting exactly the system temp path stores null, so it is not kept as a custom
            // path. The comparison is ordinal, so a value that differs in case or in a trailing
            // separator is kept.
            set { _customTempPath = (string.Equals(value, Path.GetTempPath())) ? null : value; }
        }

        /// <summary>
        /// Full path to the iTunes media directory.
        /// </summary>
        /// <example>
        /// "C:\Users\Admin\Music\iTunes\iTunes Media"
        /// </example>
        /// <example>
        /// "C:\Users\Admin\Music\iTunes"
        /// </example>
        [XmlElement(IsNullable = true)]
        public string ITunesMediaPath { get; set; }

        [XmlElement(IsNullable = true, ElementName = "VisitVersionsHistory")]
        public string VisitVersionsHistoryString {
            get { return _visitVersion == null ? null : _visitVersion.ToString(); }
            set {
                // A blank value gives version 0.0.0.0. Text that cannot be parsed is logged at
                // Info level, and the previous value is kept.
                if (value.IsNullOrTrimmedEmpty()) {
                    _visitVersion = new Version(0, 0, 0, 0);
                    return;
                }
                try {
                    _visitVersion = new Version(value);
                } catch (Exception ex) {
                    Trace.WriteLine(null, TraceLevel.Info, ex);
                }
            }
        }

        [XmlIgnore]
        public Version VisitVersionsHistory {
            get { return _visitVersion; }
            set { _visitVersion = value; }
        }

        [XmlArray(ElementName = "Favorites")]
        public Favorites Favorites {
            get {
                // Created on first access, so callers never receive null.
                return _favorites ?? (_favorites = new Favorites());
            }
            set { _favorites = value; }
        }

        public short? MaxPageSize {
            // A stored null and an unset value both read as 100.
            get { return _maxPageSize ?? 100; }
            set { _maxPageSize = value; }
        }


        #region Privates

        private Point? _location;
        private Size? _size;
        private ColorScheme? _colorScheme;
        private TraceLevel? _traceLevel;

        [NonSerialized]
        [XmlIgnore]
        private Form _form;

        private string _culture;
        private string _updateSavePath;
        private bool? _useAPIFolderDialog;
        private bool? _lookForUpdates;
        private bool? _disableFormOpacity;

        private bool? _deleteRescueFileAfterXDays;
        private short? _daysToDeleteRescueFiles;
        private bool? _showDefragSuccess;
        private bool? _showAnalysisDetails;
        private bool? _showRepairSuccess;
        private bool? _showExportSuccess;
        private bool? _showImportSuccess;
        private bool? _showRAMDefragSuccess;
        private sbyte? _maxRecentEntries;
        private bool _isFirstStart;
        private string _customTempPath;
        private Version _visitVersion;
        private Favorites _favorites;
        private short? _maxPageSize ;
        #endregion

        public UserSettings() {
            IsFirstStart = true;
        }

        public UserSettings(Form form) : this() {
            // A null form is reported as a NullReferenceException rather than an
            // ArgumentNullException.
            if (form==null) throw new NullReferenceException("The passed parameter form is null.");
            // Keeping the form lets the ColorScheme, Location and Size setters update the window
            // later on.
            _form = form;
            if (_size.HasValue) _form.Size = _size.Value;
            if (_location.HasValue) _form.Location = _location.Value;
            if (_colorScheme.HasValue) ((FormGlass)_form).ColorScheme = _colorScheme.Value;
        }
    }
}
