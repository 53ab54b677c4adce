/*
 * Windows Forms view that lists autostart entries from start menu links and registry sections, and
 * lets the user add, edit and delete them. Loading and refreshing go through FormAutorun_Load,
 * which starts a 50 ms timer. The tick asks the lazily created AutorunElement to read its entries,
 * and that element's OnReadingFinish event leads to FillListView. FillListView rebuilds the list
 * from the shared collection field and records each entry's collection position in a hidden
 * column. Click loads an entry into the edit panel, double-click (or F2) unlocks it, and save
 * either adds a new entry or deletes the one named by the hidden index and then adds its
 * replacement. The flags _newentry, _disposing and _treefullpath, with the hidden index text box,
 * carry state between these handlers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Resources;
using System.Threading;
using System.Text.RegularExpressions;

using SteepValley.Windows.Forms;
using TD.SandBar;
using TD.Eyefinder;
 
using Evrefen.Common;
using Evrefen.Common.IconHelper;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Autorun.Data;
using Settings = Evrefen.Common.Settings;
using Trace = System.Diagnostics.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.Autorun.Forms
{
	internal class FormAutorun : System.Windows.Forms.Form
	{
		/// <summary>
		/// Settings section under which the list view mode is stored with the key "Listview"; it is
		/// also the form text until SetCultureText replaces it with a localized title.
		/// </summary>
		private const string XMLSECTION = "Autostart";
		
		#region Events
		/// <summary>
		/// Backing delegate for OnStatusText. OnMouseHover raises it with the hovered control's
		/// tooltip text, and OnMouseLeave raises it with an empty string.
		/// </summary>
		private StringReturnEventHandler _onstatustext;
		/// <summary>
		/// Event fürs ToolTip
		/// </summary>
		internal event Evrefen.Common.StringReturnEventHandler OnStatusText
		{
			add{_onstatustext += value;}
			remove{_onstatustext -= value;}
		}

		/// <summary>
		/// Raised by the navigate up and down menu items and buttons, with true for up and false
		/// for down; nothing is raised when no handler is attached.
		/// </summary>
		private NavigateEventHandler _onclicknavigatebutton;
		internal event NavigateEventHandler OnClickNavigateButton
		{
			add{_onclicknavigatebutton += value;}
			remove{_onclicknavigatebutton -= value;}
		}

		/// <summary>
		/// Raised with true at the end of MyInitializeComponent, if a handler is attached by then.
		/// </summary>
		private NavigateEventHandler _setdefaultnavigate;
		internal event NavigateEventHandler SetDefaultNavigate
		{
			add{_setdefaultnavigate += value;}
			remove{_setdefaultnavigate -= value;}
		}
		#endregion Events

		#region PRIVATE MEMBERS

		/// <summary>
		/// Obtained from LogManager at the start of the constructor, before InitializeComponent, so
		/// the constructor's catch block and every later handler can log through it.
		/// </summary>
		private Log _logger;
		/// <summary>
		/// The helper is created on first use; setting the property to null disposes the existing
		/// instance.
		/// </summary>
		private RegistryFunctions oRegistryFunc
		{
			get
			{
				if(_registryfunctions == null)
				{
					_registryfunctions = new RegistryFunctions();
				}
				return _registryfunctions; 
			}
			set
			{
				if(value == null && _registryfunctions != null)
				{
					_registryfunctions.Dispose();
				}
				_registryfunctions = value;
			}
		}
		/// <summary>
		/// Backing field for oRegistryFunc; the form owns the helper and disposes it only through
		/// the property setter.
		/// </summary>
		private RegistryFunctions _registryfunctions = null;
		/// <summary>
		/// Set as the first step of Dispose; EnableEditControls and FillListView check it before
		/// they touch any controls.
		/// </summary>
		private bool _disposing = false;
		/// <summary>
		/// Created in MyInitializeComponent and installed as the list's ListViewItemSorter;
		/// lvwAutorun_ColumnClick changes its column and order and then re-sorts.
		/// </summary>
		private ListViewColumnSorter _columnsorter;
		/// <summary>
		/// Fills the small and large image lists together and returns the image index that
		/// FillListView assigns to each item.
		/// </summary>
		private IconListManager _iconListManager;
		private AutorunElement _autorunelement;
		/// <summary>
		/// The element is created on first use with the plugin's backup path, and its
		/// reading-finished event is wired to FillListView once, at creation.
		/// </summary>
		private AutorunElement oAutorunElement
		{
			get
			{
				if(_autorunelement == null)
				{
					_autorunelement = new AutorunElement(_plugin.BackupPath);
					_autorunelement.OnReadingFinish += new AutostartElementsHandler(FillListView);
				}
				return _autorunelement;
			}
			set
			{
				if(value == null && _autorunelement != null)
				{
					_autorunelement.Dispose();
				}
				_autorunelement = value;
			}
		}
		/// <summary>
		/// Entries currently shown in the list. The number in subitem 5 of each item is a position
		/// in this collection, and delete and edit look entries up by that number.
		/// </summary>
		private AutostartSettingsCollection _autosetcol;
		/// <summary>
		/// Tree path text that selects which entries are shown. It starts as the "all" label
		/// (string 10044), set on Load or Activated, and is replaced by the text carried on the
		/// reading-finished event.
		/// </summary>
		private string _treefullpath;
		/// <summary>
		/// When true, FillListView turns on ShowGroups and puts each item in a group named after
		/// its section.
		/// </summary>
		private bool _isWinXP;
		/// <summary>
		/// While true, changes to the file or icon text boxes reload the icon preview. The file
		/// search button and double-click set it; btnCancel_Click clears it.
		/// </summary>
		private bool _newentry;
		private bool UserRightsOK
		{
			// Evaluated on every read, so each rights check calls HasAdminRights again and nothing
			// is cached.
			get{return Computerinfo.HasAdminRights();}
		}
		/// <summary>
		/// Created on first use and disposed when set to null, as Dispose does.
		/// </summary>
		private FileFunctions oFileFunctions
		{
			get
			{
				if(_filefunctions == null)
				{
					_filefunctions = new Evrefen.Common.FileFunctions();
				}
				return _filefunctions;
			}
			set
			{
				if(value == null && _filefunctions != null)
				{
					_filefunctions.Dispose();
				}
				_filefunctions = value;
			}
		}
		private FileFunctions _filefunctions = null;
		/// <summary>
		/// Host plugin; it supplies the backup path for AutorunElement, the Licensed flag for
		/// SetControlEnabled and the main XML section used when an edited entry is deleted.
		/// </summary>
		private Plugin _plugin;
		/// <summary>
		/// Each view goes through the matching menu handler, which also saves it in the settings;
		/// Tile is applied without being saved.
		/// </summary>
		internal View ListviewView
		{
			set
			{
				// Any exception is swallowed. The menu handlers set the view before saving it, so
				// a failing settings write leaves the view changed but the check marks on the menu
				// items unchanged.
				try
				{
					if(value.Equals(View.LargeIcon))
					{
						this.mnuViewLargeIcons_Activate(null, EventArgs.Empty);
					}
					else if(value.Equals(View.Details))
					{
						this.mnuViewDetails_Activate(null, EventArgs.Empty);
					}
					else if(value.Equals(View.List))
					{
						this.mnuViewList_Activate(null, EventArgs.Empty);
					}
					else if(value.Equals(View.SmallIcon))
					{
						this.mnuViewSmallIcons_Activate(null, EventArgs.Empty);
					}
					else if(value.Equals(View.Tile))
					{
						lvwAutorun.View = value;
					}
				}
				catch(Exception)
				{}
			}
		}
		#region SANDBAR - VARIABLES
		/// <summary>
		/// Internal, unlike the other controls. It starts hidden with AllowMerge set, and each of
		/// its items uses the Insert merge action at index 0.
		/// </summary>
		internal TD.SandBar.ToolBar toolBar1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem mnuEdit;
		private TD.SandBar.MenuButtonItem mnuEditAdd;
		private TD.SandBar.MenuButtonItem mnuEditEntry;
		private TD.SandBar.MenuButtonItem mnuEditDelete;
		private TD.SandBar.MenuBarItem mnuView;
		private TD.SandBar.MenuButtonItem mnuNavigateUp;
		private TD.SandBar.MenuButtonItem mnuNavigateDown;
		private TD.SandBar.ButtonItem btnNavigateDown;
		private TD.SandBar.ButtonItem btnNavigateUp;
		private TD.SandBar.ButtonItem btnAdd;
		private TD.SandBar.ButtonItem btnEditEntry;
		private TD.SandBar.ButtonItem btnDelete;

		private TD.SandBar.MenuButtonItem mnuViewLargeIcons;
		private TD.SandBar.MenuButtonItem mnuViewSmallIcons;
		private TD.SandBar.MenuButtonItem mnuViewDetails;
		private TD.SandBar.MenuButtonItem mnuViewList;
		private TD.SandBar.DropDownMenuItem dropDownMenuItemViews;
		private TD.Eyefinder.HeaderControl headerCtlMainAutorun;
		private TD.Eyefinder.HeaderControl headerCtlList;
		private TD.Eyefinder.HeaderControl headerCtlNew;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Label lblParams;
		private System.Windows.Forms.TextBox txtParams;
		private System.Windows.Forms.Button btnSave;
		private Evrefen.Controls.XPButton xpbtnSearchFile;
		private System.Windows.Forms.ImageList _smallImageList;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;
		private System.Windows.Forms.RadioButton rdoWinMenu;
		private System.Windows.Forms.RadioButton rdoRegistry;
		private System.Windows.Forms.RadioButton rdoAllUser;
		private System.Windows.Forms.RadioButton rdoCurrentUser;
		private System.Windows.Forms.RadioButton rdoPermanent;
		private System.Windows.Forms.RadioButton rdoNextStart;
		private System.Windows.Forms.GroupBox grpSection;
		private System.Windows.Forms.GroupBox grpUsers;
		private System.Windows.Forms.GroupBox grpStartMod;
		/// <summary>
		/// Invisible text box that holds the collection index of the entry being edited.
		/// btnSave_Click treats an empty value as a new entry and a number as an edit.
		/// </summary>
		private System.Windows.Forms.TextBox txtIndex;
		private TD.SandBar.MenuButtonItem mnuRefresh;
		private System.Windows.Forms.ProgressBar progressFileList;
		private TD.Eyefinder.HeaderControl headerDescription;
		private SteepValley.Windows.Forms.XPDivider xpDivider2;
		private System.Windows.Forms.Label lblDescript;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblIconfile;
		private System.Windows.Forms.TextBox txtIconfile;
		private Evrefen.Controls.XPButton xpbtnIconfile;
		private System.Windows.Forms.ImageList _largeImageList;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PictureBox picBoxIcon;
		private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
		private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
		private TD.SandBar.MenuButtonItem mnuEditSelectAll;
		private TD.SandBar.MenuButtonItem mnuEditDeselectAll;
		private TD.SandBar.ButtonItem btnRefresh;
		/// <summary>
		/// Fires once, 50 ms after FormAutorun_Load enables it, because the tick handler stops it
		/// before reading.
		/// </summary>
		private System.Windows.Forms.Timer tmrReadSettings;
		/// <summary>
		/// Subitems are, in order: link name, program file, start parameter, section, icon path,
		/// collection index. Every handler that reads SubItems by number depends on this order.
		/// </summary>
		private System.Windows.Forms.ListView lvwAutorun;
		private System.Windows.Forms.ColumnHeader headDescription;
		private System.Windows.Forms.ColumnHeader headFile;
		private System.Windows.Forms.ColumnHeader headParams;
		private System.Windows.Forms.ColumnHeader headSection;
		private System.Windows.Forms.ColumnHeader headIcon;
		/// <summary>
		/// Zero-width column that holds the collection index, so the index travels with each item
		/// without being visible.
		/// </summary>
		private System.Windows.Forms.ColumnHeader headIndex;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion SANDBAR - VARIABLES
		#endregion PRIVATE MEMBERS

		#region CONSTRUCTOR AND DISPOSE
		/// <summary>
		/// Any exception during setup is logged at info level and swallowed, so the form can still
		/// be created with only part of its setup done.
		/// </summary>
		internal FormAutorun(Plugin plugin)
		{
			try
			{
				_logger = LogManager.GetLogger(typeof(FormAutorun));
				_plugin = plugin;

				// The designer code must run first, because MyInitializeComponent and
				// SetCultureText write to the controls it creates.
				InitializeComponent();
				// The culture is set after the designer code and before the custom setup, so the
				// localized texts loaded in SetCultureText use the application culture.
				Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;
				MyInitializeComponent();
			}
			catch(Exception ex)
			{
				_logger.Info("Konstruktor FormAutorun:\n" + ex.Message + "\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Setting the registry and file helpers to null disposes them through their property
		/// setters. The flag stops later UI resets from running on disposed controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				// The flag is set before any child is disposed, so a FillListView or
				// EnableEditControls call that arrives during teardown returns without touching
				// controls.
				_disposing = true;

				if( disposing )
				{
					// The open file dialog is created without the components container, so
					// components.Dispose does not reach it and it is disposed here.
					if(openFileDialog1 != null)
					{
						openFileDialog1.Dispose();
					}
					oRegistryFunc = null;
					oFileFunctions = null;
					if(components != null) 
					{
						components.Dispose();
					}
				}
				
				// Runs whether or not disposing is true. Only ObjectDisposedException is caught
				// and traced; other exceptions propagate.
				base.Dispose( disposing );
			}
			catch(ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		#endregion CONSTRUCTOR AND DISPOSE

		#region WINDOWS FORM DESIGNER GENERIERTER CODE
		/// <summary>
		/// Designer layout, with a few handlers shared between controls: Refresh (F5) calls
		/// FormAutorun_Load, the edit menu item (F2) and edit button call lvwAutorun_DoubleClick,
		/// both section radio buttons use rdoWinMenu_Click, both path boxes use txtFile_DragEnter,
		/// and btnRefresh reaches mnuRefresh through BuddyMenu. The index column is set to zero
		/// width, and menu bar and toolbar start hidden.
		/// </summary>
		private void InitializeComponent() 
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutorun));
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.txtParams = new System.Windows.Forms.TextBox();
			this.xpbtnSearchFile = new Evrefen.Controls.XPButton();
			this.btnSave = new System.Windows.Forms.Button();
			this.rdoWinMenu = new System.Windows.Forms.RadioButton();
			this.rdoRegistry = new System.Windows.Forms.RadioButton();
			this.rdoAllUser = new System.Windows.Forms.RadioButton();
			this.rdoCurrentUser = new System.Windows.Forms.RadioButton();
			this.rdoPermanent = new System.Windows.Forms.RadioButton();
			this.rdoNextStart = new System.Windows.Forms.RadioButton();
			this.txtIconfile = new System.Windows.Forms.TextBox();
			this.xpbtnIconfile = new Evrefen.Controls.XPButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.mnuEdit = new TD.SandBar.MenuBarItem();
			this.mnuEditAdd = new TD.SandBar.MenuButtonItem();
			this.mnuEditEntry = new TD.SandBar.MenuButtonItem();
			this.mnuEditDelete = new TD.SandBar.MenuButtonItem();
			this.mnuEditSelectAll = new TD.SandBar.MenuButtonItem();
			this.mnuEditDeselectAll = new TD.SandBar.MenuButtonItem();
			this.mnuRefresh = new TD.SandBar.MenuButtonItem();
			this.mnuView = new TD.SandBar.MenuBarItem();
			this.mnuNavigateUp = new TD.SandBar.MenuButtonItem();
			this.mnuNavigateDown = new TD.SandBar.MenuButtonItem();
			this.lvwAutorun = new System.Windows.Forms.ListView();
			this.headDescription = new System.Windows.Forms.ColumnHeader();
			this.headFile = new System.Windows.Forms.ColumnHeader();
			this.headParams = new System.Windows.Forms.ColumnHeader();
			this.headSection = new System.Windows.Forms.ColumnHeader();
			this.headIcon = new System.Windows.Forms.ColumnHeader();
			this.headIndex = new System.Windows.Forms.ColumnHeader();
			this._largeImageList = new System.Windows.Forms.ImageList(this.components);
			this._smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.btnNavigateDown = new TD.SandBar.ButtonItem();
			this.btnNavigateUp = new TD.SandBar.ButtonItem();
			this.btnAdd = new TD.SandBar.ButtonItem();
			this.btnEditEntry = new TD.SandBar.ButtonItem();
			this.btnDelete = new TD.SandBar.ButtonItem();
			this.btnRefresh = new TD.SandBar.ButtonItem();
			this.dropDownMenuItemViews = new TD.SandBar.DropDownMenuItem();
			this.mnuViewLargeIcons = new TD.SandBar.MenuButtonItem();
			this.mnuViewSmallIcons = new TD.SandBar.MenuButtonItem();
			this.mnuViewList = new TD.SandBar.MenuButtonItem();
			this.mnuViewDetails = new TD.SandBar.MenuButtonItem();
			this.headerCtlMainAutorun = new TD.Eyefinder.HeaderControl();
			this.headerDescription = new TD.Eyefinder.HeaderControl();
			this.lblDescription = new System.Windows.Forms.Label();
			this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
			this.headerCtlNew = new TD.Eyefinder.HeaderControl();
			this.picBoxIcon = new System.Windows.Forms.PictureBox();
			this.lblIconfile = new System.Windows.Forms.Label();
			this.grpStartMod = new System.Windows.Forms.GroupBox();
			this.grpUsers = new System.Windows.Forms.GroupBox();
			this.grpSection = new System.Windows.Forms.GroupBox();
			this.lblParams = new System.Windows.Forms.Label();
			this.lblFile = new System.Windows.Forms.Label();
			this.lblDescript = new System.Windows.Forms.Label();
			this.txtIndex = new System.Windows.Forms.TextBox();
			this.xpDivider2 = new SteepValley.Windows.Forms.XPDivider();
			this.headerCtlList = new TD.Eyefinder.HeaderControl();
			this.progressFileList = new System.Windows.Forms.ProgressBar();
			this.xpBalloonTip1 = new SteepValley.Windows.Forms.XPBalloonTip(this.components);
			this.xpFocusProvider1 = new SteepValley.Windows.Forms.XPFocusProvider(this.components);
			this.tmrReadSettings = new System.Windows.Forms.Timer(this.components);
			this.headerCtlMainAutorun.SuspendLayout();
			this.headerDescription.SuspendLayout();
			this.headerCtlNew.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picBoxIcon)).BeginInit();
			this.grpStartMod.SuspendLayout();
			this.grpUsers.SuspendLayout();
			this.grpSection.SuspendLayout();
			this.headerCtlList.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(64, 88);
			this.xpFocusProvider1.SetMargin(this.txtDescription, 0);
			this.txtDescription.MaxLength = 255;
			this.txtDescription.Name = "txtDescription";
			this.xpFocusProvider1.SetShowFocus(this.txtDescription, true);
			this.txtDescription.Size = new System.Drawing.Size(216, 20);
			this.txtDescription.TabIndex = 7;
			this.txtDescription.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.txtDescription.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// txtFile
			// 
			this.txtFile.AllowDrop = true;
			this.txtFile.Location = new System.Drawing.Point(24, 128);
			this.xpFocusProvider1.SetMargin(this.txtFile, 0);
			this.txtFile.Name = "txtFile";
			this.xpFocusProvider1.SetShowFocus(this.txtFile, true);
			this.txtFile.Size = new System.Drawing.Size(256, 20);
			this.txtFile.TabIndex = 8;
			this.txtFile.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
			this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
			this.txtFile.MouseHover += new System.EventHandler(this.OnMouseHover);
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			// 
			// txtParams
			// 
			this.txtParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtParams.Location = new System.Drawing.Point(336, 128);
			this.xpFocusProvider1.SetMargin(this.txtParams, 0);
			this.txtParams.MaxLength = 50;
			this.txtParams.Name = "txtParams";
			this.xpFocusProvider1.SetShowFocus(this.txtParams, true);
			this.txtParams.Size = new System.Drawing.Size(244, 20);
			this.txtParams.TabIndex = 9;
			this.txtParams.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.txtParams.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// xpbtnSearchFile
			// 
			this.xpbtnSearchFile.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.xpbtnSearchFile.BtnShape = Evrefen.Controls.emunType.BtnShape.Rectangle;
			this.xpbtnSearchFile.BtnStyle = Evrefen.Controls.emunType.XPStyle.Default;
			this.xpbtnSearchFile.Image = ((System.Drawing.Image)(resources.GetObject("xpbtnSearchFile.Image")));
			this.xpbtnSearchFile.Location = new System.Drawing.Point(280, 126);
			this.xpbtnSearchFile.Name = "xpbtnSearchFile";
			this.xpbtnSearchFile.Size = new System.Drawing.Size(24, 23);
			this.xpbtnSearchFile.TabIndex = 16;
			this.xpbtnSearchFile.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.xpbtnSearchFile.Click += new System.EventHandler(this.xpbtnSearchFile_Click);
			this.xpbtnSearchFile.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(505, 168);
			this.xpFocusProvider1.SetMargin(this.btnSave, 0);
			this.btnSave.Name = "btnSave";
			this.xpFocusProvider1.SetShowFocus(this.btnSave, true);
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "Save";
			this.btnSave.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnSave.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoWinMenu
			// 
			this.rdoWinMenu.Checked = true;
			this.rdoWinMenu.Location = new System.Drawing.Point(8, 16);
			this.xpFocusProvider1.SetMargin(this.rdoWinMenu, 0);
			this.rdoWinMenu.Name = "rdoWinMenu";
			this.xpFocusProvider1.SetShowFocus(this.rdoWinMenu, true);
			this.rdoWinMenu.Size = new System.Drawing.Size(128, 16);
			this.rdoWinMenu.TabIndex = 1;
			this.rdoWinMenu.TabStop = true;
			this.rdoWinMenu.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoWinMenu.Click += new System.EventHandler(this.rdoWinMenu_Click);
			this.rdoWinMenu.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoRegistry
			// 
			this.rdoRegistry.Location = new System.Drawing.Point(136, 16);
			this.xpFocusProvider1.SetMargin(this.rdoRegistry, 0);
			this.rdoRegistry.Name = "rdoRegistry";
			this.xpFocusProvider1.SetShowFocus(this.rdoRegistry, true);
			this.rdoRegistry.Size = new System.Drawing.Size(120, 16);
			this.rdoRegistry.TabIndex = 2;
			this.rdoRegistry.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoRegistry.Click += new System.EventHandler(this.rdoWinMenu_Click);
			this.rdoRegistry.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoAllUser
			// 
			this.rdoAllUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rdoAllUser.Location = new System.Drawing.Point(136, 16);
			this.xpFocusProvider1.SetMargin(this.rdoAllUser, 0);
			this.rdoAllUser.Name = "rdoAllUser";
			this.xpFocusProvider1.SetShowFocus(this.rdoAllUser, true);
			this.rdoAllUser.Size = new System.Drawing.Size(140, 16);
			this.rdoAllUser.TabIndex = 4;
			this.rdoAllUser.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoAllUser.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoCurrentUser
			// 
			this.rdoCurrentUser.Checked = true;
			this.rdoCurrentUser.Location = new System.Drawing.Point(8, 16);
			this.xpFocusProvider1.SetMargin(this.rdoCurrentUser, 0);
			this.rdoCurrentUser.Name = "rdoCurrentUser";
			this.xpFocusProvider1.SetShowFocus(this.rdoCurrentUser, true);
			this.rdoCurrentUser.Size = new System.Drawing.Size(120, 16);
			this.rdoCurrentUser.TabIndex = 3;
			this.rdoCurrentUser.TabStop = true;
			this.rdoCurrentUser.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoCurrentUser.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoPermanent
			// 
			this.rdoPermanent.Checked = true;
			this.rdoPermanent.Location = new System.Drawing.Point(8, 16);
			this.xpFocusProvider1.SetMargin(this.rdoPermanent, 0);
			this.rdoPermanent.Name = "rdoPermanent";
			this.xpFocusProvider1.SetShowFocus(this.rdoPermanent, true);
			this.rdoPermanent.Size = new System.Drawing.Size(128, 16);
			this.rdoPermanent.TabIndex = 5;
			this.rdoPermanent.TabStop = true;
			this.rdoPermanent.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoPermanent.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// rdoNextStart
			// 
			this.rdoNextStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rdoNextStart.Location = new System.Drawing.Point(136, 16);
			this.xpFocusProvider1.SetMargin(this.rdoNextStart, 0);
			this.rdoNextStart.Name = "rdoNextStart";
			this.xpFocusProvider1.SetShowFocus(this.rdoNextStart, true);
			this.rdoNextStart.Size = new System.Drawing.Size(140, 16);
			this.rdoNextStart.TabIndex = 6;
			this.rdoNextStart.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.rdoNextStart.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// txtIconfile
			// 
			this.txtIconfile.AllowDrop = true;
			this.txtIconfile.Location = new System.Drawing.Point(24, 168);
			this.xpFocusProvider1.SetMargin(this.txtIconfile, 0);
			this.txtIconfile.Name = "txtIconfile";
			this.xpFocusProvider1.SetShowFocus(this.txtIconfile, true);
			this.txtIconfile.Size = new System.Drawing.Size(256, 20);
			this.txtIconfile.TabIndex = 18;
			this.txtIconfile.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.txtIconfile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtIconfile_DragDrop);
			this.txtIconfile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
			this.txtIconfile.MouseHover += new System.EventHandler(this.OnMouseHover);
			this.txtIconfile.TextChanged += new System.EventHandler(this.txtIconfile_TextChanged);
			// 
			// xpbtnIconfile
			// 
			this.xpbtnIconfile.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.xpbtnIconfile.BtnShape = Evrefen.Controls.emunType.BtnShape.Rectangle;
			this.xpbtnIconfile.BtnStyle = Evrefen.Controls.emunType.XPStyle.Default;
			this.xpbtnIconfile.Image = ((System.Drawing.Image)(resources.GetObject("xpbtnIconfile.Image")));
			this.xpbtnIconfile.Location = new System.Drawing.Point(280, 165);
			this.xpbtnIconfile.Name = "xpbtnIconfile";
			this.xpbtnIconfile.Size = new System.Drawing.Size(24, 23);
			this.xpbtnIconfile.TabIndex = 19;
			this.xpbtnIconfile.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.xpbtnIconfile.Click += new System.EventHandler(this.xpbtnIconfile_Click);
			this.xpbtnIconfile.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(420, 168);
			this.xpFocusProvider1.SetMargin(this.btnCancel, 0);
			this.btnCancel.Name = "btnCancel";
			this.xpFocusProvider1.SetShowFocus(this.btnCancel, true);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.MouseHover += new System.EventHandler(this.OnMouseHover);
			// 
			// menuBar1
			// 
			this.menuBar1.AllowMerge = true;
			this.menuBar1.BackColor = System.Drawing.Color.White;
			this.menuBar1.Guid = new System.Guid("72e289ed-0958-491f-9ed3-57d879baab41");
			this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			  this.mnuEdit,
																			  this.mnuView});
			this.menuBar1.Location = new System.Drawing.Point(0, 0);
			this.menuBar1.Name = "menuBar1";
			this.menuBar1.OwnerForm = this;
			this.menuBar1.Size = new System.Drawing.Size(600, 21);
			this.menuBar1.TabIndex = 1;
			this.menuBar1.Text = "Menüleiste";
			this.menuBar1.Visible = false;
			// 
			// mnuEdit
			// 
			this.mnuEdit.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			 this.mnuEditAdd,
																			 this.mnuEditEntry,
																			 this.mnuEditDelete,
																			 this.mnuEditSelectAll,
																			 this.mnuEditDeselectAll,
																			 this.mnuRefresh});
			this.mnuEdit.MergeAction = TD.SandBar.ItemMergeAction.Append;
			this.mnuEdit.MergeIndex = 1;
			this.mnuEdit.Text = "&Bearbeiten";
			// 
			// mnuEditAdd
			// 
			this.mnuEditAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditAdd.Icon")));
			this.mnuEditAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mnuEditAdd.Text = "New";
			this.mnuEditAdd.Activate += new System.EventHandler(this.mnuEditAdd_Activate);
			// 
			// mnuEditEntry
			// 
			this.mnuEditEntry.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditEntry.Icon")));
			this.mnuEditEntry.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.mnuEditEntry.Text = "change";
			this.mnuEditEntry.Activate += new System.EventHandler(this.lvwAutorun_DoubleClick);
			// 
			// mnuEditDelete
			// 
			this.mnuEditDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditDelete.Icon")));
			this.mnuEditDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.mnuEditDelete.Text = "Del";
			this.mnuEditDelete.Activate += new System.EventHandler(this.mnuEditDelete_Activate);
			// 
			// mnuEditSelectAll
			// 
			this.mnuEditSelectAll.BeginGroup = true;
			this.mnuEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuEditSelectAll.Text = "Select";
			this.mnuEditSelectAll.Activate += new System.EventHandler(this.mnuEditSelectAll_Activate);
			// 
			// mnuEditDeselectAll
			// 
			this.mnuEditDeselectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.mnuEditDeselectAll.Text = "Deselect";
			this.mnuEditDeselectAll.Activate += new System.EventHandler(this.mnuEditDeselectAll_Activate);
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.BeginGroup = true;
			this.mnuRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuRefresh.Icon")));
			this.mnuRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuRefresh.Text = "Aktualisieren";
			this.mnuRefresh.Activate += new System.EventHandler(this.FormAutorun_Load);
			// 
			// mnuView
			// 
			this.mnuView.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			 this.mnuNavigateUp,
																			 this.mnuNavigateDown});
			this.mnuView.MergeAction = TD.SandBar.ItemMergeAction.Remove;
			this.mnuView.MergeIndex = 2;
			this.mnuView.Text = "&Ansicht";
			// 
			// mnuNavigateUp
			// 
			this.mnuNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuNavigateUp.Icon")));
			this.mnuNavigateUp.Text = "Kat auf";
			this.mnuNavigateUp.Activate += new System.EventHandler(this.mnuNavigateUp_Activate);
			// 
			// mnuNavigateDown
			// 
			this.mnuNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuNavigateDown.Icon")));
			this.mnuNavigateDown.Text = "Kat ab";
			this.mnuNavigateDown.Activate += new System.EventHandler(this.mnuNavigateDown_Activate);
			// 
			// lvwAutorun
			// 
			this.lvwAutorun.AllowColumnReorder = true;
			this.lvwAutorun.AllowDrop = true;
			this.lvwAutorun.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.headDescription,
																						 this.headFile,
																						 this.headParams,
																						 this.headSection,
																						 this.headIcon,
																						 this.headIndex});
			this.lvwAutorun.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwAutorun.FullRowSelect = true;
			this.lvwAutorun.LargeImageList = this._largeImageList;
			this.lvwAutorun.Location = new System.Drawing.Point(0, 19);
			this.lvwAutorun.Name = "lvwAutorun";
			this.menuBar1.SetSandBarMenu(this.lvwAutorun, this.mnuEdit);
			this.lvwAutorun.Size = new System.Drawing.Size(588, 171);
			this.lvwAutorun.SmallImageList = this._smallImageList;
			this.lvwAutorun.TabIndex = 2;
			this.lvwAutorun.UseCompatibleStateImageBehavior = false;
			this.lvwAutorun.View = System.Windows.Forms.View.Details;
			this.lvwAutorun.DoubleClick += new System.EventHandler(this.lvwAutorun_DoubleClick);
			this.lvwAutorun.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvwAutorun_ItemMouseHover);
			this.lvwAutorun.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwAutorun_ColumnClick);
			this.lvwAutorun.Click += new System.EventHandler(this.lvwAutorun_Click);
			// 
			// headDescription
			// 
			this.headDescription.Width = 140;
			// 
			// headFile
			// 
			this.headFile.Width = 140;
			// 
			// headParams
			// 
			this.headParams.Width = 90;
			// 
			// headSection
			// 
			this.headSection.Width = 120;
			// 
			// headIndex
			// 
			this.headIndex.Text = "";
			this.headIndex.Width = 0;
			// 
			// _largeImageList
			// 
			this._largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._largeImageList.ImageSize = new System.Drawing.Size(32, 32);
			this._largeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _smallImageList
			// 
			this._smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._smallImageList.ImageSize = new System.Drawing.Size(16, 16);
			this._smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar1
			// 
			this.toolBar1.AllowMerge = true;
			this.toolBar1.BackColor = System.Drawing.Color.White;
			this.toolBar1.Guid = new System.Guid("e76739c1-96da-40c0-9bf8-61c20c04f3b9");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			  this.btnNavigateDown,
																			  this.btnNavigateUp,
																			  this.btnAdd,
																			  this.btnEditEntry,
																			  this.btnDelete,
																			  this.btnRefresh,
																			  this.dropDownMenuItemViews});
			this.toolBar1.Location = new System.Drawing.Point(0, 21);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(600, 24);
			this.toolBar1.TabIndex = 70;
			this.toolBar1.Text = "Symbolleiste";
			this.toolBar1.Visible = false;
			// 
			// btnNavigateDown
			// 
			this.btnNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateDown.Icon")));
			this.btnNavigateDown.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnNavigateDown.MergeIndex = 0;
			this.btnNavigateDown.Text = "Ab";
			this.btnNavigateDown.Activate += new System.EventHandler(this.mnuNavigateDown_Activate);
			// 
			// btnNavigateUp
			// 
			this.btnNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateUp.Icon")));
			this.btnNavigateUp.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnNavigateUp.MergeIndex = 0;
			this.btnNavigateUp.Text = "Auf";
			this.btnNavigateUp.Activate += new System.EventHandler(this.mnuNavigateUp_Activate);
			// 
			// btnAdd
			// 
			this.btnAdd.BeginGroup = true;
			this.btnAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("btnAdd.Icon")));
			this.btnAdd.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnAdd.MergeIndex = 0;
			this.btnAdd.Text = "Neu";
			this.btnAdd.Activate += new System.EventHandler(this.mnuEditAdd_Activate);
			// 
			// btnEditEntry
			// 
			this.btnEditEntry.Icon = ((System.Drawing.Icon)(resources.GetObject("btnEditEntry.Icon")));
			this.btnEditEntry.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnEditEntry.MergeIndex = 0;
			this.btnEditEntry.Text = "change";
			this.btnEditEntry.Activate += new System.EventHandler(this.lvwAutorun_DoubleClick);
			// 
			// btnDelete
			// 
			this.btnDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("btnDelete.Icon")));
			this.btnDelete.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnDelete.MergeIndex = 0;
			this.btnDelete.Text = "Del";
			this.btnDelete.Activate += new System.EventHandler(this.mnuEditDelete_Activate);
			// 
			// btnRefresh
			// 
			this.btnRefresh.BeginGroup = true;
			this.btnRefresh.BuddyMenu = this.mnuRefresh;
			this.btnRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("btnRefresh.Icon")));
			this.btnRefresh.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.btnRefresh.MergeIndex = 0;
			this.btnRefresh.Text = "refresh";
			this.btnRefresh.ToolTipText = "Aktualisieren";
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
			this.dropDownMenuItemViews.MergeAction = TD.SandBar.ItemMergeAction.Insert;
			this.dropDownMenuItemViews.MergeIndex = 0;
			this.dropDownMenuItemViews.Activate += new System.EventHandler(this.dropDownMenuItemViews_Activate);
			// 
			// mnuViewLargeIcons
			// 
			this.mnuViewLargeIcons.Text = "Gr Symbole";
			this.mnuViewLargeIcons.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
			// 
			// mnuViewSmallIcons
			// 
			this.mnuViewSmallIcons.Text = "Kl. Symbole";
			this.mnuViewSmallIcons.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
			// 
			// mnuViewList
			// 
			this.mnuViewList.Text = "Liste";
			this.mnuViewList.Activate += new System.EventHandler(this.mnuViewList_Activate);
			// 
			// mnuViewDetails
			// 
			this.mnuViewDetails.Text = "Details";
			this.mnuViewDetails.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
			// 
			// headerCtlMainAutorun
			// 
			this.headerCtlMainAutorun.Controls.Add(this.headerDescription);
			this.headerCtlMainAutorun.Controls.Add(this.headerCtlNew);
			this.headerCtlMainAutorun.Controls.Add(this.headerCtlList);
			this.headerCtlMainAutorun.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headerCtlMainAutorun.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.headerCtlMainAutorun.Image = ((System.Drawing.Image)(resources.GetObject("headerCtlMainAutorun.Image")));
			this.headerCtlMainAutorun.Location = new System.Drawing.Point(0, 0);
			this.headerCtlMainAutorun.Name = "headerCtlMainAutorun";
			this.headerCtlMainAutorun.Size = new System.Drawing.Size(600, 534);
			this.headerCtlMainAutorun.TabIndex = 71;
			this.headerCtlMainAutorun.Text = "tt";
			// 
			// headerDescription
			// 
			this.headerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerDescription.Controls.Add(this.lblDescription);
			this.headerDescription.Controls.Add(this.xpDivider1);
			this.headerDescription.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerDescription.HeaderStyle = TD.Eyefinder.HeaderStyle.Raised;
			this.headerDescription.Location = new System.Drawing.Point(8, 32);
			this.headerDescription.Name = "headerDescription";
			this.headerDescription.Size = new System.Drawing.Size(588, 72);
			this.headerDescription.TabIndex = 2;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(32, 24);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(564, 48);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "label1";
			// 
			// xpDivider1
			// 
			this.xpDivider1.Location = new System.Drawing.Point(8, 24);
			this.xpDivider1.Name = "xpDivider1";
			this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
			this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.xpDivider1.Size = new System.Drawing.Size(8, 48);
			this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.xpDivider1.TabIndex = 0;
			// 
			// headerCtlNew
			// 
			this.headerCtlNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerCtlNew.Controls.Add(this.picBoxIcon);
			this.headerCtlNew.Controls.Add(this.btnCancel);
			this.headerCtlNew.Controls.Add(this.xpbtnIconfile);
			this.headerCtlNew.Controls.Add(this.txtIconfile);
			this.headerCtlNew.Controls.Add(this.lblIconfile);
			this.headerCtlNew.Controls.Add(this.grpStartMod);
			this.headerCtlNew.Controls.Add(this.grpUsers);
			this.headerCtlNew.Controls.Add(this.grpSection);
			this.headerCtlNew.Controls.Add(this.xpbtnSearchFile);
			this.headerCtlNew.Controls.Add(this.btnSave);
			this.headerCtlNew.Controls.Add(this.txtParams);
			this.headerCtlNew.Controls.Add(this.lblParams);
			this.headerCtlNew.Controls.Add(this.txtFile);
			this.headerCtlNew.Controls.Add(this.lblFile);
			this.headerCtlNew.Controls.Add(this.txtDescription);
			this.headerCtlNew.Controls.Add(this.lblDescript);
			this.headerCtlNew.Controls.Add(this.txtIndex);
			this.headerCtlNew.Controls.Add(this.xpDivider2);
			this.headerCtlNew.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerCtlNew.HeaderStyle = TD.Eyefinder.HeaderStyle.Raised;
			this.headerCtlNew.Location = new System.Drawing.Point(8, 318);
			this.headerCtlNew.Name = "headerCtlNew";
			this.headerCtlNew.Size = new System.Drawing.Size(588, 200);
			this.headerCtlNew.TabIndex = 1;
			this.headerCtlNew.Text = "headMain";
			// 
			// picBoxIcon
			// 
			this.picBoxIcon.Location = new System.Drawing.Point(24, 76);
			this.picBoxIcon.Name = "picBoxIcon";
			this.picBoxIcon.Size = new System.Drawing.Size(32, 32);
			this.picBoxIcon.TabIndex = 21;
			this.picBoxIcon.TabStop = false;
			// 
			// lblIconfile
			// 
			this.lblIconfile.AutoSize = true;
			this.lblIconfile.Location = new System.Drawing.Point(24, 152);
			this.lblIconfile.Name = "lblIconfile";
			this.lblIconfile.Size = new System.Drawing.Size(35, 13);
			this.lblIconfile.TabIndex = 17;
			this.lblIconfile.Text = "label1";
			// 
			// grpStartMod
			// 
			this.grpStartMod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpStartMod.Controls.Add(this.rdoNextStart);
			this.grpStartMod.Controls.Add(this.rdoPermanent);
			this.grpStartMod.Location = new System.Drawing.Point(296, 72);
			this.grpStartMod.Name = "grpStartMod";
			this.grpStartMod.Size = new System.Drawing.Size(284, 40);
			this.grpStartMod.TabIndex = 15;
			this.grpStartMod.TabStop = false;
			// 
			// grpUsers
			// 
			this.grpUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpUsers.Controls.Add(this.rdoCurrentUser);
			this.grpUsers.Controls.Add(this.rdoAllUser);
			this.grpUsers.Location = new System.Drawing.Point(296, 24);
			this.grpUsers.Name = "grpUsers";
			this.grpUsers.Size = new System.Drawing.Size(284, 40);
			this.grpUsers.TabIndex = 14;
			this.grpUsers.TabStop = false;
			// 
			// grpSection
			// 
			this.grpSection.Controls.Add(this.rdoWinMenu);
			this.grpSection.Controls.Add(this.rdoRegistry);
			this.grpSection.Location = new System.Drawing.Point(24, 24);
			this.grpSection.Name = "grpSection";
			this.grpSection.Size = new System.Drawing.Size(264, 40);
			this.grpSection.TabIndex = 13;
			this.grpSection.TabStop = false;
			// 
			// lblParams
			// 
			this.lblParams.AutoSize = true;
			this.lblParams.Location = new System.Drawing.Point(336, 112);
			this.lblParams.Name = "lblParams";
			this.lblParams.Size = new System.Drawing.Size(42, 13);
			this.lblParams.TabIndex = 4;
			this.lblParams.Text = "Params";
			// 
			// lblFile
			// 
			this.lblFile.AutoSize = true;
			this.lblFile.Location = new System.Drawing.Point(24, 112);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(23, 13);
			this.lblFile.TabIndex = 2;
			this.lblFile.Text = "File";
			// 
			// lblDescript
			// 
			this.lblDescript.AutoSize = true;
			this.lblDescript.Location = new System.Drawing.Point(64, 72);
			this.lblDescript.Name = "lblDescript";
			this.lblDescript.Size = new System.Drawing.Size(46, 13);
			this.lblDescript.TabIndex = 0;
			this.lblDescript.Text = "Descript";
			// 
			// txtIndex
			// 
			this.txtIndex.Location = new System.Drawing.Point(336, 168);
			this.txtIndex.Name = "txtIndex";
			this.txtIndex.Size = new System.Drawing.Size(24, 20);
			this.txtIndex.TabIndex = 2;
			this.txtIndex.Visible = false;
			// 
			// xpDivider2
			// 
			this.xpDivider2.Location = new System.Drawing.Point(8, 24);
			this.xpDivider2.Name = "xpDivider2";
			this.xpDivider2.PointSize = new System.Drawing.Size(3, 3);
			this.xpDivider2.ShadowSize = new System.Drawing.Size(5, 5);
			this.xpDivider2.Size = new System.Drawing.Size(8, 168);
			this.xpDivider2.SpacingSize = new System.Drawing.Size(2, 2);
			this.xpDivider2.TabIndex = 0;
			// 
			// headerCtlList
			// 
			this.headerCtlList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerCtlList.Controls.Add(this.progressFileList);
			this.headerCtlList.Controls.Add(this.lvwAutorun);
			this.headerCtlList.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerCtlList.HeaderStyle = TD.Eyefinder.HeaderStyle.Raised;
			this.headerCtlList.Location = new System.Drawing.Point(8, 120);
			this.headerCtlList.Name = "headerCtlList";
			this.headerCtlList.Size = new System.Drawing.Size(588, 190);
			this.headerCtlList.TabIndex = 0;
			this.headerCtlList.Text = "headMain";
			// 
			// progressFileList
			// 
			this.progressFileList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressFileList.Location = new System.Drawing.Point(0, 180);
			this.progressFileList.Name = "progressFileList";
			this.progressFileList.Size = new System.Drawing.Size(588, 10);
			this.progressFileList.TabIndex = 1;
			this.progressFileList.Visible = false;
			// 
			// xpBalloonTip1
			// 
			this.xpBalloonTip1.Enabled = true;
			// 
			// tmrReadSettings
			// 
			this.tmrReadSettings.Interval = 50;
			this.tmrReadSettings.Tick += new System.EventHandler(this.tmrReadSettings_Tick);
			// 
			// FormAutorun
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(600, 534);
			this.Controls.Add(this.headerCtlMainAutorun);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.menuBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormAutorun";
			this.Tag = "Windows Autostart";
			this.Text = XMLSECTION;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.FormAutorun_Activated);
			this.Load += new System.EventHandler(this.FormAutorun_Load);
			this.headerCtlMainAutorun.ResumeLayout(false);
			this.headerDescription.ResumeLayout(false);
			this.headerCtlNew.ResumeLayout(false);
			this.headerCtlNew.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picBoxIcon)).EndInit();
			this.grpStartMod.ResumeLayout(false);
			this.grpUsers.ResumeLayout(false);
			this.grpSection.ResumeLayout(false);
			this.headerCtlList.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion WINDOWS FORM DESIGNER GENERIERTER CODE

		#region METHODS
		/// <summary>
		/// The XP flag is set when the major version is 5 and the minor version is above 0. It
		/// turns list grouping on in FillListView.
		/// </summary>
		private void MyInitializeComponent()
		{
			GetWindowsVersion _winver = null;
			View _view = View.Details;
			try
			{
				_winver = new GetWindowsVersion();
				if(_winver.WindowsVersionShort.Major == 5 && _winver.WindowsVersionShort.Minor > 0)
				{
					_isWinXP = true;
				}
				else
				{
					_isWinXP = false;
				}
				SetCultureText();
				_view = (View)Settings.Settings.GetValue(XMLSECTION, "Listview", (int)View.Details);
				if(_view == View.Details)
				{
					mnuViewDetails_Activate(null, EventArgs.Empty);
				}
				else if(_view == View.LargeIcon)
				{
					mnuViewLargeIcons_Activate(null, EventArgs.Empty);
				}
				else if(_view == View.List)
				{
					mnuViewList_Activate(null, EventArgs.Empty);
				}
				else if(_view == View.SmallIcon)
				{
					mnuViewSmallIcons_Activate(null, EventArgs.Empty);
				}
				else
				{
					mnuViewDetails_Activate(null, EventArgs.Empty);
				}

				_columnsorter = new ListViewColumnSorter();
				lvwAutorun.ListViewItemSorter = _columnsorter;
				_iconListManager = new IconListManager(_smallImageList,_largeImageList);
				EnableEditControls(false);
				SetControlEnabled(_plugin.Licensed);
				if(_setdefaultnavigate != null)
				{
					_setdefaultnavigate(null, new NavigateEventArgs(true));
				}
			}
			catch(Exception ex)
			{
				_logger.Info("MyInitializeComponent", ex);
			}
			finally
			{
				_winver = null;
			}
		}
		/// <summary>
		/// Clicking the main part of the views button opens its drop-down, so the view list appears
		/// without using the arrow.
		/// </summary>
		private void dropDownMenuItemViews_Activate(object sender, System.EventArgs e)
		{
			dropDownMenuItemViews.Show();	
		}
		
		private void xpbtnSearchFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Set before the dialog opens, so that assigning the chosen path to txtFile fires
				// txtFile_TextChanged and loads the icon preview.
				_newentry = true;

				openFileDialog1.DefaultExt=".exe";
				openFileDialog1.Filter = Language.GetString(10035);
				openFileDialog1.Title = Language.GetString(10034);
				// With an empty file field the dialog starts in the user's Personal folder with no
				// preset name.
				if (txtFile.Text.Length==0 )
				{
					openFileDialog1.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					openFileDialog1.FileName=null;
				}
				else
				{
					// The current file path is used as both the folder and the file name, so the
					// dialog opens next to the chosen program.
					openFileDialog1.InitialDirectory=txtFile.Text;
					openFileDialog1.FileName=txtFile.Text;
				}
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The assignment raises txtFile_TextChanged, which loads the preview from the
					// new file because _newentry is now true.
					txtFile.Text = openFileDialog1.FileName;
					// The icon field is filled only when empty, so an icon file chosen earlier is
					// kept when the program file changes.
					if(txtIconfile.Text == null || txtIconfile.Text.Length == 0)
					{
						txtIconfile.Text = openFileDialog1.FileName;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("xpbtnSearchFile_Click", ex);
			}
		}
		private void xpbtnIconfile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Shares openFileDialog1 with the program file search, so DefaultExt, Filter and
				// Title are set again on every call.
				openFileDialog1.DefaultExt=".ico";
				openFileDialog1.Filter = Language.GetString(10067);
				openFileDialog1.Title = Language.GetString(10034);
				// The icon dialog starts from the program file, not from the current icon file.
				if (txtFile.Text.Length==0 )
				{
					openFileDialog1.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					openFileDialog1.FileName=null;
				}
				else
				{
					openFileDialog1.InitialDirectory=txtFile.Text;
					openFileDialog1.FileName=txtFile.Text;
				}
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// _newentry is not set here, so the preview updates from this assignment only
					// if a file search or double-click has already set it.
					txtIconfile.Text = openFileDialog1.FileName;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("xpbtnIconfile_Click", ex);
			}
		}
		#region MENUS

		/// <summary>
		/// Each of the four view handlers sets the view, saves it as an int under "Listview" and
		/// checks only its own menu item. MyInitializeComponent and ListviewView reuse these
		/// handlers, passing a null sender.
		/// </summary>
		private void mnuViewLargeIcons_Activate(object sender, System.EventArgs e)
		{
			lvwAutorun.View = View.LargeIcon;
			Settings.Settings.SetValue(XMLSECTION, "Listview", (int)lvwAutorun.View);
			mnuViewLargeIcons.Checked = true;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = false;
		}
		
		private void mnuViewSmallIcons_Activate(object sender, System.EventArgs e)
		{
			lvwAutorun.View = View.SmallIcon;
			Settings.Settings.SetValue(XMLSECTION, "Listview", (int)lvwAutorun.View);
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = true;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = false;
		}
		
		private void mnuViewList_Activate(object sender, System.EventArgs e)
		{
			lvwAutorun.View = View.List;
			Settings.Settings.SetValue(XMLSECTION, "Listview", (int)lvwAutorun.View);
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = true;
			mnuViewDetails.Checked = false;
		}
		
		private void mnuViewDetails_Activate(object sender, System.EventArgs e)
		{
			lvwAutorun.View = View.Details;
			Settings.Settings.SetValue(XMLSECTION, "Listview", (int)lvwAutorun.View);
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = true;
		}

		private void mnuEditDelete_Activate(object sender, System.EventArgs e)
		{
			AutostartSettingsCollection ASCol = null;
			try
			{
				// This return and the later "No" return both leave through the finally block, so
				// even an empty selection or a declined confirmation reloads the list.
				if(lvwAutorun.SelectedItems.Count == 0)
				{
					return;
				}
				// Only the first selected item is checked for the all-users section. A
				// multi-selection that mixes sections passes when the first item belongs to the
				// current user.
				if(!UserRightsOK && lvwAutorun.SelectedItems[0].SubItems[3].Text.IndexOf(Language.GetString(10047)) != -1)
				{
					MessageBox.Show(Language.GetString(10060), Language.GetString(10061),
									MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// The question box defaults to its second button, No, so pressing Enter by
				// accident does not delete anything.
				if(MessageBox.Show(Language.GetString(10043), Language.GetString(10042),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
					DialogResult.No)
					return;
				this.Cursor = Cursors.WaitCursor;
				_logger.PermanentLog("Löschen wurde gewählt");
				// New collection built only from the selected entries; the backend receives this
				// subset, not the whole list.
				ASCol = new AutostartSettingsCollection();
				
				foreach(ListViewItem lvi in lvwAutorun.SelectedItems)
				{
					_logger.PermanentLog("löschen von=" + lvi.Text + " in Bereich=" + lvi.SubItems[3].Text);
					// The selected items are mapped back to the collection through the hidden
					// index column, so the index must still match the collection that was current
					// when the list was filled.
					ASCol.Add(_autosetcol[Convert.ToInt32(lvi.SubItems[5].Text)]);
				}
				// Count is never negative, so this branch always runs, even for an empty
				// collection.
				if(ASCol.Count > -1)
				{
					// A single backend call deletes the whole subset and reports success or
					// failure once, not per entry.
					if(oAutorunElement.Delete(ASCol))
					{
						_logger.PermanentLog(Language.GetString(10038));
						MessageBox.Show(Language.GetString(10038), Language.GetString(10039), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						foreach(AutostartSettings ASS in ASCol)
						{
							// Entries are removed from the local collection only after the backend
							// delete reports success; on failure the list reloads in finally
							// anyway.
							_autosetcol.Remove(ASS);
						}
					}
					else
					{
						_logger.PermanentLog(Language.GetString(10040));
						MessageBox.Show(Language.GetString(10040), Language.GetString(10041), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				// Clears and locks the edit panel before the finally block reloads the list.
				btnCancel_Click(sender, e);
			}
			catch(Exception ex)
			{
				_logger.Error("mnuEditDelete_Activate", ex);
			}
			finally
			{
				// The list is reloaded in finally, so it refreshes after every delete attempt,
				// including cancelled or failed ones.
				FormAutorun_Load(sender, e);
				this.Cursor = Cursors.Default;
			}
		}
		
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			AutostartSettings ASS = null;
			AutostartSettings ASSOld = null;
			bool _fileok = false;
			StringBuilder _section = null;
			Regex rgx = null;
			try
			{
				// Checked before the cursor changes; the return still passes through finally,
				// which resets the cursor.
				if(!UserRightsOK && rdoAllUser.Checked)
				{
					MessageBox.Show(Language.GetString(10060), Language.GetString(10061),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				// Descriptions with any of these characters are rejected, because the description
				// is also used as the link name.
				rgx = new Regex("[°<;:~`´'?/&%$§\"!|{}\\*]", RegexOptions.IgnoreCase);
				// Success is true if any one listed character appears anywhere in the description.
				if(rgx.Match(txtDescription.Text).Success)
				{
					MessageBox.Show(Language.GetString(10062), Language.GetString(10037),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if(oFileFunctions.FileExists(txtFile.Text))
				{
					_fileok = true;
				}
				else
				{
					// The localized message uses "$" as a placeholder that is replaced with the
					// missing path.
					MessageBox.Show(Language.GetString(10036).Replace("$", txtFile.Text), Language.GetString(10037),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if(txtIconfile.Text != null && txtIconfile.Text != "")
				{
					if(!oFileFunctions.FileExists(txtIconfile.Text))
					{
						MessageBox.Show(Language.GetString(10036).Replace("$", txtIconfile.Text), Language.GetString(10037),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					// An empty icon field defaults to the program file; this happens before the
					// entry is built, so IconPath is never empty on a new entry.
					txtIconfile.Text = txtFile.Text;
				}
				if(_fileok)
				{
					ASS = new AutostartSettings();
					ASS.AppFileName = txtFile.Text;
					ASS.Description = txtDescription.Text;
					// The icon index is always 0, so only the first icon in the icon file is used.
					ASS.IconIndex = 0;
					ASS.IconPath = txtIconfile.Text;
					// The description doubles as the link name, which FillListView shows as the
					// item text.
					ASS.LinkName = txtDescription.Text;
					ASS.StartParameter = txtParams.Text;
					// New and edited entries always get a normal window style.
					ASS.WindowsStyle = ProcessWindowStyle.Normal;
					// The working directory is the part of the path before the last backslash. For
					// example, "C:\Tools\app.exe" gives "C:\Tools". A path with no backslash is
					// used unchanged.
					if(txtFile.Text.LastIndexOf("\\") != -1)
					{
						ASS.WorkingDirectory = txtFile.Text.Substring(0, txtFile.Text.LastIndexOf("\\"));
					}
					else
					{
						ASS.WorkingDirectory = txtFile.Text;
					}
					_section = new StringBuilder();
					if(rdoWinMenu.Checked)
					{
						// Start menu entries need an absolute path, either a drive path with ":\"
						// or a network path with "\\". Registry entries accept any existing file.
						if(txtFile.Text.IndexOf(":\\") == -1 && txtFile.Text.IndexOf("\\\\") == -1)
						{
							// Returning here skips the reload and panel reset at the end, so the
							// entered values stay for correction; only the cursor is reset in
							// finally.
							MessageBox.Show(Language.GetString(10074), Language.GetString(10041), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
						// Example section strings: start menu with the current user gives "<10045>
						// / <10048> / ", and registry with all users and permanent gives "<10046>
						// / <10047> / <10049>", where each number stands for its localized label.
						_section.Append(Language.GetString(10045) + " / ");
					}
					else if(rdoRegistry.Checked)
					{
						_section.Append(Language.GetString(10046) + " / ");
					}
					else
					{
						MessageBox.Show(Language.GetString(10057), Language.GetString(10041), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					if(rdoAllUser.Checked)
					{
						_section.Append(Language.GetString(10047) + " / ");
					}
					else if(rdoCurrentUser.Checked)
					{
						_section.Append(Language.GetString(10048) + " / ");
					}
					else
					{
						MessageBox.Show(Language.GetString(10058), Language.GetString(10041), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// The start mode is added to the section only for registry entries. Start menu
					// sections end after the user part, with a trailing " / ".
					if(rdoRegistry.Checked && rdoPermanent.Checked)
					{
						_section.Append(Language.GetString(10049));
					}
					else if(rdoRegistry.Checked && rdoNextStart.Checked)
					{
						_section.Append(Language.GetString(10050));
					}
					else if(rdoRegistry.Checked)
					{
						MessageBox.Show(Language.GetString(10059), Language.GetString(10041), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// The section text is built from the localized radio labels. Double-click
					// editing and the delete rights check search this text for the same labels, so
					// the language must not change between saving and reading.
					ASS.Section = _section.ToString();
					if(txtIndex.Text != null && txtIndex.Text != "")
					{
						// form is called by EditItem - delete old value from list
						ASSOld = _autosetcol[Convert.ToInt32(txtIndex.Text)];
						// On edit, the old entry is deleted before the new one is added, and this
						// delete's result is not checked.
						oAutorunElement.Delete(ASSOld,
							_plugin.XmlMainSection);
					}
					if(oAutorunElement.Add(ASS))
					{
						MessageBox.Show(Language.GetString(10051) + txtFile.Text + "\n" + Language.GetString(10052), Language.GetString(10039), 
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// Locks the panel after a successful add; the reload and btnCancel_Click
						// below run in either case.
						EnableEditControls(false);
					}
					else
					{
						// When the add fails during an edit, the old entry is added back so the
						// edit does not remove it.
						if(ASSOld != null)
						{
							oAutorunElement.Add(ASSOld);
						}
						MessageBox.Show(Language.GetString(10051) + txtFile.Text + "\n" + Language.GetString(10053), Language.GetString(10041), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				// Save reloads the list and clears the panel even when Add failed, so the user's
				// input is lost.
				FormAutorun_Load(sender, e);
				btnCancel_Click(sender, e);
			}
			catch(Exception ex)
			{
				_logger.Error("btnSave_Click", ex);
			}
			finally
			{
				if(_section != null)
				{
					_section.Remove(0, _section.Length);
					_section = null;
				}
				rgx = null;
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Runs on every click in the list, including the first click of a double-click, which is
		/// how the fields are filled before lvwAutorun_DoubleClick unlocks them.
		/// </summary>
		private void lvwAutorun_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvi = null;
			try
			{
				// Clicking first resets the edit panel, which disables the fields and clears the
				// hidden index, then loads the selected item for viewing only.
				btnCancel_Click(sender, e);
				if(lvwAutorun.SelectedItems == null || lvwAutorun.SelectedItems.Count == 0)
				{
					return;
				}
				// Only the first selected item is shown, whatever the size of the selection.
				lvi = lvwAutorun.SelectedItems[0];
				// _newentry is false after the reset, so these assignments do not load an icon
				// preview; the preview comes from the large image list instead.
				txtDescription.Text = lvi.Text;
				txtFile.Text = lvi.SubItems[1].Text;
				txtParams.Text = lvi.SubItems[2].Text;
				txtIconfile.Text = lvi.SubItems[4].Text;
				txtIndex.Text = lvi.SubItems[5].Text;
				// An item with no image has ImageIndex -1, so the indexer throws and the catch
				// logs it; the text fields are already filled by then.
				picBoxIcon.Image = _largeImageList.Images[lvi.ImageIndex];
			}
			catch(Exception ex)
			{
				_logger.Info("lvwAutorun_Click", ex);
			}
			finally
			{
				lvi = null;
			}
		}
		
		/// <summary>
		/// Shared by double-click, the edit menu item (F2) and the edit button. The text fields and
		/// hidden index are not set here; they keep what lvwAutorun_Click last loaded.
		/// </summary>
		private void lvwAutorun_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if(lvwAutorun.SelectedItems.Count == 0)
				{
					return;
				}
				// Editing an all-users entry without admin rights is refused, the same rule used
				// for delete.
				if(!UserRightsOK && lvwAutorun.SelectedItems[0].SubItems[3].Text.IndexOf(Language.GetString(10047)) != -1)
				{
					MessageBox.Show(Language.GetString(10060), Language.GetString(10061),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				grpUsers.Enabled = true;
				grpSection.Enabled = true;
				// The radio buttons are chosen by searching the section text for the localized
				// labels that btnSave_Click put into it.
				if(lvwAutorun.SelectedItems[0].SubItems[3].Text.IndexOf(Language.GetString(10045)) != -1)
				{
					rdoWinMenu.Checked = true;
					grpStartMod.Enabled = false;
				}
				else
				{
					rdoRegistry.Checked = true;
					grpStartMod.Enabled = true;
				}
				if(lvwAutorun.SelectedItems[0].SubItems[3].Text.IndexOf(Language.GetString(10047)) != -1)
				{
					rdoAllUser.Checked = true;
				}
				else
				{
					rdoCurrentUser.Checked = true;
				}
				// A registry entry is set to permanent only when its section contains the
				// permanent label. Every other case, including start menu entries, selects next
				// start.
				if(lvwAutorun.SelectedItems[0].SubItems[3].Text.IndexOf(Language.GetString(10049)) != -1 && rdoRegistry.Checked)
				{
					rdoPermanent.Checked = true;
				}
				else
				{
					rdoNextStart.Checked = true;
				}
				// Called after the radio buttons are set, because EnableEditControls reads
				// rdoWinMenu.Checked to decide whether the icon field is editable.
				EnableEditControls(true);
				txtDescription.Focus();
				// The flag makes the text-changed handlers refresh the icon preview;
				// btnCancel_Click clears it.
				_newentry = true;
			}
			catch(Exception ex)
			{
				_logger.Info("lvwAutorun_DoubleClick", ex);
			}
		}
		
		/// <summary>
		/// Used for the New command and from txtFile_DragEnter. Clearing the hidden index makes the
		/// next save add an entry instead of replacing one.
		/// </summary>
		private void mnuEditAdd_Activate(object sender, System.EventArgs e)
		{
			grpUsers.Enabled = true;
			grpSection.Enabled = true;
			grpStartMod.Enabled = true;
			txtDescription.Text = null;
			txtFile.Text = null;
			txtIconfile.Text = null;
			txtParams.Text = null;
			txtIndex.Text = null;
			picBoxIcon.Image = null;
			// The radio buttons are not reset here and keep the state EnableEditControls(false)
			// left them in. When rdoWinMenu is unchecked, the icon field stays disabled until the
			// start menu option is clicked.
			EnableEditControls(true);
			rdoWinMenu.Focus();
		}

		private void lvwAutorun_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				// Determine if clicked column is already the column that is being sorted.
				if(e.Column == _columnsorter.SortColumn)
				{
					// Reverse the current sort direction for this column.
					if (_columnsorter.Order == SortOrder.Ascending)
					{
						_columnsorter.Order = SortOrder.Descending;
					}
					else
					{
						_columnsorter.Order = SortOrder.Ascending;
					}
				}
				else
				{
					// Set the column number that is to be sorted; default to ascending.
					_columnsorter.SortColumn = e.Column;
					_columnsorter.Order = SortOrder.Ascending;
				}
				// Perform the sort with these new sort options.
				lvwAutorun.Sort();
			}
			catch(Exception ex)
			{
				_logger.Info("lvwAutorun_ColumnClick", ex);
			}
		}
		
		/// <summary>
		/// Called by the Cancel button and internally after click, delete, save and every
		/// FillListView.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cleared first, so that emptying the text boxes does not trigger icon lookups in the
			// text-changed handlers.
			_newentry = false;
			txtDescription.Text = null;
			txtFile.Text = null;
			txtIconfile.Text = null;
			txtIndex.Text = null;
			txtParams.Text = null;
			picBoxIcon.Image = null;
			EnableEditControls(false);
		}
		
		private void mnuEditSelectAll_Activate(object sender, System.EventArgs e)
		{
			// Selects every item currently in the list, which is only the entries that passed
			// FillListView's filter.
			SelectListviewItems(true);
		}
		
		private void mnuEditDeselectAll_Activate(object sender, System.EventArgs e)
		{
			SelectListviewItems(false);
		}

		private void mnuNavigateUp_Activate(object sender, System.EventArgs e)
		{
			if(_onclicknavigatebutton != null)
			{
				// Passes the original sender on, so handlers see the menu item or button that was
				// used.
				_onclicknavigatebutton(sender, new NavigateEventArgs(true));
			}
		}

		private void mnuNavigateDown_Activate(object sender, System.EventArgs e)
		{
			if(_onclicknavigatebutton != null)
			{
				_onclicknavigatebutton(sender, new NavigateEventArgs(false));
			}
		}
		#endregion MENUS
		
		private void FormAutorun_Activated(object sender, System.EventArgs e)
		{
			// Gives the tree path its "all" default if the form is activated before Load has run.
			if(_treefullpath == null)
			{
				_treefullpath = Language.GetString(10044);
			}
		}
		/// <summary>
		/// Loading is deferred to a 50 ms timer so the form can show first. The reader then reports
		/// back through OnReadingFinish, which calls FillListView.
		/// </summary>
		private void FormAutorun_Load(object sender, System.EventArgs e)
		{
			// Also the refresh path, used by F5, after delete and after save.
			if(_treefullpath == null)
			{
				_treefullpath = Language.GetString(10044);
			}
			// The wait cursor is reset right away, because the reading only starts when the timer
			// fires.
			this.Cursor = Cursors.WaitCursor;
			tmrReadSettings.Enabled = true;
			tmrReadSettings.Start();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Shared by both section radio buttons. Start menu entries get an editable icon file and
		/// no start mode; registry entries get the opposite.
		/// </summary>
		private void rdoWinMenu_Click(object sender, System.EventArgs e)
		{
			if(rdoWinMenu.Checked)
			{
				grpStartMod.Enabled = false;
				txtIconfile.Enabled = true;
				xpbtnIconfile.Enabled = true;
			}
			else
			{
				grpStartMod.Enabled = true;
				txtIconfile.Enabled = false;
				xpbtnIconfile.Enabled = false;
			}
		}
		/// <summary>
		/// Applied from the plugin's Licensed flag during setup. Navigation, view switching and the
		/// Cancel and Save buttons are not changed here.
		/// </summary>
		internal void SetControlEnabled(bool Value)
		{
			this.mnuEditAdd.Enabled = Value;
			this.mnuEditDelete.Enabled = Value;
			this.mnuEditDeselectAll.Enabled = Value;
			this.mnuEditEntry.Enabled = Value;
			this.mnuEditSelectAll.Enabled = Value;

			this.btnDelete.Enabled = Value;
			this.btnAdd.Enabled = Value;
			this.btnEditEntry.Enabled = Value;
			this.btnRefresh.Enabled = Value;
			lvwAutorun.Enabled = Value;
		}
		#region TOOLTIP
		/// <summary>
		/// Hovering a text box shows its tooltip as a balloon and turns off the plain tooltip;
		/// leaving turns it back on and hides the balloon.
		/// </summary>
		private void OnMouseLeave(object sender, System.EventArgs e)
		{
			// Turns the plain tooltip back on after OnMouseHover turned it off for a text box.
			toolTip1.Active = true;
			if(_onstatustext != null)
			{
				_onstatustext(sender, new StringReturnEventArgs(""));
			}
			// Exact type comparison, so a control derived from TextBox does not get balloon
			// handling.
			if(sender.GetType() == typeof(TextBox))
			{
				xpBalloonTip1.Hide(sender as Control);
			}
		}
		
		private void OnMouseHover(object sender, System.EventArgs e)
		{
			if(_onstatustext != null)
			{
				// The status text is the same string the plain tooltip holds for that control, or
				// empty if none was set.
				_onstatustext(sender, 
					new StringReturnEventArgs(toolTip1.GetToolTip(sender as Control)));
			}
			if(sender.GetType() == typeof(TextBox))
			{
				xpBalloonTip1.Show(sender as Control, toolTip1.GetToolTip(sender as Control));
				toolTip1.Active = false;
			}
		}
		#endregion TOOLTIP
		/// <summary>
		/// Unlike the icon handler, this looks at the program file first and only then at the icon
		/// file. It has no catch, so an exception from the icon reader reaches the caller of the
		/// Text setter.
		/// </summary>
		private void txtFile_TextChanged(object sender, System.EventArgs e)
		{
			if(_newentry)
			{
				if(oFileFunctions.FileExists(txtFile.Text))
				{
					picBoxIcon.Image = 
						IconReader.GetFileIcon(txtFile.Text, IconReader.IconSize.Large, false).ToBitmap();
				}
				else if(oFileFunctions.FileExists(txtIconfile.Text))
				{
					picBoxIcon.Image = 
						IconReader.GetFileIcon(txtIconfile.Text, IconReader.IconSize.Large, false).ToBitmap();
				}
				else
				{
					picBoxIcon.Image = null;
				}
			}
		}
		private void txtIconfile_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Looks at the icon file first and then at the program file. Any failure clears
				// the preview instead of propagating.
				if(_newentry)
				{
					if(oFileFunctions.FileExists(txtIconfile.Text))
					{
						picBoxIcon.Image = 
							IconReader.GetFileIcon(txtIconfile.Text, IconReader.IconSize.Large, false).ToBitmap();
					}
					else if(oFileFunctions.FileExists(txtFile.Text))
					{
						picBoxIcon.Image = 
							IconReader.GetFileIcon(txtFile.Text, IconReader.IconSize.Large, false).ToBitmap();
					}
					else
					{
						picBoxIcon.Image = null;
					}
				}
			}
			catch
			{
				picBoxIcon.Image = null;
			}
		}
		private void lvwAutorun_ItemMouseHover(object sender, System.Windows.Forms.ListViewItemMouseHoverEventArgs e)
		{
			StringBuilder _value = null;
			try
			{
				if(e != null && e.Item != null)
				{
					_value = new StringBuilder();
					_value.Append(e.Item.Text);
					_value.Append("\n");
					_value.Append(Language.GetString(10025) + ": ");
					_value.Append(e.Item.SubItems[1].Text);
					_value.Append("\n");
					_value.Append(Language.GetString(10054) + ": ");
					_value.Append(e.Item.SubItems[3].Text);

					toolTip1.SetToolTip(lvwAutorun, _value.ToString());
				}
			}
			catch
			{}
		}

		#region CULTURES
		/// <summary>
		/// Every string comes from Language by number. A failing lookup skips all the assignments
		/// after it, because the single catch covers the whole block.
		/// </summary>
		private void SetCultureText()
		{
			try
			{
				this.Text = Language.GetString(10021);
				toolBar1.Text = Language.GetString(10065);
  				menuBar1.Text = Language.GetString(10066);

				// The three leading spaces match the prefix FillListView uses when it later sets
				// this header to the tree path.
				this.headerCtlMainAutorun.Text = "   " + Language.GetString(10021);
				this.headerCtlList.Text = Language.GetString(10022);
				this.headerCtlNew.Text = Language.GetString(10023);
				this.headerDescription.Text = Language.GetString(10024);

				mnuEdit.Text = Language.GetString(10000);
				mnuEditAdd.Text = Language.GetString(10001);
				mnuEditDelete.Text = Language.GetString(10002);
				mnuEditEntry.Text = Language.GetString(10003);
				mnuEditSelectAll.Text = Language.GetString(10075);
				mnuEditDeselectAll.Text = Language.GetString(10076);
				mnuNavigateDown.Text = Language.GetString(10004);
				mnuNavigateUp.Text = Language.GetString(10005);

				mnuView.Text = Language.GetString(10006);
				mnuViewLargeIcons.Text = Language.GetString(10007);
				mnuViewDetails.Text = Language.GetString(10008);
				mnuViewList.Text = Language.GetString(10009);
				mnuViewSmallIcons.Text = Language.GetString(10010);
				mnuRefresh.Text = Language.GetString(10077);


				btnAdd.Text = Language.GetString(10011);
				btnDelete.Text = Language.GetString(10013);
				btnEditEntry.Text = Language.GetString(10015);
				btnNavigateDown.Text = Language.GetString(10017);
				btnNavigateUp.Text = Language.GetString(10019);
				// The refresh button copies the menu text, so it must be set after
				// mnuRefresh.Text.
				btnRefresh.Text = mnuRefresh.Text;

				headDescription.Text = Language.GetString(10024);
				headFile.Text = Language.GetString(10025);
				headParams.Text = Language.GetString(10026);
				headSection.Text = Language.GetString(10054);
				headIcon.Text = Language.GetString(10071);
				btnSave.Text = Language.GetString(10031);
				btnCancel.Text = Language.GetString(10072);
				xpbtnSearchFile.Text = Language.GetString(10033);
				lblDescription.Text = Language.GetString(10064);
				dropDownMenuItemViews.ToolTipText = Language.GetString(10063);

				lblDescript.Text = Language.GetString(10024);
				lblFile.Text = Language.GetString(10025);
				lblParams.Text = Language.GetString(10026);
				lblIconfile.Text = Language.GetString(10070);

				btnAdd.ToolTipText = Language.GetString(10012);
				btnDelete.ToolTipText = Language.GetString(10014);
				btnEditEntry.ToolTipText = Language.GetString(10016);
				btnNavigateDown.ToolTipText = Language.GetString(10018);
				btnNavigateUp.ToolTipText = Language.GetString(10020);
				toolTip1.SetToolTip(this.lvwAutorun, Language.GetString(10027));
				toolTip1.SetToolTip(this.btnSave, Language.GetString(10032));
				toolTip1.SetToolTip(this.btnCancel, Language.GetString(10073));
				toolTip1.SetToolTip(this.xpbtnSearchFile, Language.GetString(10034));
				toolTip1.SetToolTip(this.txtDescription, Language.GetString(10028));
				toolTip1.SetToolTip(this.txtFile, Language.GetString(10029));
				toolTip1.SetToolTip(this.txtParams, Language.GetString(10030));
				toolTip1.SetToolTip(this.txtIconfile, Language.GetString(10068));
				toolTip1.SetToolTip(this.xpbtnIconfile, Language.GetString(10069));


				// These labels are also the text that btnSave_Click writes into section strings
				// and that the edit and delete checks search for.
				rdoWinMenu.Text = Language.GetString(10045);
				rdoRegistry.Text = Language.GetString(10046);
				rdoAllUser.Text = Language.GetString(10047);
				rdoCurrentUser.Text = Language.GetString(10048);
				rdoPermanent.Text = Language.GetString(10049);
				rdoNextStart.Text = Language.GetString(10050);

				grpSection.Text = Language.GetString(10054);
				grpStartMod.Text = Language.GetString(10056);
				grpUsers.Text = Language.GetString(10055);

				toolTip1.SetToolTip(rdoWinMenu, Language.GetString(10045));
				toolTip1.SetToolTip(rdoRegistry, Language.GetString(10046));
				
				toolTip1.SetToolTip(rdoAllUser, Language.GetString(10047));
				toolTip1.SetToolTip(rdoCurrentUser, Language.GetString(10048));
				
				toolTip1.SetToolTip(rdoPermanent, Language.GetString(10049));
				toolTip1.SetToolTip(rdoNextStart, Language.GetString(10050));


			}
			catch
			{
			}
		}
		#endregion CULTURES
		/// <summary>
		/// Nothing is touched once disposing has begun. Disabling also clears the hidden index and
		/// unchecks the radio buttons, which is how a save decides between new and edit.
		/// </summary>
		private void EnableEditControls(bool Value)
		{
			// Also stops the rights check and radio button changes from running during teardown.
			if(_disposing)
				return;

			if(!Value)
			{
				// Besides clearing the hidden index, unlocking alone does not re-check any radio
				// button; only this disabling branch unchecks them.
				txtIndex.Text = null;
				grpUsers.Enabled = Value;
				grpStartMod.Enabled = Value;
				grpSection.Enabled = Value;
				rdoCurrentUser.Checked = Value;
				rdoPermanent.Checked = Value;
				rdoWinMenu.Checked = Value;
			}
			txtDescription.Enabled = Value;
			txtFile.Enabled = Value;
			txtParams.Enabled = Value;
			btnSave.Enabled = Value;
			btnCancel.Enabled = Value;
			xpbtnSearchFile.Enabled = Value;
			// The icon file can be edited only for start menu entries; registry entries keep it
			// disabled whatever the value.
			if(rdoWinMenu.Checked)
			{
				xpbtnIconfile.Enabled = Value;
				txtIconfile.Enabled = Value;
			}
			else
			{
				xpbtnIconfile.Enabled = false;
				txtIconfile.Enabled = false;
			}
			// All-users targets need admin rights and are enabled only when HasAdminRights reports
			// them.
			if(UserRightsOK)
			{
				rdoAllUser.Enabled = true;	
			}
			else
			{
				rdoAllUser.Enabled = false;	
			}
		}
		/// <summary>
		/// Handler for OnReadingFinish. It records the event text as the tree path and refills from
		/// the collection field _autosetcol.
		/// </summary>
		internal void FillListView(object sender, StringReturnEventArgs e)
		{
			this._treefullpath = e.Text;
			FillListView(_autosetcol);
		}
		/// <summary>
		/// Delegate used to marshal the collection overload onto the UI thread with Invoke.
		/// </summary>
		private delegate void FillListViewDelegate(AutostartSettingsCollection ASCol);
		private void FillListView(AutostartSettingsCollection ASCol)
		{
			ListViewItem lvi = null;
			// Starts at 1, so the bar reads 1 for the first entry and Count for the last.
			int counter = 1;
			int imageindex = -1;
			bool invoked = false;
			try
			{
				_logger.Info("FillListView ->");
				if(this.InvokeRequired)
				{
					// FillListView can be raised from a reader thread through OnReadingFinish, so
					// a call off the UI thread is marshalled back with Invoke and the rest runs
					// only on the UI thread.
					invoked = true;
					// Invoke is synchronous, so the inner call fills the list and runs its own
					// finally block. The invoked flag keeps this outer finally from repeating that
					// cleanup.
					this.Invoke(new FormAutorun.FillListViewDelegate(FillListView), new object[]{ASCol});
				}
				else
				{
					this.Cursor = Cursors.WaitCursor;
					_autosetcol = ASCol;
					lvwAutorun.ShowGroups = _isWinXP;
					// Lets pending UI messages run so the cursor change can show before the list
					// is rebuilt.
					Application.DoEvents();
					this.headerCtlMainAutorun.Text = "   " + this._treefullpath;
					// Skip filling once the form is disposing; the finally block still ends the
					// update and resets the edit panel, and EndUpdate failures are swallowed
					// there.
					if(this._disposing || lvwAutorun == null || lvwAutorun.Items == null)
					{
						return;
					}
					lvwAutorun.BeginUpdate();
					// Items are cleared but groups are not; GetListViewGroupIndex reuses any group
					// whose header already matches a section.
					lvwAutorun.Items.Clear();
					progressFileList.Visible = true;
					progressFileList.Value = 0;
					// The progress bar maximum is the full collection count, not the filtered
					// count, so the bar steps once per entry even when the entry is filtered out.
					progressFileList.Maximum = _autosetcol.Count;
					foreach(AutostartSettings ASS in _autosetcol)
					{
						// Updated before the filter test, so entries that are filtered out still
						// move the bar.
						progressFileList.Value = counter;
						try
						{
							// The icon source depends on Icon and IconPath. A non-empty IconPath
							// with no loaded icon reads the icon from that path. An empty IconPath
							// falls back to the program file. Only an entry with both a loaded
							// icon and a path uses AddFileIcon.
							if(ASS.Icon == null && ASS.IconPath.Length > 0)
							{
								imageindex = _iconListManager.AddFullFileIcon(ASS.IconPath);
							}
							else if(ASS.Icon == null && ASS.IconPath.Length == 0)
							{
								imageindex = _iconListManager.AddFullFileIcon(ASS.AppFileName);
							}
							else if(ASS.Icon != null && ASS.IconPath.Length == 0)
							{
								imageindex = _iconListManager.AddFullFileIcon(ASS.AppFileName);
							}
							else
							{
								imageindex = _iconListManager.AddFileIcon(ASS.Icon, ASS.IconPath);
							}
						}
						catch
						{
							_logger.Info(string.Format("Error at read icon from file {0}", ASS.AppFileName));
						}
						// When the tree path equals the "all" label every entry is shown.
						// Otherwise the path is expected to be that label plus a three-character
						// separator, and the rest is matched against the entry's section text.
						if(this._treefullpath.CompareTo(Language.GetString(10044)) == 0)
						{
							_logger.Debug("Text = Alle");
							lvi = new ListViewItem();
							lvi.Text = ASS.LinkName;
							_logger.Debug("Text: " + ASS.LinkName);
							if(imageindex != -1)
							{
								lvi.ImageIndex = imageindex;
							}
							lvi.SubItems.Add(ASS.AppFileName);
							lvi.SubItems.Add(ASS.StartParameter);
							lvi.SubItems.Add(ASS.Section);
							lvi.SubItems.Add(ASS.IconPath);
							// Subitem 5 holds the entry's position in the collection. Delete and
							// edit read it back with Convert.ToInt32, so the collection must not
							// be reordered between filling the list and using that index.
							lvi.SubItems.Add(_autosetcol.IndexOf(ASS).ToString());
							
							_logger.Debug("ListViewItem bestückt");
							if(this._isWinXP)
							{
								lvi.Group = GetListViewGroupIndex(ASS.Section);
							}

							Application.DoEvents();
							lvwAutorun.Items.Add(lvi);
							_logger.Debug("ListViewItem in ListView");
						}
						else if(ASS.Section.IndexOf(_treefullpath.Substring(Language.GetString(10044).Length + 3)) > -1)
						{
							_logger.Debug("Text nicht Alle");

							lvi = new ListViewItem();
							lvi.Text = ASS.LinkName;
							_logger.Debug("Text: " + ASS.LinkName);
							if(imageindex != -1)
							{
								lvi.ImageIndex = imageindex;
							}
							lvi.SubItems.Add(ASS.AppFileName);
							lvi.SubItems.Add(ASS.StartParameter);
							lvi.SubItems.Add(ASS.Section);
							lvi.SubItems.Add(ASS.IconPath);
							lvi.SubItems.Add(_autosetcol.IndexOf(ASS).ToString());
							if(_isWinXP)
							{
								lvi.Group = this.GetListViewGroupIndex(ASS.Section); 
							}
							_logger.Debug("ListViewItem bestückt");
							Application.DoEvents();
							lvwAutorun.Items.Add(lvi);
							_logger.Debug("ListViewItem in ListView");
						}
						// Increases for every entry, shown or filtered out, keeping the bar in
						// step with Maximum.
						counter ++;
					}
				}
			}
			catch (ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
			catch(InvalidOperationException ex)
			{
				_logger.Info("FillListView", ex);
			}
			catch(NullReferenceException ex)
			{
				_logger.Info("FillListView", ex);
			}
			catch(Exception ex)
			{
				_logger.Error("FillListView", ex);
			}
			finally
			{
				// Only the call that ran on the UI thread cleans up. It hides the bar, ends the
				// update and resets the edit panel, and it also does this after the early return
				// for a disposing form.
				if(!invoked)
				{
					try
					{
						progressFileList.Visible = false;
						lvwAutorun.EndUpdate();
					}
					catch
					{}
					btnCancel_Click(null, EventArgs.Empty);
					lvi = null;
					this.Cursor = Cursors.Default;
					_logger.Info("FillListView <-");
				}
			}
		}

		/// <summary>
		/// Returns the group whose header matches the section, creating one if none exists; returns
		/// null after an error.
		/// </summary>
		private ListViewGroup GetListViewGroupIndex(string GroupName)
		{
			ListViewGroup LVG = null;
			try
			{
				foreach(ListViewGroup group in lvwAutorun.Groups)
				{
					// CompareTo is culture-sensitive, and equal text means the same group; the
					// section string is both the key and the header.
					if(group.Header.CompareTo(GroupName) == 0)
					{
						LVG = group;
						break;
					}
				}
				if(LVG == null)
				{
					// Groups.Add returns the new group, so the caller gets it without another
					// search.
					LVG = lvwAutorun.Groups.Add(GroupName, GroupName);
				}
			}
			catch (ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
			catch(Exception ex)
			{
				_logger.Debug("GetListViewGroupIndex", ex);
			}
			return LVG;
		}

		#region SANDBAR - METHODS
		private void SelectListviewItems(bool Value)
		{
			this.Cursor = Cursors.WaitCursor;
			// The list gets focus before and after the change, so the selection shows as active
			// and not greyed.
			lvwAutorun.Focus();
			lvwAutorun.BeginUpdate();
			// BeginUpdate and EndUpdate around the loop keep the list from repainting once per
			// item.
			foreach(ListViewItem lvi in lvwAutorun.Items)
			{
				lvi.Selected = Value;
			}
			lvwAutorun.EndUpdate();
			lvwAutorun.Focus();
			this.Cursor = Cursors.Default;
			
		}

		#endregion SANDBAR - METHODS
		#region DRAGDROP
		private void txtFile_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			System.Array filenames = null;
			try
			{
				_logger.Info("txtFile_DragDrop ->");
				// Only the first dropped file is used; any others are ignored.
				filenames = (System.Array)e.Data.GetData(DataFormats.FileDrop);
				txtFile.Text = filenames.GetValue(0).ToString();
				// The dropped file also becomes the icon source, so the program's own icon is used
				// by default.
				txtIconfile.Text = txtFile.Text;
				rdoWinMenu.Checked = true;
				rdoCurrentUser.Checked = true;
				// Setting Checked in code does not raise Click, so the handler is called directly
				// to apply the start menu layout of enabled controls.
				rdoWinMenu_Click(sender, EventArgs.Empty);
				// With no backslash the description stays empty, because DragEnter has already
				// cleared the panel.
				if(txtFile.Text.IndexOf('\\') != -1)
				{
					// The description defaults to the file name after the last backslash, for
					// example "app.exe" from "C:\Tools\app.exe".
					txtDescription.Text = txtFile.Text.Substring(txtFile.Text.LastIndexOf('\\') + 1);
				}
			}
			catch (ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
			catch(Exception ex)
			{
				_logger.Info("txtFile_DragDrop", ex);
			}
			_logger.Info("txtFile_DragDrop <-");
		}

		/// <summary>
		/// Also wired to txtIconfile, so dragging a file over the icon box clears the whole panel
		/// too.
		/// </summary>
		private void txtFile_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				_logger.Info("txtFile_DragEnter ->");
				if(e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					e.Effect = DragDropEffects.Copy;
					// Entering with a file clears the panel through the add handler, so a drop
					// always starts a new entry.
					mnuEditAdd_Activate(sender, EventArgs.Empty);
				}
				else
				{
					// Data that is not a file list is refused, and the panel stays as it was.
					e.Effect = DragDropEffects.None;
				}
			}
			catch (ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
			catch(Exception ex)
			{
				_logger.Info("txtFile_DragEnter", ex);
			}
			finally
			{
				_logger.Info("txtFile_DragEnter <-");
			}
		}

		private void txtIconfile_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			System.Array filenames = null;
			try
			{
				_logger.Info("txtIconfile_DragDrop ->");
				filenames = (System.Array)e.Data.GetData(DataFormats.FileDrop);
				// Only the first dropped file is used; a file dropped here does not change the
				// program file or the description.
				txtIconfile.Text = filenames.GetValue(0).ToString();
			}
			catch (ObjectDisposedException ex)
			{
				Trace.WriteLine(ex.Message);
			}
			catch(Exception ex)
			{
				_logger.Info("txtIconfile_DragDrop", ex);
			}
			_logger.Info("txtIconfile_DragDrop <-");
		}
		#endregion DRAGDROP

		#endregion METHODS

		#region EventHandling
		private void tmrReadSettings_Tick(object sender, System.EventArgs e)
		{
			// The timer is a one-shot: it stops before reading so a slow read cannot start again
			// on the next tick.
			tmrReadSettings.Enabled = false;
			tmrReadSettings.Stop();
			// The first access creates the element and subscribes FillListView; later refreshes
			// reuse the same element and subscription.
			oAutorunElement.ReadAutorunElements();
		}
		#endregion EVENTHANDLING

	}//Ende Klasse FormAutorun
}//Ende Namespace
