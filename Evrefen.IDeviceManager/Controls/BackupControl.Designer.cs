namespace Evrefen.IDeviceManager.Controls
{
    partial class BackupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupControl));
            this.ContentSplitter = new System.Windows.Forms.SplitContainer();
            this.SubDirectoriesCountLabel = new System.Windows.Forms.Label();
            this.DirectoryTreeView = new System.Windows.Forms.TreeView();
            this.DirectoryTreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenBackupDirectoryInWindowsExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DirectoryImageList = new System.Windows.Forms.ImageList(this.components);
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.FileNameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenFileInWindowsExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeviceLabel = new System.Windows.Forms.Label();
            this.DeviceComboBox = new System.Windows.Forms.ComboBox();
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.CreateBackupButton = new Evrefen.Controls.GlassButton();
            this.DownloadFilesButton = new Evrefen.Controls.GlassButton();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.MoreButton = new Evrefen.Controls.GlassButton();
            this.MoreContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EraseDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ContentSplitter)).BeginInit();
            this.ContentSplitter.Panel1.SuspendLayout();
            this.ContentSplitter.Panel2.SuspendLayout();
            this.ContentSplitter.SuspendLayout();
            this.DirectoryTreeContextMenu.SuspendLayout();
            this.FilesContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.MoreContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentSplitter
            // 
            this.ContentSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentSplitter.Location = new System.Drawing.Point(0, 31);
            this.ContentSplitter.Name = "ContentSplitter";
            // 
            // ContentSplitter.Panel1
            // 
            this.ContentSplitter.Panel1.Controls.Add(this.SubDirectoriesCountLabel);
            this.ContentSplitter.Panel1.Controls.Add(this.DirectoryTreeView);
            // 
            // ContentSplitter.Panel2
            // 
            this.ContentSplitter.Panel2.Controls.Add(this.FilesCountLabel);
            this.ContentSplitter.Panel2.Controls.Add(this.FilesListView);
            this.ContentSplitter.Size = new System.Drawing.Size(792, 428);
            this.ContentSplitter.SplitterDistance = 295;
            this.ContentSplitter.TabIndex = 10;
            // 
            // SubDirectoriesCountLabel
            // 
            this.SubDirectoriesCountLabel.AutoSize = true;
            this.SubDirectoriesCountLabel.ForeColor = System.Drawing.Color.White;
            this.SubDirectoriesCountLabel.Location = new System.Drawing.Point(3, 3);
            this.SubDirectoriesCountLabel.Name = "SubDirectoriesCountLabel";
            this.SubDirectoriesCountLabel.Size = new System.Drawing.Size(118, 13);
            this.SubDirectoriesCountLabel.TabIndex = 11;
            this.SubDirectoriesCountLabel.Text = "Count of sub directories";
            // 
            // DirectoryTreeView
            // 
            this.DirectoryTreeView.AllowDrop = true;
            this.DirectoryTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DirectoryTreeView.ContextMenuStrip = this.DirectoryTreeContextMenu;
            this.DirectoryTreeView.ImageIndex = 0;
            this.DirectoryTreeView.ImageList = this.DirectoryImageList;
            this.DirectoryTreeView.Location = new System.Drawing.Point(3, 19);
            this.DirectoryTreeView.Name = "DirectoryTreeView";
            this.DirectoryTreeView.PathSeparator = "/";
            this.DirectoryTreeView.SelectedImageIndex = 0;
            this.DirectoryTreeView.ShowRootLines = false;
            this.DirectoryTreeView.Size = new System.Drawing.Size(292, 409);
            this.DirectoryTreeView.TabIndex = 7;
            this.DirectoryTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.DirectoryTreeView_BeforeExpand);
            this.DirectoryTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.DirectoryTreeView_BeforeSelect);
            this.DirectoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DirectoryTreeView_AfterSelect);
            this.DirectoryTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DirectoryTreeView_KeyDown);
            this.DirectoryTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DirectoryTreeView_MouseClick);
            this.DirectoryTreeView.MouseEnter += new System.EventHandler(this.DirectoryTreeView_MouseEnter);
            // 
            // DirectoryTreeContextMenu
            // 
            this.DirectoryTreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadFolderToolStripMenuItem,
            this.OpenBackupDirectoryInWindowsExplorer,
            this.toolStripMenuItem1,
            this.RefreshDirsToolStripMenuItem});
            this.DirectoryTreeContextMenu.Name = "DirectoryTreeContextMenu";
            this.DirectoryTreeContextMenu.Size = new System.Drawing.Size(214, 76);
            // 
            // DownloadFolderToolStripMenuItem
            // 
            this.DownloadFolderToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadFolderToolStripMenuItem.Name = "DownloadFolderToolStripMenuItem";
            this.DownloadFolderToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.DownloadFolderToolStripMenuItem.Text = "Download";
            this.DownloadFolderToolStripMenuItem.Click += new System.EventHandler(this.DownloadFolderToolStripMenuItem_Click);
            // 
            // OpenBackupDirectoryInWindowsExplorer
            // 
            this.OpenBackupDirectoryInWindowsExplorer.Name = "OpenBackupDirectoryInWindowsExplorer";
            this.OpenBackupDirectoryInWindowsExplorer.Size = new System.Drawing.Size(213, 22);
            this.OpenBackupDirectoryInWindowsExplorer.Text = "Open in Windows Explorer";
            this.OpenBackupDirectoryInWindowsExplorer.Click += new System.EventHandler(this.OpenBackupDirectoryInWindowsExplorer_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(210, 6);
            // 
            // RefreshDirsToolStripMenuItem
            // 
            this.RefreshDirsToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.refresh_16;
            this.RefreshDirsToolStripMenuItem.Name = "RefreshDirsToolStripMenuItem";
            this.RefreshDirsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshDirsToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.RefreshDirsToolStripMenuItem.Text = "Refresh";
            this.RefreshDirsToolStripMenuItem.Click += new System.EventHandler(this.RefreshDirsToolStripMenuItem_Click);
            // 
            // DirectoryImageList
            // 
            this.DirectoryImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DirectoryImageList.ImageStream")));
            this.DirectoryImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DirectoryImageList.Images.SetKeyName(0, "folder_16.png");
            this.DirectoryImageList.Images.SetKeyName(1, "folder2_16.png");
            this.DirectoryImageList.Images.SetKeyName(2, "iphone4_green_16.png");
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(3, 3);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 10;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameColumn,
            this.FileSizeColumn,
            this.FileTypeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.FullRowSelect = true;
            this.FilesListView.Location = new System.Drawing.Point(0, 19);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(491, 409);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 1;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.FilesListView_ItemSelectionChanged);
            this.FilesListView.DoubleClick += new System.EventHandler(this.PreviewToolStripMenuItem_Click);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FilesListView_KeyUp);
            this.FilesListView.MouseEnter += new System.EventHandler(this.FilesListView_MouseEnter);
            // 
            // FileNameColumn
            // 
            this.FileNameColumn.Text = "File name";
            this.FileNameColumn.Width = 200;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "Size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 80;
            // 
            // FileTypeColumn
            // 
            this.FileTypeColumn.Text = "Type";
            this.FileTypeColumn.Width = 100;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.DownloadToolStripMenuItem,
            this.OpenFileInWindowsExplorer,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(214, 104);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadToolStripMenuItem_Click);
            // 
            // OpenFileInWindowsExplorer
            // 
            this.OpenFileInWindowsExplorer.Name = "OpenFileInWindowsExplorer";
            this.OpenFileInWindowsExplorer.Size = new System.Drawing.Size(213, 22);
            this.OpenFileInWindowsExplorer.Text = "Open in Windows Explorer";
            this.OpenFileInWindowsExplorer.Click += new System.EventHandler(this.OpenFileInWindowsExplorer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(210, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // DeviceLabel
            // 
            this.DeviceLabel.AutoSize = true;
            this.DeviceLabel.ForeColor = System.Drawing.Color.White;
            this.DeviceLabel.Location = new System.Drawing.Point(3, 7);
            this.DeviceLabel.Name = "DeviceLabel";
            this.DeviceLabel.Size = new System.Drawing.Size(44, 13);
            this.DeviceLabel.TabIndex = 11;
            this.DeviceLabel.Text = "Device:";
            // 
            // DeviceComboBox
            // 
            this.DeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceComboBox.FormattingEnabled = true;
            this.DeviceComboBox.Location = new System.Drawing.Point(78, 3);
            this.DeviceComboBox.Name = "DeviceComboBox";
            this.DeviceComboBox.Size = new System.Drawing.Size(215, 21);
            this.DeviceComboBox.TabIndex = 12;
            // 
            // CreateBackupButton
            // 
            this.CreateBackupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CreateBackupButton.AutoSize = true;
            this.CreateBackupButton.BackColor = System.Drawing.Color.ForestGreen;
            this.CreateBackupButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CreateBackupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CreateBackupButton.Location = new System.Drawing.Point(337, 534);
            this.CreateBackupButton.Name = "CreateBackupButton";
            this.CreateBackupButton.Size = new System.Drawing.Size(291, 34);
            this.CreateBackupButton.TabIndex = 13;
            this.CreateBackupButton.Text = "» Create new backup »";
            this.CreateBackupButton.Click += new System.EventHandler(this.CreateBackupButton_Click);
            // 
            // DownloadFilesButton
            // 
            this.DownloadFilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadFilesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFilesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFilesButton.Location = new System.Drawing.Point(635, 534);
            this.DownloadFilesButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFilesButton.Name = "DownloadFilesButton";
            this.DownloadFilesButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFilesButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFilesButton.TabIndex = 15;
            this.DownloadFilesButton.Text = "» Download Files »";
            this.DownloadFilesButton.Click += new System.EventHandler(this.DownloadFilesButton_Click);
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.SearchTextBox);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 450);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(786, 78);
            this.SearchTaskbox.TabIndex = 26;
            this.SearchTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.Olive;
            this.SearchTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.SearchTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.SearchTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.SearchTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown")));
            this.SearchTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight")));
            this.SearchTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp")));
            this.SearchTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight")));
            this.SearchTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.SearchTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.SearchTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
            this.SearchTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.Location = new System.Drawing.Point(10, 48);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(769, 20);
            this.SearchTextBox.TabIndex = 0;
            this.SearchTextBox.TextChanged += new System.EventHandler(this.SearchTextBox_TextChanged);
            this.SearchTextBox.Enter += new System.EventHandler(this.SearchTextBox_Enter);
            this.SearchTextBox.Leave += new System.EventHandler(this.SearchTextBox_Leave);
            // 
            // MoreButton
            // 
            this.MoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MoreButton.AutoSize = true;
            this.MoreButton.ContextMenuStrip = this.MoreContextMenu;
            this.MoreButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MoreButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MoreButton.Location = new System.Drawing.Point(3, 534);
            this.MoreButton.Name = "MoreButton";
            this.MoreButton.Size = new System.Drawing.Size(193, 34);
            this.MoreButton.TabIndex = 28;
            this.MoreButton.Text = "More";
            this.MoreButton.Click += new System.EventHandler(this.MoreButton_Click);
            // 
            // MoreContextMenu
            // 
            this.MoreContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RestoreToolStripMenuItem,
            this.EraseDeviceToolStripMenuItem,
            this.ChangePasswordToolStripMenuItem});
            this.MoreContextMenu.Name = "MoreContextMenu";
            this.MoreContextMenu.Size = new System.Drawing.Size(169, 70);
            // 
            // RestoreToolStripMenuItem
            // 
            this.RestoreToolStripMenuItem.Name = "RestoreToolStripMenuItem";
            this.RestoreToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.RestoreToolStripMenuItem.Text = "Restore device";
            this.RestoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreButton_Click);
            // 
            // EraseDeviceToolStripMenuItem
            // 
            this.EraseDeviceToolStripMenuItem.Name = "EraseDeviceToolStripMenuItem";
            this.EraseDeviceToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.EraseDeviceToolStripMenuItem.Text = "Erase device";
            this.EraseDeviceToolStripMenuItem.Click += new System.EventHandler(this.EraseDeviceButton_Click);
            // 
            // ChangePasswordToolStripMenuItem
            // 
            this.ChangePasswordToolStripMenuItem.Name = "ChangePasswordToolStripMenuItem";
            this.ChangePasswordToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ChangePasswordToolStripMenuItem.Text = "Change password";
            this.ChangePasswordToolStripMenuItem.Visible = false;
            this.ChangePasswordToolStripMenuItem.Click += new System.EventHandler(this.ChangePassword_Click);
            // 
            // BackupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.MoreButton);
            this.Controls.Add(this.ContentSplitter);
            this.Controls.Add(this.SearchTaskbox);
            this.Controls.Add(this.DownloadFilesButton);
            this.Controls.Add(this.CreateBackupButton);
            this.Controls.Add(this.DeviceComboBox);
            this.Controls.Add(this.DeviceLabel);
            this.Name = "BackupControl";
            this.Size = new System.Drawing.Size(792, 572);
            this.Load += new System.EventHandler(this.BackupControl_Load);
            this.ContentSplitter.Panel1.ResumeLayout(false);
            this.ContentSplitter.Panel1.PerformLayout();
            this.ContentSplitter.Panel2.ResumeLayout(false);
            this.ContentSplitter.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContentSplitter)).EndInit();
            this.ContentSplitter.ResumeLayout(false);
            this.DirectoryTreeContextMenu.ResumeLayout(false);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.MoreContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer ContentSplitter;
        private System.Windows.Forms.Label SubDirectoriesCountLabel;
        private System.Windows.Forms.TreeView DirectoryTreeView;
        private System.Windows.Forms.Label FilesCountLabel;
        private Evrefen.Controls.ListViewWithEmbeddedControls FilesListView;
        private System.Windows.Forms.ColumnHeader FileNameColumn;
        private System.Windows.Forms.ColumnHeader FileSizeColumn;
        private System.Windows.Forms.ColumnHeader FileTypeColumn;
        private System.Windows.Forms.Label DeviceLabel;
        private System.Windows.Forms.ComboBox DeviceComboBox;
        private System.Windows.Forms.ContextMenuStrip DirectoryTreeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem DownloadFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RefreshDirsToolStripMenuItem;
        private System.Windows.Forms.ImageList DirectoryImageList;
        private System.Windows.Forms.ContextMenuStrip FilesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.FolderBrowserDialog DownloadDialog;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private Evrefen.Controls.GlassButton CreateBackupButton;
        private Evrefen.Controls.GlassButton DownloadFilesButton;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.TextBox SearchTextBox;
        private System.Windows.Forms.ToolStripMenuItem OpenBackupDirectoryInWindowsExplorer;
        private System.Windows.Forms.ToolStripMenuItem OpenFileInWindowsExplorer;
        private Evrefen.Controls.GlassButton MoreButton;
        private System.Windows.Forms.ContextMenuStrip MoreContextMenu;
        private System.Windows.Forms.ToolStripMenuItem RestoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EraseDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangePasswordToolStripMenuItem;
    }
}
