namespace Evrefen.SystemControl.Controls
{
  partial class HDDAutoClearingControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Evrefen.Controls.Provider.FocusProvider focusProvider1;
    private System.Windows.Forms.Panel pnlCategories;
    private Evrefen.Controls.BorderPanel pnlAnalyseInformations;
    private Evrefen.Controls.Caption cptAutomaticFolderCleaning;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem cmnuRemoveAll;
    private System.Windows.Forms.ImageList imlLargeImages;
    private System.Windows.Forms.ImageList imlSmallImages;
    private System.Windows.Forms.ToolStripMenuItem cmnuRemove;
    private System.Windows.Forms.TabControl tabControl1;
    private Evrefen.Controls.Ribbon.RibbonTab FolderSelectTab;
    private Evrefen.Controls.Ribbon.RibbonTab TaskSchedulerTab;
    private Evrefen.Controls.GlassButton StartManualClearing;
    private Evrefen.Controls.ListViewWithEmbeddedControls FolderFilesListView;
    private System.Windows.Forms.ColumnHeader NameColumn;
    private Evrefen.Controls.GlassButton btnAddFolder;
    private Evrefen.Controls.GlassButton btnAddFile;
    private System.Windows.Forms.ToolStripMenuItem mnuAddFile;
    private System.Windows.Forms.ToolStripMenuItem mnuAddFolder;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.Panel pnlTaskControl;
    private System.Windows.Forms.Label lblStatus;
    private Evrefen.Controls.BorderPanel pnlAction;
    private Evrefen.Controls.GlassButton btnActivateTask;
    private Evrefen.Controls.GlassButton btnRemoveScheduledTask;
    private Evrefen.Controls.Caption cptAction;
    private System.Windows.Forms.Timer tmrLoad;
    private Evrefen.Controls.GlassButton btnAddTempFolders;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem mnuUpdateList;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
      this.pnlCategories = new System.Windows.Forms.Panel();
      this.cptAutomaticFolderCleaning = new Evrefen.Controls.Caption();
      this.pnlAnalyseInformations = new Evrefen.Controls.BorderPanel();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.FolderSelectTab = new Evrefen.Controls.Ribbon.RibbonTab();
      this.btnAddTempFolders = new Evrefen.Controls.GlassButton();
      this.btnAddFile = new Evrefen.Controls.GlassButton();
      this.btnAddFolder = new Evrefen.Controls.GlassButton();
      this.StartManualClearing = new Evrefen.Controls.GlassButton();
      this.FolderFilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
      this.NameColumn = new System.Windows.Forms.ColumnHeader();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.mnuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuAddFile = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnuRemove = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnuRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuUpdateList = new System.Windows.Forms.ToolStripMenuItem();
      this.imlLargeImages = new System.Windows.Forms.ImageList(this.components);
      this.imlSmallImages = new System.Windows.Forms.ImageList(this.components);
      this.TaskSchedulerTab = new Evrefen.Controls.Ribbon.RibbonTab();
      this.pnlAction = new Evrefen.Controls.BorderPanel();
      this.btnActivateTask = new Evrefen.Controls.GlassButton();
      this.btnRemoveScheduledTask = new Evrefen.Controls.GlassButton();
      this.cptAction = new Evrefen.Controls.Caption();
      this.pnlTaskControl = new System.Windows.Forms.Panel();
      this.lblStatus = new System.Windows.Forms.Label();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.tmrLoad = new System.Windows.Forms.Timer(this.components);
      this.pnlCategories.SuspendLayout();
      this.pnlAnalyseInformations.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.FolderSelectTab.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.TaskSchedulerTab.SuspendLayout();
      this.pnlAction.SuspendLayout();
      this.pnlTaskControl.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlCategories
      // 
      this.pnlCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlCategories.Controls.Add(this.cptAutomaticFolderCleaning);
      this.pnlCategories.Controls.Add(this.pnlAnalyseInformations);
      this.pnlCategories.Location = new System.Drawing.Point(4, 3);
      this.pnlCategories.Name = "pnlCategories";
      this.pnlCategories.Size = new System.Drawing.Size(775, 486);
      this.pnlCategories.TabIndex = 64;
      // 
      // cptAutomaticFolderCleaning
      // 
      this.cptAutomaticFolderCleaning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cptAutomaticFolderCleaning.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cptAutomaticFolderCleaning.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Plain;
      this.cptAutomaticFolderCleaning.Location = new System.Drawing.Point(0, 2);
      this.cptAutomaticFolderCleaning.Name = "cptAutomaticFolderCleaning";
      this.cptAutomaticFolderCleaning.Size = new System.Drawing.Size(772, 22);
      this.cptAutomaticFolderCleaning.TabIndex = 5;
      this.cptAutomaticFolderCleaning.Text = "Automatic folder cleaning";
      // 
      // pnlAnalyseInformations
      // 
      this.pnlAnalyseInformations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlAnalyseInformations.BackColor = System.Drawing.Color.WhiteSmoke;
      this.pnlAnalyseInformations.BottomBorderSize = 1;
      this.pnlAnalyseInformations.Controls.Add(this.tabControl1);
      this.pnlAnalyseInformations.LeftBorderSize = 1;
      this.pnlAnalyseInformations.Location = new System.Drawing.Point(0, 25);
      this.pnlAnalyseInformations.Name = "pnlAnalyseInformations";
      this.pnlAnalyseInformations.RightBorderSize = 1;
      this.pnlAnalyseInformations.Size = new System.Drawing.Size(772, 458);
      this.pnlAnalyseInformations.TabIndex = 6;
      this.pnlAnalyseInformations.TopBorderSize = 1;
      // 
      // tabControl1
      // 
      this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl1.Controls.Add(this.FolderSelectTab);
      this.tabControl1.Controls.Add(this.TaskSchedulerTab);
      this.tabControl1.Location = new System.Drawing.Point(0, 10);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(772, 448);
      this.tabControl1.TabIndex = 62;
      // 
      // FolderSelectTab
      // 
      this.FolderSelectTab.Controls.Add(this.btnAddTempFolders);
      this.FolderSelectTab.Controls.Add(this.btnAddFile);
      this.FolderSelectTab.Controls.Add(this.btnAddFolder);
      this.FolderSelectTab.Controls.Add(this.StartManualClearing);
      this.FolderSelectTab.Controls.Add(this.FolderFilesListView);
      this.FolderSelectTab.Location = new System.Drawing.Point(4, 22);
      this.FolderSelectTab.Name = "FolderSelectTab";
      this.FolderSelectTab.Padding = new System.Windows.Forms.Padding(3);
      this.FolderSelectTab.Size = new System.Drawing.Size(764, 422);
      this.FolderSelectTab.TabIndex = 0;
      this.FolderSelectTab.Text = "Folder selection";
      this.FolderSelectTab.UseVisualStyleBackColor = true;
      // 
      // btnAddTempFolders
      // 
      this.btnAddTempFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnAddTempFolders.AnimateGlow = true;
      this.btnAddTempFolders.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnAddTempFolders.Image = global::Evrefen.SystemControl.Properties.Resources.folder_temp_32;
      this.btnAddTempFolders.Location = new System.Drawing.Point(10, 361);
      this.btnAddTempFolders.Name = "btnAddTempFolders";
      this.btnAddTempFolders.Size = new System.Drawing.Size(74, 55);
      this.btnAddTempFolders.TabIndex = 67;
      this.btnAddTempFolders.Click += new System.EventHandler(this.btnAddTempFolders_Click);
      // 
      // btnAddFile
      // 
      this.btnAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnAddFile.AnimateGlow = true;
      this.btnAddFile.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnAddFile.Image = global::Evrefen.SystemControl.Properties.Resources.new_file_32;
      this.btnAddFile.Location = new System.Drawing.Point(170, 361);
      this.btnAddFile.Name = "btnAddFile";
      this.btnAddFile.Size = new System.Drawing.Size(74, 55);
      this.btnAddFile.TabIndex = 66;
      this.btnAddFile.Click += new System.EventHandler(this.AddFile_Click);
      // 
      // btnAddFolder
      // 
      this.btnAddFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnAddFolder.AnimateGlow = true;
      this.btnAddFolder.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnAddFolder.Image = global::Evrefen.SystemControl.Properties.Resources.folder2_32;
      this.btnAddFolder.Location = new System.Drawing.Point(90, 361);
      this.btnAddFolder.Name = "btnAddFolder";
      this.btnAddFolder.Size = new System.Drawing.Size(74, 55);
      this.btnAddFolder.TabIndex = 65;
      this.btnAddFolder.Click += new System.EventHandler(this.AddFolder_Click);
      // 
      // StartManualClearing
      // 
      this.StartManualClearing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.StartManualClearing.AnimateGlow = true;
      this.StartManualClearing.Cursor = System.Windows.Forms.Cursors.Hand;
      this.StartManualClearing.Enabled = false;
      this.StartManualClearing.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.StartManualClearing.Location = new System.Drawing.Point(250, 361);
      this.StartManualClearing.Name = "StartManualClearing";
      this.StartManualClearing.Size = new System.Drawing.Size(506, 55);
      this.StartManualClearing.TabIndex = 62;
      this.StartManualClearing.Text = "» Start Manual Cleaning »";
      this.StartManualClearing.Click += new System.EventHandler(this.StartManualClearing_Click);
      // 
      // FolderFilesListView
      // 
      this.FolderFilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.FolderFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn});
      this.FolderFilesListView.ContextMenuStrip = this.contextMenuStrip1;
      this.FolderFilesListView.LargeImageList = this.imlLargeImages;
      this.FolderFilesListView.Location = new System.Drawing.Point(10, 6);
      this.FolderFilesListView.Name = "FolderFilesListView";
      this.FolderFilesListView.Size = new System.Drawing.Size(746, 349);
      this.FolderFilesListView.SmallImageList = this.imlSmallImages;
      this.FolderFilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.FolderFilesListView.TabIndex = 63;
      this.FolderFilesListView.UseCompatibleStateImageBehavior = false;
      this.FolderFilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FolderListView_ColumnClick);
      // 
      // NameColumn
      // 
      this.NameColumn.Text = "Name";
      this.NameColumn.Width = 700;
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddFolder,
            this.mnuAddFile,
            this.cmnuRemove,
            this.cmnuRemoveAll,
            this.toolStripMenuItem1,
            this.mnuUpdateList});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(192, 120);
      // 
      // mnuAddFolder
      // 
      this.mnuAddFolder.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
      this.mnuAddFolder.Name = "mnuAddFolder";
      this.mnuAddFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
      this.mnuAddFolder.Size = new System.Drawing.Size(191, 22);
      this.mnuAddFolder.Text = "Add folder";
      this.mnuAddFolder.Click += new System.EventHandler(this.AddFolder_Click);
      // 
      // mnuAddFile
      // 
      this.mnuAddFile.Image = global::Evrefen.SystemControl.Properties.Resources.new_file_16;
      this.mnuAddFile.Name = "mnuAddFile";
      this.mnuAddFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
      this.mnuAddFile.Size = new System.Drawing.Size(191, 22);
      this.mnuAddFile.Text = "Add file";
      this.mnuAddFile.Click += new System.EventHandler(this.AddFile_Click);
      // 
      // cmnuRemove
      // 
      this.cmnuRemove.Image = global::Evrefen.SystemControl.Properties.Resources.delete_16;
      this.cmnuRemove.Name = "cmnuRemove";
      this.cmnuRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.cmnuRemove.Size = new System.Drawing.Size(191, 22);
      this.cmnuRemove.Text = "Remove";
      this.cmnuRemove.Click += new System.EventHandler(this.Remove_Click);
      // 
      // cmnuRemoveAll
      // 
      this.cmnuRemoveAll.Name = "cmnuRemoveAll";
      this.cmnuRemoveAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                  | System.Windows.Forms.Keys.Back)
                  | System.Windows.Forms.Keys.Space)
                  | System.Windows.Forms.Keys.Control)));
      this.cmnuRemoveAll.Size = new System.Drawing.Size(191, 22);
      this.cmnuRemoveAll.Text = "Remove all";
      this.cmnuRemoveAll.Click += new System.EventHandler(this.RemoveAll_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(188, 6);
      // 
      // mnuUpdateList
      // 
      this.mnuUpdateList.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
      this.mnuUpdateList.Name = "mnuUpdateList";
      this.mnuUpdateList.ShortcutKeys = System.Windows.Forms.Keys.F5;
      this.mnuUpdateList.Size = new System.Drawing.Size(191, 22);
      this.mnuUpdateList.Text = "Update";
      this.mnuUpdateList.Click += new System.EventHandler(this.HDDAutoClearingControl_Load);
      // 
      // imlLargeImages
      // 
      this.imlLargeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.imlLargeImages.ImageSize = new System.Drawing.Size(16, 16);
      this.imlLargeImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // imlSmallImages
      // 
      this.imlSmallImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.imlSmallImages.ImageSize = new System.Drawing.Size(16, 16);
      this.imlSmallImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // TaskSchedulerTab
      // 
      this.TaskSchedulerTab.Controls.Add(this.pnlAction);
      this.TaskSchedulerTab.Controls.Add(this.cptAction);
      this.TaskSchedulerTab.Controls.Add(this.pnlTaskControl);
      this.TaskSchedulerTab.Location = new System.Drawing.Point(4, 22);
      this.TaskSchedulerTab.Name = "TaskSchedulerTab";
      this.TaskSchedulerTab.Padding = new System.Windows.Forms.Padding(3);
      this.TaskSchedulerTab.Size = new System.Drawing.Size(764, 422);
      this.TaskSchedulerTab.TabIndex = 1;
      this.TaskSchedulerTab.Text = "Task Planer";
      this.TaskSchedulerTab.UseVisualStyleBackColor = true;
      // 
      // pnlAction
      // 
      this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
      this.pnlAction.BottomBorderSize = 1;
      this.pnlAction.Controls.Add(this.btnActivateTask);
      this.pnlAction.Controls.Add(this.btnRemoveScheduledTask);
      this.pnlAction.LeftBorderSize = 1;
      this.pnlAction.Location = new System.Drawing.Point(6, 329);
      this.pnlAction.Name = "pnlAction";
      this.pnlAction.RightBorderSize = 1;
      this.pnlAction.Size = new System.Drawing.Size(752, 88);
      this.pnlAction.TabIndex = 60;
      this.pnlAction.TopBorderSize = 1;
      // 
      // btnActivateTask
      // 
      this.btnActivateTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.btnActivateTask.AnimateGlow = true;
      this.btnActivateTask.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnActivateTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnActivateTask.Location = new System.Drawing.Point(301, 21);
      this.btnActivateTask.Name = "btnActivateTask";
      this.btnActivateTask.Size = new System.Drawing.Size(438, 55);
      this.btnActivateTask.TabIndex = 55;
      this.btnActivateTask.Tag = "";
      this.btnActivateTask.Text = "» Save time scheduled cleaning task »";
      this.btnActivateTask.UseCompatibleTextRendering = true;
      this.btnActivateTask.Click += new System.EventHandler(this.btnActivateTask_Click);
      // 
      // btnRemoveScheduledTask
      // 
      this.btnRemoveScheduledTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnRemoveScheduledTask.AnimateGlow = true;
      this.btnRemoveScheduledTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnRemoveScheduledTask.Location = new System.Drawing.Point(10, 21);
      this.btnRemoveScheduledTask.Name = "btnRemoveScheduledTask";
      this.btnRemoveScheduledTask.Size = new System.Drawing.Size(285, 55);
      this.btnRemoveScheduledTask.TabIndex = 56;
      this.btnRemoveScheduledTask.Text = "» Remove Task »";
      this.btnRemoveScheduledTask.Click += new System.EventHandler(this.btnRemoveScheduledTask_Click);
      // 
      // cptAction
      // 
      this.cptAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cptAction.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Plain;
      this.cptAction.Location = new System.Drawing.Point(6, 306);
      this.cptAction.Name = "cptAction";
      this.cptAction.Size = new System.Drawing.Size(752, 22);
      this.cptAction.TabIndex = 59;
      this.cptAction.Text = "Actions";
      // 
      // pnlTaskControl
      // 
      this.pnlTaskControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlTaskControl.Controls.Add(this.lblStatus);
      this.pnlTaskControl.Location = new System.Drawing.Point(6, 6);
      this.pnlTaskControl.Name = "pnlTaskControl";
      this.pnlTaskControl.Size = new System.Drawing.Size(752, 294);
      this.pnlTaskControl.TabIndex = 56;
      // 
      // lblStatus
      // 
      this.lblStatus.AutoSize = true;
      this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStatus.ForeColor = System.Drawing.Color.Green;
      this.lblStatus.Location = new System.Drawing.Point(92, 6);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(45, 16);
      this.lblStatus.TabIndex = 58;
      this.lblStatus.Text = "Status";
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      this.openFileDialog1.Multiselect = true;
      // 
      // tmrLoad
      // 
      this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
      // 
      // HDDAutoClearingControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.pnlCategories);
      this.Name = "HDDAutoClearingControl";
      this.Size = new System.Drawing.Size(781, 491);
      this.Load += new System.EventHandler(this.HDDAutoClearingControl_Load);
      this.pnlCategories.ResumeLayout(false);
      this.pnlAnalyseInformations.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.FolderSelectTab.ResumeLayout(false);
      this.contextMenuStrip1.ResumeLayout(false);
      this.TaskSchedulerTab.ResumeLayout(false);
      this.pnlAction.ResumeLayout(false);
      this.pnlTaskControl.ResumeLayout(false);
      this.pnlTaskControl.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

  }
}
