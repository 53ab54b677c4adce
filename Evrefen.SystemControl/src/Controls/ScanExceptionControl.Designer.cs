namespace Evrefen.SystemControl.Controls
{
    partial class ScanExceptionControl
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanExceptionControl));
            this.cmsListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlAction = new Evrefen.Controls.BorderPanel();
            this.btnSave = new Evrefen.Controls.GlassButton();
            this.btnBackAndSave = new Evrefen.Controls.GlassButton();
            this.btnBack = new Evrefen.Controls.GlassButton();
            this.cptAction = new Evrefen.Controls.Caption();
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvwKeys = new System.Windows.Forms.TreeView();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.btnToScanExceptionList = new Evrefen.Controls.GlassButton();
            this.btnFromScanExceptionList = new Evrefen.Controls.GlassButton();
            this.lvwScanExceptions = new System.Windows.Forms.ListView();
            this.colMainKey = new System.Windows.Forms.ColumnHeader();
            this.colSubKey = new System.Windows.Forms.ColumnHeader();
            this.imlList = new System.Windows.Forms.ImageList(this.components);
            this.lblScanExceptionDescription = new System.Windows.Forms.Label();
            this.cptRegistryAnalysisExceptions = new Evrefen.Controls.Caption();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmsListMenu.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsListMenu
            // 
            this.cmsListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRemove,
            this.mnuRemoveAll});
            this.cmsListMenu.Name = "cmsListMenu";
            this.cmsListMenu.Size = new System.Drawing.Size(192, 48);
            // 
            // mnuRemove
            // 
            this.mnuRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuRemove.Name = "mnuRemove";
            this.mnuRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuRemove.Size = new System.Drawing.Size(191, 22);
            this.mnuRemove.Text = "Remove";
            this.mnuRemove.Click += new System.EventHandler(this.btnFromScanExceptionList_Click);
            // 
            // mnuRemoveAll
            // 
            this.mnuRemoveAll.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
            this.mnuRemoveAll.Name = "mnuRemoveAll";
            this.mnuRemoveAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.mnuRemoveAll.Size = new System.Drawing.Size(191, 22);
            this.mnuRemoveAll.Text = "Remove all";
            this.mnuRemoveAll.Click += new System.EventHandler(this.mnuRemoveAll_Click);
            // 
            // pnlAction
            // 
            this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAction.BottomBorderSize = 1;
            this.pnlAction.Controls.Add(this.btnSave);
            this.pnlAction.Controls.Add(this.btnBackAndSave);
            this.pnlAction.Controls.Add(this.btnBack);
            this.pnlAction.LeftBorderSize = 1;
            this.pnlAction.Location = new System.Drawing.Point(4, 336);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.RightBorderSize = 1;
            this.pnlAction.Size = new System.Drawing.Size(676, 88);
            this.pnlAction.TabIndex = 58;
            this.pnlAction.TopBorderSize = 1;
            // 
            // btnSave
            // 
            this.btnSave.AnimateGlow = true;
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Location = new System.Drawing.Point(589, 21);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(74, 55);
            this.btnSave.TabIndex = 58;
            this.btnSave.Text = "Save";
            this.btnSave.UseCompatibleTextRendering = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnBackAndSave
            // 
            this.btnBackAndSave.AnimateGlow = true;
            this.btnBackAndSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackAndSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBackAndSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackAndSave.Location = new System.Drawing.Point(90, 21);
            this.btnBackAndSave.Name = "btnBackAndSave";
            this.btnBackAndSave.Size = new System.Drawing.Size(492, 55);
            this.btnBackAndSave.TabIndex = 55;
            this.btnBackAndSave.Text = "« Back && save «";
            this.btnBackAndSave.UseCompatibleTextRendering = true;
            this.btnBackAndSave.Click += new System.EventHandler(this.btnBackAndSave_Click);
            // 
            // btnBack
            // 
            this.btnBack.AnimateGlow = true;
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack.Location = new System.Drawing.Point(10, 21);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(74, 55);
            this.btnBack.TabIndex = 56;
            this.btnBack.Text = "« Back";
            this.btnBack.UseCompatibleTextRendering = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // cptAction
            // 
            this.cptAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptAction.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Style1;
            this.cptAction.Location = new System.Drawing.Point(4, 313);
            this.cptAction.Name = "cptAction";
            this.cptAction.Size = new System.Drawing.Size(676, 22);
            this.cptAction.TabIndex = 57;
            this.cptAction.Text = "Actions";
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.borderPanel1.BottomBorderSize = 1;
            this.borderPanel1.Controls.Add(this.splitContainer1);
            this.borderPanel1.Controls.Add(this.lblScanExceptionDescription);
            this.borderPanel1.LeftBorderSize = 1;
            this.borderPanel1.Location = new System.Drawing.Point(5, 28);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderSize = 1;
            this.borderPanel1.Size = new System.Drawing.Size(675, 279);
            this.borderPanel1.TabIndex = 7;
            this.borderPanel1.TopBorderSize = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 22);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvwKeys);
            this.splitContainer1.Panel1MinSize = 180;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnToScanExceptionList);
            this.splitContainer1.Panel2.Controls.Add(this.btnFromScanExceptionList);
            this.splitContainer1.Panel2.Controls.Add(this.lvwScanExceptions);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(660, 251);
            this.splitContainer1.SplitterDistance = 221;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 2;
            // 
            // tvwKeys
            // 
            this.tvwKeys.AllowDrop = true;
            this.tvwKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwKeys.HideSelection = false;
            this.tvwKeys.ImageIndex = 0;
            this.tvwKeys.ImageList = this.imlTree;
            this.tvwKeys.Location = new System.Drawing.Point(0, 0);
            this.tvwKeys.Name = "tvwKeys";
            this.tvwKeys.SelectedImageIndex = 0;
            this.tvwKeys.ShowRootLines = false;
            this.tvwKeys.Size = new System.Drawing.Size(221, 251);
            this.tvwKeys.TabIndex = 2;
            this.tvwKeys.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvwKeys_AfterCollapse);
            this.tvwKeys.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwKeys_BeforeExpand);
            this.tvwKeys.DoubleClick += new System.EventHandler(this.btnToScanExceptionList_Click);
            this.tvwKeys.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvwKeys_MouseUp);
            this.tvwKeys.MouseEnter += new System.EventHandler(this.tvwKeys_MouseEnter);
            this.tvwKeys.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvwKeys_MouseMove);
            this.tvwKeys.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwKeys_MouseDown);
            this.tvwKeys.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvwKeys_AfterExpand);
            this.tvwKeys.MouseHover += new System.EventHandler(this.MouseHoverControl);
            this.tvwKeys.MouseLeave += new System.EventHandler(this.tvwKeys_MouseLeave);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "pc_16.png");
            this.imlTree.Images.SetKeyName(1, "folder_16.png");
            this.imlTree.Images.SetKeyName(2, "folder2_16.png");
            // 
            // btnToScanExceptionList
            // 
            this.btnToScanExceptionList.AnimateGlow = true;
            this.btnToScanExceptionList.CornerRadius = 4;
            this.btnToScanExceptionList.Location = new System.Drawing.Point(2, 135);
            this.btnToScanExceptionList.Name = "btnToScanExceptionList";
            this.btnToScanExceptionList.ShowSpecialSymbol = true;
            this.btnToScanExceptionList.Size = new System.Drawing.Size(32, 32);
            this.btnToScanExceptionList.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.Next;
            this.btnToScanExceptionList.TabIndex = 2;
            this.btnToScanExceptionList.Click += new System.EventHandler(this.btnToScanExceptionList_Click);
            // 
            // btnFromScanExceptionList
            // 
            this.btnFromScanExceptionList.AnimateGlow = true;
            this.btnFromScanExceptionList.CornerRadius = 4;
            this.btnFromScanExceptionList.Location = new System.Drawing.Point(2, 99);
            this.btnFromScanExceptionList.Name = "btnFromScanExceptionList";
            this.btnFromScanExceptionList.ShowSpecialSymbol = true;
            this.btnFromScanExceptionList.Size = new System.Drawing.Size(32, 32);
            this.btnFromScanExceptionList.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.Previous;
            this.btnFromScanExceptionList.TabIndex = 1;
            this.btnFromScanExceptionList.Click += new System.EventHandler(this.btnFromScanExceptionList_Click);
            // 
            // lvwScanExceptions
            // 
            this.lvwScanExceptions.AllowDrop = true;
            this.lvwScanExceptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwScanExceptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMainKey,
            this.colSubKey});
            this.lvwScanExceptions.ContextMenuStrip = this.cmsListMenu;
            this.lvwScanExceptions.FullRowSelect = true;
            this.lvwScanExceptions.LargeImageList = this.imlList;
            this.lvwScanExceptions.Location = new System.Drawing.Point(38, 0);
            this.lvwScanExceptions.Name = "lvwScanExceptions";
            this.lvwScanExceptions.Size = new System.Drawing.Size(399, 251);
            this.lvwScanExceptions.SmallImageList = this.imlList;
            this.lvwScanExceptions.TabIndex = 0;
            this.lvwScanExceptions.UseCompatibleStateImageBehavior = false;
            this.lvwScanExceptions.View = System.Windows.Forms.View.Details;
            this.lvwScanExceptions.DoubleClick += new System.EventHandler(this.btnFromScanExceptionList_Click);
            this.lvwScanExceptions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvwScanExceptions_MouseMove);
            this.lvwScanExceptions.MouseHover += new System.EventHandler(this.MouseHoverControl);
            // 
            // colMainKey
            // 
            this.colMainKey.Text = "MainKey";
            this.colMainKey.Width = 160;
            // 
            // colSubKey
            // 
            this.colSubKey.Text = "SubKey";
            this.colSubKey.Width = 300;
            // 
            // imlList
            // 
            this.imlList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlList.ImageStream")));
            this.imlList.TransparentColor = System.Drawing.Color.Transparent;
            this.imlList.Images.SetKeyName(0, "Handstop_16.png");
            // 
            // lblScanExceptionDescription
            // 
            this.lblScanExceptionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScanExceptionDescription.AutoEllipsis = true;
            this.lblScanExceptionDescription.Location = new System.Drawing.Point(6, 6);
            this.lblScanExceptionDescription.Name = "lblScanExceptionDescription";
            this.lblScanExceptionDescription.Size = new System.Drawing.Size(662, 13);
            this.lblScanExceptionDescription.TabIndex = 54;
            this.lblScanExceptionDescription.Text = "Select in the left Registry tree all entries, witch are disabled from Registry an" +
                "alysis.";
            // 
            // cptRegistryAnalysisExceptions
            // 
            this.cptRegistryAnalysisExceptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cptRegistryAnalysisExceptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptRegistryAnalysisExceptions.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Style1;
            this.cptRegistryAnalysisExceptions.Location = new System.Drawing.Point(4, 5);
            this.cptRegistryAnalysisExceptions.Name = "cptRegistryAnalysisExceptions";
            this.cptRegistryAnalysisExceptions.Size = new System.Drawing.Size(676, 22);
            this.cptRegistryAnalysisExceptions.TabIndex = 6;
            this.cptRegistryAnalysisExceptions.Text = "Analysis exceptions";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // ScanExceptionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.cptAction);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.cptRegistryAnalysisExceptions);
            this.Name = "ScanExceptionControl";
            this.Size = new System.Drawing.Size(686, 429);
            this.Load += new System.EventHandler(this.ScanExceptionControl_Load);
            this.cmsListMenu.ResumeLayout(false);
            this.pnlAction.ResumeLayout(false);
            this.borderPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Caption cptRegistryAnalysisExceptions;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private System.Windows.Forms.ImageList imlTree;
        private System.Windows.Forms.TreeView tvwKeys;
        private Evrefen.Controls.GlassButton btnToScanExceptionList;
        private Evrefen.Controls.GlassButton btnFromScanExceptionList;
        private System.Windows.Forms.ListView lvwScanExceptions;
        private System.Windows.Forms.ColumnHeader colMainKey;
        private System.Windows.Forms.ColumnHeader colSubKey;
        private Evrefen.Controls.BorderPanel pnlAction;
        private Evrefen.Controls.GlassButton btnBackAndSave;
        private Evrefen.Controls.Caption cptAction;
        private Evrefen.Controls.GlassButton btnBack;
        private System.Windows.Forms.ContextMenuStrip cmsListMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveAll;
        private Evrefen.Controls.GlassButton btnSave;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblScanExceptionDescription;
        private System.Windows.Forms.ImageList imlList;

    }
}
