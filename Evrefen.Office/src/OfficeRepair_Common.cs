using System;

namespace Evrefen.Office
{

    #region RepairOptions Class -------------------------------------------------------

    /// <summary>
    /// Marked serializable so a whole set of chosen repair flags can be stored or handed on as one
    /// object. Every flag is a plain get/set pair with no checks, so any combination of values is
    /// accepted.
    /// </summary>
    [Serializable()]
    public class RepairOptions
    {
        #region Private vars ----------------------------------

        private bool _options;
        private bool _toolbars;
        private bool _normalDOT;
        private bool _factorySettings;
        private bool _editor;
        private bool _explorer;
        private bool _common;
        private bool _outlookBar;
        private bool _outlookAddressBar;
        private bool _office_allsettings;
        private bool _sendReceiveSettings;
        #endregion

        #region Props ----------------------------------
        /// <summary>
        /// Property names do not always match their backing fields. OfficeAllSettings reads and
        /// writes _office_allsettings, and the properties below follow the same
        /// one-field-per-property pattern.
        /// </summary>
        public bool OfficeAllSettings
        {
            get { return _office_allsettings; }
            set { _office_allsettings = value; }
        }

        /// <summary>
        /// OfficeCommonSettings is backed by _common. No constructor assigns it, so it stays false
        /// until a caller sets it.
        /// </summary>
        public bool OfficeCommonSettings
        {
            get { return _common; }
            set { _common = value; }
        }

        /// <summary>
        /// FrontpageEditor and FrontpageExplorer map to _editor and _explorer. Both keep their
        /// default of false unless set here.
        /// </summary>
        public bool FrontpageEditor
        {
            get { return _editor; }
            set { _editor = value; }
        }

        public bool FrontpageExplorer
        {
            get { return _explorer; }
            set { _explorer = value; }
        }

        public bool Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public bool Toolbars
        {
            get { return _toolbars; }
            set { _toolbars = value; }
        }

        /// <summary>
        /// WordNormalDOT is backed by _normalDOT and is the fourth value the full constructor
        /// accepts.
        /// </summary>
        public bool WordNormalDOT
        {
            get { return _normalDOT; }
            set { _normalDOT = value; }
        }

        public bool FactorySettings
        {
            get { return _factorySettings; }
            set { _factorySettings = value; }
        }

        public bool OutlookBar
        {
            get { return _outlookBar; }
            set { _outlookBar = value; }
        }

        public bool OutlookAddressBar
        {
            get { return _outlookAddressBar; }
            set { _outlookAddressBar = value; }
        }
        /// <summary>
        /// OutlookSendReceiveSettings maps to _sendReceiveSettings and, like the other Outlook
        /// flags, can only be changed through its property.
        /// </summary>
        public bool OutlookSendReceiveSettings
        {
            get { return _sendReceiveSettings; }
            set { _sendReceiveSettings = value; }
        }
        #endregion

        #region Constructors ----------------------------------

        /// <summary>
        /// With no arguments, all four constructor-set flags are false, and so are the seven flags
        /// no constructor touches.
        /// </summary>
        public RepairOptions() : this(false, false, false, false) { }

        public RepairOptions(bool options) : this(options, false, false, false) { }

        /// <summary>
        /// Each shorter overload fills the missing trailing arguments with false. For example,
        /// RepairOptions(true, true) gives Options and Toolbars true, and FactorySettings and
        /// WordNormalDOT false.
        /// </summary>
        public RepairOptions(bool options, bool toolbars) : this(options, toolbars, false, false) { }

        public RepairOptions(bool options, bool toolbars, bool factorySettings) : this(options, toolbars, factorySettings, false) { }

        /// <summary>
        /// All overloads end here, and only these four fields are assigned. The remaining seven
        /// flags keep the bool default of false and must be set through their properties
        /// afterwards.
        /// </summary>
        public RepairOptions(bool options, bool toolbars, bool factorySettings, bool normalDOT)
        {
            _options = options;
            _toolbars = toolbars;
            _factorySettings = factorySettings;
            _normalDOT = normalDOT;
        }
        #endregion
    }
    #endregion

    #region RepairOptionsSupport Class ---------------------------
    /// <summary>
    /// Carries the same flag names as RepairOptions. FactorySettings, Toolbars and Options have no
    /// setter, so their values are fixed when the instance is constructed.
    /// </summary>
    [Serializable()]
    public sealed class RepairOptionsSupport
    {
        private bool _factorysettings;
        private bool _toolbars;
        private bool _options;
        private bool _normaldot;
        private bool _editor;
        private bool _explorer;
        private bool _common;
        private bool _outlookbar;
        private bool _outlookAddressbar;
        private bool _office_allsettings;
        private bool _sendReceiveSettings;

        #region Props –––––––––––––––––––––––––––––––––––––
        public bool OfficeAllSettings
        {
            get { return _office_allsettings; }
            set { _office_allsettings = value; }
        }

        public bool FrontpageEditor
        {
            get { return _editor; }
            set { _editor = value; }
        }

        public bool FrontpageExplorer
        {
            get { return _explorer; }
            set { _explorer = value; }
        }

        /// <summary>
        /// This property is read-only and is set only by the constructor's toFactory argument.
        /// </summary>
        public bool FactorySettings
        {
            get { return _factorysettings; }
        }

        public bool Toolbars
        {
            get { return _toolbars; }
        }

        public bool Options
        {
            get { return _options; }
        }

        /// <summary>
        /// WordNormalDOT can be changed after construction, even though the constructor always
        /// starts it at false.
        /// </summary>
        public bool WordNormalDOT
        {
            get { return _normaldot; }
            set { _normaldot = value; }
        }
        public bool OfficeCommonSettings
        {
            get { return _common; }
            set { _common = value; }
        }
        public bool OutlookBar
        {
            get { return _outlookbar; }
            set { _outlookbar = value; }
        }
        public bool OutlookAddressBar
        {
            get { return _outlookAddressbar; }
            set { _outlookAddressbar = value; }
        }
        public bool OutlookSendReceiveSettings
        {
            get { return _sendReceiveSettings; }
            set { _sendReceiveSettings = value; }
        }
        #endregion
        /// <summary>
        /// The arguments come in the order factory, toolbars, options. That is the reverse of
        /// RepairOptions(options, toolbars, factorySettings). For example,
        /// RepairOptionsSupport(true, false, false) turns on FactorySettings only.
        /// </summary>
        public RepairOptionsSupport(bool toFactory, bool toolbars, bool options)
        {
            _factorysettings = toFactory;
            _toolbars = toolbars;
            _options = options;
            // These three fields are set to false explicitly. _common, the Outlook flags,
            // _office_allsettings and _sendReceiveSettings are not assigned and are also false by
            // default.
            _editor = false;
            _explorer = false;
            _normaldot = false;
        }
    }
    #endregion

    #region SupportedFeatures Class -----------------------------
    /// <summary>
    /// Holds seven feature flags, none of which has a setter, so an instance cannot change once
    /// built. Unlike the two classes above, it is not marked serializable.
    /// </summary>
    public sealed class SupportedFeatures
    {
        private bool _comaddins;
        private bool _addins;
        private bool _security;
        private bool _defaultpathconfig;
        private bool _repairwithinstaller;
        private bool _repairquick;
        private bool _correctingdisableditems;

        #region Props –––––––––––––––––––––––––––––––––––––
        public bool CorrectingDisabledItems
        {
            get { return _correctingdisableditems; }
        }
        public bool QuickRepair
        {
            get { return _repairquick; }
        }
        public bool COMAddins
        {
            get { return _comaddins; }
        }

        public bool Addins
        {
            get { return _addins; }
        }

        public bool Security
        {
            get { return _security; }
        }

        public bool DefaultPathConfig
        {
            get { return _defaultpathconfig; }
        }

        public bool RepairWithInstaller
        {
            get { return _repairwithinstaller; }
        }
        #endregion

        /// <summary>
        /// All seven parameters are bool, so swapping two arguments still compiles and silently
        /// changes the meaning. Note that COM add-ins come first and add-ins second. The assignment
        /// order inside the body has no effect.
        /// </summary>
        public SupportedFeatures(bool supportCOMAddins, bool supportAddins, bool supportSecurity, bool supportDefaultPathConfig, bool repairWithInstaller, bool quickRepair, bool correctingDisabledItems)
        {
            _addins = supportAddins;
            _comaddins = supportCOMAddins;
            _defaultpathconfig = supportDefaultPathConfig;
            _security = supportSecurity;
            _repairwithinstaller = repairWithInstaller;
            _repairquick = quickRepair;
            _correctingdisableditems = correctingDisabledItems;
        }

        /// <summary>
        /// Being private, this constructor stops code outside the class from creating an instance
        /// without supplying all seven values.
        /// </summary>
        private SupportedFeatures() { }
    }
    #endregion

}
