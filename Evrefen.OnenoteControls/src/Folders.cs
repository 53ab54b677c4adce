/*
 * A WinForms user control that lists folder entries (title and path) from a FolderCollection and
 * lets the user point one entry at a new path with a folder browser dialog. SetFolders fills the
 * list and keeps the collection. Selecting an item enables the change button. Clicking that button
 * or double-clicking the list opens the dialog, and on OK the control updates the collection and
 * raises OnChangeFolders. Hovering over or leaving the button or the list raises OnSetStatusText
 * with tooltip text or an empty string. When built as not installed, the direct child controls are
 * disabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Evrefen.OffCommon;
using Evrefen.OffCommon.Data;
using Evrefen.Common;
using Evrefen.Common.Logging;
using SteepValley.Windows.Forms;

namespace Evrefen.Onenote.Controls
{
	internal class Folders : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imlLarge;
		private System.Windows.Forms.ColumnHeader colHeadFolders;
		private CatDescription catDescription1;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Label lblFolders;
		private System.Windows.Forms.ColumnHeader colHeadName;
		private System.Windows.Forms.ImageList imlSmall;
		private SteepValley.Windows.Forms.XPListView xpLVWFolders;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Backing fields for the two events stay null until something subscribes, so every raise
		/// checks for null first.
		/// </summary>
		private FoldersHandler _onChangeFolders = null;
		private StringReturnEventHandler _onSetStatusText = null;

		private Log _logger;
	    private FolderCollection _foldercol;
	    private bool _disposed;

		#region COM-Support

		internal event FoldersHandler OnChangeFolders
		{
			add{ _onChangeFolders += value; }
			remove{ _onChangeFolders -= value; }	
		}

		internal event StringReturnEventHandler OnSetStatusText
		{
			add{ _onSetStatusText += value; }
			remove{ _onSetStatusText -= value; }	
		}

		internal SteepValley.Windows.Forms.XPListView XPListView
		{
			get{return this.xpLVWFolders;}
		}

		/// <summary>
		/// The designer layout must run first, so the localized texts replace its defaults and the
		/// disabling loop finds the child controls.
		/// </summary>
		internal Folders(bool isInstalled)
		{
			_logger = LogManager.GetLogger(typeof (Folders));
			InitializeComponent();
            MyInitializeComponent(isInstalled);
		}

		protected override void Dispose(bool disposing )
		{
			// The _disposed flag makes a repeated call skip the cleanup, but the call is still
			// passed on to the base class.
			if (disposing && !_disposed)
			{
			    _disposed = true;

				_logger = null;

				if(components != null)
					components.Dispose();

				GC.SuppressFinalize(this);
			}

		    base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Folders));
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // catDescription1
            // 
            this.catDescription1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.catDescription1.BackColor = System.Drawing.Color.White;
            this.catDescription1.Location = new System.Drawing.Point(8, 8);
            this.catDescription1.Name = "catDescription1";
            this.catDescription1.Size = new System.Drawing.Size(656, 48);
            this.catDescription1.TabIndex = 0;
            // 
            // xpDivider1
            // 
            this.xpDivider1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.xpDivider1.Direction = SteepValley.Windows.Forms.Direction.Right;
            this.xpDivider1.Location = new System.Drawing.Point(64, 68);
            this.xpDivider1.Name = "xpDivider1";
            this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider1.Size = new System.Drawing.Size(600, 8);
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
            this.btnChange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnChange.BackColor = System.Drawing.SystemColors.Control;
            this.btnChange.Enabled = false;
            this.btnChange.FlatStyle = FlatStyle.System;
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
            this.xpLVWFolders.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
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

            this.colHeadName.Text = "Name";
            this.colHeadName.Width = 180;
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

		#region internal stuff
		private void MyInitializeComponent(bool isInstalled)
		{
			SetCultureInfo();

			if(!isInstalled)
			{
				foreach(Control ctl in this.Controls)
				{
					ctl.Enabled = false;
				}
			}
		}

		private void SetCultureInfo()
		{
			this.catDescription1.HeaderText = Language.GetString(40000);
			this.catDescription1.DetailsText = Language.GetString(30000);
			this.lblFolders.Text = Language.GetString(30001);
			this.colHeadName.Text = Language.GetString(30002);
			this.colHeadFolders.Text = Language.GetString(30003);
			this.btnChange.Text = Language.GetString(30004);
			// Only the button gets a tooltip, and Mouse_Hover reuses this text as the status line.
			this.toolTip1.SetToolTip(this.btnChange, Language.GetString(30008));
		}

		private void Mouse_Hover(object sender, System.EventArgs e)
		{
			if(_onSetStatusText != null)
			{
				// The cast holds because only controls (the button and the list) are wired to this
				// handler.
				_onSetStatusText(sender, new StringReturnEventArgs(this.toolTip1.GetToolTip((Control)sender)));
			}
		}

		private void Mouse_Leave(object sender, System.EventArgs e)
		{
			if(_onSetStatusText != null)
			{
				_onSetStatusText(sender, new StringReturnEventArgs(string.Empty));
			}
		}

		private void xpLVWFolders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so this tracks whether exactly one row is selected.
			if(this.xpLVWFolders.SelectedItems.Count > 0)
			{
				this.btnChange.Enabled = true;
			}
			else
			{
				this.btnChange.Enabled = false;
			}
		}

		#endregion

		#region internal Interface
		/// <summary>
		/// The collection reference is kept because btnChange_Click later looks entries up in it by
		/// title.
		/// </summary>
		internal void SetFolders(FolderCollection foldersCol)
		{
			this._foldercol = foldersCol;
			XPListViewItem itemTemp = null;
			this.xpLVWFolders.Items.Clear();

			this.xpLVWFolders.SuspendLayout();

			foreach(Folder olFolder in foldersCol)
			{
				itemTemp = new XPListViewItem();
				itemTemp.ImageIndex = 0;
				itemTemp.Text =  olFolder.Title;
				// The path goes into column index 1, which btnChange_Click reads back as
				// SubItems[1].
				itemTemp.SubItems.Add(olFolder.FolderPath);
				this.xpLVWFolders.Items.Add(itemTemp);
			}

			this.xpLVWFolders.ResumeLayout();
		}
		#endregion

		#region Button events
		private void btnChange_Click(object sender, System.EventArgs e)
		{
			DialogResult res = DialogResult.Cancel;
			Folder newFolder = null;
			Folder oldFolder = null;

			if(this.xpLVWFolders.SelectedItems == null || this.xpLVWFolders.SelectedItems.Count == 0)
			{
				return;
			}

			// The dialog opens at the selected row's current path.
			this.folderBrowserDialog1.SelectedPath = this.xpLVWFolders.SelectedItems[0].SubItems[1].Text;
			this.folderBrowserDialog1.Description = Language.GetString(30006);
			res = this.folderBrowserDialog1.ShowDialog();
		    if (res == DialogResult.OK)
			{
				newFolder = new Folder();

				foreach(XPListViewItem item in this.xpLVWFolders.Items)
				{
					// Rows are matched by title, so every row whose title equals the selected one
					// gets the new path.
					if(item.Text.Equals(this.xpLVWFolders.SelectedItems[0].Text))
					{
						oldFolder = this._foldercol[item.Text];

						// Only the title and the path come from the list. The keys and ValueName
						// are copied from the entry found in the collection by that title.
						newFolder.MainKey = oldFolder.MainKey;
						newFolder.SubKey = oldFolder.SubKey;
						newFolder.ValueName = oldFolder.ValueName;
						newFolder.Title = item.Text;
						newFolder.FolderPath = this.folderBrowserDialog1.SelectedPath;

						item.SubItems[1].Text = this.folderBrowserDialog1.SelectedPath;
						this._foldercol.Insert(newFolder);
					}
				}

				// Subscribers receive the whole collection, not only the changed entry. The event
				// is raised on any OK, even if no row matched.
				if(_onChangeFolders != null)
				{
					_onChangeFolders(this._foldercol);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Sets the Selected state on each row. This can raise SelectedIndexChanged, which updates
		/// whether the change button is enabled.
		/// </summary>
		internal void SelectListviewItems(bool Value)
		{
			if(this.xpLVWFolders.Items == null || this.xpLVWFolders.Items.Count == 0)
			{
				return;
			}

			foreach(XPListViewItem item in this.xpLVWFolders.Items)
			{
				item.Selected = Value;
			}
		}

        private void xpLVWFolders_ItemHover(object sender, SteepValley.Windows.Forms.XPItemHoverEventArgs e)
        {
        }

	}
}
