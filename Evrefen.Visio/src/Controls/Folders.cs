/*
 * Shows the folders of a FolderCollection as rows of title and path, and lets the user give the
 * selected row a new path through a folder browser. The host calls SetFolders to fill the list and
 * hand over the collection. Selecting a row enables the change button. A confirmed dialog then
 * rewrites the matching rows, inserts a rebuilt Folder into the collection and raises
 * OnChangeFolders. Hovering the button or the list sends that control's tooltip through
 * OnSetStatusText, and leaving sends an empty string.
 */
namespace Evrefen.Visio.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using Evrefen.Common;
    using Evrefen.Common.Logging;
    using Evrefen.OffCommon;
    using Evrefen.OffCommon.Data;
    using XPCommonControls;
    using Evrefen.Onenote.Controls;
	
	internal class Folders : System.Windows.Forms.UserControl
	{
		#region Events
        /// <summary>
        /// Raised only after the folder dialog returns OK, and only when a handler is attached. It
        /// carries the stored collection, not just the changed entry.
        /// </summary>
        internal event FoldersHandler OnChangeFolders;
		/// <summary>
		/// Carries the hovered control's tooltip text, or an empty string on leave, so the host can
		/// show it in a status line.
		/// </summary>
		internal event StringReturnEventHandler OnSetStatusText;
        #endregion

        #region Properties
        /// <summary>
        /// Gives the host direct access to the inner list view instance, the same object this
        /// control fills and reads.
        /// </summary>
        internal SteepValley.Windows.Forms.XPListView XPListView
        {
            get
            {
                return this.xpLVWFolders;
            }
        }
         #endregion
        
        #region Members
		private bool _disposed = false;
		private Evrefen.Common.Logging.Log _logger = LogManager.GetLogger(typeof(Evrefen.Visio.Controls.Folders));
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Stays null until SetFolders runs. btnChange_Click indexes into it by title, so the list
        /// must be filled through SetFolders before a change can be applied.
        /// </summary>
        private Evrefen.OffCommon.Data.FolderCollection _foldercol;
        private SteepValley.Windows.Forms.XPListView xpLVWFolders;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.ColumnHeader colHeadFolders;
        private System.Windows.Forms.ColumnHeader colHeadName;
        private System.Windows.Forms.ImageList imlLarge;
        private SteepValley.Windows.Forms.XPDivider xpDivider1;
        private CatDescription catDescription1;
        private System.Windows.Forms.ImageList imlSmall;
        private System.Windows.Forms.Label lblFolders;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        #endregion

        #region Lifecycle
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The order matters here: MyInitializeComponent sets texts on controls and disables
		/// controls that InitializeComponent creates.
		/// </summary>
		internal Folders(bool isInstalled)
		{
			InitializeComponent();
			MyInitializeComponent(isInstalled);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag stops a second call from disposing components again.
            if (disposing && !this._disposed)
            {
                _disposed = true;
                _logger = null;
                if (components != null)
                    components.Dispose();
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Folders));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.catDescription1 = new CatDescription();
            this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
            this.lblFolders = new System.Windows.Forms.Label();
            this.btnChange = new System.Windows.Forms.Button();
            this.xpLVWFolders = new SteepValley.Windows.Forms.XPListView(this.components);
            this.colHeadName = new System.Windows.Forms.ColumnHeader();
            this.colHeadFolders = new System.Windows.Forms.ColumnHeader();
            this.imlLarge = new System.Windows.Forms.ImageList(this.components);
            this.imlSmall = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // catDescription1
            // 
            this.catDescription1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.catDescription1.BackColor = System.Drawing.Color.White;
            this.catDescription1.Location = new System.Drawing.Point(8, 8);
            this.catDescription1.Name = "catDescription1";
            this.catDescription1.Size = new System.Drawing.Size(656, 48);
            this.catDescription1.TabIndex = 0;
            // 
            // xpDivider1
            // 
            this.xpDivider1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.xpDivider1.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
            this.xpDivider1.Location = new System.Drawing.Point(112, 68);
            this.xpDivider1.Name = "xpDivider1";
            this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider1.Size = new System.Drawing.Size(552, 8);
            this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.xpDivider1.TabIndex = 8;
            // 
            // lblFolders
            // 
            this.lblFolders.AutoSize = true;
            this.lblFolders.Location = new System.Drawing.Point(16, 64);
            this.lblFolders.Name = "lblFolders";
            this.lblFolders.Size = new System.Drawing.Size(91, 16);
            this.lblFolders.TabIndex = 10;
            this.lblFolders.Text = "Dateien- / Ordner";
            // 
            // btnChange
            // 
            this.btnChange.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnChange.BackColor = System.Drawing.SystemColors.Control;
            this.btnChange.Enabled = false;
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChange.Location = new System.Drawing.Point(560, 304);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(96, 23);
            this.btnChange.TabIndex = 26;
            this.btnChange.Text = "Ändern";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            this.btnChange.MouseHover += new System.EventHandler(this.Mouse_Hover);
            this.btnChange.MouseLeave += new System.EventHandler(this.Mouse_Leave);
            // 
            // xpLVWFolders
            // 
            this.xpLVWFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.xpLVWFolders.Autosize = true;
            this.xpLVWFolders.AutosizeColumnIndex = 1;
            this.xpLVWFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeadName,
            this.colHeadFolders});
            this.xpLVWFolders.FullRowSelect = true;
            this.xpLVWFolders.HideSelection = false;
            this.xpLVWFolders.LargeImageList = this.imlLarge;
            this.xpLVWFolders.Location = new System.Drawing.Point(24, 88);
            this.xpLVWFolders.MultiSelect = false;
            this.xpLVWFolders.Name = "xpLVWFolders";
            this.xpLVWFolders.Size = new System.Drawing.Size(632, 208);
            this.xpLVWFolders.SmallImageList = this.imlSmall;
            this.xpLVWFolders.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.xpLVWFolders.TabIndex = 28;
            this.xpLVWFolders.TileColumns = new int[] {
                    1};
            this.xpLVWFolders.View = SteepValley.Windows.Forms.ExtendedView.Details;
            this.xpLVWFolders.DoubleClick += new System.EventHandler(this.btnChange_Click);
            this.xpLVWFolders.MouseHover += new System.EventHandler(this.Mouse_Hover);
            this.xpLVWFolders.ItemHover += new SteepValley.Windows.Forms.XPListView.XPItemHoverEventHandler(this.xpLVWFolders_ItemHover);
            this.xpLVWFolders.SelectedIndexChanged += new System.EventHandler(this.xpLVWFolders_SelectedIndexChanged);
            this.xpLVWFolders.MouseLeave += new System.EventHandler(this.Mouse_Leave);
            // 
            // colHeadName
            // 
            this.colHeadName.Text = "Name";
            this.colHeadName.Width = 180;
            // 
            // colHeadFolders
            // 
            this.colHeadFolders.Text = "Folder";
            this.colHeadFolders.Width = 448;
            // 
            // imlLarge
            // 
            this.imlLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.imlLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlLarge.ImageStream")));
            this.imlLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlSmall
            // 
            this.imlSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
            this.imlSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Folders
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblFolders);
            this.Controls.Add(this.xpLVWFolders);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.xpDivider1);
            this.Controls.Add(this.catDescription1);
            this.Name = "Folders";
            this.Size = new System.Drawing.Size(672, 336);
            this.Tag = "";
            this.ResumeLayout(false);

		}
		#endregion

        #region Life methods
        /// <summary>
        /// Captions are localized before the install check, so disabled controls still show their
        /// looked-up texts. Only the direct children of this control are switched off.
        /// </summary>
        private void MyInitializeComponent(bool isInstalled)
		{
            this.SetCultureInfo();
			// Deaktiviere Controls im Falle das Programm nicht installiert ist
			if( !isInstalled )
			{
				foreach ( Control control in this.Controls )
				{
					control.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Replaces the designer's fixed captions with strings looked up by number. It also sets
		/// the button tooltip that Mouse_Hover later reports.
		/// </summary>
		private void SetCultureInfo()
		{
			this.catDescription1.HeaderText = Language.GetString(40000);
            this.catDescription1.DetailsText = Language.GetString(30000);
			this.lblFolders.Text = Language.GetString(30001);
			this.colHeadName.Text = Language.GetString(30002);
			this.colHeadFolders.Text = Language.GetString(30003);
			this.btnChange.Text = Language.GetString(30004);
			this.toolTip.SetToolTip(this.btnChange, Language.GetString(30008));
		}
		#endregion

		#region Event handling

        #region String Return Eventhandling
        /// <summary>
        /// The status line shows the tooltip of the hovered control. A control without a tooltip
        /// sends an empty string.
        /// </summary>
        private void Mouse_Hover(object sender, System.EventArgs e)
        {
            if (OnSetStatusText != null)
                OnSetStatusText(sender, new StringReturnEventArgs(toolTip.GetToolTip((Control)sender)));
        }

        /// <summary>
        /// The empty string tells the host to clear whatever text the last hover set.
        /// </summary>
        private void Mouse_Leave(object sender, System.EventArgs e)
        {
            if (OnSetStatusText != null)
                OnSetStatusText(sender, new StringReturnEventArgs(string.Empty));
        }
        #endregion

        private void xpLVWFolders_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The change button needs a selected row. MultiSelect is off, so any selection is
            // exactly one row.
            if (xpLVWFolders.SelectedItems.Count > 0)
                this.btnChange.Enabled = true;
            else
                this.btnChange.Enabled = false;
        }
        #endregion

        #region public Methods
        internal void SetFolders(Evrefen.OffCommon.Data.FolderCollection foldersCol)
		{
            // The collection is kept by reference. btnChange_Click looks entries up in it and
            // passes the same object back through OnChangeFolders.
            _foldercol = foldersCol;
            SteepValley.Windows.Forms.XPListViewItem item = null;
            // Clearing first makes each call replace the rows rather than append to them.
            this.xpLVWFolders.Items.Clear();

            this.xpLVWFolders.SuspendLayout();
			foreach(Evrefen.OffCommon.Data.Folder folder in foldersCol)
			{
				item = new SteepValley.Windows.Forms.XPListViewItem();
				// Every row uses the first image of both image lists.
				item.ImageIndex = 0;
				item.Text = folder.Title;
				// The path becomes column 1. btnChange_Click reads that column as the dialog's
				// start path and overwrites it after a change.
				item.SubItems.Add(folder.FolderPath);
				this.xpLVWFolders.Items.Add(item);
			}
            this.xpLVWFolders.ResumeLayout(true);
		}

        /// <summary>
        /// Sets the selected state of every row to Value. A null or empty item list returns at
        /// once.
        /// </summary>
        internal void SelectListviewItems(bool Value)
        {
            if (this.xpLVWFolders.Items == null || this.xpLVWFolders.Items.Count == 0) return;
            foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWFolders.Items)
            {
                item.Selected = Value;
            }
        }
        #endregion

        #region Eventhandling
        private void btnChange_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = DialogResult.Cancel;
			Evrefen.OffCommon.Data.Folder folder = null;
            Evrefen.OffCommon.Data.Folder orgfolder = null;
			// Double-clicking the list also calls this handler, so an empty selection has to be
			// checked here as well.
			if(this.xpLVWFolders.SelectedItems == null || this.xpLVWFolders.SelectedItems.Count == 0) return;
			// Column 1 holds the path added in SetFolders, so the browser opens at the folder's
			// current location.
			folderBrowserDialog1.SelectedPath = this.xpLVWFolders.SelectedItems[0].SubItems[1].Text;
            folderBrowserDialog1.Description = Language.GetString(30006);
			// Any result other than OK leaves the list, the collection and the host untouched.
			dr = folderBrowserDialog1.ShowDialog();


			if(dr == DialogResult.OK)
			{
				// One Folder object is built before the loop. If several rows share the selected
				// title, the same object is refilled and inserted for each of them.
				folder = new Evrefen.OffCommon.Data.Folder();                
				foreach(SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWFolders.Items)
				{
					// Rows are matched by title, not by position, because the list sorts ascending
					// and need not follow the collection's order. Every row whose title equals the
					// selected one is updated.
					if (item.Text.Equals( this.xpLVWFolders.SelectedItems[0].Text) )
					{
                        // The collection is indexed by title. The new folder copies MainKey,
                        // SubKey and ValueName from the original, so only the path differs.
                        orgfolder = this._foldercol[ item.Text ];
                        folder.MainKey = orgfolder.MainKey;
                        folder.SubKey = orgfolder.SubKey;
                        folder.ValueName = orgfolder.ValueName;
						folder.Title = item.Text;
						folder.FolderPath = this.folderBrowserDialog1.SelectedPath;
						item.SubItems[1].Text = this.folderBrowserDialog1.SelectedPath;
                        // The row text and the collection are both updated here, so the next
                        // lookup by title and the next dialog start path agree.
                        this._foldercol.Insert( folder );
					}
				}
                // The host gets the whole collection after any confirmed dialog, even when the
                // chosen path equals the old one.
                if (OnChangeFolders != null)
                    OnChangeFolders(this._foldercol);
			}
        }

        private void xpLVWFolders_ItemHover(object sender, SteepValley.Windows.Forms.XPItemHoverEventArgs e)
        {

        }
        #endregion
    }
}
