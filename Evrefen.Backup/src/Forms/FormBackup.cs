/*
 * Shows the files in the plugin's backup folder in a list view, where the user can open, restore,
 * rename, delete, drag and sort them. Listing runs through SearchFiles: a one-shot worker thread
 * is started on activation, drop or F5, and it marshals itself back to the UI thread with Invoke.
 * Files and FileOperations objects are created lazily and do the disk and registry work. The
 * running total of file sizes and the selection summaries go to the plugin's menu as ShortInfo
 * text. Two flags share state between handlers: _issearching queues a repeat listing, and
 * _islabeledit blocks shortcut keys while a name is being edited.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Trace = System.Diagnostics.Trace;

namespace Evrefen.Backup.Forms
{
	/// <summary>
	/// Zusammenfassung für FormBackup.
	/// </summary>
	internal class FormBackup : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Settings section for values that belong to this form only, such as the saved list view
		/// mode; plugin-wide options are read from _plugin.XmlMainSection instead.
		/// </summary>
		private const string XMLSECTION = "Backup";
				
		/// <summary>
		/// Raised with a status line text: a busy message during a drop, the hovered control's
		/// tooltip, or an empty string to clear it.
		/// </summary>
		internal event Evrefen.Common.StringReturnEventHandler OnSetStatusText;
		/// <summary>
		/// Raised only when exactly one item is clicked or navigated to, carrying the name, size,
		/// type and date block built in xpLVWBackupFiles_Click.
		/// </summary>
		internal event Evrefen.Common.StringReturnEventHandler SelectedFileInfo;

		private SteepValley.Windows.Forms.XPTextBoxProvider xpTextBoxProvider1;
		private TD.SandBar.MenuBar menuBar1;
		private System.Windows.Forms.ColumnHeader headFilename;
		private System.Windows.Forms.ColumnHeader headSize;
		private System.Windows.Forms.ColumnHeader headDate;
		private TD.SandBar.MenuButtonItem mnuShowFile;
		private TD.SandBar.MenuButtonItem mnuSelectAll;
		private SteepValley.Windows.Forms.XPListView xpLVWBackupFiles;
		private System.Windows.Forms.ColumnHeader headType;
		private TD.SandBar.MenuButtonItem mnuRefresh;
		private TD.SandBar.MenuButtonItem mnuReDo;
		private System.Windows.Forms.ImageList _largeImageList;
		private System.Windows.Forms.ImageList _smallImageList;
		private TD.SandBar.MenuButtonItem mnuRename;
		private TD.SandBar.MenuBarItem mnuEdit;
		private System.Windows.Forms.ToolTip toolTip1;
		private TD.SandBar.MenuBarItem mnuView;
		private TD.SandBar.MenuButtonItem mnuViewSmallIcons;
		private TD.SandBar.MenuButtonItem mnuViewList;
		private TD.SandBar.MenuButtonItem mnuViewDetails;
		internal TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem btnDelete;
		private TD.SandBar.ButtonItem btnShowFile;
		private TD.SandBar.ButtonItem btnReDo;
		private TD.Eyefinder.HeaderControl headerCtlBackup;
		private TD.SandBar.DropDownMenuItem dropDownMenuItemViews;
		private TD.SandBar.MenuButtonItem mnuDelete;
		private TD.Eyefinder.HeaderControl headerDescription;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;
		private System.Windows.Forms.Label lblDescription;
		private TD.SandBar.ButtonItem btnNavigateDown;
		private TD.SandBar.ButtonItem btnNavigateUp;
		private TD.SandBar.MenuButtonItem mnuNavigateDown;
		private TD.SandBar.MenuButtonItem mnuNavigateUp;
		private ProgressBar progressFillList;
		private TD.Eyefinder.HeaderControl headerBackupList;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TD.SandBar.MenuButtonItem mnuDeselectAll;
		private TD.SandBar.MenuButtonItem mnuViewList2;
		private TD.SandBar.MenuButtonItem mnuViewDetails2;
		private TD.SandBar.MenuButtonItem mnuViewLargeIcons2;
		private TD.SandBar.MenuButtonItem mnuViewSmallIcons2;
		private TD.SandBar.MenuButtonItem mnuViewLargeIcons;
		private TD.SandBar.ButtonItem btnRefresh;

		/// <summary>
		/// Logger from LogManager; it is set first in the constructor, so handlers that run later
		/// assume it is not null.
		/// </summary>
		private Log _logger = null;
		/// <summary>
		/// Backing field for oFiles; it stays null until first use, and setting the property to
		/// null disposes the old instance.
		/// </summary>
		private Files _files = null;
		private FileOperations _fileop = null;
		private Evrefen.Common.IconHelper.IconListManager _iconListManager = null;
		private Evrefen.Common.ColumnSorter.ListViewColumnSorter _columnsorter = null;
		/// <summary>
		/// Backing field for oSearchThread; a started Thread cannot be started again, so callers
		/// drop it after Start and the getter then builds a fresh one.
		/// </summary>
		private Thread _searchthread = null;
		/// <summary>
		/// Name of the item as it was when label editing began, set in BeforeLabelEdit and used as
		/// the source name for the rename.
		/// </summary>
		private string _selectedfile = string.Empty;
		/// <summary>
		/// Set first thing in Dispose; the listing loop and the group lookup check it on each pass
		/// so they stop early once the form is going away.
		/// </summary>
		private bool _disposing = false;
		/// <summary>
		/// Byte total of the listed files, summed in SearchFiles; CreateListBoxText(null)
		/// overwrites it with the scaled figure it displays.
		/// </summary>
		private Int64 _filesizesum = 0;
		/// <summary>
		/// True between BeforeLabelEdit and AfterLabelEdit, so Ctrl+Del, F2 and the other shortcut
		/// keys cannot act on the list while a name is being typed.
		/// </summary>
		private bool _islabeledit = false;
		/// <summary>
		/// Guards SearchFiles against re-entry; DoEvents inside the listing loop can run a Refresh
		/// or Delete handler that calls SearchFiles again.
		/// </summary>
		private bool _issearching = false;
		/// <summary>
		/// Set when a listing is requested during another one; the owning call clears it and lists
		/// once more in its finally block.
		/// </summary>
		private bool _searchagain = false;
		private Plugin _plugin = null;

		/// <summary>
		/// Lazily builds the Files helper with the DelToRecycleBin setting (default true) and the
		/// backup path; both are read only once, when the object is created.
		/// </summary>
		private Evrefen.Backup.Files oFiles
		{
			get
			{
				if (this._files == null)
				{
					// The setting is cast straight to bool, so the stored value must be boolean.
					this._files = new Evrefen.Backup.Files((bool)Evrefen.Common.Settings.Settings.GetValue( this._plugin.XmlMainSection, "DelToRecycleBin", true), this.BackupPath);
				}
				return _files;
			}
			set
			{
				// A null assignment disposes the old instance before dropping it, which is how
				// Dispose frees it.
				if ((value == null) && (this._files != null))
					this._files.Dispose();
				this._files = value;
			}
		}

		/// <summary>
		/// Lazily builds the FileOperations helper that deletes files, with the same
		/// DelToRecycleBin setting read once at creation.
		/// </summary>
		private Evrefen.Backup.FileOperations oFileOp
		{
			get
			{
				if (this._fileop == null)
					this._fileop = new Evrefen.Backup.FileOperations((bool)Evrefen.Common.Settings.Settings.GetValue( this._plugin.XmlMainSection, "DelToRecycleBin", true));

				return _fileop;
			}
			set
			{
				if ((value == null) && (this._fileop != null))
				this._fileop.Dispose();
				this._fileop = value;
			}
		}

		/// <summary>
		/// Each read after the field was cleared makes a new Thread that runs SearchFiles, so
		/// callers can Start it once and then assign null.
		/// </summary>
		private Thread oSearchThread
		{
			get
			{
				if (this._searchthread == null)
					this._searchthread = new Thread(new ThreadStart(SearchFiles));

				return _searchthread;
			}
			set
			{
				this._searchthread = value;
			}
		}

		/// <summary>
		/// Routes through the menu handlers so that the check marks and the saved setting follow
		/// the view; Tile only changes the view and is not saved.
		/// </summary>
		private SteepValley.Windows.Forms.ExtendedView ListviewView
		{
			set 
			{
				if (value.Equals(SteepValley.Windows.Forms.ExtendedView.LargeIcon))
				{
					mnuViewLargeIcons_Activate(null,EventArgs.Empty);
				}
				else if (value.Equals(SteepValley.Windows.Forms.ExtendedView.Details))
				{
					mnuViewDetails_Activate(null,EventArgs.Empty);
				}
				else if (value.Equals(SteepValley.Windows.Forms.ExtendedView.List))
				{
					this.mnuViewList_Activate(null,EventArgs.Empty);
				}
				else if (value.Equals(SteepValley.Windows.Forms.ExtendedView.SmallIcon))
				{
					mnuViewSmallIcons_Activate(null,EventArgs.Empty);
				}
				else if (value.Equals(SteepValley.Windows.Forms.ExtendedView.Tile))
				{
					this.xpLVWBackupFiles.View = value;
				}
			}
		}

		/// <summary>
		/// Folder of the backup files, taken from the plugin on each read; item texts are plain
		/// names and are joined to this path to get full paths.
		/// </summary>
		private string BackupPath
		{
			get{return _plugin.BackupPath;}
		}

		/// <summary>
		/// Parameterless constructor that leaves every field unset; only the Plugin overload builds
		/// the controls.
		/// </summary>
		private FormBackup()
		{
		}
		/// <summary>
		/// Konstruktor
		/// </summary>
		internal FormBackup(Plugin oPlugin)
		{
			// Any exception during construction is swallowed, so a failure can leave the form
			// partly built with later handlers facing null fields.
			try
			{
				this._logger = LogManager.GetLogger(typeof(FormBackup));
				this._plugin = oPlugin;
				InitializeComponent();
				// Sets the application culture on the calling thread before MyInitializeComponent
				// so localized strings load for that culture.
				Thread.CurrentThread.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
				// Must run after InitializeComponent, because restoring the view touches list and
				// menu controls that the designer code creates.
				MyInitializeComponent();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raises _disposing before anything else so that a listing still in its loop stops, then
		/// aborts any worker thread and disposes the helpers through their null setters.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				this._disposing = true;

				if( disposing )
				{
					if (this._searchthread != null)
						this._searchthread.Abort();

					this.oSearchThread = null;
					this.oFiles = null;
					this.oFileOp = null;

					if( components != null )
						components.Dispose();
				}
				// base.Dispose runs only inside the try; an ObjectDisposedException from the steps
				// above is written to the trace and skips it.
				base.Dispose( disposing );
			}
			catch (ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackup));
			this.xpTextBoxProvider1 = new SteepValley.Windows.Forms.XPTextBoxProvider(this.components);
			this.xpLVWBackupFiles = new SteepValley.Windows.Forms.XPListView(this.components);
			this.headFilename = new System.Windows.Forms.ColumnHeader();
			this.headSize = new System.Windows.Forms.ColumnHeader();
			this.headType = new System.Windows.Forms.ColumnHeader();
			this.headDate = new System.Windows.Forms.ColumnHeader();
			this._largeImageList = new System.Windows.Forms.ImageList(this.components);
			this._smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.mnuEdit = new TD.SandBar.MenuBarItem();
			this.mnuShowFile = new TD.SandBar.MenuButtonItem();
			this.mnuReDo = new TD.SandBar.MenuButtonItem();
			this.mnuRename = new TD.SandBar.MenuButtonItem();
			this.mnuDelete = new TD.SandBar.MenuButtonItem();
			this.mnuSelectAll = new TD.SandBar.MenuButtonItem();
			this.mnuDeselectAll = new TD.SandBar.MenuButtonItem();
			this.mnuRefresh = new TD.SandBar.MenuButtonItem();
			this.mnuView = new TD.SandBar.MenuBarItem();
			this.mnuNavigateUp = new TD.SandBar.MenuButtonItem();
			this.mnuNavigateDown = new TD.SandBar.MenuButtonItem();
			this.mnuViewLargeIcons2 = new TD.SandBar.MenuButtonItem();
			this.mnuViewSmallIcons2 = new TD.SandBar.MenuButtonItem();
			this.mnuViewList2 = new TD.SandBar.MenuButtonItem();
			this.mnuViewDetails2 = new TD.SandBar.MenuButtonItem();
			this.mnuViewLargeIcons = new TD.SandBar.MenuButtonItem();
			this.mnuViewSmallIcons = new TD.SandBar.MenuButtonItem();
			this.mnuViewList = new TD.SandBar.MenuButtonItem();
			this.mnuViewDetails = new TD.SandBar.MenuButtonItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.headerCtlBackup = new TD.Eyefinder.HeaderControl();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.btnNavigateDown = new TD.SandBar.ButtonItem();
			this.btnNavigateUp = new TD.SandBar.ButtonItem();
			this.btnShowFile = new TD.SandBar.ButtonItem();
			this.btnReDo = new TD.SandBar.ButtonItem();
			this.btnDelete = new TD.SandBar.ButtonItem();
			this.btnRefresh = new TD.SandBar.ButtonItem();
			this.dropDownMenuItemViews = new TD.SandBar.DropDownMenuItem();
			this.headerDescription = new TD.Eyefinder.HeaderControl();
			this.lblDescription = new System.Windows.Forms.Label();
			this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
			this.progressFillList = new System.Windows.Forms.ProgressBar();
			this.headerBackupList = new TD.Eyefinder.HeaderControl();
			this.headerDescription.SuspendLayout();
			this.headerBackupList.SuspendLayout();
			this.SuspendLayout();
						// 
			// xpLVWBackupFiles
			// 
			this.xpLVWBackupFiles.AllowColumnReorder = true;
			this.xpLVWBackupFiles.AllowDrop = true;
			this.xpLVWBackupFiles.AutosizeColumnIndex = 0;
			this.xpLVWBackupFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headFilename,
            this.headSize,
            this.headType,
            this.headDate});
			this.xpLVWBackupFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xpLVWBackupFiles.FullRowSelect = true;
			this.xpLVWBackupFiles.LabelEdit = true;
			this.xpLVWBackupFiles.LargeImageList = this._largeImageList;
			this.xpLVWBackupFiles.Location = new System.Drawing.Point(0, 19);
			this.xpLVWBackupFiles.Name = "xpLVWBackupFiles";
			this.menuBar1.SetSandBarMenu(this.xpLVWBackupFiles, this.mnuEdit);
			this.xpLVWBackupFiles.ShowGroups = true;
			this.xpLVWBackupFiles.Size = new System.Drawing.Size(578, 301);
			this.xpLVWBackupFiles.SmallImageList = this._smallImageList;
			this.xpLVWBackupFiles.TabIndex = 54;
			this.xpLVWBackupFiles.TileColumns = new int[] {
        1};
			this.xpLVWBackupFiles.UseCompatibleStateImageBehavior = false;
			this.xpLVWBackupFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.xpLVWBackupFiles_DragEnter);
			this.xpLVWBackupFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.xpLVWBackupFiles_DragDrop);
			this.xpLVWBackupFiles.DoubleClick += new System.EventHandler(this.mnuShowFile_Activate);
			this.xpLVWBackupFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xpLVWBackupFiles_KeyDown);
			this.xpLVWBackupFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.xpLVWBackupFiles_ColumnClick);
			this.xpLVWBackupFiles.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.xpLVWBackupFiles.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.xpLVWBackupFiles_AfterLabelEdit);
			this.xpLVWBackupFiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.xpLVWBackupFiles_ItemDrag);
			this.xpLVWBackupFiles.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.xpLVWBackupFiles_BeforeLabelEdit);
			this.xpLVWBackupFiles.MouseHover += new System.EventHandler(this.OnMouseHover);
			this.xpLVWBackupFiles.ItemHover += new SteepValley.Windows.Forms.XPListView.XPItemHoverEventHandler(this.xpLVWBackupFiles_ItemHover);
			this.xpLVWBackupFiles.Click += new System.EventHandler(this.xpLVWBackupFiles_Click);
			// 
			// headFilename
			// 
			this.headFilename.Text = "Dateiname";
			this.headFilename.Width = 222;
			// 
			// headSize
			// 
			this.headSize.Text = "Größe";
			this.headSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.headSize.Width = 59;
			// 
			// headType
			// 
			this.headType.Text = "Typ";
			this.headType.Width = 130;
			// 
			// headDate
			// 
			this.headDate.Text = "Geändert";
			this.headDate.Width = 130;
			// 
			// _largeImageList
			// 
			this._largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this._largeImageList.ImageSize = new System.Drawing.Size(32, 32);
			this._largeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _smallImageList
			// 
			this._smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this._smallImageList.ImageSize = new System.Drawing.Size(16, 16);
			this._smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// menuBar1
			// 
			this.menuBar1.AllowMerge = true;
			this.menuBar1.Guid = new System.Guid("31d5a6cf-0e53-46ab-b1c6-9cebd27af295");
			this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuEdit,
            this.mnuView});
			this.menuBar1.Location = new System.Drawing.Point(0, 0);
			this.menuBar1.Name = "menuBar1";
			this.menuBar1.OwnerForm = this;
			this.menuBar1.Size = new System.Drawing.Size(592, 21);
			this.menuBar1.TabIndex = 1;
			this.menuBar1.Text = "menuBar1";
			this.menuBar1.Visible = false;
			// 
			// mnuEdit
			// 
			this.mnuEdit.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuShowFile,
            this.mnuReDo,
            this.mnuRename,
            this.mnuDelete,
            this.mnuSelectAll,
            this.mnuDeselectAll,
            this.mnuRefresh});
			this.mnuEdit.MergeAction = TD.SandBar.ItemMergeAction.Remove;
			this.mnuEdit.MergeIndex = 1;
			this.mnuEdit.Text = "&Bearbeiten";
			// 
			// mnuShowFile
			// 
			this.mnuShowFile.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuShowFile.Icon")));
			this.mnuShowFile.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mnuShowFile.Text = "Anze&igen";
			this.mnuShowFile.Activate += new System.EventHandler(this.mnuShowFile_Activate);
			// 
			// mnuReDo
			// 
			this.mnuReDo.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuReDo.Icon")));
			this.mnuReDo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.mnuReDo.Text = "&Zurücksichern";
			this.mnuReDo.Activate += new System.EventHandler(this.mnuReDo_Activate);
			// 
			// mnuRename
			// 
			this.mnuRename.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuRename.Icon")));
			this.mnuRename.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.mnuRename.Text = "&Umbenennen";
			this.mnuRename.Activate += new System.EventHandler(this.mnuRename_Activate);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuDelete.Icon")));
			this.mnuDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.mnuDelete.Text = "&Löschen";
			this.mnuDelete.Activate += new System.EventHandler(this.mnuDelete_Activate);
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.BeginGroup = true;
			this.mnuSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuSelectAll.Text = "&Alle markieren";
			this.mnuSelectAll.Activate += new System.EventHandler(this.mnuSelectAll_Activate);
			// 
			// mnuDeselectAll
			// 
			this.mnuDeselectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.mnuDeselectAll.Text = "Demarkieren";
			this.mnuDeselectAll.Activate += new System.EventHandler(this.mnuDeselectAll_Activate);
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuRefresh.Icon")));
			this.mnuRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuRefresh.Text = "Aktualisieren";
			this.mnuRefresh.Activate += new System.EventHandler(this.mnuRefresh_Activate);
			// 
			// mnuView
			// 
			this.mnuView.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuNavigateUp,
            this.mnuNavigateDown,
            this.mnuViewLargeIcons2,
            this.mnuViewSmallIcons2,
            this.mnuViewList2,
            this.mnuViewDetails2});
			this.mnuView.MergeAction = TD.SandBar.ItemMergeAction.Merge;
			this.mnuView.MergeIndex = 2;
			this.mnuView.Text = "Ansicht";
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
			// mnuViewLargeIcons2
			// 
			this.mnuViewLargeIcons2.BeginGroup = true;
			this.mnuViewLargeIcons2.Text = "Große Symbole";
			this.mnuViewLargeIcons2.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
			// 
			// mnuViewSmallIcons2
			// 
			this.mnuViewSmallIcons2.Text = "Kleine Symbole";
			this.mnuViewSmallIcons2.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
			// 
			// mnuViewList2
			// 
			this.mnuViewList2.Text = "Liste";
			this.mnuViewList2.Activate += new System.EventHandler(this.mnuViewList_Activate);
			// 
			// mnuViewDetails2
			// 
			this.mnuViewDetails2.Checked = true;
			this.mnuViewDetails2.Text = "Details";
			this.mnuViewDetails2.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
			// 
			// mnuViewLargeIcons
			// 
			this.mnuViewLargeIcons.Text = "Große Symbole";
			this.mnuViewLargeIcons.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
			// 
			// mnuViewSmallIcons
			// 
			this.mnuViewSmallIcons.Text = "Kleine Symbole";
			this.mnuViewSmallIcons.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
			// 
			// mnuViewList
			// 
			this.mnuViewList.Text = "Liste";
			this.mnuViewList.Activate += new System.EventHandler(this.mnuViewList_Activate);
			// 
			// mnuViewDetails
			// 
			this.mnuViewDetails.Checked = true;
			this.mnuViewDetails.Text = "Details";
			this.mnuViewDetails.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// headerCtlBackup
			// 
			this.headerCtlBackup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.headerCtlBackup.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerCtlBackup.Image = ((System.Drawing.Image)(resources.GetObject("headerCtlBackup.Image")));
			this.headerCtlBackup.Location = new System.Drawing.Point(0, 0);
			this.headerCtlBackup.Name = "headerCtlBackup";
			this.headerCtlBackup.Size = new System.Drawing.Size(592, 24);
			this.headerCtlBackup.TabIndex = 55;
			this.headerCtlBackup.Text = "   Backup";
			// 
			// toolBar1
			// 
			this.toolBar1.AllowMerge = true;
			this.toolBar1.Guid = new System.Guid("e3969518-6283-4ee6-8bfc-aeb9adfbeacb");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.btnNavigateDown,
            this.btnNavigateUp,
            this.btnShowFile,
            this.btnReDo,
            this.btnDelete,
            this.btnRefresh,
            this.dropDownMenuItemViews});
			this.toolBar1.Location = new System.Drawing.Point(0, 21);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(592, 24);
			this.toolBar1.TabIndex = 56;
			this.toolBar1.Text = "toolBar1";
			this.toolBar1.Visible = false;
			// 
			// btnNavigateDown
			// 
			this.btnNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateDown.Icon")));
			this.btnNavigateDown.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnNavigateDown.MergeIndex = 0;
			this.btnNavigateDown.Text = "Ab";
			this.btnNavigateDown.Activate += new System.EventHandler(this.mnuNavigateDown_Activate);
			// 
			// btnNavigateUp
			// 
			this.btnNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNavigateUp.Icon")));
			this.btnNavigateUp.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnNavigateUp.MergeIndex = 0;
			this.btnNavigateUp.Text = "Auf";
			this.btnNavigateUp.Activate += new System.EventHandler(this.mnuNavigateUp_Activate);
			// 
			// btnShowFile
			// 
			this.btnShowFile.BeginGroup = true;
			this.btnShowFile.Icon = ((System.Drawing.Icon)(resources.GetObject("btnShowFile.Icon")));
			this.btnShowFile.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnShowFile.MergeIndex = 0;
			this.btnShowFile.Text = "Anzei&gen";
			this.btnShowFile.ToolTipText = "Selektierte Datei öffnen";
			this.btnShowFile.Activate += new System.EventHandler(this.mnuShowFile_Activate);
			// 
			// btnReDo
			// 
			this.btnReDo.Icon = ((System.Drawing.Icon)(resources.GetObject("btnReDo.Icon")));
			this.btnReDo.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnReDo.MergeIndex = 0;
			this.btnReDo.Text = "&Zurücksichern";
			this.btnReDo.ToolTipText = "Selektierte Datei in Registry eintragen";
			this.btnReDo.Activate += new System.EventHandler(this.mnuReDo_Activate);
			// 
			// btnDelete
			// 
			this.btnDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("btnDelete.Icon")));
			this.btnDelete.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnDelete.MergeIndex = 0;
			this.btnDelete.Text = "&Löschen";
			this.btnDelete.ToolTipText = "Selektierte Datei löschen";
			this.btnDelete.Activate += new System.EventHandler(this.mnuDelete_Activate);
			// 
			// btnRefresh
			// 
			this.btnRefresh.BeginGroup = true;
			this.btnRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("btnRefresh.Icon")));
			this.btnRefresh.MergeAction = TD.SandBar.ItemMergeAction.Add;
			this.btnRefresh.MergeIndex = 0;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.BuddyMenu = this.mnuRefresh;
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
			this.headerDescription.Controls.Add(this.lblDescription);
			this.headerDescription.Controls.Add(this.xpDivider1);
			this.headerDescription.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerDescription.HeaderStyle = TD.Eyefinder.HeaderStyle.Flat;
			this.headerDescription.Location = new System.Drawing.Point(8, 32);
			this.headerDescription.Name = "headerDescription";
			this.headerDescription.Size = new System.Drawing.Size(578, 104);
			this.headerDescription.TabIndex = 57;
			this.headerDescription.Text = "headerControl1";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(32, 24);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(546, 80);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "label1";
			// 
			// xpDivider1
			// 
			this.xpDivider1.Location = new System.Drawing.Point(8, 24);
			this.xpDivider1.Name = "xpDivider1";
			this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
			this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.xpDivider1.Size = new System.Drawing.Size(16, 80);
			this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.xpDivider1.TabIndex = 1;
			// 
			// progressFillList
			// 
			this.progressFillList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressFillList.Location = new System.Drawing.Point(0, 307);
			this.progressFillList.Name = "progressFillList";
			this.progressFillList.Size = new System.Drawing.Size(578, 12);
			this.progressFillList.TabIndex = 58;
			// 
			// headerBackupList
			// 
			this.headerBackupList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.headerBackupList.Controls.Add(this.progressFillList);
			this.headerBackupList.Controls.Add(this.xpLVWBackupFiles);
			this.headerBackupList.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerBackupList.HeaderStyle = TD.Eyefinder.HeaderStyle.Flat;
			this.headerBackupList.Location = new System.Drawing.Point(8, 144);
			this.headerBackupList.Name = "headerBackupList";
			this.headerBackupList.Size = new System.Drawing.Size(578, 320);
			this.headerBackupList.TabIndex = 59;
			this.headerBackupList.Text = "headerControl1";
			// 
			// FormBackup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(592, 478);
			this.Controls.Add(this.headerBackupList);
			this.Controls.Add(this.menuBar1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.headerDescription);
			this.Controls.Add(this.headerCtlBackup);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormBackup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "Registry Papierkorb";
			this.Text = "Backup-Bereich";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.FormBackup_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBackup_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xpLVWBackupFiles_KeyDown);
			this.headerDescription.ResumeLayout(false);
			this.headerBackupList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Creates the column sorter and the icon manager that fills both image lists, then
		/// restores the saved view mode; any stored value other than the four handled modes falls
		/// back to Details.
		/// </summary>
		private void MyInitializeComponent()
		{
			SteepValley.Windows.Forms.ExtendedView ViewMode = SteepValley.Windows.Forms.ExtendedView.Details;
			
			try
			{
                _columnsorter = new Evrefen.Common.ColumnSorter.ListViewColumnSorter();
				_iconListManager = new Evrefen.Common.IconHelper.IconListManager(this._smallImageList, this._largeImageList);
				
				ViewMode = (SteepValley.Windows.Forms.ExtendedView)Evrefen.Common.Settings.Settings.GetValue(XMLSECTION, "Listview", (int)SteepValley.Windows.Forms.ExtendedView.Details);
				if (ViewMode == SteepValley.Windows.Forms.ExtendedView.Details)
				{
					mnuViewDetails_Activate(null,EventArgs.Empty);
				}
				else if (ViewMode == SteepValley.Windows.Forms.ExtendedView.LargeIcon)
				{
					mnuViewLargeIcons_Activate(null,EventArgs.Empty);
				}
				else if (ViewMode == SteepValley.Windows.Forms.ExtendedView.List)
				{
					mnuViewList_Activate(null,EventArgs.Empty);
				}
				else if (ViewMode == SteepValley.Windows.Forms.ExtendedView.SmallIcon)
				{
					mnuViewSmallIcons_Activate(null,EventArgs.Empty);
				}
				else
				{
					mnuViewDetails_Activate(null,EventArgs.Empty);
				}
				SetCultureText();
			}
			catch
			{
					
			}
		}

		/// <summary>
		/// Starts a listing on a new worker thread each time the form is activated, and is also
		/// called directly after a rename, a drag or F5. The thread reference is dropped after
		/// Start so the next call gets a fresh thread.
		/// </summary>
		private void FormBackup_Activated(object sender, EventArgs e)
		{
			try
			{
				if (((oSearchThread.ThreadState != System.Threading.ThreadState.Running) ||
					(oSearchThread.ThreadState != System.Threading.ThreadState.Stopped)) ||
					(this._disposing == false))
				{
					// The thread body is SearchFiles, which at once marshals onto the UI thread
					// with Invoke, so the worker mostly waits for the UI thread.
					this.oSearchThread.Start();
				}
				this.oSearchThread = null;
			}
			catch (Exception exc)
			{
				_logger.Info("FormBackup_Activated", exc);	
			}
		}

		/// <summary>
		/// Aborts the current search thread when the form closes; any error from this is only
		/// logged.
		/// </summary>
		private void FormBackup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (this.oSearchThread.ThreadState != System.Threading.ThreadState.Aborted)
					this.oSearchThread.Abort();
			}
			catch (Exception exc)
			{
				if (_logger != null) 
					_logger.Info("FormBackup_Closing", exc);	
			}
		}

		/// <summary>
		/// Rebuilds the list from oFiles.Search: clears the items, then adds one item per file with
		/// its icon, size, type and date, grouped by type, and shows progress as it goes. When
		/// called off the UI thread it calls itself again through Invoke and does no work itself.
		/// At the end it writes the summary through CreateListBoxText(null).
		/// </summary>
		private void SearchFiles()
		{
			string[]		sFiles = null;
			int				iIconIndex = -1;
			int				iCount = 1;
			SteepValley.Windows.Forms.XPListViewItem	item = null;
			BlankHandler	oInvoke;
			bool			bOwner = false;

			// A listing asked for while one runs is done once that one has ended.
			if (this._issearching == true)
			{
				// The running call sees this flag in its finally block and runs one more listing,
				// so several requests during one listing add up to one rerun.
				this._searchagain = true;
				return;
			}

			try
			{
				if (this.xpLVWBackupFiles.InvokeRequired == true)
				{
					oInvoke = new BlankHandler(this.SearchFiles);
					// Invoke blocks until the UI thread has finished the listing; bOwner stays
					// false here, so this call's finally leaves the flags alone.
					this.Invoke(oInvoke);
				}
				else
				{
					this._logger.Info("SearchFiles ->");
					// Marks this call as the one that set _issearching, so only it clears the
					// flag, ends the list update and starts any queued rerun.
					bOwner = true;
					this._issearching = true;

					if ((this.xpLVWBackupFiles == null) || (this.Disposing == true) ||
						(this.xpLVWBackupFiles.Items == null))
						return;

					// Reading oSearchThread here builds a new unstarted thread if the field was
					// cleared.
					if ((this.oSearchThread == null) ||
						(this.oSearchThread.ThreadState == System.Threading.ThreadState.Aborted))
						return;

					// BeginUpdate holds back repaints until EndUpdate in finally, which runs even
					// when one of the early returns below is taken.
					this.xpLVWBackupFiles.BeginUpdate();
					this.xpLVWBackupFiles.Items.Clear();
					this._filesizesum = 0;

					sFiles = this.oFiles.Search();

					// With no file array the list stays empty and no summary is written.
					if (sFiles == null)
						return;

					this.progressFillList.Visible = true;
					this.progressFillList.Value = 0;
					this.progressFillList.Maximum = sFiles.Length;

					this._logger.Info("Beginne Dateien zu verarbeiten");

					foreach(string sBuffer in sFiles)
					{
						if (this._disposing == true)
							return;

						// Count starts at 1, so after the last of N files the bar shows N, which
						// equals its Maximum.
						this.progressFillList.Value = iCount;

						// The icon manager returns -1 when no icon could be added, and the item
						// then keeps the default image index.
						iIconIndex = this._iconListManager.AddFullFileIcon(sBuffer);
						item = new SteepValley.Windows.Forms.XPListViewItem();
						// Keeps the text after the last backslash: "C:\bak\a.reg" gives "a.reg";
						// with no backslash LastIndexOf is -1 and the whole string is kept.
						item.Text = sBuffer.Substring(sBuffer.LastIndexOf(@"\") + 1);

						if (iIconIndex != -1)
							item.ImageIndex = iIconIndex;

						_filesizesum += this.oFiles.GetUnFormatedFileSize(sBuffer);
						// Subitems go in the order size, type, date; the click summary and the
						// hover tooltip read them back as SubItems 1, 2 and 3.
						item.SubItems.Add(this.oFiles.GetFormatedFileSize(sBuffer));
						item.SubItems.Add(this.oFiles.GetFileType(sBuffer));
						item.SubItems.Add(this.oFiles.GetFileDate(sBuffer).ToString());
						item.GroupIndex = this.GetXPListViewGroupIndex(this.oFiles.GetFileType(sBuffer));

						// DoEvents keeps the form responsive during long listings, but it can run
						// other handlers, which is why _issearching exists.
						System.Windows.Forms.Application.DoEvents();
						this.xpLVWBackupFiles.Items.Add(item);
						iCount++;
					}
					this.xpLVWBackupFiles.ShowGroups = true;
					this._logger.Info("CreateListBoxText wird aufgerufen");
					this.CreateListBoxText(null);
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch(InvalidOperationException exc)
			{
				this._logger.Info("SearchFiles", exc);
			}
			catch(NullReferenceException exc)
			{
				this._logger.Info("SearchFiles", exc);
			}
			catch(Exception exc)
			{
				this._logger.Warn("SearchFiles", exc);
			}
			finally
			{
				// Only the owning call hides the progress bar and ends the list update, balancing
				// its own BeginUpdate.
				if (bOwner == true)
				{
					try
					{
						this.progressFillList.Visible = false;
						this.xpLVWBackupFiles.EndUpdate();
					}
					catch{}
				}

				if (sFiles != null)
				{
					try
					{
						for (int i = sFiles.Length - 1;i >=0;i--)
						{
							sFiles[i] = null;
						}
					}
					catch{}
				}
				item = null;
				if (bOwner == true)
				{
					// The flag is cleared before the rerun check so the recursive SearchFiles call
					// is not itself queued.
					this._issearching = false;
					if (this._searchagain == true && this._disposing == false)
					{
						this._searchagain = false;
						this.SearchFiles();
					}
				}
			}
			this._logger.Info("SearchFiles <-");
		}

		/// <summary>
		/// Returns the group index for a file type, adding a new group when none has that text, or
		/// -1 once disposing starts or on error. Groups are numbered from 1, so with two groups a
		/// new type is added with index 3, Count becomes 3, and 3 is returned.
		/// </summary>
		private int GetXPListViewGroupIndex(string GroupName)
		{
			int iIndex = -1;

			try
			{
				if (this._disposing == true)
					return iIndex;
			
				foreach (SteepValley.Windows.Forms.XPListViewGroup group in this.xpLVWBackupFiles.Groups)
				{
					if (this._disposing == true)
						return iIndex;

					// CompareTo is culture-aware and case-sensitive, so type texts differing only
					// in case get separate groups.
					if (group.GroupText.CompareTo(GroupName) == 0)
					{
						iIndex = group.GroupIndex;
						break;
					}
				}

				if (iIndex == -1)
				{
					this.xpLVWBackupFiles.Groups.Add(GroupName, this.xpLVWBackupFiles.Groups.Count + 1);
					iIndex = this.xpLVWBackupFiles.Groups.Count;
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (Exception exc)
			{
				if (this._logger != null)
					this._logger.Debug("GetXPListViewGroupIndex", exc);
			}
			return iIndex;
		}

		private void mnuSelectAll_Activate(object sender, System.EventArgs e)
		{
			this.SelectListviewItems(true);
		}

		private void mnuDeselectAll_Activate(object sender, System.EventArgs e)
		{
			this.SelectListviewItems(false);
		}

		/// <summary>
		/// Opens each selected file by joining the backup path to the item text; it is also bound
		/// to double-click, Ctrl+O and Return.
		/// </summary>
		private void mnuShowFile_Activate(object sender, System.EventArgs e)
		{
			try
			{
				foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWBackupFiles.SelectedItems)
				{
					this.oFiles.OpenFile(this._plugin.BackupPath + item.Text);
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (NullReferenceException exc)
			{
				this._logger.Info("mnuShowFile_Activate", exc);
			}
			catch (Exception exc)
			{
				this._logger.Error("mnuShowFile_Activate", exc);
			}
		}

		/// <summary>
		/// Restores each selected backup after the user confirms it. Any selected name without
		/// ".reg" in it stops the loop with a warning, but items already processed stay restored.
		/// Confirmed names are gathered into one summary dialog at the end.
		/// </summary>
		private void mnuReDo_Activate(object sender, System.EventArgs e)
		{
			DialogResult idialogResult = DialogResult.No;
			StringBuilder strElements = null;
			bool bReMold = false;

			try
			{
				strElements = new StringBuilder();
				
				foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWBackupFiles.SelectedItems)
				{
					// LastIndexOf finds ".reg" anywhere in the name, not only at the end, so
					// "x.reg.bak" passes this check.
					if (item.Text.LastIndexOf(".reg") == -1)
					{
						MessageBox.Show(Language.GetString(10012) + item.Text + Language.GetString(10015),"Zurücksichern",MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				
					// The question dialog defaults to its second button, so pressing Enter answers
					// No.
					idialogResult = System.Windows.Forms.MessageBox.Show(Language.GetString(10019) + item.Text + Language.GetString(10020),Language.GetString(10021), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				
					if (idialogResult == DialogResult.Yes)
					{
						strElements.Append("- " + item.Text + "\n");
						bReMold = true;

						if (this.oFiles.ReDoFile(this._plugin.BackupPath + item.Text) == true)
						{
							if (bReMold == true)
							{
								// With DelFileAfterReDo on (default off), a successfully restored
								// file is deleted and its item removed from the list at once.
								if ((bool)Evrefen.Common.Settings.Settings.GetValue( this._plugin.XmlMainSection, "DelFileAfterReDo", false))
								{
									oFileOp.Delete(this._plugin.BackupPath  + item.Text);
									item.Remove();
								}
							}
						}	
					}
				}
				if (bReMold == true)
				{
					System.Windows.Forms.MessageBox.Show(Language.GetString(10017) +
						strElements.ToString() + Language.GetString(10018), Language.GetString(10016),MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}

			catch (NullReferenceException exc)
			{
				this._logger.Info("mnuReDo_Activate", exc);
			}
			catch (Exception exc)
			{
				this._logger.Error("mnuReDo_Activate", exc);
			}
			finally
			{
				if (strElements != null)
				{
					strElements.Remove(0,strElements.Length);
					strElements = null;
				}
			}
		}

		/// <summary>
		/// Deletes the selected files after one confirmation and then relists on the UI thread. It
		/// does nothing while a label is being edited or when nothing is selected.
		/// </summary>
		private void mnuDelete_Activate(object sender, System.EventArgs e)
		{
			string[]		filelist = null;

			try
			{
				if (this._islabeledit == true || this.xpLVWBackupFiles.SelectedItems.Count == 0)
					return;

				DialogResult idialogResult = DialogResult.No;
			
				idialogResult = System.Windows.Forms.MessageBox.Show(Language.GetString(10022), Language.GetString(10036), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			
				if (idialogResult == DialogResult.Yes)
				{
					this.Cursor = Cursors.WaitCursor;

					// Several files go to FileOperations as one array in a single Delete call; one
					// file uses the single-path overload.
					if (this.xpLVWBackupFiles.SelectedItems.Count > 1)
					{
						filelist = new string[this.xpLVWBackupFiles.SelectedItems.Count];

						for (int i=0;i < this.xpLVWBackupFiles.SelectedItems.Count;i++)
						{
							filelist[i] = this._plugin.BackupPath  + this.xpLVWBackupFiles.SelectedItems[i].Text; 
						}
						System.Windows.Forms.Application.DoEvents();
						this.oFileOp.Delete(filelist);
						System.Windows.Forms.Application.DoEvents();
					}
					else if (this.xpLVWBackupFiles.SelectedItems.Count == 1)
					{
						System.Windows.Forms.Application.DoEvents();
						this.oFileOp.Delete(this._plugin.BackupPath  + this.xpLVWBackupFiles.SelectedItems[0].Text);
						System.Windows.Forms.Application.DoEvents();
					}
					// Relists directly instead of through a worker thread, so the UI thread does
					// the work before the cursor is reset in finally.
					this.SearchFiles();
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}

			catch (NullReferenceException exc)
			{
				this._logger.Info("mnuDelete_Activate", exc);
			}
			catch (Exception exc)
			{
				this._logger.Error("mnuDelete_Activate", exc);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Starts in-place editing of the first selected item; AfterLabelEdit then checks the name
		/// and renames the file.
		/// </summary>
		private void mnuRename_Activate(object sender, System.EventArgs e)
		{
			try
			{
				if (this.xpLVWBackupFiles.SelectedItems.Count > 0)
				{
					this.xpLVWBackupFiles.SelectedItems[0].BeginEdit();
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}

			catch (NullReferenceException exc)
			{
				this._logger.Info("mnuRename_Activate", exc);
			}
			catch (Exception exc)
			{
				this._logger.Error("mnuRename_Activate", exc);
			}
		}

		/// <summary>
		/// Maps shortcut keys to the menu handlers. It is bound both to the list and to the form,
		/// and ignores every key while a name is being edited so Delete or F2 go to the edit box.
		/// </summary>
		private void xpLVWBackupFiles_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (this._islabeledit == true)
					return;

				if (e.KeyCode == Keys.Delete && e.Control == true)
				{
					this.mnuDelete_Activate(sender, EventArgs.Empty);
				}
				else if (e.KeyCode == Keys.Z && e.Control == true)
				{
					this.mnuReDo_Activate(sender, EventArgs.Empty);
				}
				else if (e.KeyCode == Keys.F2)
				{
					this.mnuRename_Activate(sender,EventArgs.Empty);
				}
				else if ((e.KeyCode == Keys.O && e.Control == true) ||
					e.KeyCode == Keys.Return)
				{
					this.mnuShowFile_Activate(sender,EventArgs.Empty);
				}
				else if (e.KeyCode == Keys.A && e.Control == true)
				{
					this.mnuSelectAll_Activate(sender,EventArgs.Empty);
				}
				else if (e.KeyCode == Keys.F5)
				{
					// F5 here starts a threaded listing through the activation handler, whereas
					// the Refresh menu item calls SearchFiles directly.
					this.FormBackup_Activated(sender, EventArgs.Empty);
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (NullReferenceException exc)
			{
				this._logger.Info("xpLVWBackupFiles_KeyDown", exc);
			}
			catch (Exception exc)
			{
				this._logger.Error("xpLVWBackupFiles_KeyDown", exc);
			}
		}

		/// <summary>
		/// Clicking the sorted column flips the order; clicking another column sorts it ascending.
		/// </summary>
		private void xpLVWBackupFiles_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				this._logger.Info("xpLVWBackupFiles_ColumnClick ->");
				// The sorter is attached on first click only, so the list keeps insertion order
				// until a header is clicked.
				this.xpLVWBackupFiles.ListViewItemSorter = this._columnsorter;
				this._logger.Debug("sortiere Spalte " + e.Column);

				if (e.Column == this._columnsorter.SortColumn)
				{
					if (this._columnsorter.Order == SortOrder.Ascending) 
					{ 
						this._columnsorter.Order = SortOrder.Descending;
					}
					else 
					{ 
						this._columnsorter.Order = SortOrder.Ascending;
					}
				}
				else
				{
					// Ansonsten nach der Markierungsspalte sortieren.	
					this._columnsorter.SortColumn = e.Column;
					this._columnsorter.Order = SortOrder.Ascending;
				}
				// Um die Änderungen zu zeigen, die Liste neu sortieren.			
				this.xpLVWBackupFiles.Sort();
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (Exception e1)
			{
				this._logger.Warn("xpLVWBackupFiles_ColumnClick: ", e1);
			}
			this._logger.Info("xpLVWBackupFiles_ColumnClick <-");
		}

		/// <summary>
		/// Each view handler sets the view, saves it as an int under the "Listview" key and sets
		/// the check marks on both sets of view items, the menu bar ones and the toolbar drop-down
		/// ones.
		/// </summary>
		private void mnuViewLargeIcons_Activate(object sender, System.EventArgs e)
		{
			this.xpLVWBackupFiles.View = SteepValley.Windows.Forms.ExtendedView.LargeIcon;
			Evrefen.Common.Settings.Settings.SetValue(XMLSECTION, "Listview", (int)this.xpLVWBackupFiles.View);
			this.mnuViewLargeIcons.Checked = true;
			this.mnuViewSmallIcons.Checked = false;
			this.mnuViewList.Checked = false;
			this.mnuViewDetails.Checked = false;
			this.mnuViewLargeIcons2.Checked = true;
			this.mnuViewSmallIcons2.Checked = false;
			this.mnuViewList2.Checked = false;
			this.mnuViewDetails2.Checked = false;
		}

		private void mnuViewSmallIcons_Activate(object sender, System.EventArgs e)
		{
			this.xpLVWBackupFiles.View = SteepValley.Windows.Forms.ExtendedView.SmallIcon;
			Evrefen.Common.Settings.Settings.SetValue(XMLSECTION, "Listview", (int)this.xpLVWBackupFiles.View);
			this.mnuViewLargeIcons.Checked = false;
			this.mnuViewSmallIcons.Checked = true;
			this.mnuViewList.Checked = false;
			this.mnuViewDetails.Checked = false;
			this.mnuViewLargeIcons2.Checked = false;
			this.mnuViewSmallIcons2.Checked = true;
			this.mnuViewList2.Checked = false;
			this.mnuViewDetails2.Checked = false;
		}

		private void mnuViewList_Activate(object sender, System.EventArgs e)
		{
			this.xpLVWBackupFiles.View = SteepValley.Windows.Forms.ExtendedView.List;
			Evrefen.Common.Settings.Settings.SetValue(XMLSECTION, "Listview", (int)this.xpLVWBackupFiles.View);
			this.mnuViewLargeIcons.Checked = false;
			this.mnuViewSmallIcons.Checked = false;
			this.mnuViewList.Checked = true;
			this.mnuViewDetails.Checked = false;
			this.mnuViewLargeIcons2.Checked = false;
			this.mnuViewSmallIcons2.Checked = false;
			this.mnuViewList2.Checked = true;
			this.mnuViewDetails2.Checked = false;
		}

		private void mnuViewDetails_Activate(object sender, System.EventArgs e)
		{
			this.xpLVWBackupFiles.View = SteepValley.Windows.Forms.ExtendedView.Details;
			Evrefen.Common.Settings.Settings.SetValue(XMLSECTION, "Listview", (int)this.xpLVWBackupFiles.View);
			this.mnuViewLargeIcons.Checked = false;
			this.mnuViewSmallIcons.Checked = false;
			this.mnuViewList.Checked = false;
			this.mnuViewDetails.Checked = true;
			this.mnuViewLargeIcons2.Checked = false;
			this.mnuViewSmallIcons2.Checked = false;
			this.mnuViewList2.Checked = false;
			this.mnuViewDetails2.Checked = true;
		}

		/// <summary>
		/// Moves the selection one item up from the first selected item. With nothing selected,
		/// iIndex stays 0 and the first item is selected. With item 0 selected, iIndex is -1,
		/// Items[-1] throws, the empty catch swallows it and the selection stays as it was.
		/// </summary>
		private void mnuNavigateUp_Activate(object sender, System.EventArgs e)
		{
			int iIndex = 0;
			
			try
			{
				// get active pos
				for (int i = 0; i< this.xpLVWBackupFiles.Items.Count;i++)
				{
					if (this.xpLVWBackupFiles.Items[i].Selected == true)
					{
						iIndex = i - 1;
						break;
					}
				}
				if (iIndex >=0)
					this.xpLVWBackupFiles.Items[iIndex+1].Selected = false;

				this.xpLVWBackupFiles.Items[iIndex].Selected = true;

				// Reuses the click handler so the summary text follows the moved selection.
				this.xpLVWBackupFiles_Click(sender,e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves the selection one item down from the first selected item; with nothing selected,
		/// the first item is selected.
		/// </summary>
		private void mnuNavigateDown_Activate(object sender, System.EventArgs e)
		{
			int iIndex = 0;
		
			try
			{
				// get active pos
				for (int i = 0; i< this.xpLVWBackupFiles.Items.Count;i++)
				{
					if (this.xpLVWBackupFiles.Items[i].Selected == true)
					{
						iIndex = i + 1;
						break;
					}
				}
				if (iIndex >0)
					this.xpLVWBackupFiles.Items[iIndex-1].Selected = false;
				

				this.xpLVWBackupFiles.Items[iIndex].Selected = true;

				this.xpLVWBackupFiles_Click(sender,e);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Relists on the UI thread directly; the toolbar Refresh button reaches this through
		/// BuddyMenu.
		/// </summary>
		private void mnuRefresh_Activate(object sender, System.EventArgs e)
		{
			this.SearchFiles();
		}

		/// <summary>
		/// Accepts only file drops from the shell or another list, and offers copy or move.
		/// </summary>
		[STAThread]
		private void xpLVWBackupFiles_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				this._logger.Info("xpLVWBackupFiles_DragEnter ->");

				if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
				{
					e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (Exception e1)
			{
				this._logger.Info("xpLVWBackupFiles_DragEnter", e1);
			}
			this._logger.Info("xpLVWBackupFiles_DragEnter <-");
		}

		/// <summary>
		/// Hands the dropped paths to Files.DragDropSupport while a busy status text is shown, then
		/// always starts a fresh listing thread in finally, even if the drop failed.
		/// </summary>
		private void xpLVWBackupFiles_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				this._logger.Info("xpLVWBackupFiles_DragDrop ->");

				this.Cursor = Cursors.WaitCursor;
				if (this.OnSetStatusText != null)
				{
					this.OnSetStatusText(sender, new StringReturnEventArgs(Language.GetString(10025)));
				}

				this.oFiles.DragDropSupport(this.xpLVWBackupFiles, (Array)e.Data.GetData(DataFormats.FileDrop));
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (Exception exc)
			{
				this._logger.Warn("xpLVWBackupFiles_DragDrop", exc);
			}
			finally
			{
				// The finally block starts a listing even after an exception, so the list always
				// shows the folder as it is after the drop.
				this.oSearchThread.Start();
				this.oSearchThread = null;

				if (this.OnSetStatusText != null)
				{
					this.OnSetStatusText(sender, new StringReturnEventArgs(""));
				}

				this.Cursor = Cursors.Default;
				this._logger.Info("xpLVWBackupFiles_DragDrop <-");
			}
		}

		/// <summary>
		/// Checks the new name, renames the file from the name captured in BeforeLabelEdit, and
		/// relists. Cancelling with the edit cancel flag keeps the old text shown.
		/// </summary>
		private void xpLVWBackupFiles_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			Regex regex = null;

			try
			{
				this._logger.Info("xpLVWBackupFiles_AfterLabelEdit ->");

				// WinForms passes a null label when the user leaves the edit without changing the
				// text, so nothing is renamed.
				if (e.Label == null)
					return;

				// Any one of these characters anywhere in the name rejects it; IgnoreCase has no
				// effect on this character class.
				regex = new Regex(@"[°<,;:~`´#'?()/&%$§""!|{}\*=]", RegexOptions.IgnoreCase);

				if (regex.Match(e.Label).Success == true)
				{
					MessageBox.Show(Language.GetString(10026), Language.GetString(10037),MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.CancelEdit = true;
					return;
				}

				// Rejects empty names, one-character names and names starting with a dot: "a" and
				// ".reg" fail, "ab" passes. IndexOf(".",0,1) looks only at the first character.
				if (e.Label.CompareTo("") == 0 || e.Label.Length < 2 || e.Label.IndexOf(".",0,1) != -1)
				{
					MessageBox.Show(Language.GetString(10026), Language.GetString(10037),MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.CancelEdit = true;
					return;
				}

				if (this._selectedfile.CompareTo(e.Label) != 0)
				{
					// Passes plain names, not full paths, together with the window handle.
					this.oFiles.Rename(this._selectedfile, e.Label, this.Handle);
					this._selectedfile = e.Label;
				}

				this._logger.Info("Dateiliste wird geladen");
				this.FormBackup_Activated(sender, EventArgs.Empty);
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch (Exception exc)
			{
				this._logger.Error("xpLVWBackupFiles_AfterLabelEdit", exc);
			}
			finally
			{
				regex = null;
				// Cleared in finally so shortcut keys work again even if the rename threw.
				this._islabeledit = false;
				this._logger.Info("xpLVWBackupFiles_AfterLabelEdit <-");
			}
		}

		/// <summary>
		/// Saves the current name before editing begins, since AfterLabelEdit only receives the new
		/// one.
		/// </summary>
		private void xpLVWBackupFiles_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			this._selectedfile = this.xpLVWBackupFiles.Items[e.Item].Text;
			this._islabeledit = true;
		}

		/// <summary>
		/// Builds the ShortInfo text for the plugin menu: the item count, then either the total
		/// size of all listed files when Text is null, or the caller's selection text. Sizes below
		/// 100 bytes show 0 and below 1000 show 1; below 10,000,000 the value is divided by 1024,
		/// so 5,000,000 gives 4882. Above that it is divided by 1024000, so 20,000,000 gives 19,
		/// with the unit text from string 10092.
		/// </summary>
		private void CreateListBoxText(string Text)
		{
			StringBuilder strInfo = null;

			try
			{
				// Sets the application culture on the current thread, which may differ from the
				// one the constructor set.
				System.Threading.Thread.CurrentThread.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
				strInfo = new StringBuilder();

				strInfo.Append(this.xpLVWBackupFiles.Items.Count.ToString());
				strInfo.Append(Language.GetString(10027));
				strInfo.Append("\r\n\r\n\r\n");
				
				if (Text == null)
				{
					strInfo.Append(Language.GetString(10028));
				
					if (this._filesizesum < 100) // b
					{
						strInfo.AppendFormat("0 {0}", Language.GetString(10091));
					}
					else if (this._filesizesum < 1000) // kb
					{
						strInfo.AppendFormat("1 {0}", Language.GetString(10091));
					}
					else if (this._filesizesum < 10000000) // kb
					{
						// Integer division on the field itself, so after this call _filesizesum
						// holds the displayed figure, not bytes, until the next listing resets it.
						this._filesizesum = this._filesizesum / 1024;
						strInfo.AppendFormat("{0} {1}", this._filesizesum.ToString("d"), Language.GetString(10091));
					}
					else // mb
					{
						this._filesizesum = this._filesizesum / 1024000;
						strInfo.AppendFormat("{0} {1}", this._filesizesum.ToString("d"), Language.GetString(10092));
					
					}
					strInfo.Append("\r\n\r\n");
				}
				// Appending null adds nothing, so a null Text gives only the count and the total.
				strInfo.Append(Text);
				this._plugin.oMenuBackup.ShortInfo = strInfo.ToString();
			}
			catch(Exception e)
			{
				this._logger.Info("CreateListBoxText", e);
			}
			finally
			{
				if (strInfo != null)
				{
					strInfo.Remove(0, strInfo.Length);
					strInfo = null;
				}
			}
		}
		/// <summary>
		/// Builds a summary of the selection and passes it to CreateListBoxText. For one item it
		/// shows name, size, type and date, and also raises SelectedFileInfo. For several items it
		/// shows their count and total size, scaled with the same thresholds as CreateListBoxText.
		/// With no selection nothing changes.
		/// </summary>
		private void xpLVWBackupFiles_Click(object sender, System.EventArgs e)
		{
			Int64 iSum = 0;
			StringBuilder strInfo = null;

			try
			{
				strInfo = new StringBuilder();
				if (this.xpLVWBackupFiles.SelectedItems.Count == 0)
				{
					return;
				}
				else if (this.xpLVWBackupFiles.SelectedItems.Count == 1)
				{
					strInfo.Append(Language.GetString(10031));
					strInfo.Append(this.xpLVWBackupFiles.SelectedItems[0].Text);
					strInfo.Append("\r\n\r\n");

					strInfo.Append(Language.GetString(10032));
					strInfo.Append(this.xpLVWBackupFiles.SelectedItems[0].SubItems[1].Text);
					strInfo.Append("\r\n\r\n");

					strInfo.Append(Language.GetString(10033));
					strInfo.Append(this.xpLVWBackupFiles.SelectedItems[0].SubItems[2].Text);
					strInfo.Append("\r\n\r\n");

					strInfo.Append(Language.GetString(10034));
					strInfo.Append(this.xpLVWBackupFiles.SelectedItems[0].SubItems[3].Text);
					strInfo.Append("\r\n\r\n");

					if (this.SelectedFileInfo != null)
					{
						this.SelectedFileInfo(sender, new StringReturnEventArgs(strInfo));
					}
				}
				else
				{
					strInfo.Append(this.xpLVWBackupFiles.SelectedItems.Count + Language.GetString(10035) + "\r\n");
					strInfo.Append(Language.GetString(10028));

					foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWBackupFiles.SelectedItems)
					{
						// Sizes are read again from disk through oFiles rather than from the size
						// column, which holds formatted text.
						iSum += this.oFiles.GetUnFormatedFileSize(this._plugin.BackupPath + item.Text);
					}

					if (iSum < 100) // b
					{
						strInfo.AppendFormat("0 {0}", Language.GetString(10091));
					}
					else if (iSum < 1000) // kb
					{
						strInfo.AppendFormat("1 {0}", Language.GetString(10091));
					}
					else if (iSum < 10000000) // kb
					{
						iSum = iSum / 1024;
						strInfo.AppendFormat("{0} {1}", iSum.ToString("d"), Language.GetString(10091));
					}
					else // mb
					{
						iSum= iSum / 1024000;
						strInfo.AppendFormat("{0} {1}", iSum.ToString("d"), Language.GetString(10092));
					}
						
					strInfo.Append("\r\n");
				}
				this.CreateListBoxText(strInfo.ToString());
			}
			catch(Exception exc)
			{
				this._logger.Info("xpLVWBackupFiles_Click", exc);
			}
			finally
			{
				if (strInfo != null)
				{
					strInfo.Remove(0, strInfo.Length);
					strInfo = null;
				}
			}
		}

		/// <summary>
		/// Opens the view drop-down when its button part is clicked, not only its arrow.
		/// </summary>
		private void dropDownMenuItemViews_Activate(object sender, System.EventArgs e)
		{
			this.dropDownMenuItemViews.Show();
		}

		/// <summary>
		/// Replaces the German designer texts with localized strings from Language; any failure
		/// leaves the remaining designer texts in place.
		/// </summary>
		private void SetCultureText()
		{
			try
			{
				this.Text = Language.GetString(10072);
				this.toolBar1.Text = Language.GetString(10081);
				this.menuBar1.Text = Language.GetString(10082);
				this.mnuEdit.Text = Language.GetString(10030);
				this.mnuView.Text = Language.GetString(10024);
				this.mnuViewLargeIcons.Text = Language.GetString(10041);
				this.mnuViewLargeIcons2.Text = Language.GetString(10041);
				this.mnuViewDetails.Text = Language.GetString(10044);
				this.mnuViewDetails2.Text = Language.GetString(10044);
				this.mnuViewList.Text = Language.GetString(10043);
				this.mnuViewList2.Text = Language.GetString(10043);
				this.mnuViewSmallIcons.Text = Language.GetString(10042);
				this.mnuViewSmallIcons2.Text = Language.GetString(10042);
				this.mnuDelete.Text = Language.GetString(10065);
				this.mnuReDo.Text = Language.GetString(10066);
				this.mnuRefresh.Text = Language.GetString(10067);
				this.mnuRename.Text = Language.GetString(10068);
				this.mnuSelectAll.Text = Language.GetString(10069);
				this.mnuDeselectAll.Text = Language.GetString(10088);
				this.mnuShowFile.Text = Language.GetString(10070);
				this.mnuNavigateDown.Text = Language.GetString(10075);
				this.mnuNavigateUp.Text = Language.GetString(10076);
				
				this.btnNavigateDown.Text = Language.GetString(10077);
				this.btnNavigateDown.ToolTipText = Language.GetString(10078);
				this.btnNavigateUp.Text = Language.GetString(10079);
				this.btnNavigateUp.ToolTipText = Language.GetString(10080);
				this.btnDelete.Text = Language.GetString(10065);
				this.btnDelete.ToolTipText = Language.GetString(10006);
				this.btnReDo.Text = Language.GetString(10066);
				this.btnReDo.ToolTipText = Language.GetString(10005);
				this.btnShowFile.Text = Language.GetString(10070);
				this.btnShowFile.ToolTipText = Language.GetString(10004);
				this.btnRefresh.Text = Language.GetString(10067);
				this.btnRefresh.ToolTipText = Language.GetString(10045);
				this.headFilename.Text = Language.GetString(10000);
				this.headSize.Text = Language.GetString(10001);
				this.headType.Text = Language.GetString(10002);
				this.headDate.Text = Language.GetString(10003);
				this.dropDownMenuItemViews.ToolTipText = Language.GetString(10007);
				this.headerCtlBackup.Text = "   " + Language.GetString(10072);
				this.headerDescription.Text = Language.GetString(10073);
				this.lblDescription.Text = Language.GetString(10074);
				this.headerBackupList.Text = Language.GetString(10087);
			
			
			}
			catch{}
		}

		private void OnMouseLeave(object sender, System.EventArgs e)
		{
			if (this.OnSetStatusText != null)
			{
				this.OnSetStatusText(sender, new StringReturnEventArgs(""));
			}
		}

		/// <summary>
		/// Shows the hovered control's tooltip as status text; a sender that is not a Control is
		/// passed as null to GetToolTip.
		/// </summary>
		private void OnMouseHover(object sender, System.EventArgs e)
		{
			if (this.OnSetStatusText != null)
			{
				this.OnSetStatusText(sender, new StringReturnEventArgs(this.toolTip1.GetToolTip(sender as System.Windows.Forms.Control)));
			}
		}

		/// <summary>
		/// Selects or clears every item inside BeginUpdate and EndUpdate, so the list repaints once
		/// instead of once per item.
		/// </summary>
		private void SelectListviewItems(bool Value)
		{
			this.Cursor = Cursors.WaitCursor;
			this.xpLVWBackupFiles.Focus();
			this.xpLVWBackupFiles.BeginUpdate();
			foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWBackupFiles.Items)
			{
				item.Selected = Value;
			}
			this.xpLVWBackupFiles.EndUpdate();
			this.xpLVWBackupFiles.Focus();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Starts a shell drag of the selected files as full paths, with a preferred effect of Move
		/// so that dropping in the shell moves them out of the backup folder. DoDragDrop blocks
		/// until the drop ends, and the list is then reloaded through the activation handler to
		/// show any moved files as gone.
		/// </summary>
		private void xpLVWBackupFiles_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			ShellDataObject	ddData = null;
			string[]		dragFiles = null;
			int				iCount = 0;

			try
			{
				this._logger.Info("xpLVWBackupFiles_ItemDrag ->");
				if (this.xpLVWBackupFiles.SelectedItems == null)
				{
					this._logger.Info("keine Dateien markiert");
					return;
				}

				ddData = new ShellDataObject();
				dragFiles = new string[this.xpLVWBackupFiles.SelectedItems.Count];

				foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWBackupFiles.SelectedItems)
				{
					dragFiles[iCount] = this.BackupPath + item.Text;
					this._logger.Info("Dragfile: " + item.Text);
					iCount ++;
				}

				ddData.SetData(DataFormats.FileDrop,dragFiles);
				// "Preferred DropEffect" and "InShellDragLoop" are clipboard formats that the
				// Windows shell reads during a file drag.
				ddData.SetData("Preferred DropEffect",DragDropEffects.Move);
				ddData.SetData("InShellDragLoop",1);
				this._logger.Info("DoDragDrop wird ausgeführt");
				this.xpLVWBackupFiles.DoDragDrop(ddData, DragDropEffects.Copy | DragDropEffects.Move);
				ddData=null;
				this._logger.Info("Dateiliste wird geladen");
				this.FormBackup_Activated(sender, EventArgs.Empty);

			}
			catch(Exception exc)
			{
				this._logger.Info("xpLVWBackupFiles_ItemDrag", exc);
			}
			finally
			{
				this._logger.Info("xpLVWBackupFiles_ItemDrag <-");
			}
		}
		/// <summary>
		/// Builds a multi-line tooltip from the hovered item's four columns, using the column
		/// header texts as labels; the index check skips stale hover events after the list has
		/// shrunk.
		/// </summary>
		private void xpLVWBackupFiles_ItemHover(object sender, SteepValley.Windows.Forms.XPItemHoverEventArgs e)
		{
			string strDescription = string.Empty;
			if (e != null && e.Item < this.xpLVWBackupFiles.Items.Count)
			{
				try
				{
					strDescription = this.headFilename.Text + ": " +
						this.xpLVWBackupFiles.Items[e.Item].Text + "\r\n";
					strDescription += this.headSize.Text + ": " +
						this.xpLVWBackupFiles.Items[e.Item].SubItems[1].Text + "\r\n";
					strDescription += this.headType.Text + ": " +
						this.xpLVWBackupFiles.Items[e.Item].SubItems[2].Text + "\r\n";
					strDescription += this.headDate.Text + ": " +
						this.xpLVWBackupFiles.Items[e.Item].SubItems[3].Text;
					toolTip1.SetToolTip(this.xpLVWBackupFiles, strDescription);
				}
				catch{}
			}
		}
	}
}
