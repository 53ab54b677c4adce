/*
 * Shows the registry as a lazily loaded tree with a value list beside it, and runs a registry
 * search whose hits are rebuilt into that same tree. At start there is a root label node with the
 * five hive nodes under it. Each hive and subkey node holds the DUMMYNODE placeholder until
 * AfterExpand swaps it for real children from ReadSubNodes. Selecting a node goes through
 * tvwKeys_AfterSelect into FillListView, which stores the values in _regcol; each list item's Tag
 * indexes into it. Add, edit and delete go through the lazily built RegistryEdit and
 * FormEditRegistry helpers, and a delete exports a backup first. Searcher events can arrive off
 * the UI thread, so the handlers re-post themselves with BeginInvoke, and the _loadregistrydata
 * and _expanding flags keep DoEvents calls from starting nested loads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;
using Evrefen.Common.Logging;

using SteepValley.Windows.Forms;
using TD.Eyefinder;
using TD.SandBar;



namespace Evrefen.RegistrySearch.Forms
{
    /// <summary>
    /// Summary description for FormSearch.
    /// </summary>
    internal class FormSearch : Form
    {

        #region properties

        #region private
        /// <summary>
        /// Settings section name. The list view mode ("Listview") and the tree width
        /// ("SearchSplitter") are read under it, and the view handlers write the list view mode
        /// back to it.
        /// </summary>
        private const string XMLSECTION = "Search";
        
        /// <summary>
        /// Created first in the constructor. Dispose sets it to null after base.Dispose, so no
        /// logging can happen after disposal.
        /// </summary>
        private Evrefen.Common.Logging.Log _logger;
 
        /// <summary>
        /// Backing field for oSearcher. It is reached only through that property, so the four event
        /// handlers are attached whenever it is created.
        /// </summary>
        private Searcher _searcher;
        /// <summary>
        /// Parameters of the running search. SearchStart fills MainKeys and StartSubKey in here
        /// when the caller passed an empty MainKeys list.
        /// </summary>
        private Evrefen.Common.RegistryLib.SearchParams _searchparams;
        
        /// <summary>
        /// Set at the end of MyInitializeComponent. Until then, mnuViewShowProgressPanel_Activate
        /// only sizes the layout and does not flip the menu check.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Result of the Windows version test in MyInitializeComponent. It switches both
        /// ListView.ShowGroups and the per-item group assignment in FillListView.
        /// </summary>
        private bool _isWinXP;

        /// <summary>
        /// Result of the last Change or Add call in _formedit_OnFinish. A false value is reported
        /// back to the dialog through IsError.
        /// </summary>
        private bool _key_added;
        /// <summary>
        /// Backing field for oRegEdit, created on first use with the plugin's backup path.
        /// </summary>
        private RegistryEdit _regedit;
        /// <summary>
        /// Backing field for oFormEdit. The edit and add handlers set it to null after each dialog,
        /// so each dialog instance is used only once.
        /// </summary>
        private FormEditRegistry _formedit;

        /// <summary>
        /// True while tvwKeys_AfterSelect is loading values. The sender overload checks it to drop
        /// re-entrant selection events.
        /// </summary>
        private bool _loadregistrydata;

        /// <summary>
        /// Values of the node loaded last. FillListView clears and replaces it, and
        /// mnuEditEdit_Activate reads from it using the selected item's Tag.
        /// </summary>
        private RegKeyCollection _regcol;

        /// <summary>
        /// Host object passed to the constructor. It supplies BackupPath for RegistryEdit and the
        /// Licensed flag read in FormSearch_Load.
        /// </summary>
        private Plugin _plugin;

        /// <summary>
        /// Text of the placeholder child. AfterExpand compares a node's only child against this
        /// text to decide whether the node still needs loading.
        /// </summary>
        private const string DUMMYNODE = "[DUMMYNODE]";
        /// <summary>
        /// Backing field for TreeComparer, created on first use.
        /// </summary>
        private TreeNodeComparer _comparer;
        /// <summary>
        /// True while AfterExpand replaces a node's children. BeforeExpand cancels other expands
        /// while it is set.
        /// </summary>
        private bool _expanding;
        #endregion
        #region controls
        private TD.SandBar.MenuBar menuBar1;
        private TD.SandBar.MenuBarItem mnuEdit;
        private TD.SandBar.ContainerBarClientPanel containerBarClientPanel1;
        private TD.SandBar.ContainerBar cbarWorkarray;
        private System.Windows.Forms.ToolTip toolTip1;
        private TD.SandBar.MenuBarItem mnuView;
        private TD.SandBar.MenuButtonItem mnuViewLargeIcons;
        private TD.SandBar.MenuButtonItem mnuViewList;
        private TD.SandBar.MenuButtonItem mnuViewDetails;
        private TD.SandBar.MenuButtonItem mnuViewSmallIcons;
        private TD.SandBar.MenuBarItem mnuFile;
        private TD.SandBar.MenuButtonItem mnuNavigateDown;
        private TD.SandBar.MenuButtonItem mnuNavigateUp;
        private TD.SandBar.MenuButtonItem mnuViewShowProgressPanel;
        private TD.SandBar.ButtonItem btnNavigateUp;
        public TD.SandBar.ToolBar toolBar1;
        private TD.SandBar.ButtonItem btnNavigateDown;
        private TD.SandBar.DropDownMenuItem dropDownMenuItemViews;
        private TD.SandBar.MenuButtonItem mnuSave;
        private TD.SandBar.MenuButtonItem mnuSaveAll;
        private TD.SandBar.MenuButtonItem mnuSaveCurrent;
        private TD.SandBar.MenuButtonItem mnuUncheckedAll;
        private TD.SandBar.MenuButtonItem mnuCheckedAll;
        /// <summary>
        /// Shared by the tree and the list. The tree and the code use the indices 0 to 4 of this
        /// list for node and item images.
        /// </summary>
        private System.Windows.Forms.ImageList _smallImages;
        private System.Windows.Forms.ImageList _largeImages;
        private TD.Eyefinder.HeaderControl headerDescription;
        private System.Windows.Forms.Label lblSummery;
        private SteepValley.Windows.Forms.XPDivider xpDivider1;
        private TD.Eyefinder.HeaderControl headerResult;
        private TD.Eyefinder.HeaderControl headerSearch;
        private System.Windows.Forms.Panel pnlScanProgress;
        private TD.SandBar.ButtonItem btnLoadRegistry;
        private System.Windows.Forms.Label lblCurrentWork;
        private TD.SandBar.ButtonItem btnDelete;
        private TD.SandBar.ButtonItem btnAdd;
        private TD.SandBar.MenuButtonItem mnuEditAdd;
        private TD.SandBar.MenuButtonItem mnuEditEdit;
        private TD.SandBar.MenuButtonItem mnuEditDelete;
        private TD.SandBar.ButtonItem btnEdit;
        /// <summary>
        /// The left pane. Node FullPath values are built from the root label, the hive name and the
        /// key names, and are parsed back into hive and path in several methods.
        /// </summary>
        private System.Windows.Forms.TreeView tvwKeys;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Label lblCurrentRegistryPath;
        private TD.SandBar.MenuButtonItem mnuEditRefresh;
        private System.Windows.Forms.Label lblHoricontalSplitter;
        private TD.SandBar.ButtonItem btnRefresh;
        /// <summary>
        /// The right pane, filled by FillListView. Item.Text is the value name, sub-item 1 the type
        /// text and sub-item 2 the value text.
        /// </summary>
        private System.Windows.Forms.ListView lvwEntries;
        private System.Windows.Forms.ColumnHeader columnHeadVar;
        private System.Windows.Forms.ColumnHeader columnHeadTyp;
        private System.Windows.Forms.ColumnHeader columnHeadVal;
        private System.Windows.Forms.Label lblScanedKeyCount;
        private System.ComponentModel.IContainer components;
        #endregion
        #region public
        /// <summary>
        /// Raised with text for a host status bar: tooltip text on hover, empty text on leave, a
        /// start message in SearchStart and empty text in _searcher_OnSearchFinish.
        /// </summary>
        internal event Evrefen.Common.StringReturnEventHandler OnStatusText;
        /// <summary>
        /// Raised when a search ends, is aborted, or cannot start because no node is selected, so
        /// the caller can reset its own state.
        /// </summary>
        internal event System.EventHandler OnSearchFinish;

        /// <summary>
        /// Sort order for the child nodes built in ReadSubNodes. One comparer instance is reused
        /// for every expand.
        /// </summary>
        private TreeNodeComparer TreeComparer
        {
            get
            {
                if (_comparer == null) { _comparer = new TreeNodeComparer(); }
                return _comparer;
            }
        }

        /// <summary>
        /// Checks admin rights again on every read; the result is not cached. ActivateButtons uses
        /// it together with IsDelWithUserRights.
        /// </summary>
        private bool UserRightsOK
        {
            get { return Evrefen.Common.Computerinfo.HasAdminRights(); }
        }

        /// <summary>
        /// Lazily creates the searcher and wires it to this form. Setting it to null disposes the
        /// old instance, and the next read builds a new one with fresh subscriptions.
        /// </summary>
        private Searcher oSearcher
        {
            get
            {
                if (_searcher == null)
                {
                    _searcher = new Searcher();
                    // These four handlers are the only link between the searcher and the UI. Each
                    // handler checks InvokeRequired because the events can be raised off the UI
                    // thread.
                    _searcher.SearchFinish += new EventHandler(_searcher_OnSearchFinish);
                    _searcher.CurrentScanedKey += new SearchWordFoundEventHandler(_searcher_CurrentScanedKey);
                    _searcher.SearchWordFound += new SearchWordFoundEventHandler(_searcher_OnSearchFound);
                    _searcher.ScanedKeyCount += new SearchKeyCountEventHandler(_searcher_ScanedKeyCount);
                    
                }
                return _searcher;
            }
            set
            {
                // Assigning null disposes the current instance. The getter then lazily builds a
                // new one and subscribes its events.
                if (value == null && _searcher != null){_searcher.Dispose();}
                // Any value, including a new instance, is stored as given. Only the null case
                // disposes the previous searcher.
                _searcher = value;
            }
        }
        /// <summary>
        /// Lazily creates the registry helper. It depends on _plugin, which the constructor sets
        /// before InitializeComponent, so every later use finds a backup path.
        /// </summary>
        private RegistryEdit oRegEdit
        {
            get { 
                // BackupPath is read only once, when the helper is first built. Later changes to
                // the plugin's path are picked up only after oRegEdit is set to null.
                if (_regedit == null) {_regedit = new RegistryEdit(_plugin.BackupPath);}
                return _regedit; 
            }
            set
            {
                if (value == null && _regedit != null) { _regedit.Dispose(); }
                _regedit = value;
            }
        }
        /// <summary>
        /// Lazily creates the edit dialog and attaches _formedit_OnFinish. The add and edit
        /// handlers depend on this, because the handler performs the actual registry write.
        /// </summary>
        private FormEditRegistry oFormEdit
        {
            get {
                if(_formedit==null){
                    _formedit = new FormEditRegistry();
                    // The dialog reports the entered value through this event while it is still
                    // open. _formedit_OnFinish then reads ReadOnly on the same instance.
                    _formedit.OnFinish += new RegistryKeyHandler(_formedit_OnFinish);
                }
                return _formedit; 
            }
            set
            {
                if (value == null && _formedit != null) { _formedit.Dispose(); }
                _formedit = value;
            }
        }

        /// <summary>
        /// Write-only switch for the list mode. The four classic views go through the menu
        /// handlers, so they also persist the choice and update the menu check marks.
        /// </summary>
        internal View ListviewView
        {
            set
            {
                if(value.Equals(View.LargeIcon)){
                    this.mnuViewLargeIcons_Activate(null, System.EventArgs.Empty);
                }else if(value.Equals(View.Details)){
                    this.mnuViewDetails_Activate(null, System.EventArgs.Empty);
                }else if(value.Equals(View.List)){
                    this.mnuViewList_Activate(null, System.EventArgs.Empty);
                }else if(value.Equals(View.SmallIcon)){
                    this.mnuViewSmallIcons_Activate(null, System.EventArgs.Empty);
                }else if(value.Equals(View.Tile)){
                    // Tile is applied directly. It is neither saved to Settings nor reflected in
                    // the menu checks.
                    this.lvwEntries.View = value;
                }
            }
        }
        #endregion
        #endregion
        #region public methods
        /// <summary>
        /// Builds the form for one plugin. The order matters: logger and plugin first, then the
        /// designer controls, then the thread culture, then the localized texts and saved settings.
        /// </summary>
        internal FormSearch(Plugin plugin)
        {
            try
            {
                // The logger must exist before MyInitializeComponent, because the methods it calls
                // log errors through _logger.
                _logger = Evrefen.Common.Logging.LogManager.GetLogger(typeof(FormSearch));
                _plugin = plugin;

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // The culture is set before MyInitializeComponent so localized strings and
                // formatting follow the application culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
                // Any exception from either initializer ends up in the empty catch below. The form
                // then opens with whatever state was set up to that point.
                MyInitializeComponent();
            }
            catch
            {}
        }

        /// <summary>
        /// Releases the lazy helpers through their setters before the designer components and the
        /// base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The helper objects are released before base.Dispose tears down the controls. Any
                // exception during disposal is only traced.
                if (disposing)
                {
                    // Each assignment to null goes through a property setter, which disposes an
                    // existing instance and leaves the field null.
                    oFormEdit = null;
                    oRegEdit = null;
                    oSearcher = null;

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Runs for both disposing and finalizing calls. Only the helpers and components
                // above depend on disposing being true.
                base.Dispose(disposing);

                // Cleared after base.Dispose, so handlers that run during control teardown can
                // still log.
                _logger = null;

            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. The menu bar and toolbar are created hidden with AllowMerge set, so
        /// their items can be merged into a host's bars. The placeholder texts here are replaced by
        /// SetCultureText.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearch));
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.mnuFile = new TD.SandBar.MenuBarItem();
            this.mnuSave = new TD.SandBar.MenuButtonItem();
            this.mnuSaveAll = new TD.SandBar.MenuButtonItem();
            this.mnuSaveCurrent = new TD.SandBar.MenuButtonItem();
            this.mnuEdit = new TD.SandBar.MenuBarItem();
            this.mnuEditAdd = new TD.SandBar.MenuButtonItem();
            this.mnuEditEdit = new TD.SandBar.MenuButtonItem();
            this.mnuEditDelete = new TD.SandBar.MenuButtonItem();
            this.mnuCheckedAll = new TD.SandBar.MenuButtonItem();
            this.mnuUncheckedAll = new TD.SandBar.MenuButtonItem();
            this.mnuEditRefresh = new TD.SandBar.MenuButtonItem();
            this.mnuView = new TD.SandBar.MenuBarItem();
            this.mnuNavigateUp = new TD.SandBar.MenuButtonItem();
            this.mnuNavigateDown = new TD.SandBar.MenuButtonItem();
            this.mnuViewShowProgressPanel = new TD.SandBar.MenuButtonItem();
            this.tvwKeys = new System.Windows.Forms.TreeView();
            this._smallImages = new System.Windows.Forms.ImageList(this.components);
            this.lvwEntries = new System.Windows.Forms.ListView();
            this.columnHeadVar = new System.Windows.Forms.ColumnHeader();
            this.columnHeadTyp = new System.Windows.Forms.ColumnHeader();
            this.columnHeadVal = new System.Windows.Forms.ColumnHeader();
            this._largeImages = new System.Windows.Forms.ImageList(this.components);
            this.mnuViewLargeIcons = new TD.SandBar.MenuButtonItem();
            this.mnuViewSmallIcons = new TD.SandBar.MenuButtonItem();
            this.mnuViewList = new TD.SandBar.MenuButtonItem();
            this.mnuViewDetails = new TD.SandBar.MenuButtonItem();
            this.cbarWorkarray = new TD.SandBar.ContainerBar();
            this.containerBarClientPanel1 = new TD.SandBar.ContainerBarClientPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnNavigateUp = new TD.SandBar.ButtonItem();
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.btnNavigateDown = new TD.SandBar.ButtonItem();
            this.btnAdd = new TD.SandBar.ButtonItem();
            this.btnEdit = new TD.SandBar.ButtonItem();
            this.btnDelete = new TD.SandBar.ButtonItem();
            this.btnLoadRegistry = new TD.SandBar.ButtonItem();
            this.btnRefresh = new TD.SandBar.ButtonItem();
            this.dropDownMenuItemViews = new TD.SandBar.DropDownMenuItem();
            this.headerDescription = new TD.Eyefinder.HeaderControl();
            this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
            this.lblSummery = new System.Windows.Forms.Label();
            this.headerResult = new TD.Eyefinder.HeaderControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.lblHoricontalSplitter = new System.Windows.Forms.Label();
            this.lblCurrentRegistryPath = new System.Windows.Forms.Label();
            this.headerSearch = new TD.Eyefinder.HeaderControl();
            this.pnlScanProgress = new System.Windows.Forms.Panel();
            this.lblScanedKeyCount = new System.Windows.Forms.Label();
            this.lblCurrentWork = new System.Windows.Forms.Label();
            this.headerDescription.SuspendLayout();
            this.headerResult.SuspendLayout();
            this.headerSearch.SuspendLayout();
            this.pnlScanProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuBar1
            // 
            this.menuBar1.AllowMerge = true;
            this.menuBar1.Guid = new System.Guid("31d5a6cf-0e53-46ab-b1c6-9cebd27af295");
            this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuFile,
                this.mnuEdit,
                this.mnuView});
            this.menuBar1.Location = new System.Drawing.Point(0, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.OwnerForm = this;
            this.menuBar1.Size = new System.Drawing.Size(613, 21);
            this.menuBar1.TabIndex = 1;
            this.menuBar1.Text = "Menüleiste";
            this.menuBar1.Visible = false;
            // 
            // mnuFile
            // 
            this.mnuFile.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuSave});
            this.mnuFile.MergeIndex = 0;
            this.mnuFile.Tag = "";
            this.mnuFile.Text = "&Datei";
            // 
            // mnuSave
            // 
            this.mnuSave.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuSave.Icon")));
            this.mnuSave.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuSaveAll,
                this.mnuSaveCurrent});
            this.mnuSave.MergeAction = TD.SandBar.ItemMergeAction.Insert;
            this.mnuSave.MergeIndex = 0;
            this.mnuSave.Tag = "";
            this.mnuSave.Text = "Fehler speichern";
            this.mnuSave.Visible = false;
            // 
            // mnuSaveAll
            // 
            this.mnuSaveAll.Text = "A";
            // 
            // mnuSaveCurrent
            // 
            this.mnuSaveCurrent.Text = "C";
            // 
            // mnuEdit
            // 
            this.mnuEdit.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuEditAdd,
                this.mnuEditEdit,
                this.mnuEditDelete,
                this.mnuCheckedAll,
                this.mnuUncheckedAll,
                this.mnuEditRefresh});
            this.mnuEdit.MergeAction = TD.SandBar.ItemMergeAction.Replace;
            this.mnuEdit.MergeIndex = 1;
            this.mnuEdit.Tag = "";
            this.mnuEdit.Text = "&Bearbeiten";
            // 
            // mnuEditAdd
            // 
            this.mnuEditAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditAdd.Icon")));
            this.mnuEditAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.mnuEditAdd.Text = "menuButtonItem1";
            this.mnuEditAdd.Activate += new System.EventHandler(this.mnuEditAdd_Activate);
            // 
            // mnuEditEdit
            // 
            this.mnuEditEdit.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditEdit.Icon")));
            this.mnuEditEdit.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.mnuEditEdit.Text = "menuButtonItem2";
            this.mnuEditEdit.Activate += new System.EventHandler(this.mnuEditEdit_Activate);
            // 
            // mnuEditDelete
            // 
            this.mnuEditDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditDelete.Icon")));
            this.mnuEditDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.mnuEditDelete.Text = "menuButtonItem3";
            this.mnuEditDelete.Activate += new System.EventHandler(this.mnuEditDelete_Activate);
            // 
            // mnuCheckedAll
            // 
            this.mnuCheckedAll.BeginGroup = true;
            this.mnuCheckedAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.mnuCheckedAll.Text = "select";
            this.mnuCheckedAll.Activate += new System.EventHandler(this.mnuCheckedAll_Activate);
            // 
            // mnuUncheckedAll
            // 
            this.mnuUncheckedAll.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.mnuUncheckedAll.Text = "deselect";
            this.mnuUncheckedAll.Activate += new System.EventHandler(this.mnuUncheckedAll_Activate);
            // 
            // mnuEditRefresh
            // 
            this.mnuEditRefresh.BeginGroup = true;
            this.mnuEditRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditRefresh.Icon")));
            this.mnuEditRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.mnuEditRefresh.Text = "Aktual";
            this.mnuEditRefresh.Activate += new System.EventHandler(this.mnuEditRefresh_Activate);
            // 
            // mnuView
            // 
            this.mnuView.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuNavigateUp,
                this.mnuNavigateDown,
                this.mnuViewShowProgressPanel});
            this.mnuView.MergeAction = TD.SandBar.ItemMergeAction.Insert;
            this.mnuView.MergeIndex = 2;
            this.mnuView.Tag = "";
            this.mnuView.Text = "Ansicht";
            // 
            // mnuNavigateUp
            // 
            this.mnuNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuNavigateUp.Icon")));
            this.mnuNavigateUp.Tag = "";
            this.mnuNavigateUp.Text = "Kategorie aufwärts";
            this.mnuNavigateUp.Activate += new System.EventHandler(this.mnuNavigateUp_Activate);
            // 
            // mnuNavigateDown
            // 
            this.mnuNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuNavigateDown.Icon")));
            this.mnuNavigateDown.Tag = "";
            this.mnuNavigateDown.Text = "Kategorie abwärts";
            this.mnuNavigateDown.Activate += new System.EventHandler(this.mnuNavigateDown_Activate);
            // 
            // mnuViewShowProgressPanel
            // 
            this.mnuViewShowProgressPanel.BeginGroup = true;
            this.mnuViewShowProgressPanel.Tag = "";
            this.mnuViewShowProgressPanel.Text = "Fortschrittsanzeige";
            this.mnuViewShowProgressPanel.Activate += new System.EventHandler(this.mnuViewShowProgressPanel_Activate);
            // 
            // tvwKeys
            // 
            this.tvwKeys.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvwKeys.FullRowSelect = true;
            this.tvwKeys.HideSelection = false;
            this.tvwKeys.ImageIndex = 1;
            this.tvwKeys.ImageList = this._smallImages;
            this.tvwKeys.Location = new System.Drawing.Point(0, 19);
            this.tvwKeys.Name = "tvwKeys";
            this.menuBar1.SetSandBarMenu(this.tvwKeys, this.mnuEdit);
            this.tvwKeys.SelectedImageIndex = 1;
            this.tvwKeys.Size = new System.Drawing.Size(232, 315);
            this.tvwKeys.TabIndex = 8;
            this.tvwKeys.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvwKeys_AfterCollapse);
            this.tvwKeys.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwKeys_BeforeExpand);
            this.tvwKeys.DoubleClick += new System.EventHandler(this.mnuEditEdit_Activate);
            this.tvwKeys.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwKeys_AfterSelect);
            this.tvwKeys.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvwKeys_AfterExpand);
            // 
            // _smallImages
            // 
            this._smallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_smallImages.ImageStream")));
            this._smallImages.TransparentColor = System.Drawing.Color.Transparent;
            this._smallImages.Images.SetKeyName(0, "");
            this._smallImages.Images.SetKeyName(1, "");
            this._smallImages.Images.SetKeyName(2, "");
            this._smallImages.Images.SetKeyName(3, "");
            this._smallImages.Images.SetKeyName(4, "");
            // 
            // lvwEntries
            // 
            this.lvwEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeadVar,
                this.columnHeadTyp,
                this.columnHeadVal});
            this.lvwEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwEntries.HideSelection = false;
            this.lvwEntries.LargeImageList = this._largeImages;
            this.lvwEntries.Location = new System.Drawing.Point(235, 19);
            this.lvwEntries.Name = "lvwEntries";
            this.menuBar1.SetSandBarMenu(this.lvwEntries, this.mnuEdit);
            this.lvwEntries.ShowItemToolTips = true;
            this.lvwEntries.Size = new System.Drawing.Size(346, 315);
            this.lvwEntries.SmallImageList = this._smallImages;
            this.lvwEntries.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwEntries.TabIndex = 12;
            this.lvwEntries.UseCompatibleStateImageBehavior = false;
            this.lvwEntries.View = System.Windows.Forms.View.Details;
            this.lvwEntries.DoubleClick += new System.EventHandler(this.mnuEditEdit_Activate);
            // 
            // columnHeadVar
            // 
            this.columnHeadVar.Text = "";
            this.columnHeadVar.Width = 100;
            // 
            // columnHeadTyp
            // 
            this.columnHeadTyp.Text = "";
            this.columnHeadTyp.Width = 50;
            // 
            // columnHeadVal
            // 
            this.columnHeadVal.Text = "";
            this.columnHeadVal.Width = 155;
            // 
            // _largeImages
            // 
            this._largeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_largeImages.ImageStream")));
            this._largeImages.TransparentColor = System.Drawing.Color.Transparent;
            this._largeImages.Images.SetKeyName(0, "");
            this._largeImages.Images.SetKeyName(1, "");
            this._largeImages.Images.SetKeyName(2, "");
            this._largeImages.Images.SetKeyName(3, "");
            this._largeImages.Images.SetKeyName(4, "");
            // 
            // mnuViewLargeIcons
            // 
            this.mnuViewLargeIcons.BeginGroup = true;
            this.mnuViewLargeIcons.Tag = "";
            this.mnuViewLargeIcons.Text = "Große Symbole";
            this.mnuViewLargeIcons.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
            // 
            // mnuViewSmallIcons
            // 
            this.mnuViewSmallIcons.Tag = "";
            this.mnuViewSmallIcons.Text = "Kleine Symbole";
            this.mnuViewSmallIcons.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
            // 
            // mnuViewList
            // 
            this.mnuViewList.Tag = "";
            this.mnuViewList.Text = "Liste";
            this.mnuViewList.Activate += new System.EventHandler(this.mnuViewList_Activate);
            // 
            // mnuViewDetails
            // 
            this.mnuViewDetails.Checked = true;
            this.mnuViewDetails.Tag = "";
            this.mnuViewDetails.Text = "Details";
            this.mnuViewDetails.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
            // 
            // cbarWorkarray
            // 
            this.cbarWorkarray.Flow = TD.SandBar.ToolBarLayout.Horizontal;
            this.cbarWorkarray.Guid = new System.Guid("f67b4d03-0426-436c-a4d8-8bcf596f7c93");
            this.cbarWorkarray.Location = new System.Drawing.Point(774, 14);
            this.cbarWorkarray.Name = "cbarWorkarray";
            this.cbarWorkarray.TabIndex = 0;
            // 
            // containerBarClientPanel1
            // 
            this.containerBarClientPanel1.Location = new System.Drawing.Point(0, 0);
            this.containerBarClientPanel1.Name = "containerBarClientPanel1";
            this.containerBarClientPanel1.Size = new System.Drawing.Size(200, 100);
            this.containerBarClientPanel1.TabIndex = 0;
            // 
            // btnNavigateUp
            // 
            this.btnNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateUp.Icon")));
            this.btnNavigateUp.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnNavigateUp.MergeIndex = 0;
            this.btnNavigateUp.Tag = "";
            this.btnNavigateUp.Text = "Auf";
            this.btnNavigateUp.ToolTipText = "vorhergehende Kategorie";
            this.btnNavigateUp.Activate += new System.EventHandler(this.mnuNavigateUp_Activate);
            // 
            // toolBar1
            // 
            this.toolBar1.AddRemoveButtonsVisible = false;
            this.toolBar1.AllowMerge = true;
            this.toolBar1.BackColor = System.Drawing.Color.White;
            this.toolBar1.Guid = new System.Guid("1c696e65-d046-494d-bb17-6c86a8dae2b0");
            this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.btnNavigateDown,
                this.btnNavigateUp,
                this.btnAdd,
                this.btnEdit,
                this.btnDelete,
                this.btnLoadRegistry,
                this.btnRefresh,
                this.dropDownMenuItemViews});
            this.toolBar1.Location = new System.Drawing.Point(0, 21);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(613, 24);
            this.toolBar1.TabIndex = 2;
            this.toolBar1.Text = "Symbolleiste";
            this.toolBar1.Visible = false;
            // 
            // btnNavigateDown
            // 
            this.btnNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateDown.Icon")));
            this.btnNavigateDown.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnNavigateDown.MergeIndex = 0;
            this.btnNavigateDown.Tag = "";
            this.btnNavigateDown.Text = "Ab";
            this.btnNavigateDown.ToolTipText = "nächste Kategorie";
            this.btnNavigateDown.Activate += new System.EventHandler(this.mnuNavigateDown_Activate);
            // 
            // btnAdd
            // 
            this.btnAdd.BeginGroup = true;
            this.btnAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("btnAdd.Icon")));
            this.btnAdd.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnAdd.MergeIndex = 0;
            this.btnAdd.Text = "New";
            this.btnAdd.Activate += new System.EventHandler(this.mnuEditAdd_Activate);
            // 
            // btnEdit
            // 
            this.btnEdit.Icon = ((System.Drawing.Icon)(resources.GetObject("btnEdit.Icon")));
            this.btnEdit.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnEdit.MergeIndex = 0;
            this.btnEdit.Text = "edit";
            this.btnEdit.Activate += new System.EventHandler(this.mnuEditEdit_Activate);
            // 
            // btnDelete
            // 
            this.btnDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("btnDelete.Icon")));
            this.btnDelete.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnDelete.MergeIndex = 0;
            this.btnDelete.Text = "Del";
            this.btnDelete.Activate += new System.EventHandler(this.mnuEditDelete_Activate);
            // 
            // btnLoadRegistry
            // 
            this.btnLoadRegistry.BeginGroup = true;
            this.btnLoadRegistry.Icon = ((System.Drawing.Icon)(resources.GetObject("btnLoadRegistry.Icon")));
            this.btnLoadRegistry.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnLoadRegistry.MergeIndex = 0;
            this.btnLoadRegistry.Activate += new System.EventHandler(this.btnLoadRegistry_Activate);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BuddyMenu = this.mnuEditRefresh;
            this.btnRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("btnRefresh.Icon")));
            this.btnRefresh.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.btnRefresh.MergeIndex = 0;
            this.btnRefresh.ToolTipText = "Aktual";
            // 
            // dropDownMenuItemViews
            // 
            this.dropDownMenuItemViews.BeginGroup = true;
            this.dropDownMenuItemViews.Icon = ((System.Drawing.Icon)(resources.GetObject("dropDownMenuItemViews.Icon")));
            this.dropDownMenuItemViews.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
                this.mnuViewLargeIcons,
                this.mnuViewSmallIcons,
                this.mnuViewList,
                this.mnuViewDetails});
            this.dropDownMenuItemViews.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.dropDownMenuItemViews.MergeIndex = 0;
            this.dropDownMenuItemViews.ToolTipText = "Ansichten";
            this.dropDownMenuItemViews.Activate += new System.EventHandler(this.dropDownMenuItemViews_Activate);
            // 
            // headerDescription
            // 
            this.headerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.headerDescription.BackColor = System.Drawing.Color.White;
            this.headerDescription.Controls.Add(this.xpDivider1);
            this.headerDescription.Controls.Add(this.lblSummery);
            this.headerDescription.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.headerDescription.HeaderStyle = TD.Eyefinder.HeaderStyle.Secondary;
            this.headerDescription.Location = new System.Drawing.Point(16, 31);
            this.headerDescription.Name = "headerDescription";
            this.headerDescription.Size = new System.Drawing.Size(581, 88);
            this.headerDescription.TabIndex = 4;
            this.headerDescription.Text = "headSummery";
            // 
            // xpDivider1
            // 
            this.xpDivider1.Location = new System.Drawing.Point(8, 24);
            this.xpDivider1.Name = "xpDivider1";
            this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider1.Size = new System.Drawing.Size(8, 56);
            this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.xpDivider1.TabIndex = 0;
            // 
            // lblSummery
            // 
            this.lblSummery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSummery.Location = new System.Drawing.Point(32, 24);
            this.lblSummery.Name = "lblSummery";
            this.lblSummery.Size = new System.Drawing.Size(541, 56);
            this.lblSummery.TabIndex = 1;
            this.lblSummery.Text = "label1";
            // 
            // headerResult
            // 
            this.headerResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.headerResult.BackColor = System.Drawing.Color.White;
            this.headerResult.Controls.Add(this.lvwEntries);
            this.headerResult.Controls.Add(this.splitter1);
            this.headerResult.Controls.Add(this.tvwKeys);
            this.headerResult.Controls.Add(this.lblHoricontalSplitter);
            this.headerResult.Controls.Add(this.lblCurrentRegistryPath);
            this.headerResult.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.headerResult.HeaderStyle = TD.Eyefinder.HeaderStyle.Secondary;
            this.headerResult.Location = new System.Drawing.Point(16, 119);
            this.headerResult.Name = "headerResult";
            this.headerResult.Size = new System.Drawing.Size(581, 353);
            this.headerResult.TabIndex = 3;
            this.headerResult.Text = "RegSearch";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(232, 19);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 315);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            // 
            // lblHoricontalSplitter
            // 
            this.lblHoricontalSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblHoricontalSplitter.Location = new System.Drawing.Point(0, 334);
            this.lblHoricontalSplitter.Name = "lblHoricontalSplitter";
            this.lblHoricontalSplitter.Size = new System.Drawing.Size(581, 3);
            this.lblHoricontalSplitter.TabIndex = 11;
            // 
            // lblCurrentRegistryPath
            // 
            this.lblCurrentRegistryPath.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentRegistryPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCurrentRegistryPath.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCurrentRegistryPath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCurrentRegistryPath.Location = new System.Drawing.Point(0, 337);
            this.lblCurrentRegistryPath.Name = "lblCurrentRegistryPath";
            this.lblCurrentRegistryPath.Size = new System.Drawing.Size(581, 16);
            this.lblCurrentRegistryPath.TabIndex = 7;
            this.lblCurrentRegistryPath.Text = "label1";
            // 
            // headerSearch
            // 
            this.headerSearch.BackColor = System.Drawing.Color.White;
            this.headerSearch.Controls.Add(this.pnlScanProgress);
            this.headerSearch.Controls.Add(this.headerDescription);
            this.headerSearch.Controls.Add(this.headerResult);
            this.headerSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerSearch.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerSearch.Image = ((System.Drawing.Image)(resources.GetObject("headerSearch.Image")));
            this.headerSearch.Location = new System.Drawing.Point(0, 0);
            this.headerSearch.Name = "headerSearch";
            this.headerSearch.Size = new System.Drawing.Size(613, 510);
            this.headerSearch.TabIndex = 3;
            this.headerSearch.Text = "headerSearch";
            // 
            // pnlScanProgress
            // 
            this.pnlScanProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlScanProgress.BackColor = System.Drawing.Color.White;
            this.pnlScanProgress.Controls.Add(this.lblScanedKeyCount);
            this.pnlScanProgress.Controls.Add(this.lblCurrentWork);
            this.pnlScanProgress.Location = new System.Drawing.Point(18, 480);
            this.pnlScanProgress.Name = "pnlScanProgress";
            this.pnlScanProgress.Size = new System.Drawing.Size(581, 16);
            this.pnlScanProgress.TabIndex = 5;
            // 
            // lblScanedKeyCount
            // 
            this.lblScanedKeyCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScanedKeyCount.Location = new System.Drawing.Point(405, 0);
            this.lblScanedKeyCount.Name = "lblScanedKeyCount";
            this.lblScanedKeyCount.Size = new System.Drawing.Size(176, 14);
            this.lblScanedKeyCount.TabIndex = 62;
            this.lblScanedKeyCount.Text = "label1";
            this.lblScanedKeyCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCurrentWork
            // 
            this.lblCurrentWork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrentWork.AutoEllipsis = true;
            this.lblCurrentWork.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCurrentWork.Location = new System.Drawing.Point(1, 0);
            this.lblCurrentWork.Name = "lblCurrentWork";
            this.lblCurrentWork.Size = new System.Drawing.Size(398, 14);
            this.lblCurrentWork.TabIndex = 61;
            this.lblCurrentWork.Text = "label1";
            // 
            // FormSearch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(613, 510);
            this.Controls.Add(this.headerSearch);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSearch";
            this.Tag = "";
            this.Text = "s";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormSearch_Load);
            this.headerDescription.ResumeLayout(false);
            this.headerResult.ResumeLayout(false);
            this.headerSearch.ResumeLayout(false);
            this.pnlScanProgress.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region code MyInitialize, FormSearch_Load
        /// <summary>
        /// Runs after InitializeComponent and after the thread culture is set, so the language
        /// strings and saved settings replace the designer texts. The version test passes only when
        /// Major &gt;= 5 and Minor &gt; 0: 5.1 and 5.2 set _isWinXP, but any x.0 version (5.0, 6.0)
        /// does not. ListView groups are turned on only when _isWinXP is set.
        /// </summary>
        private void MyInitializeComponent()
        {
            GetWindowsVersion getversion = null;

            try
            {
                getversion = new GetWindowsVersion();
                if (getversion.WindowsVersionShort.Major >= 5 && getversion.WindowsVersionShort.Minor > 0)
                {
                    _isWinXP = true;
                }
                else
                {
                    _isWinXP = false;
                }

                lvwEntries.ShowGroups = _isWinXP;
                SetCultureText();
                LoadControlProperties();
                LoadFirstKeys();

                this.headerSearch.Dock = System.Windows.Forms.DockStyle.Fill;

                mnuViewShowProgressPanel_Activate(null, System.EventArgs.Empty);
                this.lblCurrentWork.Text = null;
                this.lblCurrentRegistryPath.Text = null;
                this._loaded = true;
                oSearcher.StopSearch();
                lblScanedKeyCount.Text = null;

                this.ListviewView = (View)Settings.GetValue(XMLSECTION, "Listview",1);
            }
            catch
            {}
            finally
            {
                getversion = null;
            }
        }

        /// <summary>
        /// Runs when the form loads, after the constructor's initialization has finished.
        /// </summary>
        private void FormSearch_Load(object sender, System.EventArgs e)
        {
            int iWidth = tvwKeys.Width;
            tvwKeys.Width = iWidth;

            // An unlicensed plugin gets a form with the edit actions, navigation, reload and both
            // panes disabled.
            SetControlEnabled(_plugin.Licensed);
        }

        /// <summary>
        /// Replaces every designer text with a localized string by numeric id. It must run after
        /// the thread culture is set in the constructor.
        /// </summary>
        private void SetCultureText(){
            this.Text = Language.GetString(10015);
            this.toolBar1.Text = Language.GetString(10017);
            this.menuBar1.Text = Language.GetString(10016);            

            this.mnuFile.Text = Language.GetString(10017);
            
            this.mnuNavigateDown.Text = Language.GetString(10005);
            this.mnuNavigateUp.Text = Language.GetString(10006);

            this.mnuSave.Text = Language.GetString(10002);
            this.mnuSaveAll.Text = Language.GetString(10034);
            this.mnuSaveCurrent.Text = Language.GetString(10035);

            mnuView.Text = Language.GetString(10019);
            mnuViewLargeIcons.Text = Language.GetString(10010);
            mnuViewDetails.Text = Language.GetString(10013); 
            mnuViewList.Text = Language.GetString(10012);
            mnuViewSmallIcons.Text = Language.GetString(10011);
            mnuViewShowProgressPanel.Text = Language.GetString(10007);

            this.mnuEdit.Text = Language.GetString(10001);
            this.mnuCheckedAll.Text = Language.GetString(10020);
            this.mnuUncheckedAll.Text = Language.GetString(10021);            
            this.mnuEditRefresh.Text = Language.GetString(10113);

            this.mnuEditAdd.Text = Language.GetString(10114);
            this.mnuEditEdit.Text = Language.GetString(10115);
            this.mnuEditDelete.Text = Language.GetString(10116);

            this.headerDescription.Text = Language.GetString(10029);
            this.headerSearch.Text = "   "+Language.GetString(10015);
            this.headerResult.Text = Language.GetString(10047);
            
            this.lblSummery.Text = Language.GetString(10040);

            this.columnHeadVar.Text = Language.GetString(10042);
            this.columnHeadTyp.Text = Language.GetString(10043);
            this.columnHeadVal.Text = Language.GetString(10044);

            this.btnNavigateDown.Text = Language.GetString(10008);
            this.btnNavigateDown.ToolTipText = Language.GetString(10022);
            this.btnNavigateUp.Text = Language.GetString(10009);
            this.btnNavigateUp.ToolTipText = Language.GetString(10023);

            this.btnLoadRegistry.Text = Language.GetString(10048);
            this.btnLoadRegistry.ToolTipText = Language.GetString(10049);

            this.btnAdd.Text = Language.GetString(10076);
            this.btnAdd.ToolTipText = Language.GetString(10079);
            this.btnEdit.Text = Language.GetString(10077);
            this.btnEdit.ToolTipText = Language.GetString(10080);
            this.btnDelete.Text = Language.GetString(10078);
            this.btnDelete.ToolTipText = Language.GetString(10081);

            // btnRefresh has no Activate handler of its own. It acts through its BuddyMenu,
            // mnuEditRefresh, so it takes that menu's text as well.
            this.btnRefresh.Text = this.mnuEditRefresh.Text;
            this.dropDownMenuItemViews.ToolTipText = Language.GetString(10026);

            // OnMouseHover reads these tooltip texts back to raise OnStatusText.
            this.toolTip1.SetToolTip(this.tvwKeys, Language.GetString(10045)); 
            this.toolTip1.SetToolTip(this.lvwEntries, Language.GetString(10046));
        }

        /// <summary>
        /// Restores the saved tree width. Errors are logged, and the designer width stays in place.
        /// </summary>
        private void LoadControlProperties()
        {
            try
            {
                // The width was saved earlier under "SearchSplitter"; 232 is the designer width,
                // used when nothing was saved.
                this.tvwKeys.Width = (int)Settings.GetValue(XMLSECTION, "SearchSplitter", 232);
            }
            catch (Exception ex)
            {
                _logger.Error("LoadControlProperties", ex);
            }
        }

        /// <summary>
        /// Resets both panes to the start state: one root label node with a placeholder-bearing
        /// node for each of the five hives. It is called at start-up and by
        /// btnLoadRegistry_Activate after a search.
        /// </summary>
        private void LoadFirstKeys()
        {
            TreeNode node = null;
            int rootIndex = 0;
            try
            {
                // Sorting is turned off, so the hives keep the order of the array below rather
                // than an alphabetical order.
                tvwKeys.Sorted = false;
                tvwKeys.Nodes.Clear();
                lvwEntries.Items.Clear();

                node = new TreeNode();
                node.Text = Language.GetString(10041);
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                rootIndex = tvwKeys.Nodes.Add(node);

                // Only these five hives are listed. The names of these keys become the node texts
                // that the path parsing later splits off as the main key.
                RegistryKey[] mainKeys = new RegistryKey[] { Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.CurrentConfig, Registry.Users };
                foreach (RegistryKey mainKey in mainKeys)
                {
                    node = new TreeNode();
                    // Name is the full hive name, e.g. "HKEY_LOCAL_MACHINE". This is the form in
                    // which ReadSubNodes and tvwKeys_AfterSelect pass it on as the main key.
                    node.Text = mainKey.Name;
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    // A placeholder child makes each hive expandable without reading it yet.
                    node.Nodes.Add(DUMMYNODE);
                    tvwKeys.Nodes[rootIndex].Nodes.Add(node);
                }
                // Expanding from code has Action Unknown, so AfterExpand does not try to load the
                // root.
                tvwKeys.Nodes[rootIndex].Expand();
                // Leaves the root label selected. A search with an empty MainKeys list then covers
                // all hives, and the navigation commands start from the top.
                tvwKeys.SelectedNode = tvwKeys.Nodes[0];
            }
            catch (Exception ex)
            {
                // Failures here are logged at Info level, and the tree keeps whatever nodes were
                // added before the error.
                _logger.Info("LoadFirstKeys", ex);
            }
        }
        #endregion

        #region Menu-Eventhandler
        #region View
        /// <summary>
        /// Each of the four view handlers sets the list mode, stores it as its View enum integer,
        /// and checks exactly one of the four menu items.
        /// </summary>
        private void mnuViewLargeIcons_Activate(object sender, System.EventArgs e)
        {
            this.lvwEntries.View = View.LargeIcon;
            // The stored integer is read back in MyInitializeComponent with default 1, which is
            // View.Details in the View enum.
            Settings.SetValue(XMLSECTION, "Listview", (int)lvwEntries.View);
            this.mnuViewLargeIcons.Checked = true;
            this.mnuViewSmallIcons.Checked = false;
            this.mnuViewList.Checked = false;
            this.mnuViewDetails.Checked = false;

        }
        private void mnuViewSmallIcons_Activate(object sender, System.EventArgs e)
        {
            this.lvwEntries.View = View.SmallIcon;
            Settings.SetValue(XMLSECTION, "Listview", (int)lvwEntries.View);
            this.mnuViewLargeIcons.Checked = false;
            this.mnuViewSmallIcons.Checked = true;
            this.mnuViewList.Checked = false;
            this.mnuViewDetails.Checked = false;
        }
        private void mnuViewList_Activate(object sender, System.EventArgs e)
        {
            this.lvwEntries.View = View.List;
            Settings.SetValue(XMLSECTION, "Listview", (int)lvwEntries.View);
            this.mnuViewLargeIcons.Checked = false;
            this.mnuViewSmallIcons.Checked = false;
            this.mnuViewList.Checked = true;
            this.mnuViewDetails.Checked = false;
        }
        private void mnuViewDetails_Activate(object sender, System.EventArgs e)
        {
            this.lvwEntries.View = View.Details;
            Settings.SetValue(XMLSECTION, "Listview", (int)lvwEntries.View);
            this.mnuViewLargeIcons.Checked = false;
            this.mnuViewSmallIcons.Checked = false;
            this.mnuViewList.Checked = false;
            this.mnuViewDetails.Checked = true;
        }

        /// <summary>
        /// Flips the progress panel and gives its height to, or takes it from, the results header,
        /// so the panel and the result area share the bottom strip.
        /// </summary>
        private void mnuViewShowProgressPanel_Activate(object sender, System.EventArgs e)
        {
            if(this.mnuViewShowProgressPanel.Checked && _loaded)
            {
                this.mnuViewShowProgressPanel.Checked = false;
                // The results header gives back the panel's height only if the panel was actually
                // visible, so repeated toggles do not keep growing it.
                if(pnlScanProgress.Visible){this.headerResult.Height = this.headerResult.Height + this.pnlScanProgress.Height;}
            }
            else if(_loaded){
                this.mnuViewShowProgressPanel.Checked = true;
                this.headerResult.Height = this.headerResult.Height - this.pnlScanProgress.Height;
            }
            else
            {
                // Before _loaded is set, this runs from MyInitializeComponent and sizes the header
                // against the designer's initial checked state.
                if(!this.mnuViewShowProgressPanel.Checked){
                    this.headerResult.Height = this.headerResult.Height + this.pnlScanProgress.Height;
                }
                else{
                    this.headerResult.Height = this.headerResult.Height - this.pnlScanProgress.Height;
                }
            }
            // Visibility always follows the menu check, whichever of the three branches ran.
            this.pnlScanProgress.Visible = this.mnuViewShowProgressPanel.Checked;
        }
        #endregion
        #region Edit
        /// <summary>
        /// Bound to Ctrl+A and Ctrl+U. Both go through SelectListviewItems, which also moves focus
        /// to the list.
        /// </summary>
        private void mnuCheckedAll_Activate(object sender, System.EventArgs e)
        {   this.SelectListviewItems(true);
        }
        private void mnuUncheckedAll_Activate(object sender, System.EventArgs e)
        {   this.SelectListviewItems(false);
        }

        /// <summary>
        /// Moves the selection one visible node up. Selecting a node raises AfterSelect, so the
        /// value list reloads for the new node.
        /// </summary>
        private void mnuNavigateUp_Activate(object sender, System.EventArgs e)
        {
            tvwKeys.Focus();
            if(tvwKeys.Nodes.Count > 0){
                // With nothing selected, the first root node is selected first, and the step below
                // is taken from there.
                if(tvwKeys.SelectedNode == null)
                {
                    tvwKeys.SelectedNode = tvwKeys.Nodes[0];
                }
                // At the first or last visible node, the previous or next node is null and the
                // selection is cleared.
                tvwKeys.SelectedNode = tvwKeys.SelectedNode.PrevVisibleNode;
            }            
        }

        /// <summary>
        /// Mirror of mnuNavigateUp_Activate, using NextVisibleNode. On the last visible node the
        /// selection becomes null.
        /// </summary>
        private void mnuNavigateDown_Activate(object sender, System.EventArgs e)
        {
            tvwKeys.Focus();
            if(tvwKeys.Nodes.Count > 0){
                if(tvwKeys.SelectedNode == null)
                {
                    tvwKeys.SelectedNode = tvwKeys.Nodes[0];
                }
                tvwKeys.SelectedNode = tvwKeys.SelectedNode.NextVisibleNode;
            }
        }

        /// <summary>
        /// Deletes either the selected key (tree focused) or the selected values of the selected
        /// key (list focused). It confirms first, exports a backup, deletes, updates the view and
        /// then reloads the values.
        /// </summary>
        private void mnuEditDelete_Activate(object sender, System.EventArgs e)
        {
            bool istreefocused = false;
            bool firstftooltip = false;
            string[] strarray = null;
            int iFor=0;
            try{
                // Focus is read before the confirmation box is shown, because the message box
                // takes focus and tvwKeys.Focused would be false afterwards.
                if(this.tvwKeys.Focused)
                {
                    istreefocused = true;
                }
                _logger.Info("mnuEditDelete_Activate ->");
                #region Statusabfrage
                // The default button is No, so pressing Enter in the confirmation box cancels the
                // delete.
                if(System.Windows.Forms.MessageBox.Show(Language.GetString(10086), Language.GetString(10085)
                    ,MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                #endregion
                // The finally block restores the default cursor on every path past this point,
                // including the early returns.
                this.Cursor = Cursors.WaitCursor;
                _logger.PermanentLog("Löschen wurde gewählt");
                if(istreefocused){
                    // A backup export must succeed before anything is deleted. If the export
                    // returns false, the method warns the user and returns with nothing removed.
                    firstftooltip = oRegEdit.Export(this.tvwKeys.SelectedNode.FullPath);
                }
                else{
                    #region array all selected items
                    // Sized to the selection count. Each selected item fills one slot in selection
                    // order, so the array holds exactly the chosen value names.
                    strarray = new string[this.lvwEntries.SelectedItems.Count];
                    foreach(ListViewItem item in this.lvwEntries.SelectedItems)
                    {
                        // The list shows the localized placeholder text for the unnamed default
                        // value. It is turned back into an empty string so the registry call
                        // targets the default value.
                        if(item.Text.Equals(Language.GetString(10065))){
                            strarray[iFor] = string.Empty;
                        }else{
                            strarray[iFor] = item.Text;
                        }
                        iFor++;
                    }
                    #endregion
                    firstftooltip = oRegEdit.Export(this.tvwKeys.SelectedNode.FullPath, strarray);
                }
                #region Exportfehler
                // The same flag is reused: first for the export result, then for the delete
                // result.
                if(firstftooltip == false)
                {
                    _logger.Debug("Exportfehler");
                    MessageBox.Show(Language.GetString(10089), Language.GetString(10088)
                        ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion
                // Both delete calls receive the selected node's full path, including the root
                // label. RegistryEdit turns that path into hive and subkey.
                if(istreefocused){
                    firstftooltip = oRegEdit.Delete(this.tvwKeys.SelectedNode.FullPath);
                }else{
                    firstftooltip = oRegEdit.Delete(this.tvwKeys.SelectedNode.FullPath, strarray);
                }
                // The tree node or list items are removed only after the registry delete reported
                // success. Otherwise the view is left as it was and a warning is shown.
                if(firstftooltip == true && istreefocused != false)
                {
                    _logger.Debug("Tree gelöscht");
                        // Only the tree node is removed. The value list is then refreshed through
                        // the AfterSelect call below.
                        this.tvwKeys.SelectedNode.Remove();
                }else
                    if(firstftooltip == true && istreefocused == false)
                    {
                        _logger.Debug("Entries gelöscht");
                        foreach(ListViewItem item in this.lvwEntries.SelectedItems)
                        {
                            item.Remove();
                        }
                    }
                    else
                    {
                        _logger.Debug("nicht gelöscht");
                        MessageBox.Show(Language.GetString(10092), Language.GetString(10088)
                            ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                // Reloads the value list for the current node so the view matches the registry
                // after the delete.
                this.tvwKeys_AfterSelect(sender, new TreeViewEventArgs(this.tvwKeys.SelectedNode));
            }
            catch(Exception ex){
                _logger.Error("mnuEditDelete_Activate", ex);
            }
            finally{
                this.Cursor = Cursors.Default;
                _logger.Info("mnuEditDelete_Activate <-");
            }
        }

        /// <summary>
        /// Opens the edit dialog for the selected key. When the list has focus and a selection, the
        /// dialog is prefilled with the first selected value's name, type and raw value.
        /// </summary>
        private void mnuEditEdit_Activate(object sender, System.EventArgs e)
        {
            try
            {
                _logger.Info("mnuEditEdit_Activate ->");
                this.Cursor = Cursors.WaitCursor;
                // ReadOnly true marks an edit of an existing value. _formedit_OnFinish uses this
                // flag to call Change instead of Add.
                this.oFormEdit.ReadOnly = true;
                // GetMainKey returns the hive RegistryKey for the node path, and its Name is
                // passed on. GetSubKey supplies the path under that hive.
                this.oFormEdit.MainKey = this.oRegEdit.GetMainKey(this.tvwKeys.SelectedNode.FullPath).Name;
                this.oFormEdit.SubKey = this.oRegEdit.GetSubKey(this.tvwKeys.SelectedNode.FullPath);
                if(this.tvwKeys.Focused == false && this.lvwEntries.SelectedItems.Count > 0)
                {
                    // Only the first selected item is edited, even when several are selected.
                    this.oFormEdit.KeyName = this.lvwEntries.SelectedItems[0].Text;
                    // Sub-item 1 holds the localized type text that FillListView wrote, not a
                    // registry type value.
                    this.oFormEdit.KeyType = this.lvwEntries.SelectedItems[0].SubItems[1].Text;
                    // The item's Tag holds the counter set in FillListView and is used as the
                    // index into _regcol.
                    this.oFormEdit.KeyValue = _regcol[((int)this.lvwEntries.SelectedItems[0].Tag)].KeyValue;
                }
                // Modal; it returns only after the dialog closes. By then _formedit_OnFinish has
                // already written any change to the registry.
                this.oFormEdit.ShowDialog();

                this.tvwKeys_AfterSelect(sender, new TreeViewEventArgs(this.tvwKeys.SelectedNode));

            }
            catch(Exception ex){
                _logger.Error("mnuEditEdit_Activate", ex);
            }
            finally{
                // The dialog is disposed after every use; the oFormEdit getter creates a fresh one
                // with the OnFinish handler attached.
                this.oFormEdit = null;
                this.Cursor = Cursors.Default;
                _logger.Info("mnuEditEdit_Activate <-");
            }
        }

        /// <summary>
        /// Opens the dialog in add mode, prefilled with the selected key's location, and refreshes
        /// the value list afterwards.
        /// </summary>
        private void mnuEditAdd_Activate(object sender, System.EventArgs e)
        {
            try
            {
                _logger.Info("mnuEditAdd_Activate ->");
                this.Cursor = Cursors.WaitCursor;
                // ReadOnly false routes the dialog's result to oRegEdit.Add in _formedit_OnFinish.
                this.oFormEdit.ReadOnly = false;
                // With no node selected, the dialog opens with empty key fields and the refresh
                // below is skipped.
                if(this.tvwKeys.SelectedNode != null){
                    oFormEdit.MainKey = this.oRegEdit.GetMainKey(this.tvwKeys.SelectedNode.FullPath).Name;
                    oFormEdit.SubKey = this.oRegEdit.GetSubKey(this.tvwKeys.SelectedNode.FullPath);
                }
                // Shown with this form as owner, so it stays above the form while open.
                this.oFormEdit.ShowDialog(this);

                if(this.tvwKeys.SelectedNode != null){
                    this.tvwKeys_AfterSelect(sender, new TreeViewEventArgs(this.tvwKeys.SelectedNode));
                }
            }
            catch(Exception ex){
                _logger.Error("mnuEditAdd_Activate", ex);
            }
            finally{
                this.oFormEdit = null;
                this.Cursor = Cursors.Default;
                _logger.Info("mnuEditAdd_Activate <-");
            }
        }

        /// <summary>
        /// F5 handler, also reached through btnRefresh. It reloads the value list of the selected
        /// node and does nothing when no node is selected.
        /// </summary>
        private void mnuEditRefresh_Activate(object sender, System.EventArgs e)
        {
            if(this.tvwKeys.SelectedNode == null) return;
            this.tvwKeys_AfterSelect(sender, new TreeViewEventArgs(this.tvwKeys.SelectedNode));
        }
        #endregion
        #region Special
        /// <summary>
        /// Opens the view drop-down when its toolbar button is pressed.
        /// </summary>
        private void dropDownMenuItemViews_Activate(object sender, System.EventArgs e)
        {
            this.dropDownMenuItemViews.Show();  
        }
        /// <summary>
        /// Leaves search results and returns to normal browsing: it restores the results header
        /// text that SearchStart replaced and rebuilds the hive tree.
        /// </summary>
        private void btnLoadRegistry_Activate(object sender, System.EventArgs e)
        {
            headerResult.Text = Language.GetString(10047);
            this.tvwKeys.Nodes.Clear();
            LoadFirstKeys();
        }
        #endregion
        #endregion
        #region Thread-Events
        /// <summary>
        /// Builds a three-line tooltip for the hovered item from each column header and the
        /// matching cell, e.g. "Name: X", "Type: Y", "Value: Z".
        /// </summary>
        private void lvwEntries_ItemHover(object sender, SteepValley.Windows.Forms.XPItemHoverEventArgs e)
        {
            string strToolTip = null;
            try
            {
                if(lvwEntries != null && e != null)
                {
                    // Guards against a hover index left over from before the list was refilled.
                    if(e.Item < lvwEntries.Items.Count){
                        // e.Item is an index into lvwEntries.Items, which the bounds check above
                        // has made valid.
                        strToolTip = lvwEntries.Columns[0].Text +": " +lvwEntries.Items[e.Item].Text +"\r\n";
                        strToolTip += lvwEntries.Columns[1].Text + ": " + lvwEntries.Items[e.Item].SubItems[1].Text + "\r\n";
                        strToolTip += lvwEntries.Columns[2].Text + ": " + lvwEntries.Items[e.Item].SubItems[2].Text;
                        toolTip1.SetToolTip(lvwEntries, strToolTip);
                    }
                }
            }catch{}
        }
        
        /// <summary>
        /// Entry point for the TreeView event. It filters re-entrant calls and forwards to the
        /// worker overload.
        /// </summary>
        private void tvwKeys_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // _loadregistrydata is true while a load is running. Selection changes raised during
            // that load (for example through DoEvents in FillListView) are ignored instead of
            // starting a nested load.
            if(_loadregistrydata){return;}
            
            tvwKeys_AfterSelect(e);
        }
        
        /// <summary>
        /// Loads the values of e.Node into the list and sets the edit buttons for its path. Direct
        /// callers use this by passing a new TreeViewEventArgs for the selected node.
        /// </summary>
        private void tvwKeys_AfterSelect(TreeViewEventArgs e)
        {
            string mainkey = string.Empty;
            string subkey = null;
            try
            {
                _logger.Info("tvwKeys_AfterSelect ->");
                this.Cursor = Cursors.WaitCursor;
                _loadregistrydata = true;
                // Shows the full tree path, root label included, in the bar under the panes.
                this.lblCurrentRegistryPath.Text = e.Node.FullPath;
                // FullPath starts with the localized root label and a backslash, which is stripped
                // here. Example: "<root>\HKEY_CURRENT_USER\Software\X" becomes
                // "HKEY_CURRENT_USER\Software\X". The local named subkey then holds the hive name
                // ("HKEY_CURRENT_USER") and mainkey holds the rest ("Software\X"). A bare hive
                // path without a backslash leaves mainkey empty.
                subkey = e.Node.FullPath.Replace(Language.GetString(10041)+'\\',string.Empty);
                _logger.Debug("mainkey: " + subkey);
                if(subkey.IndexOf('\\')!=-1){
                    mainkey = subkey.Substring(subkey.IndexOf('\\')+1);
                    subkey = subkey.Substring(0,subkey.IndexOf('\\'));
                }
                // The full path is passed unchanged, so ActivateButtons can recognise the root
                // label by exact match.
                this.ActivateButtons(e.Node.FullPath);
                _logger.Debug("ActivateButtons fertig");
                lock(this){
                    try
                    {
                        // The arguments are passed in the order FillListView declares them: hive
                        // name first, key path second. The local variable names are the other way
                        // round.
                        FillListView(subkey, mainkey);
                    }
                    catch
                    {}
                }
                this.Cursor = Cursors.Default;
                _logger.Info("tvwKeys_AfterSelect <-");
            }
            catch(Exception ex){
                _logger.Error("tvwKeys_AfterSelect", ex);
            }
            finally{
                // Reset in finally, so an exception cannot leave every later selection ignored.
                _loadregistrydata = false;
            }
        }

        
        private void tvwKeys_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // While AfterExpand is filling a node, any other expand is cancelled. This stops a
            // nested lazy load from starting through the DoEvents calls in ReadSubNodes.
            if(_expanding){
                e.Cancel = true;
                return;
            }
        }
        private void tvwKeys_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Expands with Action Unknown come from code, such as Expand() calls in LoadFirstKeys
            // and _searcher_OnSearchFound, and must not trigger registry reads. The root label
            // node has no registry key behind it, so it is skipped too.
            if(e.Action == TreeViewAction.Unknown || e.Node.Text.Equals(Language.GetString(10041)) )
            {
                return;
            }
            try
            {
                _expanding = true;
                // The per-node lock and the _expanding flag together keep a single fill of this
                // node running at a time on the UI thread.
                lock(e.Node)
                {
                    tvwKeys.SuspendLayout();
                    tvwKeys.BeginUpdate();
                    // Both handlers are detached while nodes are replaced, so adding nodes cannot
                    // re-enter this method or reload the value list. They are attached again in
                    // the same order before EndUpdate. If an exception occurs before that, the
                    // catch block does not re-attach them.
                    tvwKeys.AfterExpand -= new TreeViewEventHandler(tvwKeys_AfterExpand); 
                    tvwKeys.AfterSelect -= new TreeViewEventHandler(tvwKeys_AfterSelect);
                    
                    // Image 0 marks an expanded key; tvwKeys_AfterCollapse sets it back to 1.
                    e.Node.SelectedImageIndex = 0;
                    // Only a node whose single child is the DUMMYNODE placeholder still needs
                    // loading. Nodes that were already filled keep their children, so a second
                    // expand does not read the registry again.
                    if (e.Node.Nodes.Count < 2 && e.Node.Nodes[0].Text == DUMMYNODE)
                    {
                        e.Node.Nodes.Clear();
                        e.Node.Nodes.AddRange(this.ReadSubNodes(e.Node));
                    }
                    
                    tvwKeys.AfterSelect += new TreeViewEventHandler(tvwKeys_AfterSelect);
                    tvwKeys.AfterExpand += new TreeViewEventHandler(tvwKeys_AfterExpand); 
                    tvwKeys.EndUpdate();
                    tvwKeys.ResumeLayout();
                }
                _expanding = false;
            }
            catch
            {
                // Only the flag is restored here. Layout, update state and the detached handlers
                // are left as they were when the exception occurred.
                _expanding = false;
            }
            

        }
        /// <summary>
        /// Puts back the collapsed-key image. The root label keeps its own image, since it is not a
        /// key.
        /// </summary>
        private void tvwKeys_AfterCollapse(object sender, TreeViewEventArgs e)
        {            
            if(e.Node.Text.Equals(Language.GetString(10041)))
            {
                return;
            }
            e.Node.SelectedImageIndex = 1;
        }
        /// <summary>
        /// Forwards the hovered control's tooltip text to the host's status bar. A control without
        /// a tooltip yields an empty string.
        /// </summary>
        private void OnMouseHover(object sender, System.EventArgs e)
        {
            if(OnStatusText != null){
                OnStatusText(sender, new StringReturnEventArgs(toolTip1.GetToolTip((sender as Control))));
            }
        }

        /// <summary>
        /// Clears the host's status text when the mouse leaves the control.
        /// </summary>
        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            if(OnStatusText != null){
                OnStatusText(sender, new StringReturnEventArgs(""));
            }
        }
        #endregion

        #region im Formular
        #region Searcher_ProcessEvents
        /// <summary>
        /// Starts a new search. It replaces the searcher, decides the hives and start path, clears
        /// both panes, shows the progress panel and starts the searcher.
        /// </summary>
        internal void SearchStart(SearchParams searchParams)
        {
            bool mainkeynull = false;
            try
            {
                // A null argument returns without raising OnSearchFinish, unlike the no-selection
                // case below.
                if(searchParams==null)return;

                // Disposes the previous searcher. The next oSearcher read creates a fresh one with
                // all four handlers attached.
                this.oSearcher = null;
                this._searchparams = searchParams;
                // An empty MainKeys list means "search from the selected node". With no node
                // selected, the search ends at once and OnSearchFinish is still raised so the
                // caller resets its state.
                if(_searchparams.MainKeys.Length == 0){mainkeynull = true;}
                if(mainkeynull){
                    if(this.tvwKeys.SelectedNode == null){
                        MessageBox.Show(Language.GetString(10112), Language.GetString(10088)
                            ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        
                        if(OnSearchFinish != null){
                            OnSearchFinish(null, System.EventArgs.Empty);
                        }
                        return;
                    }else{
                        if(this.tvwKeys.SelectedNode.Text.Equals(Language.GetString(10041)))
                        {
                            // The root label stands for the whole registry, so every hive is
                            // searched.
                            _searchparams.MainKeys = SearchParams.GetAllMainKeys();
                        }else{                            
                            // A hive or subkey node restricts the search to that node's hive, and
                            // the line below sets the start path under it.
                            _searchparams.MainKeys = new RegistryKey[]{oRegEdit.GetMainKey(this.tvwKeys.SelectedNode.FullPath)};
                        }
                        // For the root label the path parsing yields no subkey. The start path is
                        // taken from the same node in every case.
                        _searchparams.StartSubKey = this.oRegEdit.GetSubKey(this.tvwKeys.SelectedNode.FullPath);
                    }
                }
                this.Cursor = Cursors.WaitCursor;
                this.lvwEntries.Cursor = this.Cursor;
                // Passing null disables Add, Edit and Delete: the null check in ActivateButtons
                // forces enabled to false whatever the rights test returns.
                this.ActivateButtons(null);
                // The tree is cleared so that only search hits are rebuilt into it while the
                // search runs.
                this.tvwKeys.Nodes.Clear();
                this.lvwEntries.Items.Clear();
                this.lblCurrentRegistryPath.Text = null;
                headerResult.Text = Language.GetString(10030);
                // Toggles the progress panel on. The same call in _searcher_OnSearchFinish toggles
                // it off again.
                this.mnuViewShowProgressPanel_Activate(null, System.EventArgs.Empty);
                // Hits come back through _searcher_OnSearchFound, and the end comes back through
                // _searcher_OnSearchFinish.
                this.oSearcher.Start(this._searchparams);
                if(OnStatusText != null){
                    OnStatusText(null, new StringReturnEventArgs(Language.GetString(10056)));
                }
            }
            catch(Exception ex){
                _logger.Error("SearchStart", ex);
            }
        }

        /// <summary>
        /// Stops the searcher and then runs the normal finish path, so the UI is reset the same way
        /// as after a natural end.
        /// </summary>
        internal void SearchAbout(object sender, System.EventArgs e)
        {
            this.oSearcher.StopSearch();
            this._searcher_OnSearchFinish(sender, e);
        }

        /// <summary>
        /// Resets the UI after a search: cursor, progress panel, current-work text and reload
        /// button. Then it raises OnSearchFinish and clears the status text.
        /// </summary>
        private void _searcher_OnSearchFinish(object sender, System.EventArgs e)
        {
            // Called from a worker thread, the method re-posts itself to the UI thread and
            // returns. Only the UI-thread call does the work.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this._searcher_OnSearchFinish), new object[] { sender, e });
                return;
            }
            this.Cursor = Cursors.Default;
            this.lvwEntries.Cursor = this.Cursor;
            // Second toggle of the progress panel; the first one ran in SearchStart, so the panel
            // is hidden again.
            this.mnuViewShowProgressPanel_Activate(sender, System.EventArgs.Empty);
            this.lblCurrentWork.Text = null;
            // The reload button is enabled here regardless of license state. It is the route back
            // from search results to the full hive tree.
            this.btnLoadRegistry.Enabled = true;
            // Called again even after SearchAbout already stopped the search, so both end paths
            // leave the searcher stopped.
            oSearcher.StopSearch();
            if(OnSearchFinish != null){
                OnSearchFinish(sender, System.EventArgs.Empty);
            }
            if(OnStatusText != null){
                OnStatusText(sender, new StringReturnEventArgs(string.Empty));
            }
        }
        /// <summary>
        /// Adds one search hit to the tree, creating the hive node and every missing key node on
        /// its path, and selects the deepest node.
        /// </summary>
        private void _searcher_OnSearchFound(object sender, Evrefen.Common.RegistryLib.SearchWordFoundEventArgs e)
        {
            System.Windows.Forms.TreeNode currentNode = null;
            string[] strSubKeys;
            try
            {
                if (e == null || e.RegKey == null) { return; }
                // Searcher events can arrive on a worker thread. BeginInvoke re-posts the call to
                // the UI thread without blocking the searcher.
                if (this.InvokeRequired)
                {
                    Evrefen.Common.RegistryLib.SearchWordFoundEventHandler oEventdata = new SearchWordFoundEventHandler(this._searcher_OnSearchFound);
                    this.BeginInvoke(oEventdata, new object[] { sender, e });
                }
                else
                {
                    // DoEvents lets queued paints and input run while results are streaming in.
                    System.Windows.Forms.Application.DoEvents();
                    // Hits from the same hive reuse one top-level node, because AddMainNode
                    // matches existing nodes by name.
                    currentNode = this.AddMainNode(e.RegKey.MainKey.Name);
                    // Expand from code has Action Unknown, so AfterExpand returns at once and no
                    // registry read starts for these nodes.
                    currentNode.Expand();
                    // Each path segment is found or created in turn, so a hit deep in the tree
                    // builds every missing ancestor node.
                    strSubKeys = e.RegKey.SubKey.Split(new char[] { '\\' });
                    foreach (string subkey in strSubKeys)
                    {
                        currentNode = this.AddSubNode(currentNode, subkey);
                        currentNode.Expand();
                    }
                    // Selecting the hit raises AfterSelect, which loads the values of that key
                    // into the list unless a load is already running.
                    this.tvwKeys.SelectedNode = currentNode;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("_searcher_OnSearchFinish", ex);
            }
        }
        /// <summary>
        /// Shows the running count of scanned keys next to the progress text.
        /// </summary>
        private void _searcher_ScanedKeyCount(object sender, SearchKeyCountEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SearchKeyCountEventHandler(this._searcher_ScanedKeyCount), new object[] { sender, e });
                return;
            }
            // The count is followed by a localized unit word, e.g. "1500 " plus that word.
            this.lblScanedKeyCount.Text = e.Value.ToString() + " " + Language.GetString(10118);
        }
        /// <summary>
        /// Shows the key currently being scanned. The text comes from the event args' ToString.
        /// </summary>
        private void _searcher_CurrentScanedKey(object sender, SearchWordFoundEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SearchWordFoundEventHandler(this._searcher_CurrentScanedKey), new object[] { sender, e });
                return;
            }
            lblCurrentWork.Text = e.ToString();
        }

        /// <summary>
        /// Returns the top-level node named nodeName, creating it if needed. It returns null if an
        /// exception occurs before a node is found or made.
        /// </summary>
        private TreeNode AddMainNode(string nodeName)
        {
            TreeNode node = null;
            int temp = 0;
            bool existing = false;
            try
            {
                // An empty tree and a missing name take the same creation path; the empty case
                // only skips the search loop.
                if (this.tvwKeys.Nodes.Count == 0)
                {
                    node = new TreeNode();
                    node.SelectedImageIndex = 1;
                    node.ImageIndex = 1;
                    node.Text = nodeName;
                    temp = this.tvwKeys.Nodes.Add(node);
                    // The node is read back from the collection by the index that Add returned.
                    node = this.tvwKeys.Nodes[temp];
                }
                else
                {
                    foreach (TreeNode mynode in tvwKeys.Nodes)
                    {
                        // Registry key names are case-insensitive, so existing nodes are matched
                        // ignoring case. This keeps "SOFTWARE" and "Software" from becoming two
                        // nodes.
                        if (mynode.Text.ToLower().Equals(nodeName.ToLower()))
                        {
                            existing = true;
                            node = mynode;
                            break;
                        }
                    }
                    if (!existing)
                    {
                        node = new TreeNode();
                        node.SelectedImageIndex = 1;
                        node.ImageIndex = 1;
                        node.Text = nodeName;
                        temp = this.tvwKeys.Nodes.Add(node);
                        node = this.tvwKeys.Nodes[temp];
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level, and the caller receives null.
                _logger.Info("AddMainNode", ex);
            }
            return node;

        }
        /// <summary>
        /// Returns the child of oParent named subkey, creating it if needed. Called once per path
        /// segment, it builds a hit's full path from the hive down.
        /// </summary>
        private TreeNode AddSubNode(TreeNode oParent, string subkey)
        {
            TreeNode node = null;
            int temp = 0;
            bool existing = false;
            try
            {
                if (oParent.Nodes.Count == 0)
                {
                    node = new TreeNode();
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    node.Text = subkey;
                    temp = oParent.Nodes.Add(node);
                    // The node is read back by the index that Add returned, as in AddMainNode.
                    node = oParent.Nodes[temp];
                }
                else
                {
                    foreach (TreeNode mynode in oParent.Nodes)
                    {
                        // Same case-insensitive match as AddMainNode, applied at each level of the
                        // path.
                        if (mynode.Text.ToLower().Equals(subkey.ToLower()))
                        {
                            existing = true;
                            node = mynode;
                            break;
                        }
                    }
                    if (!existing)
                    {
                        node = new TreeNode();
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;
                        node.Text = subkey;
                        temp = oParent.Nodes.Add(node);
                        node = oParent.Nodes[temp];
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Info("AddSubNode", ex);
            }
            return node;
        }
        /// <summary>
        /// Returns the list group whose header equals GroupName, creating it on first use. Each
        /// type label therefore gets exactly one group.
        /// </summary>
        private ListViewGroup GetListViewGroupIndex(string GroupName){
            bool exists=false;
            ListViewGroup result=null;
            try
            {
                foreach(ListViewGroup item in this.lvwEntries.Groups)
                {
                    // CompareTo is a culture-aware comparison; a result of zero counts as a match.
                    if (item.Header!=null && item.Header.CompareTo(GroupName) == 0)
                    {
                        exists = true;
                        result = item;
                    break;
                    }
                }
                if (!exists)
                {
                    // The group key and header are the same string, and lookups above match on the
                    // header.
                    result = this.lvwEntries.Groups.Add(GroupName, GroupName);
                }
            }
            catch(ObjectDisposedException ex){System.Diagnostics.Trace.WriteLine(ex.Message);}
            catch(Exception ex){
                // On an error the caller gets null, and the item is left without a group.
                _logger.Debug("GetListViewGroupIndex", ex);
            }
            return result;
        }
        /// <summary>
        /// Replaces the list with the values of one key. mainkey is the hive name and subkey the
        /// path under it. Each value gets a type label, an image, a display text and, on grouped
        /// systems, a group.
        /// </summary>
        private void FillListView(string mainkey, string subkey)
        {
            string typ = string.Empty;
            string group = string.Empty;
            ListViewItem item = null;
            int iFor = 0;
            string hexString = null; 
            try
            {
                _logger.Info("FillListView ->");
                this.lvwEntries.BeginUpdate();
                this.lvwEntries.Items.Clear();
                _logger.Debug("List gelöscht");
                // The previous collection is cleared before being replaced, because list item Tags
                // index into it.
                if(_regcol!=null){ this._regcol.Clear(); }
                _logger.Debug("Mainkey: "+mainkey);
                _logger.Debug("Subkey: "+subkey);
                // May return null, e.g. when the key cannot be read. The early return below still
                // runs EndUpdate in finally.
                _regcol = oSearcher.GetRegistryValues(mainkey, subkey);
                if(_regcol==null){
                    _logger.Debug("keine Einträge gefunden");
                    return;
                }
                
                lock(_regcol)
                {
                    _logger.Debug(_regcol.Count+" Werte gefunden");

                    foreach(RegKey regkey in _regcol)
                    {
                        // Values with a null name are skipped entirely and get no list item or Tag
                        // number.
                        if(regkey.KeyName!=null)
                        {
                            item = new ListViewItem();
                            System.Windows.Forms.Application.DoEvents();
                            // An empty value name is the key's default value and is shown with a
                            // localized label.
                            if(regkey.KeyName == string.Empty){
                                item.Text = Language.GetString(10065);
                            }
                            else{
                                item.Text = regkey.KeyName;
                            }
                            if(regkey.KeyType != null)
                            {
                                #region Binary
                                // Binary data is shown as hex text produced by
                                // ConvertByteArray2Hex.
                                if(regkey.KeyType == typeof(byte[]) )
                                {
                                    _logger.Debug("Binärtyp");
                                    typ = Language.GetString(10059);
                                    group = Language.GetString(10066);
                                    item.ImageIndex = 4;    
                                    item.SubItems.Add(typ);
                                    item.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regkey.KeyValue as byte[]));
                                }
                                else if(regkey.KeyType == typeof(byte) )
                                {
                                    // Handled like byte[], with the same type label, group and
                                    // image. The value is passed through an as-cast to byte[].
                                    _logger.Debug("Binärtyp 2");
                                    typ = Language.GetString(10059);
                                    group = Language.GetString(10066);
                                    item.ImageIndex = 4;    
                                    item.SubItems.Add(typ);
                                    item.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regkey.KeyValue as byte[]));
                                }
                                else if(regkey.KeyType == typeof(Array) )
                                {
                                    // Same display path as the binary types above.
                                    _logger.Debug("Arraytyp");
                                    typ = Language.GetString(10059);
                                    group = Language.GetString(10066);
                                    item.ImageIndex = 4;    
                                    item.SubItems.Add(typ);
                                    item.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regkey.KeyValue as byte[]));
                                }
                                #endregion
                                #region MultiStrings
                                else if(regkey.KeyType == typeof(string[]) )
                                {
                                    // Multi-string values are joined into one display string by
                                    // ConvertStringArray2String.
                                    _logger.Debug("Multi-Stringtyp");
                                    typ = Language.GetString(10061);
                                    group = Language.GetString(10068);
                                    item.ImageIndex = 3;    
                                    item.SubItems.Add(typ);
                                    item.SubItems.Add(RegistryFunctions.ConvertStringArray2String(regkey.KeyValue as string[]));
                                }
                                #endregion
                                #region Numbers
                                else if(regkey.KeyType == typeof(Int32) || regkey.KeyType == typeof(UInt32))
                                {
                                    // Int32 and UInt32 values are both shown as 32-bit numbers in
                                    // hex and decimal.
                                    _logger.Debug("DWord-Typ");
                                    typ = Language.GetString(10062);
                                    
                                    group = Language.GetString(10069);
                                    item.ImageIndex = 4;    
                                    item.SubItems.Add(typ);
                                    if(regkey.KeyValue != null)
                                    {
                                        if(Convert.ToInt32(regkey.KeyValue) < 0){
                                            // Registry DWORDs can come back as negative Int32.
                                            // This maps them onto the unsigned range, e.g. -1
                                            // becomes 4294967295 + (-1) + 1 = 4294967295, so the
                                            // hex and decimal text show the raw 32-bit value. The
                                            // result is a long, which Convert.ToUInt32 on the next
                                            // line accepts because it fits.
                                            regkey.KeyValue = 4294967295 + Convert.ToInt32(regkey.KeyValue) + 1;
                                        }
                                        hexString = Convert.ToUInt32(regkey.KeyValue).ToString("X");
                                        // Left-pads the hex text with '0' to 8 digits. The iw++
                                        // and --iw cancel out, so iw stays 8 and the loop runs
                                        // while the text is shorter than 8, e.g. "FF" becomes
                                        // "000000FF". The body is empty because all the work
                                        // happens in the loop header.
                                        for (int iw = 8; iw > hexString.Length; hexString = '0'+hexString, iw++, --iw){};
                                        // Shows hex and decimal together, e.g. 255 gives
                                        // "0x000000FF (255)" and -1 gives "0xFFFFFFFF
                                        // (4294967295)".
                                        item.SubItems.Add("0x"+hexString+" ("+regkey.KeyValue+")");
                                    }
                                    else{
                                        item.SubItems.Add(string.Empty);
                                    }
                                }
                                #endregion
                                else if(regkey.KeyType == typeof(string) )
                                {
                                    // String values are shown as they are. A null value gives an
                                    // empty cell.
                                    _logger.Debug("Stringtyp");
                                    item.ImageIndex = 3;
                                    typ = Language.GetString(10060);
                                    group = Language.GetString(10067);
                                    item.SubItems.Add(typ);
                                    if(regkey.KeyValue != null)
                                    {
                                        item.SubItems.Add(regkey.KeyValue.ToString());
                                    }else{
                                        item.SubItems.Add(string.Empty);
                                    }
                                }
                                else{
                                    // Any other type is logged by full name and shown through
                                    // ToString, under a generic type label.
                                    _logger.Debug("unbekannter Typ: "+regkey.KeyType.FullName);
                                    typ = Language.GetString(10064);
                                    group = Language.GetString(10071);
                                    item.ImageIndex = 4;    
                                    item.SubItems.Add(typ);
                                    if(regkey.KeyValue != null)
                                    {
                                        item.SubItems.Add(regkey.KeyValue.ToString());
                                    }else{
                                        item.SubItems.Add(string.Empty);
                                    }
                                    
        
                                }
                            }else{
                                // Values without a type get their own label and group and use
                                // image 1.
                                _logger.Debug ("Typ = null");
                                typ = Language.GetString(10063);
                                group = Language.GetString(10070);
                                item.ImageIndex = 1;
                                item.SubItems.Add(typ);
                                if(regkey.KeyValue != null)
                                {
                                    item.SubItems.Add(regkey.KeyValue.ToString());
                                }else{
                                    item.SubItems.Add(string.Empty);
                                }
                                
                            }
                            // Groups are assigned only when _isWinXP is set, matching where
                            // ShowGroups was enabled.
                            if(_isWinXP){
                                // Each distinct type label becomes its own group, created the
                                // first time it is seen.
                                item.Group = this.GetListViewGroupIndex(group);
                            }
                            // iFor starts at 0 and grows only for values that are added, so
                            // skipped null names do not take up a number.
                            item.Tag = iFor;
                            _logger.Debug("LVWItem in LVW");
                            // Adding happens inside BeginUpdate, so the list redraws once in
                            // finally rather than once per item.
                            this.lvwEntries.Items.Add(item);
                            // DoEvents here can deliver a new tree selection, which the
                            // _loadregistrydata check drops while this load runs.
                            System.Windows.Forms.Application.DoEvents();
                            iFor++;
                        }
                    }
                    
                }
                
            }
            catch (Exception ex)
            {
                _logger.Error("FillListView", ex);
            }
            finally
            {
                // EndUpdate is in finally and so always pairs with BeginUpdate, including on the
                // early return when no values are found.
                this.lvwEntries.EndUpdate();
                _logger.Info("FillListView <-");
            }
        }
        

        /// <summary>
        /// Copies status text into the current-work label. It does not marshal to the UI thread, so
        /// it must be called on the UI thread.
        /// </summary>
        private void _searcher_OnStatusText(object sender, StringReturnEventArgs e)
        {
            lblCurrentWork.Text = e.Text;            
        }
        /// <summary>
        /// Enables Add, Edit and Delete for a tree path. For a key path with sufficient rights all
        /// three are enabled; for the root label only Add; for null none.
        /// </summary>
        private void ActivateButtons(string fullregistrypath)
        {
            bool enabled = false;
            
            // Add is enabled when the path allows deletion with the current user's rights or the
            // user has admin rights, and only when a path is given.
            if(!oRegEdit.IsDelWithUserRights(fullregistrypath) && !UserRightsOK)
            {
                enabled = false;
            }else if ((fullregistrypath == null))
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
            // Menu items and toolbar buttons are switched together, so both routes to the same
            // action always agree.
            this.mnuEditAdd.Enabled = enabled;
            this.btnAdd.Enabled = enabled;
            
            // Edit and delete follow the same rule but are also disabled for the root label, which
            // has no registry key behind it.
            if (fullregistrypath == null)
            {
                enabled = false;
            }
            else if (fullregistrypath.Equals(Language.GetString(10041)))
            {
                enabled = false;
            }

            // When enabled was already false from the rights test, the checks above leave it
            // false.
            this.mnuEditEdit.Enabled = enabled;
            this.mnuEditDelete.Enabled = enabled;

            this.btnEdit.Enabled = enabled;
            this.btnDelete.Enabled = enabled;
        }
        #endregion
        #region TreeView
        /// <summary>
        /// Called by the dialog with the entered value. It writes the value as a change or an
        /// addition and flags failure back to the dialog.
        /// </summary>
        private void _formedit_OnFinish(RegKey regKey)
        {
            try
            {
                _logger.Info("_formedit_OnFinish ->");
                
                // The ReadOnly flag set by the menu handler decides whether the dialog's result
                // changes an existing value or adds a new one.
                if (oFormEdit.ReadOnly)
                {
                    // oFormEdit returns the open dialog here, because the handlers set it to null
                    // only after ShowDialog returns.
                    this._key_added = oRegEdit.Change(regKey);
                }
                else
                {
                    this._key_added = oRegEdit.Add(regKey);
                }

                // Reports a failed write back to the dialog through IsError; exceptions set the
                // same flag.
                if (_key_added == false)
                {
                    oFormEdit.IsError = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("_formedit_OnFinish", ex);
                oFormEdit.IsError = true;
            }
            finally
            {
                _logger.Info("_formedit_OnFinish <-");
            }
        }
        
        

        /// <summary>
        /// Selects or deselects every list item. It then focuses the list, so a following delete or
        /// edit acts on values and not on the selected key.
        /// </summary>
        private void SelectListviewItems(bool Value)
        {
            this.Cursor = Cursors.WaitCursor;
            this.lvwEntries.BeginUpdate();
            foreach(ListViewItem item in lvwEntries.Items)
            {
                item.Selected = Value;
            }
            this.lvwEntries.EndUpdate();
            // Moving focus makes tvwKeys.Focused false, which mnuEditDelete_Activate and
            // mnuEditEdit_Activate read to choose value mode.
            this.lvwEntries.Focus();
            this.Cursor = Cursors.Default;
        }
        #endregion
        /// <summary>
        /// Switches the editing and navigation controls as a block. FormSearch_Load calls it with
        /// the plugin's license flag.
        /// </summary>
        private void SetControlEnabled(bool Value)
        {
            this.mnuEditAdd.Enabled = Value;
            this.mnuEditDelete.Enabled = Value;
            this.mnuEditEdit.Enabled = Value;
            this.mnuSave.Enabled = Value;
            //toolbar
            this.btnAdd.Enabled = Value;
            this.btnDelete.Enabled = Value;
            this.btnEdit.Enabled = Value;
            this.btnLoadRegistry.Enabled = Value;
            this.btnNavigateDown.Enabled = Value;
            this.btnNavigateUp.Enabled = Value;
            //lists
            this.tvwKeys.Enabled = Value;
            this.lvwEntries.Enabled = Value;
        }

        /// <summary>
        /// Reads the direct subkeys of parentNode from the registry and returns them as sorted
        /// nodes. Nodes for keys that have subkeys get a placeholder child.
        /// </summary>
        private TreeNode[] ReadSubNodes(TreeNode parentNode)
        {
            RegistryFunctions oSearch = null;
            RegKeyCollection searchResult = null;
            TreeNode node = null;
            TreeNode[] ReturnNodes = null;
            ArrayList nodes = null;
            string subkey = null;

            bool first = false;
            string forSearch = string.Empty;
            string mainkey = null;
            try
            {
                _logger.Info("ReadSubKeys ->");
                nodes = new ArrayList();

                // Starts as an empty array, so a failure before the sort still returns an array,
                // never null.
                ReturnNodes = new TreeNode[]{};

                oSearch = new RegistryFunctions();
                // Splits the node path into hive and path. For example, "<root
                // label>\HKEY_LOCAL_MACHINE\SOFTWARE" gives mainkey "HKEY_LOCAL_MACHINE" and
                // forSearch "SOFTWARE". A hive node leaves forSearch empty.
                mainkey = parentNode.FullPath.Replace(Language.GetString(10041)+'\\',string.Empty);
                _logger.Debug("mainkey: " + mainkey);
                if(mainkey.IndexOf('\\')!=-1){
                    forSearch = mainkey.Substring(mainkey.IndexOf('\\')+1);
                     mainkey = mainkey.Substring(0,mainkey.IndexOf('\\'));
                }
                // Uses the same searcher instance as the search, creating it if needed. Each
                // returned RegKey holds a hive and a full subkey path.
                searchResult = oSearcher.LoadRegistryKeys(mainkey, forSearch);
                _logger.Debug("res: "+searchResult.Count);
                lock(searchResult)
                {
                    foreach(RegKey res in searchResult)
                    {
                        // Lets the UI repaint during long reads. BeforeExpand cancels any expand
                        // requested in the meantime, because _expanding is set.
                        System.Windows.Forms.Application.DoEvents();

                        // Entries with no subkey, or whose subkey already appears in the parent's
                        // path, are not added as children.
                        if(res.SubKey == null || res.SubKey.Equals(string.Empty) || parentNode.FullPath.IndexOf(res.SubKey) != -1)
                        {
                            _logger.Debug("first = false");
                            // first is the duplicate flag used in the name check below.
                            first = false;
                        }
                        else{

                            // Directly under a hive the subkey path already equals the child's
                            // name, so it is used as it is.
                            if(forSearch == string.Empty){
                                // Example: under HKEY_CURRENT_USER, an entry with SubKey
                                // "Software" becomes a node with the text "Software".
                                subkey = res.SubKey;
                            }
                            else{
                                // Removes the parent's path prefix, so only the child's own name
                                // is used as the node text, e.g. "Software\X" under forSearch
                                // "Software" becomes "X".
                                subkey = res.SubKey.Replace(forSearch+'\\',string.Empty);
                            }
                            #region subkey untersuchen
                            // Skips names that are already present under the parent, so no
                            // duplicate sibling nodes are created. The check is case-sensitive.
                            foreach(TreeNode ifNode in parentNode.Nodes)
                            {
                                if(ifNode.Text.Equals(subkey)){
                                    first = true;
                                }
                            }
                            if(first == false)
                            {
                                node = new TreeNode();
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                                node.Text = subkey;
                                // The placeholder child is added only when the key has subkeys.
                                // This shows the expand glyph on those nodes alone, and
                                // AfterExpand swaps the placeholder for the real children later.
                                if(oSearch.GetRegistrySubKeyCount(res.MainKey, res.SubKey) > 0)
                                {
                                    node.Nodes.Add(DUMMYNODE);
                                }
                                _logger.Debug("füge Node hinzu: "+subkey);
                                nodes.Add(node);               
                                System.Windows.Forms.Application.DoEvents();
                            }
                            #endregion
                        }
                        
                    }
                }
                #region sort and add Nodes
                // Nodes are collected unsorted and then sorted once with the shared comparer
                // before they are returned for AddRange.
                nodes.Sort(this.TreeComparer);
                // The ArrayList is converted to a typed array, which the caller passes to
                // Nodes.AddRange.
                ReturnNodes = (TreeNode[])nodes.ToArray(typeof(TreeNode));
                #endregion
                _logger.Info("ReadSubKeys <-");
            }
            catch (Exception ex)
            {
                // A failure is logged as a warning. The caller then adds whatever ReturnNodes
                // holds, which is the empty array if the sort was not reached.
                _logger.Warn("ReadSubNodes", ex);
            }
          // Returns an empty array rather than null when loading fails, so AddRange in the caller
          // still has an array to work with.
          return ReturnNodes;
        }

        #endregion
    }
}
