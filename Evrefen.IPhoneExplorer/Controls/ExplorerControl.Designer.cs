namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class ExplorerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList DirectoryImageList;
        private System.Windows.Forms.ContextMenuStrip DirectoryTreeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem NewFolderContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteFolderInContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RenameFolderContextMenuItem;
        private System.Windows.Forms.Timer LoadDirectoriesTimer;
        private System.Windows.Forms.ContextMenuStrip FilesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UploadToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog DownloadDialog;
        private System.Windows.Forms.OpenFileDialog UploadDialog;
        private System.Windows.Forms.Timer LoadFilesTimer;
        private System.Windows.Forms.Panel WarningPanel;
        private System.Windows.Forms.PictureBox WarningPictureBox;
        private System.Windows.Forms.Label WarningDescriptionLabel;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RefreshDirsToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.PictureBox WarningSlidePictureBox;
        private System.Windows.Forms.PictureBox BrowseToPictureBox;
        private System.Windows.Forms.Label BrowseLabel;
        private System.Windows.Forms.ToolStripMenuItem DownloadFolderToolStripMenuItem;
        private System.Windows.Forms.ComboBox BrowseToComboBox;
        private System.Windows.Forms.ToolStripMenuItem SendToMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DesktopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MyDocumentsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EmailMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UploadDirMenuItem;
        private System.Windows.Forms.SplitContainer MainSplitContainer;
        private System.Windows.Forms.SplitContainer ContentSplitter;
        private System.Windows.Forms.Label SubDirectoriesCountLabel;
        private System.Windows.Forms.TreeView DirectoryTreeView;
        private System.Windows.Forms.Label FilesCountLabel;
        private Evrefen.Controls.ListViewWithEmbeddedControls FilesListView;
        private System.Windows.Forms.ColumnHeader FileNameColumn;
        private System.Windows.Forms.ColumnHeader FileSizeColumn;
        private System.Windows.Forms.ColumnHeader FileTypeColumn;
        private System.Windows.Forms.ContextMenuStrip FavoritesContextMenu;
        private System.Windows.Forms.ToolStripMenuItem RenameFavoriteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteFavoriteMenuItem;
        private System.Windows.Forms.PictureBox FavoritePictureBox;
        private Evrefen.Controls.Divider FavoriteDivider;
        private System.Windows.Forms.Label FavoritesLabel;
        private System.Windows.Forms.ToolTip ControlToolTip;
        private System.Windows.Forms.ImageList FavoriteImageList;
        private System.Windows.Forms.ToolStripMenuItem AddToFavoritesMenuItem;
        private System.Windows.Forms.TabControl FavoritesTabControl;
        private System.Windows.Forms.TabPage CustomTabPage;
        private System.Windows.Forms.TreeView FavoritesTreeView;
        private System.Windows.Forms.TabPage SystemTabPage;
        private System.Windows.Forms.TreeView SystemFavoritesTreeView;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; 
        /// otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExplorerControl));
            this.DirectoryImageList = new System.Windows.Forms.ImageList(this.components);
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyDocumentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DirectoryTreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddToFavoritesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadDirMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteFolderInContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadDirectoriesTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.LoadFilesTimer = new System.Windows.Forms.Timer(this.components);
            this.WarningPanel = new System.Windows.Forms.Panel();
            this.WarningSlidePictureBox = new System.Windows.Forms.PictureBox();
            this.WarningDescriptionLabel = new System.Windows.Forms.Label();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.BrowseLabel = new System.Windows.Forms.Label();
            this.BrowseToComboBox = new System.Windows.Forms.ComboBox();
            this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.FavoritesTabControl = new System.Windows.Forms.TabControl();
            this.CustomTabPage = new System.Windows.Forms.TabPage();
            this.FavoritesTreeView = new System.Windows.Forms.TreeView();
            this.FavoriteImageList = new System.Windows.Forms.ImageList(this.components);
            this.FavoritesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RenameFavoriteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteFavoriteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SystemTabPage = new System.Windows.Forms.TabPage();
            this.SystemFavoritesTreeView = new System.Windows.Forms.TreeView();
            this.FavoritesLabel = new System.Windows.Forms.Label();
            this.ContentSplitter = new System.Windows.Forms.SplitContainer();
            this.SubDirectoriesCountLabel = new System.Windows.Forms.Label();
            this.DirectoryTreeView = new System.Windows.Forms.TreeView();
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.FileNameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.FavoriteDivider = new Evrefen.Controls.Divider();
            this.FavoritePictureBox = new System.Windows.Forms.PictureBox();
            this.BrowseToPictureBox = new System.Windows.Forms.PictureBox();
            this.ControlToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.FilesContextMenuStrip.SuspendLayout();
            this.DirectoryTreeContextMenu.SuspendLayout();
            this.WarningPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningSlidePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.MainSplitContainer.Panel1.SuspendLayout();
            this.MainSplitContainer.Panel2.SuspendLayout();
            this.MainSplitContainer.SuspendLayout();
            this.FavoritesTabControl.SuspendLayout();
            this.CustomTabPage.SuspendLayout();
            this.FavoritesContextMenu.SuspendLayout();
            this.SystemTabPage.SuspendLayout();
            this.ContentSplitter.Panel1.SuspendLayout();
            this.ContentSplitter.Panel2.SuspendLayout();
            this.ContentSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FavoritePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseToPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DirectoryImageList
            // 
            this.DirectoryImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DirectoryImageList.ImageStream")));
            this.DirectoryImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DirectoryImageList.Images.SetKeyName(0, "folder_16.png");
            this.DirectoryImageList.Images.SetKeyName(1, "folder2_16.png");
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToMenuItem,
            this.DownloadToolStripMenuItem,
            this.UploadToolStripMenuItem,
            this.DeleteToolStripMenuItem1,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(171, 148);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // SendToMenuItem
            // 
            this.SendToMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyDocumentsMenuItem,
            this.EmailMenuItem});
            this.SendToMenuItem.Name = "SendToMenuItem";
            this.SendToMenuItem.Size = new System.Drawing.Size(170, 22);
            this.SendToMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "DesktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(155, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += new System.EventHandler(this.DesktopMenuItem_Click);
            // 
            // MyDocumentsMenuItem
            // 
            this.MyDocumentsMenuItem.Name = "MyDocumentsMenuItem";
            this.MyDocumentsMenuItem.Size = new System.Drawing.Size(155, 22);
            this.MyDocumentsMenuItem.Text = "My Documents";
            this.MyDocumentsMenuItem.Click += new System.EventHandler(this.MyDocumentsMenuItem_Click);
            // 
            // EmailMenuItem
            // 
            this.EmailMenuItem.Name = "EmailMenuItem";
            this.EmailMenuItem.Size = new System.Drawing.Size(155, 22);
            this.EmailMenuItem.Text = "Email";
            this.EmailMenuItem.Click += new System.EventHandler(this.EmailMenuItem_Click);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadToolStripMenuItem_Click);
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Click += new System.EventHandler(this.UploadToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem1
            // 
            this.DeleteToolStripMenuItem1.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem1.Name = "DeleteToolStripMenuItem1";
            this.DeleteToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem1.Text = "Delete";
            this.DeleteToolStripMenuItem1.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.LoadFilesTimer_Tick);
            // 
            // DirectoryTreeContextMenu
            // 
            this.DirectoryTreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToFavoritesMenuItem,
            this.NewFolderContextMenuItem,
            this.RenameFolderContextMenuItem,
            this.DownloadFolderToolStripMenuItem,
            this.UploadDirMenuItem,
            this.DeleteFolderInContextMenuItem,
            this.toolStripMenuItem1,
            this.RefreshDirsToolStripMenuItem});
            this.DirectoryTreeContextMenu.Name = "DirectoryTreeContextMenu";
            this.DirectoryTreeContextMenu.Size = new System.Drawing.Size(185, 164);
            // 
            // AddToFavoritesMenuItem
            // 
            this.AddToFavoritesMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Favorite_20;
            this.AddToFavoritesMenuItem.Name = "AddToFavoritesMenuItem";
            this.AddToFavoritesMenuItem.Size = new System.Drawing.Size(184, 22);
            this.AddToFavoritesMenuItem.Text = "Add to favorites";
            this.AddToFavoritesMenuItem.Click += new System.EventHandler(this.AddToFavoritesMenuItem_Click);
            // 
            // NewFolderContextMenuItem
            // 
            this.NewFolderContextMenuItem.Name = "NewFolderContextMenuItem";
            this.NewFolderContextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.NewFolderContextMenuItem.Size = new System.Drawing.Size(184, 22);
            this.NewFolderContextMenuItem.Text = "New folder...";
            this.NewFolderContextMenuItem.Click += new System.EventHandler(this.NewFolderContextMenuItem_Click);
            // 
            // RenameFolderContextMenuItem
            // 
            this.RenameFolderContextMenuItem.Name = "RenameFolderContextMenuItem";
            this.RenameFolderContextMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.RenameFolderContextMenuItem.Size = new System.Drawing.Size(184, 22);
            this.RenameFolderContextMenuItem.Text = "Rename";
            this.RenameFolderContextMenuItem.Click += new System.EventHandler(this.RenameFolderContextMenuItem_Click);
            // 
            // DownloadFolderToolStripMenuItem
            // 
            this.DownloadFolderToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadFolderToolStripMenuItem.Name = "DownloadFolderToolStripMenuItem";
            this.DownloadFolderToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.DownloadFolderToolStripMenuItem.Text = "Download";
            this.DownloadFolderToolStripMenuItem.Click += new System.EventHandler(this.DownloadFolderToolStripMenuItem_Click);
            // 
            // UploadDirMenuItem
            // 
            this.UploadDirMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadDirMenuItem.Name = "UploadDirMenuItem";
            this.UploadDirMenuItem.Size = new System.Drawing.Size(184, 22);
            this.UploadDirMenuItem.Text = "Upload";
            this.UploadDirMenuItem.Click += new System.EventHandler(this.UploadDirectoryMenuItem_Click);
            // 
            // DeleteFolderInContextMenuItem
            // 
            this.DeleteFolderInContextMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteFolderInContextMenuItem.Name = "DeleteFolderInContextMenuItem";
            this.DeleteFolderInContextMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteFolderInContextMenuItem.Size = new System.Drawing.Size(184, 22);
            this.DeleteFolderInContextMenuItem.Text = "Delete";
            this.DeleteFolderInContextMenuItem.Click += new System.EventHandler(this.DeleteFolderInContextMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
            // 
            // RefreshDirsToolStripMenuItem
            // 
            this.RefreshDirsToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshDirsToolStripMenuItem.Name = "RefreshDirsToolStripMenuItem";
            this.RefreshDirsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshDirsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.RefreshDirsToolStripMenuItem.Text = "Refresh";
            this.RefreshDirsToolStripMenuItem.Click += new System.EventHandler(this.RefreshDirsToolStripMenuItem_Click);
            // 
            // LoadDirectoriesTimer
            // 
            this.LoadDirectoriesTimer.Interval = 200;
            this.LoadDirectoriesTimer.Tick += new System.EventHandler(this.LoadDirectoriesTimer_Tick);
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // LoadFilesTimer
            // 
            this.LoadFilesTimer.Tick += new System.EventHandler(this.LoadFilesTimer_Tick);
            // 
            // WarningPanel
            // 
            this.WarningPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WarningPanel.BackColor = System.Drawing.Color.LightYellow;
            this.WarningPanel.Controls.Add(this.WarningSlidePictureBox);
            this.WarningPanel.Controls.Add(this.WarningDescriptionLabel);
            this.WarningPanel.Controls.Add(this.WarningPictureBox);
            this.WarningPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.WarningPanel.Location = new System.Drawing.Point(4, 0);
            this.WarningPanel.Name = "WarningPanel";
            this.WarningPanel.Size = new System.Drawing.Size(641, 74);
            this.WarningPanel.TabIndex = 9;
            // 
            // WarningSlidePictureBox
            // 
            this.WarningSlidePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WarningSlidePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WarningSlidePictureBox.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.WarningSlidePictureBox.Location = new System.Drawing.Point(622, 3);
            this.WarningSlidePictureBox.Name = "WarningSlidePictureBox";
            this.WarningSlidePictureBox.Size = new System.Drawing.Size(16, 16);
            this.WarningSlidePictureBox.TabIndex = 2;
            this.WarningSlidePictureBox.TabStop = false;
            this.WarningSlidePictureBox.Click += new System.EventHandler(this.WarningSlidePictureBox_Click);
            // 
            // WarningDescriptionLabel
            // 
            this.WarningDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WarningDescriptionLabel.AutoEllipsis = true;
            this.WarningDescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarningDescriptionLabel.Location = new System.Drawing.Point(43, 2);
            this.WarningDescriptionLabel.Name = "WarningDescriptionLabel";
            this.WarningDescriptionLabel.Size = new System.Drawing.Size(579, 68);
            this.WarningDescriptionLabel.TabIndex = 1;
            this.WarningDescriptionLabel.Text = "Warning";
            // 
            // WarningPictureBox
            // 
            this.WarningPictureBox.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Warning_32;
            this.WarningPictureBox.Location = new System.Drawing.Point(6, 8);
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.Size = new System.Drawing.Size(31, 32);
            this.WarningPictureBox.TabIndex = 0;
            this.WarningPictureBox.TabStop = false;
            // 
            // BrowseLabel
            // 
            this.BrowseLabel.AutoSize = true;
            this.BrowseLabel.ForeColor = System.Drawing.Color.White;
            this.BrowseLabel.Location = new System.Drawing.Point(43, 80);
            this.BrowseLabel.Name = "BrowseLabel";
            this.BrowseLabel.Size = new System.Drawing.Size(45, 13);
            this.BrowseLabel.TabIndex = 11;
            this.BrowseLabel.Text = "Browse:";
            // 
            // BrowseToComboBox
            // 
            this.BrowseToComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseToComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.BrowseToComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.BrowseToComboBox.Location = new System.Drawing.Point(114, 75);
            this.BrowseToComboBox.Name = "BrowseToComboBox";
            this.BrowseToComboBox.Size = new System.Drawing.Size(474, 21);
            this.BrowseToComboBox.TabIndex = 12;
            this.BrowseToComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseToTextBox_KeyDown);
            // 
            // MainSplitContainer
            // 
            this.MainSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainSplitContainer.Location = new System.Drawing.Point(4, 99);
            this.MainSplitContainer.Name = "MainSplitContainer";
            // 
            // MainSplitContainer.Panel1
            // 
            this.MainSplitContainer.Panel1.Controls.Add(this.FavoritesTabControl);
            this.MainSplitContainer.Panel1.Controls.Add(this.FavoritesLabel);
            // 
            // MainSplitContainer.Panel2
            // 
            this.MainSplitContainer.Panel2.Controls.Add(this.ContentSplitter);
            this.MainSplitContainer.Size = new System.Drawing.Size(641, 336);
            this.MainSplitContainer.SplitterDistance = 128;
            this.MainSplitContainer.TabIndex = 13;
            // 
            // FavoritesTabControl
            // 
            this.FavoritesTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FavoritesTabControl.Controls.Add(this.CustomTabPage);
            this.FavoritesTabControl.Controls.Add(this.SystemTabPage);
            this.FavoritesTabControl.Location = new System.Drawing.Point(0, 20);
            this.FavoritesTabControl.Name = "FavoritesTabControl";
            this.FavoritesTabControl.SelectedIndex = 0;
            this.FavoritesTabControl.Size = new System.Drawing.Size(128, 317);
            this.FavoritesTabControl.TabIndex = 2;
            // 
            // CustomTabPage
            // 
            this.CustomTabPage.Controls.Add(this.FavoritesTreeView);
            this.CustomTabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTabPage.Location = new System.Drawing.Point(4, 22);
            this.CustomTabPage.Name = "CustomTabPage";
            this.CustomTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CustomTabPage.Size = new System.Drawing.Size(120, 291);
            this.CustomTabPage.TabIndex = 0;
            this.CustomTabPage.Text = "Custom";
            this.CustomTabPage.UseVisualStyleBackColor = true;
            // 
            // FavoritesTreeView
            // 
            this.FavoritesTreeView.AllowDrop = true;
            this.FavoritesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavoritesTreeView.ImageIndex = 2;
            this.FavoritesTreeView.ImageList = this.FavoriteImageList;
            this.FavoritesTreeView.LabelEdit = true;
            this.FavoritesTreeView.Location = new System.Drawing.Point(3, 3);
            this.FavoritesTreeView.Name = "FavoritesTreeView";
            this.FavoritesTreeView.PathSeparator = "/";
            this.FavoritesTreeView.SelectedImageIndex = 2;
            this.FavoritesTreeView.ShowNodeToolTips = true;
            this.FavoritesTreeView.ShowRootLines = false;
            this.FavoritesTreeView.Size = new System.Drawing.Size(114, 285);
            this.FavoritesTreeView.StateImageList = this.FavoriteImageList;
            this.FavoritesTreeView.TabIndex = 0;
            this.FavoritesTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.FavoritesTreeView_AfterLabelEdit);
            this.FavoritesTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterCollapse);
            this.FavoritesTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterExpand);
            this.FavoritesTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FavoritesTreeView_ItemDrag);
            this.FavoritesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterSelect);
            this.FavoritesTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FavoritesTreeView_DragDrop);
            this.FavoritesTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FavoritesTreeView_DragEnter);
            this.FavoritesTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.FavoritesTreeView_DragOver);
            this.FavoritesTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FavoritesTreeView_KeyDown);
            this.FavoritesTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FavoritesTreeView_MouseClick);
            this.FavoritesTreeView.MouseHover += new System.EventHandler(this.FavoritesTreeView_MouseHover);
            // 
            // FavoriteImageList
            // 
            this.FavoriteImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FavoriteImageList.ImageStream")));
            this.FavoriteImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.FavoriteImageList.Images.SetKeyName(0, "folder_16.png");
            this.FavoriteImageList.Images.SetKeyName(1, "folder2_16.png");
            this.FavoriteImageList.Images.SetKeyName(2, "Favorite-16.png");
            // 
            // FavoritesContextMenu
            // 
            this.FavoritesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RenameFavoriteMenuItem,
            this.DeleteFavoriteMenuItem});
            this.FavoritesContextMenu.Name = "FavoritesContextMenu";
            this.FavoritesContextMenu.Size = new System.Drawing.Size(118, 48);
            // 
            // RenameFavoriteMenuItem
            // 
            this.RenameFavoriteMenuItem.Name = "RenameFavoriteMenuItem";
            this.RenameFavoriteMenuItem.Size = new System.Drawing.Size(117, 22);
            this.RenameFavoriteMenuItem.Text = "Rename";
            this.RenameFavoriteMenuItem.Click += new System.EventHandler(this.RenameFavoriteMenuItem_Click);
            // 
            // DeleteFavoriteMenuItem
            // 
            this.DeleteFavoriteMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteFavoriteMenuItem.Name = "DeleteFavoriteMenuItem";
            this.DeleteFavoriteMenuItem.Size = new System.Drawing.Size(117, 22);
            this.DeleteFavoriteMenuItem.Text = "Delete";
            this.DeleteFavoriteMenuItem.Click += new System.EventHandler(this.DeleteFavoriteMenuItem_Click);
            // 
            // SystemTabPage
            // 
            this.SystemTabPage.Controls.Add(this.SystemFavoritesTreeView);
            this.SystemTabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SystemTabPage.Location = new System.Drawing.Point(4, 22);
            this.SystemTabPage.Name = "SystemTabPage";
            this.SystemTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SystemTabPage.Size = new System.Drawing.Size(120, 291);
            this.SystemTabPage.TabIndex = 1;
            this.SystemTabPage.Text = "System";
            this.SystemTabPage.UseVisualStyleBackColor = true;
            // 
            // SystemFavoritesTreeView
            // 
            this.SystemFavoritesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SystemFavoritesTreeView.FullRowSelect = true;
            this.SystemFavoritesTreeView.ImageIndex = 2;
            this.SystemFavoritesTreeView.ImageList = this.FavoriteImageList;
            this.SystemFavoritesTreeView.Location = new System.Drawing.Point(3, 3);
            this.SystemFavoritesTreeView.Name = "SystemFavoritesTreeView";
            this.SystemFavoritesTreeView.PathSeparator = "/";
            this.SystemFavoritesTreeView.SelectedImageIndex = 2;
            this.SystemFavoritesTreeView.ShowNodeToolTips = true;
            this.SystemFavoritesTreeView.ShowRootLines = false;
            this.SystemFavoritesTreeView.Size = new System.Drawing.Size(114, 285);
            this.SystemFavoritesTreeView.StateImageList = this.FavoriteImageList;
            this.SystemFavoritesTreeView.TabIndex = 2;
            this.SystemFavoritesTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterCollapse);
            this.SystemFavoritesTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterExpand);
            this.SystemFavoritesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FavoritesTreeView_AfterSelect);
            this.SystemFavoritesTreeView.MouseHover += new System.EventHandler(this.SystemFavoritesTreeView_MouseHover);
            // 
            // FavoritesLabel
            // 
            this.FavoritesLabel.AutoSize = true;
            this.FavoritesLabel.ForeColor = System.Drawing.Color.White;
            this.FavoritesLabel.Location = new System.Drawing.Point(3, 4);
            this.FavoritesLabel.Name = "FavoritesLabel";
            this.FavoritesLabel.Size = new System.Drawing.Size(50, 13);
            this.FavoritesLabel.TabIndex = 1;
            this.FavoritesLabel.Text = "Favorites";
            // 
            // ContentSplitter
            // 
            this.ContentSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentSplitter.Location = new System.Drawing.Point(0, 0);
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
            this.ContentSplitter.Size = new System.Drawing.Size(509, 336);
            this.ContentSplitter.SplitterDistance = 190;
            this.ContentSplitter.TabIndex = 9;
            // 
            // SubDirectoriesCountLabel
            // 
            this.SubDirectoriesCountLabel.AutoSize = true;
            this.SubDirectoriesCountLabel.ForeColor = System.Drawing.Color.White;
            this.SubDirectoriesCountLabel.Location = new System.Drawing.Point(0, 3);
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
            this.DirectoryTreeView.ImageIndex = 0;
            this.DirectoryTreeView.ImageList = this.DirectoryImageList;
            this.DirectoryTreeView.Location = new System.Drawing.Point(0, 19);
            this.DirectoryTreeView.Name = "DirectoryTreeView";
            this.DirectoryTreeView.PathSeparator = "/";
            this.DirectoryTreeView.SelectedImageIndex = 1;
            this.DirectoryTreeView.ShowNodeToolTips = true;
            this.DirectoryTreeView.ShowRootLines = false;
            this.DirectoryTreeView.Size = new System.Drawing.Size(188, 317);
            this.DirectoryTreeView.TabIndex = 7;
            this.DirectoryTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.DirectoryTreeView_BeforeExpand);
            this.DirectoryTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.DirectoryTreeView_AfterExpand);
            this.DirectoryTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.DirectoryTreeView_ItemDrag);
            this.DirectoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DirectoryTreeView_AfterSelect);
            this.DirectoryTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragDrop);
            this.DirectoryTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragEnter);
            this.DirectoryTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragOver);
            this.DirectoryTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DirectoryTreeView_KeyDown);
            this.DirectoryTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DirectoryTreeView_MouseClick);
            this.DirectoryTreeView.MouseHover += new System.EventHandler(this.DirectoryTreeView_MouseHover);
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
            this.FilesListView.Location = new System.Drawing.Point(0, 19);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(313, 317);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 1;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FilesListView_KeyUp);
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
            // FavoriteDivider
            // 
            this.FavoriteDivider.Location = new System.Drawing.Point(29, 75);
            this.FavoriteDivider.Name = "FavoriteDivider";
            this.FavoriteDivider.PointColor = System.Drawing.Color.DarkGray;
            this.FavoriteDivider.PointSize = new System.Drawing.Size(3, 3);
            this.FavoriteDivider.ShadowSize = new System.Drawing.Size(5, 5);
            this.FavoriteDivider.Size = new System.Drawing.Size(10, 26);
            this.FavoriteDivider.SpacingSize = new System.Drawing.Size(2, 2);
            this.FavoriteDivider.TabIndex = 16;
            // 
            // FavoritePictureBox
            // 
            this.FavoritePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FavoritePictureBox.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Favorite_20;
            this.FavoritePictureBox.Location = new System.Drawing.Point(4, 75);
            this.FavoritePictureBox.Name = "FavoritePictureBox";
            this.FavoritePictureBox.Size = new System.Drawing.Size(22, 22);
            this.FavoritePictureBox.TabIndex = 15;
            this.FavoritePictureBox.TabStop = false;
            this.FavoritePictureBox.Click += new System.EventHandler(this.FavoritePictureBox_Click);
            // 
            // BrowseToPictureBox
            // 
            this.BrowseToPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseToPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BrowseToPictureBox.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.find_16;
            this.BrowseToPictureBox.Location = new System.Drawing.Point(594, 77);
            this.BrowseToPictureBox.Name = "BrowseToPictureBox";
            this.BrowseToPictureBox.Size = new System.Drawing.Size(16, 20);
            this.BrowseToPictureBox.TabIndex = 11;
            this.BrowseToPictureBox.TabStop = false;
            this.BrowseToPictureBox.Click += new System.EventHandler(this.BrowseToPictureBox_Click);
            // 
            // ExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FavoritePictureBox);
            this.Controls.Add(this.MainSplitContainer);
            this.Controls.Add(this.BrowseToComboBox);
            this.Controls.Add(this.BrowseLabel);
            this.Controls.Add(this.WarningPanel);
            this.Controls.Add(this.BrowseToPictureBox);
            this.Controls.Add(this.FavoriteDivider);
            this.Name = "ExplorerControl";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.ExplorerControl_Load);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.DirectoryTreeContextMenu.ResumeLayout(false);
            this.WarningPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WarningSlidePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.MainSplitContainer.Panel1.ResumeLayout(false);
            this.MainSplitContainer.Panel1.PerformLayout();
            this.MainSplitContainer.Panel2.ResumeLayout(false);
            this.MainSplitContainer.ResumeLayout(false);
            this.FavoritesTabControl.ResumeLayout(false);
            this.CustomTabPage.ResumeLayout(false);
            this.FavoritesContextMenu.ResumeLayout(false);
            this.SystemTabPage.ResumeLayout(false);
            this.ContentSplitter.Panel1.ResumeLayout(false);
            this.ContentSplitter.Panel1.PerformLayout();
            this.ContentSplitter.Panel2.ResumeLayout(false);
            this.ContentSplitter.Panel2.PerformLayout();
            this.ContentSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FavoritePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseToPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
