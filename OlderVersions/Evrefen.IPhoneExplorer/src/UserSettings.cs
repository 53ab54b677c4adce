/*
 * Holds per-user window and application preferences as an XML-serializable object. Most settings
 * sit in nullable fields, so an unset value falls back to a default in its getter. When built with
 * a form, the instance keeps that form, and later assignments to ColorScheme, Location or Size are
 * also pushed onto it under the conditions in each setter. The Culture setter changes the current
 * thread's cultures: formatting stays en-US while the UI culture follows the chosen language.
 * Every TraceLevel assignment raises TraceLevelChanged.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.IPhoneExplorer
{
    [Serializable()]
    [XmlInclude(typeof(UserSettings))]
    [SoapInclude(typeof(UserSettings))]
    public class UserSettings : Evrefen.Common.XMLSerializerAbstract<UserSettings>
    {
        [XmlIgnore]
        public const String FILENAME = "UserSettings.xml";

        public event EventHandler TraceLevelChanged;

        #region Events
        /// <summary>
        /// Called from the TraceLevel setter on every assignment, even when the new level equals
        /// the old one.
        /// </summary>
        protected virtual void OnTraceLevelChanged(EventArgs e)
        {
            if (TraceLevelChanged != null)
                TraceLevelChanged(this, e);
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Null in these nullable fields means "not set"; the matching getter then supplies a
        /// default or, for location and size, reads it from the attached form.
        /// </summary>
        private Nullable<Point> _location = null;

        private Nullable<Size> _size = null;

        private Nullable<ColorScheme> _colorScheme = null;

        private Nullable<TraceLevel> _TraceLevel = null;

        private String _culture = null;

        private String _updateSavePath = null;

        private Nullable<bool> _useAPIFolderDialog = null;

        private Nullable<bool> _lookForUpdates = null;

        private Nullable<bool> _disableFormOpacity = null;

        /// <summary>
        /// Derived from _culture and rebuilt on demand by the CultureInfo getter, so it is left out
        /// of binary serialization.
        /// </summary>
        [NonSerialized()]
        private CultureInfo _cultureInfo = null;

        private Nullable<bool> _deleteRescueFileAfterXDays = null;

        private Nullable<short> _daysToDeleteRescueFiles = null;

        private Nullable<bool> _showDefragSuccess = null;

        private Nullable<bool> _showAnalysisDetails = null;

        private Nullable<bool> _showRepairSuccess = null;

        private Nullable<bool> _showExportSuccess = null;

        private Nullable<bool> _showImportSuccess = null;

        private Nullable<bool> _showRAMDefragSuccess = null;

        private Nullable<sbyte> _maxRecentEntries = null;

        /// <summary>
        /// Set only by the form constructor and ignored by both serializers, so a deserialized
        /// instance has no form attached.
        /// </summary>
        [NonSerialized()]
        [XmlIgnore()]
        private Form _form = null;

        private Boolean _isFirstStart;

        private String _customTempPath;

        private Version _visitVersion;

        private Favorites _favorites;

        private Nullable<Int16> _maxPageSize;

        #endregion

        #region Public Properties

        [XmlElement("ColorScheme")]
        public ColorScheme ColorScheme
        {
            // An unset scheme reads as Glass.
            get { return this._colorScheme == null ? ColorScheme.Glass : this._colorScheme.GetValueOrDefault(); }
            set
            {
                this._colorScheme = value;

                // Only a FormGlass has a color scheme to update; Invalidate makes it repaint with
                // the new one.
                if (this._form != null && this._form is Evrefen.Controls.Forms.FormGlass)
                {
                    ((Evrefen.Controls.Forms.FormGlass)this._form).ColorScheme = value;
                    this._form.Invalidate();
                }
            }
        }

        [XmlElement("Location")]
        public Point Location
        {
            get
            {
                // The first read with nothing stored copies the form's current location, or
                // (10,10) without a form. That value is then kept, so later reads return it even
                // if the form moves.
                if (!this._location.HasValue && this._form != null)
                    this._location = this._form.Location;
                else if (!this._location.HasValue)
                    this._location = new Point(10, 10);

                return this._location.Value;
            }
            set
            {
                this._location = value;

                // The form is only moved to a position with no negative coordinate; otherwise only
                // the stored value changes.
                if (this._form != null && value.X > -1 && value.Y > -1)
                    this._form.Location = value;
            }
        }

        [XmlElement("Size")]
        public Size Size
        {
            get
            {
                // Same caching as Location: the form's size on first read, or 800x600 when there
                // is no form.
                if (!this._size.HasValue && this._form != null)
                    this._size = this._form.Size;

                if (!this._size.HasValue)
                    this._size = new Size(800, 600);

                return this._size.Value;
            }
            set
            {
                this._size = value;

                // The form is resized only when both dimensions are below the limits: 700x500 is
                // applied, while 1024x768 or 700x650 is only stored.
                if (this._form != null && value.Height < 600 && value.Width < 800)
                    this._form.Size = value;
            }
        }

        public TraceLevel TraceLevel
        {
            // An unset level reads as Info.
            get { return this._TraceLevel == null ? TraceLevel.Info : this._TraceLevel.Value; }
            set
            {
                this._TraceLevel = value;
                OnTraceLevelChanged(EventArgs.Empty);
            }
        }

        public String Culture
        {
            get
            {
                // On first read with no stored name, the installed UI language's two-letter code
                // (for example "de") is stored and applied to the current thread.
                if (String.IsNullOrEmpty(this._culture))
                {
                    _culture = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                    _cultureInfo = CultureInfo.CreateSpecificCulture(_culture);
                    // Number and date formatting on this thread stays en-US whatever language is
                    // chosen; only the UI culture follows the setting, and only for the current
                    // thread.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                    Thread.CurrentThread.CurrentUICulture = _cultureInfo;
                }

                return this._culture;
            }
            set
            {
                this._culture = value;
                // CreateSpecificCulture turns a neutral name such as "de" into a specific culture
                // such as de-DE.
                _cultureInfo = CultureInfo.CreateSpecificCulture(value);
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                Thread.CurrentThread.CurrentUICulture = _cultureInfo;
            }
        }

        public String UICulture
        {
            // Reads the thread's UI culture, which may differ from Culture if other code has
            // changed it.
            get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                // Built lazily; with no stored name it goes through the Culture setter, which also
                // changes the thread cultures.
                if (this._cultureInfo == null)
                {
                    if (String.IsNullOrEmpty(this._culture))
                        Culture = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                    else
                        this._cultureInfo = CultureInfo.CreateSpecificCulture(this._culture);
                }
                return this._cultureInfo;
            }
        }

        [XmlIgnore]
        public CultureInfo CultureUIInfo
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }

        public String UpdateSavePath
        {
            get
            {
                if (String.IsNullOrEmpty(this._updateSavePath))
                {
                    // Defaults to a Temp folder under local application data; the result is stored
                    // on first read, so it is serialized afterwards.
                    this._updateSavePath = String.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp");
                }

                return this._updateSavePath;
            }
            set { this._updateSavePath = value; }
        }

        public bool UseAPIFolderDialog
        {
            // An unset value reads as false.
            get { return this._useAPIFolderDialog == null ? false : this._useAPIFolderDialog.Value; }
            set { this._useAPIFolderDialog = value; }
        }

        public bool LookForUpdates
        {
            // An unset value reads as true, so update checks are on unless turned off.
            get { return this._lookForUpdates == null ? true : this._lookForUpdates.Value; }
            set { this._lookForUpdates = value; }
        }

        public bool DisableFormOpacity
        {
            get { return this._disableFormOpacity == null ? false : this._disableFormOpacity.Value; }
            set { this._disableFormOpacity = value; }
        }

        public Boolean IsFirstStart
        {
            get { return this._isFirstStart; }
            set { this._isFirstStart = value; }
        }
        /// <summary>
        /// Datum der letzen Überprüfung
        /// </summary>
        public DateTime LastUpdateCheck { get; set; }

        [XmlElement(IsNullable = true)]
        public int? DBRefreshInterval { get; set; }

        [XmlElement(IsNullable = true)]
        public String CustomTempPath
        {
            get
            {
                // No custom path means the system temp path; a custom directory is created on read
                // if it is missing.
                if (String.IsNullOrEmpty(this._customTempPath))
                    return Path.GetTempPath();

                if (!Directory.Exists(this._customTempPath))
                    Directory.CreateDirectory(this._customTempPath);

                return this._customTempPath;
            }
            // Assigning the system temp path stores null, so the getter keeps following
            // Path.GetTempPath() instead of a fixed copy.
            set { this._customTempPath = String.Equals(value, Path.GetTempPath()) ? null : value; }
        }

        [XmlElement(IsNullable = true)]
        public string ITunesMediaPath { get; set; }

        [XmlElement("VisitVersionsHistory", IsNullable = true)]
        public String VisitVersionsHistoryString
        {
            // The string form is what goes to XML; VisitVersionsHistory below is ignored by the
            // serializer and shares the same field.
            get { return this._visitVersion == null ? null : this._visitVersion.ToString(); }
            set
            {
                // A blank value becomes 0.0.0.0. A string that Version cannot parse, such as
                // "1.2.x", is traced as a warning and leaves the previous value unchanged.
                if (value.IsNullOrTrimmedEmpty())
                    this._visitVersion = new Version(0, 0, 0, 0);
                else
                {
                    try
                    {
                        this._visitVersion = new Version(value);
                    }
                    catch (Exception ex)
                    {
                        Evrefen.Common.Trace.WriteLine((IWin32Window)null, TraceLevel.Warning, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Letzte erkannte aber nicht installierte Version.
        /// </summary>
        [XmlIgnore]
        public Version VisitVersionsHistory
        {
            get { return this._visitVersion; }
            set { this._visitVersion = value; }
        }

        [XmlArray("Favorites")]
        public Favorites Favorites
        {
            // Created on first read, so this getter never returns null, even after null is
            // assigned.
            get { return this._favorites ?? (this._favorites = new Favorites()); }
            set { this._favorites = value; }
        }

        public Int16? MaxPageSize
        {
            // An unset size reads as 100, so despite the nullable type the getter never returns
            // null.
            get { return this._maxPageSize ?? 100; }
            set { this._maxPageSize = value; }
        }
        #endregion

        /// <summary>
        /// Standard empty constructor for seriaization.
        /// </summary>
        public UserSettings()
        {
            // A new instance counts as a first start; loading stored XML can override this.
            this.IsFirstStart = true;
        }

        /// <summary>
        /// Constructor with location, size and, if the case, the active 
        /// color scheme.
        /// </summary>
        /// <param name="form">The base form with the attributes like location, size and colorscheme.</param>
        public UserSettings(Form form)
            : this()
        {
            // A null form is rejected with NullReferenceException rather than
            // ArgumentNullException.
            if (form == null)
                throw new System.NullReferenceException("The passed parameter form is null.");

            // Keeping the form links later ColorScheme, Location and Size assignments to it.
            this._form = form;

            if (this._size.HasValue)
                this._form.Size = this._size.Value;
            if (this._location.HasValue)
                this._form.Location = this._location.Value;
            if (this._colorScheme.HasValue)
                ((Evrefen.Controls.Forms.FormGlass)this._form).ColorScheme = this._colorScheme.Value;
        }
    }
}
