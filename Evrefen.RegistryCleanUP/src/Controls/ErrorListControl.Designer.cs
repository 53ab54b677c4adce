namespace Evrefen.RegistryCleanUP.Controls
{
	partial class ErrorListControl
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorListControl));
			this.imlSmall = new System.Windows.Forms.ImageList(this.components);
			this.mnuNaviButtons = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.borderPanel1 = new Evrefen.Controls.BorderPanel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tvbNaviButtons = new Evrefen.Controls.TravelButton();
			this.lblTotalEntries = new System.Windows.Forms.Label();
			this.divider1 = new Evrefen.Controls.Divider();
			this.lblPage = new System.Windows.Forms.Label();
			this.clvErrorList = new Evrefen.Controls.CollapsibleListView();
			this.cmnuErrorList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.AlwaysIgnoreCollapsibleItemMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.AlwaysIgnoreListviewItemMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.capHeader = new Evrefen.Controls.Caption();
			this.borderPanel1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.cmnuErrorList.SuspendLayout();
			this.SuspendLayout();
			// 
			// imlSmall
			// 
			this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
			this.imlSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imlSmall.Images.SetKeyName(0, "Closed-Folder-yellow_16.png");
			this.imlSmall.Images.SetKeyName(1, "regsyb_binary16.png");
			this.imlSmall.Images.SetKeyName(2, "regsyb_string16.png");
			// 
			// mnuNaviButtons
			// 
			this.mnuNaviButtons.Name = "mnuNaviButtons";
			this.mnuNaviButtons.ShowItemToolTips = false;
			this.mnuNaviButtons.Size = new System.Drawing.Size(61, 4);
			this.mnuNaviButtons.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuNaviButtons_ItemClicked);
			// 
			// borderPanel1
			// 
			this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.borderPanel1.BottomBorderSize = 1;
			this.borderPanel1.Controls.Add(this.splitContainer1);
			this.borderPanel1.LeftBorderSize = 1;
			this.borderPanel1.Location = new System.Drawing.Point(0, 25);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.RightBorderSize = 1;
			this.borderPanel1.Size = new System.Drawing.Size(599, 304);
			this.borderPanel1.TabIndex = 2;
			this.borderPanel1.TopBorderSize = 1;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tvbNaviButtons);
			this.splitContainer1.Panel1.Controls.Add(this.lblTotalEntries);
			this.splitContainer1.Panel1.Controls.Add(this.divider1);
			this.splitContainer1.Panel1.Controls.Add(this.lblPage);
			this.splitContainer1.Panel1MinSize = 0;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.clvErrorList);
			this.splitContainer1.Size = new System.Drawing.Size(593, 298);
			this.splitContainer1.SplitterDistance = 42;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 54;
			// 
			// tvbNaviButtons
			// 
			this.tvbNaviButtons.BackToolTip = null;
			this.tvbNaviButtons.DropDownMenu = this.mnuNaviButtons;
			this.tvbNaviButtons.ForwardToolTip = null;
			this.tvbNaviButtons.Location = new System.Drawing.Point(2, 2);
			this.tvbNaviButtons.Name = "tvbNaviButtons";
			this.tvbNaviButtons.Size = new System.Drawing.Size(72, 29);
			this.tvbNaviButtons.TabIndex = 5;
			this.tvbNaviButtons.TabStop = false;
			this.tvbNaviButtons.ItemClicked += new Evrefen.Controls.TravelButtonItemClickedEventHandler(this.tvbNaviButtons_ItemClicked);
			// 
			// lblTotalEntries
			// 
			this.lblTotalEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTotalEntries.Location = new System.Drawing.Point(471, 15);
			this.lblTotalEntries.Name = "lblTotalEntries";
			this.lblTotalEntries.Size = new System.Drawing.Size(120, 13);
			this.lblTotalEntries.TabIndex = 4;
			this.lblTotalEntries.Text = "label1";
			this.lblTotalEntries.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// divider1
			// 
			this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
			this.divider1.Location = new System.Drawing.Point(0, 33);
			this.divider1.Name = "divider1";
			this.divider1.PointColor = System.Drawing.Color.DarkGray;
			this.divider1.PointSize = new System.Drawing.Size(3, 3);
			this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
			this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.divider1.Size = new System.Drawing.Size(593, 8);
			this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.divider1.TabIndex = 3;
			// 
			// lblPage
			// 
			this.lblPage.AutoSize = true;
			this.lblPage.Location = new System.Drawing.Point(80, 15);
			this.lblPage.Name = "lblPage";
			this.lblPage.Size = new System.Drawing.Size(35, 13);
			this.lblPage.TabIndex = 2;
			this.lblPage.Text = "label1";
			// 
			// clvErrorList
			// 
			this.clvErrorList.AutoScroll = true;
			this.clvErrorList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.clvErrorList.ContextMenuStrip = this.cmnuErrorList;
			this.clvErrorList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clvErrorList.Location = new System.Drawing.Point(0, 0);
			this.clvErrorList.Name = "clvErrorList";
			this.clvErrorList.ShowWaitingText = true;
			this.clvErrorList.Size = new System.Drawing.Size(593, 255);
			this.clvErrorList.TabIndex = 0;
			this.clvErrorList.WaitingText = "List is creating. Please wait";
			this.clvErrorList.WaitingTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.clvErrorList.ListItemsChanged += new System.EventHandler(this.clvErrorList_ListItemsChanged);
			this.clvErrorList.MouseHover += new System.EventHandler(this.clvErrorList_MouseHover);
			// 
			// cmnuErrorList
			// 
			this.cmnuErrorList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuUnselectAll,
			this.mnuSelectAll,
			this.AlwaysIgnoreCollapsibleItemMenu,
			this.AlwaysIgnoreListviewItemMenu});
			this.cmnuErrorList.Name = "cmnuErrorList";
			this.cmnuErrorList.Size = new System.Drawing.Size(235, 114);
			// 
			// mnuUnselectAll
			// 
			this.mnuUnselectAll.Name = "mnuUnselectAll";
			this.mnuUnselectAll.Size = new System.Drawing.Size(234, 22);
			this.mnuUnselectAll.Text = "Unselect all";
			this.mnuUnselectAll.Click += new System.EventHandler(this.mnuUnselectAll_Click);
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Name = "mnuSelectAll";
			this.mnuSelectAll.Size = new System.Drawing.Size(234, 22);
			this.mnuSelectAll.Text = "Select all";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// AlwaysIgnoreCollapsibleItemMenu
			// 
			this.AlwaysIgnoreCollapsibleItemMenu.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Handstop_16;
			this.AlwaysIgnoreCollapsibleItemMenu.Name = "AlwaysIgnoreCollapsibleItemMenu";
			this.AlwaysIgnoreCollapsibleItemMenu.Size = new System.Drawing.Size(234, 22);
			this.AlwaysIgnoreCollapsibleItemMenu.Text = "Always ignore collapsible item";
			this.AlwaysIgnoreCollapsibleItemMenu.Click += new System.EventHandler(this.AlwaysIgnoreCollapsibleItemMenu_Click);
			// 
			// AlwaysIgnoreListviewItemMenu
			// 
			this.AlwaysIgnoreListviewItemMenu.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Handstop_16;
			this.AlwaysIgnoreListviewItemMenu.Name = "AlwaysIgnoreListviewItemMenu";
			this.AlwaysIgnoreListviewItemMenu.Size = new System.Drawing.Size(234, 22);
			this.AlwaysIgnoreListviewItemMenu.Text = "Always ignore listview item";
			this.AlwaysIgnoreListviewItemMenu.Visible = false;
			this.AlwaysIgnoreListviewItemMenu.Click += new System.EventHandler(this.AlwaysIgnoreListviewItemMenu_Click);
			// 
			// capHeader
			// 
			this.capHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.capHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.capHeader.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Normal;
			this.capHeader.Location = new System.Drawing.Point(0, 2);
			this.capHeader.Name = "capHeader";
			this.capHeader.Size = new System.Drawing.Size(599, 22);
			this.capHeader.TabIndex = 1;
			this.capHeader.Text = "Error list";
			// 
			// ErrorListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.capHeader);
			this.DoubleBuffered = true;
			this.Name = "ErrorListControl";
			this.Size = new System.Drawing.Size(600, 332);
			this.borderPanel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.cmnuErrorList.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Evrefen.Controls.CollapsibleListView clvErrorList;
		private Evrefen.Controls.Caption capHeader;
		private Evrefen.Controls.BorderPanel borderPanel1;
		private System.Windows.Forms.ImageList imlSmall;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Label lblPage;
		private Evrefen.Controls.Divider divider1;
		private System.Windows.Forms.Label lblTotalEntries;
		private Evrefen.Controls.TravelButton tvbNaviButtons;
		private System.Windows.Forms.ContextMenuStrip mnuNaviButtons;
		private System.Windows.Forms.ContextMenuStrip cmnuErrorList;
		private System.Windows.Forms.ToolStripMenuItem mnuUnselectAll;
		private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem AlwaysIgnoreCollapsibleItemMenu;
		private System.Windows.Forms.ToolStripMenuItem AlwaysIgnoreListviewItemMenu;
	}
}
