using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.IPhoneLib;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.IPhoneExplorer.Resources;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class StorageControl : BaseUserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageControl));
            this.FilesListView = new System.Windows.Forms.ListView();
            this.FileNameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyDocumentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.DownloadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadDirectoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToIPhoneButton = new Evrefen.Controls.GlassButton();
            this.UploadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.UploadFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadDirectoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.LoadingTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.DescriptionPanel = new System.Windows.Forms.Panel();
            this.DescriptionSlidePictureBox = new System.Windows.Forms.PictureBox();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.DirectoryTreeView = new System.Windows.Forms.TreeView();
            this.DirectoryImageList = new System.Windows.Forms.ImageList(this.components);
            this.SubDirectoriesCountLabel = new System.Windows.Forms.Label();
            this.DirectoryTreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameFolderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteFolderInContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadDirMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilesContextMenuStrip.SuspendLayout();
            this.DownloadMenuStrip.SuspendLayout();
            this.UploadMenuStrip.SuspendLayout();
            this.DescriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionSlidePictureBox)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.DirectoryTreeContextMenu.SuspendLayout();
            this.SuspendLayout();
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
            this.FilesListView.ShowItemToolTips = true;
            this.FilesListView.Size = new System.Drawing.Size(450, 358);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 0;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.View = System.Windows.Forms.View.Details;
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StorageControl_KeyUp);
            // 
            // FileNameColumn
            // 
            this.FileNameColumn.Text = "File name";
            this.FileNameColumn.Width = 250;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "Size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 120;
            // 
            // FileTypeColumn
            // 
            this.FileTypeColumn.Text = "Type";
            this.FileTypeColumn.Width = 120;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToMenuItem,
            this.DownloadToolStripMenuItem,
            this.UploadToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripMenuItem1,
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
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFileFromIPhoneButton_Click);
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.LoadingTimer_Tick);
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadFileFromIPhoneButton.ContextMenuStrip = this.DownloadMenuStrip;
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(527, 411);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 11;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFileFromIPhoneButton_Click_1);
            // 
            // DownloadMenuStrip
            // 
            this.DownloadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadFilesMenuItem,
            this.DownloadDirectoryMenuItem});
            this.DownloadMenuStrip.Name = "DirectoryTreeContextMenu";
            this.DownloadMenuStrip.Size = new System.Drawing.Size(123, 48);
            // 
            // DownloadFilesMenuItem
            // 
            this.DownloadFilesMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadFilesMenuItem.Name = "DownloadFilesMenuItem";
            this.DownloadFilesMenuItem.Size = new System.Drawing.Size(122, 22);
            this.DownloadFilesMenuItem.Text = "Files";
            this.DownloadFilesMenuItem.Click += new System.EventHandler(this.DownloadFileFromIPhoneButton_Click);
            // 
            // DownloadDirectoryMenuItem
            // 
            this.DownloadDirectoryMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadDirectoryMenuItem.Name = "DownloadDirectoryMenuItem";
            this.DownloadDirectoryMenuItem.Size = new System.Drawing.Size(122, 22);
            this.DownloadDirectoryMenuItem.Text = "Directory";
            this.DownloadDirectoryMenuItem.Click += new System.EventHandler(this.DownloadFolderToolStripMenuItem_Click);
            // 
            // UploadToIPhoneButton
            // 
            this.UploadToIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadToIPhoneButton.ContextMenuStrip = this.UploadMenuStrip;
            this.UploadToIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadToIPhoneButton.Location = new System.Drawing.Point(370, 411);
            this.UploadToIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
            this.UploadToIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
            this.UploadToIPhoneButton.TabIndex = 10;
            this.UploadToIPhoneButton.Text = "» Upload Files »";
            this.UploadToIPhoneButton.Click += new System.EventHandler(this.UploadToIPhoneButton_Click_1);
            // 
            // UploadMenuStrip
            // 
            this.UploadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UploadFilesMenuItem,
            this.UploadDirectoryMenuItem});
            this.UploadMenuStrip.Name = "DirectoryTreeContextMenu";
            this.UploadMenuStrip.Size = new System.Drawing.Size(123, 48);
            // 
            // UploadFilesMenuItem
            // 
            this.UploadFilesMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadFilesMenuItem.Name = "UploadFilesMenuItem";
            this.UploadFilesMenuItem.Size = new System.Drawing.Size(122, 22);
            this.UploadFilesMenuItem.Text = "Files";
            this.UploadFilesMenuItem.Click += new System.EventHandler(this.UploadToIPhoneButton_Click);
            // 
            // UploadDirectoryMenuItem
            // 
            this.UploadDirectoryMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadDirectoryMenuItem.Name = "UploadDirectoryMenuItem";
            this.UploadDirectoryMenuItem.Size = new System.Drawing.Size(122, 22);
            this.UploadDirectoryMenuItem.Text = "Directory";
            this.UploadDirectoryMenuItem.Click += new System.EventHandler(this.UploadDirectoryMenuItem_Click);
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(3, 3);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 12;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // LoadingTimer
            // 
            this.LoadingTimer.Interval = 200;
            this.LoadingTimer.Tick += new System.EventHandler(this.LoadingTimer_Tick);
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // DescriptionPanel
            // 
            this.DescriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionPanel.BackColor = System.Drawing.Color.LightYellow;
            this.DescriptionPanel.Controls.Add(this.DescriptionSlidePictureBox);
            this.DescriptionPanel.Controls.Add(this.DescriptionLabel);
            this.DescriptionPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DescriptionPanel.Location = new System.Drawing.Point(4, 1);
            this.DescriptionPanel.Name = "DescriptionPanel";
            this.DescriptionPanel.Size = new System.Drawing.Size(677, 23);
            this.DescriptionPanel.TabIndex = 14;
            // 
            // DescriptionSlidePictureBox
            // 
            this.DescriptionSlidePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionSlidePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DescriptionSlidePictureBox.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DescriptionSlidePictureBox.Location = new System.Drawing.Point(658, 3);
            this.DescriptionSlidePictureBox.Name = "DescriptionSlidePictureBox";
            this.DescriptionSlidePictureBox.Size = new System.Drawing.Size(16, 16);
            this.DescriptionSlidePictureBox.TabIndex = 2;
            this.DescriptionSlidePictureBox.TabStop = false;
            this.DescriptionSlidePictureBox.Click += new System.EventHandler(this.DescriptionSlidePictureBox_Click);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionLabel.AutoEllipsis = true;
            this.DescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionLabel.Location = new System.Drawing.Point(3, 2);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(655, 21);
            this.DescriptionLabel.TabIndex = 1;
            this.DescriptionLabel.Text = "Description";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 30);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.DirectoryTreeView);
            this.splitContainer1.Panel1.Controls.Add(this.SubDirectoriesCountLabel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.FilesListView);
            this.splitContainer1.Panel2.Controls.Add(this.FilesCountLabel);
            this.splitContainer1.Size = new System.Drawing.Size(679, 377);
            this.splitContainer1.SplitterDistance = 225;
            this.splitContainer1.TabIndex = 15;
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
            this.DirectoryTreeView.Size = new System.Drawing.Size(225, 358);
            this.DirectoryTreeView.TabIndex = 0;
            this.DirectoryTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.DirectoryTreeView_ItemDrag);
            this.DirectoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DirectoryTreeView_AfterSelect);
            this.DirectoryTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragDrop);
            this.DirectoryTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragEnter);
            this.DirectoryTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.DirectoryTreeView_DragOver);
            this.DirectoryTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DirectoryTreeView_KeyDown);
            this.DirectoryTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DirectoryTreeView_MouseClick);
            // 
            // DirectoryImageList
            // 
            this.DirectoryImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DirectoryImageList.ImageStream")));
            this.DirectoryImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DirectoryImageList.Images.SetKeyName(0, "folder_16.png");
            this.DirectoryImageList.Images.SetKeyName(1, "folder2_16.png");
            // 
            // SubDirectoriesCountLabel
            // 
            this.SubDirectoriesCountLabel.AutoSize = true;
            this.SubDirectoriesCountLabel.ForeColor = System.Drawing.Color.White;
            this.SubDirectoriesCountLabel.Location = new System.Drawing.Point(0, 3);
            this.SubDirectoriesCountLabel.Name = "SubDirectoriesCountLabel";
            this.SubDirectoriesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.SubDirectoriesCountLabel.TabIndex = 17;
            this.SubDirectoriesCountLabel.Text = "Count of files";
            // 
            // DirectoryTreeContextMenu
            // 
            this.DirectoryTreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewFolderContextMenuItem,
            this.RenameFolderContextMenuItem,
            this.DownloadFolderToolStripMenuItem,
            this.UploadDirMenuItem,
            this.DeleteFolderInContextMenuItem,
            this.toolStripSeparator2,
            this.RefreshDirsToolStripMenuItem});
            this.DirectoryTreeContextMenu.Name = "DirectoryTreeContextMenu";
            this.DirectoryTreeContextMenu.Size = new System.Drawing.Size(185, 164);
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
            // DeleteFolderInContextMenuItem
            // 
            this.DeleteFolderInContextMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteFolderInContextMenuItem.Name = "DeleteFolderInContextMenuItem";
            this.DeleteFolderInContextMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteFolderInContextMenuItem.Size = new System.Drawing.Size(184, 22);
            this.DeleteFolderInContextMenuItem.Text = "Delete";
            this.DeleteFolderInContextMenuItem.Click += new System.EventHandler(this.DeleteFolderInContextMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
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
            // UploadDirMenuItem
            // 
            this.UploadDirMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.redo16;
            this.UploadDirMenuItem.Name = "UploadDirMenuItem";
            this.UploadDirMenuItem.Size = new System.Drawing.Size(184, 22);
            this.UploadDirMenuItem.Text = "Upload";
            this.UploadDirMenuItem.Click += new System.EventHandler(this.UploadDirectoryMenuItem_Click);
            // 
            // StorageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DescriptionPanel);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.UploadToIPhoneButton);
            this.Name = "StorageControl";
            this.Size = new System.Drawing.Size(685, 449);
            this.Load += new System.EventHandler(this.StorageControl_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.StorageControl_KeyUp);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.DownloadMenuStrip.ResumeLayout(false);
            this.UploadMenuStrip.ResumeLayout(false);
            this.DescriptionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DescriptionSlidePictureBox)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.DirectoryTreeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ListView FilesListView;
        private Evrefen.Controls.GlassButton DownloadFileFromIPhoneButton;
        private Evrefen.Controls.GlassButton UploadToIPhoneButton;
        private Label FilesCountLabel;
        private ColumnHeader FileNameColumn;
        private ColumnHeader FileSizeColumn;
        private ColumnHeader FileTypeColumn;
        private Timer LoadingTimer;
        private SaveFileDialog DownloadFileDialog;
        private OpenFileDialog UploadDialog;
        private FolderBrowserDialog DownloadBrowserDialog;
        private ContextMenuStrip FilesContextMenuStrip;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private ToolStripMenuItem UploadToolStripMenuItem;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem RefreshToolStripMenuItem;
        private Panel DescriptionPanel;
        private PictureBox DescriptionSlidePictureBox;
        private Label DescriptionLabel;
        private ToolStripMenuItem PreviewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private readonly ListViewColumnSorter _listSorter;
        private SplitContainer splitContainer1;
        private TreeView DirectoryTreeView;
        private ContextMenuStrip DirectoryTreeContextMenu;
        private ToolStripMenuItem NewFolderContextMenuItem;
        private ToolStripMenuItem RenameFolderContextMenuItem;
        private ToolStripMenuItem DownloadFolderToolStripMenuItem;
        private ToolStripMenuItem DeleteFolderInContextMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem RefreshDirsToolStripMenuItem;
        private ImageList DirectoryImageList;
        private Label SubDirectoriesCountLabel;
        private ContextMenuStrip DownloadMenuStrip;
        private ToolStripMenuItem DownloadFilesMenuItem;
        private ToolStripMenuItem DownloadDirectoryMenuItem;
        private ContextMenuStrip UploadMenuStrip;
        private ToolStripMenuItem UploadFilesMenuItem;
        private ToolStripMenuItem UploadDirectoryMenuItem;
        private ToolStripMenuItem SendToMenuItem;
        private ToolStripMenuItem DesktopMenuItem;
        private ToolStripMenuItem MyDocumentsMenuItem;
        private ToolStripMenuItem EmailMenuItem;
        private ToolStripMenuItem UploadDirMenuItem;

        public StorageControl()
        {
            InitializeComponent();
        }

        public StorageControl(Frame frame)
            : base(frame, new ListType[] {ListType.All})
        {
            InitializeComponent();

            _listSorter = new ListViewColumnSorter();
            FilesListView.ListViewItemSorter = _listSorter;

            frame.CultureChanged += Frame_CultureChanged;
            frame.IDevice.Connect += Frame_IPhoneConnected;
        }

        private void StorageControl_Load(object sender, EventArgs e)
        {
            EmailMenuItem.Visible = CheckOutlookInstalled();

            Frame_CultureChanged(sender, e);
            LoadingTimer.Start();
        }

        private void StorageControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                LoadFiles();
                return;
            }

            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem item in FilesListView.Items)
                {
                    item.Selected = true;
                }
            }
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            FileNameColumn.Text = Strings.FileName;
            FileSizeColumn.Text = Strings.Size;
            FileTypeColumn.Text = Strings.Type;
            DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            UploadToIPhoneButton.Text = string.Format("» {0} »", Strings.Upload);
            UploadToolStripMenuItem.Text = Strings.Upload;
            DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
            DownloadToolStripMenuItem.Text = Strings.Download;
            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(0);
            DescriptionLabel.Text = Strings.StorageToolTip;
            PreviewToolStripMenuItem.Text = Strings.Preview;
            NewFolderContextMenuItem.Text = Strings.NewFolder;
            DeleteFolderInContextMenuItem.Text = Strings.DeleteFolder;
            RenameFolderContextMenuItem.Text = Strings.RenameFolder;
            RefreshDirsToolStripMenuItem.Text = Strings.Refresh;
            DownloadFolderToolStripMenuItem.Text = Strings.Download;
            UploadDirMenuItem.Text = Strings.Upload;
            UploadDirectoryMenuItem.Text = Strings.Directory;
            UploadFilesMenuItem.Text = Strings.Files;
            SendToMenuItem.Text = Strings.SendTo;
            DesktopMenuItem.Text = Strings.Desktop;
            MyDocumentsMenuItem.Text = Strings.MyDocuments;
            EmailMenuItem.Text = Strings.EmailReceiver;
            DownloadDirectoryMenuItem.Text = Strings.Directory;
            DownloadFilesMenuItem.Text = Strings.Files;
            FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
            SubDirectoriesCountLabel.Text = Strings.SubDirectoriesCount.FormatPlaceHolders(DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);
        }

        public override void SetFileView(View view)
        {
            FilesListView.View = view;
        }

        private void FilesListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var hasSelection = FilesListView.SelectedItems.Count > 0;
                UploadToIPhoneButton.Enabled = true;
                UploadToolStripMenuItem.Enabled = true;
                DownloadFileFromIPhoneButton.Enabled = hasSelection;
                DownloadToolStripMenuItem.Enabled = hasSelection;
            }
        }

        private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (FilesListView.SelectedItems.Count > 0)
            {
                DoDragDrop(new DataObject("System.Windows.Forms.ListView.SelectedListViewItemCollection", FilesListView.SelectedItems), DragDropEffects.All);
            }
        }

        void FilesListView_DragOver(object sender, DragEventArgs e)
        {
            var p = FilesListView.PointToScreen(Point.Empty);
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
            {
                if (FilesListView.SelectedItems.Count > 0)
                {
                    if (e.X > p.X + FilesListView.Width - 34 || e.Y < p.Y || e.Y > p.Y + FilesListView.Height - 34)
                    {
                        var files = DownloadFiles(FilesListView);
                        DoDragDrop(new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy);
                    }
                }

                e.Effect = DragDropEffects.Copy;
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        void FilesListView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        void FilesListView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                FilesContextMenuStrip.Enabled = false;
                UploadToIPhoneButton.Enabled = false;
                DownloadFileFromIPhoneButton.Enabled = false;
                Cursor = Cursors.WaitCursor;
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    UploadFilesAndFolders(e.Data.GetData(DataFormats.FileDrop, false) as string[], DirectoryTreeView.SelectedNode);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                FilesContextMenuStrip.Enabled = true;
                UploadToIPhoneButton.Enabled = true;
                DownloadFileFromIPhoneButton.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void DirectoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        void DirectoryTreeView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }


            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        void DirectoryTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        void DirectoryTreeView_DragDrop(object sender, DragEventArgs e)
        {
            var point = ((TreeView) sender).PointToClient(new Point(e.X, e.Y));
            var destinationNode = ((TreeView) sender).GetNodeAt(point);
            if (destinationNode == null)
            {
                destinationNode = DirectoryTreeView.SelectedNode;
            }

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                var sourceNode = (TreeNode) e.Data.GetData(typeof(TreeNode));
                if (!(destinationNode == sourceNode || destinationNode == sourceNode.Parent || sourceNode.FindChildNode(destinationNode, true) != null))
                {
                    if (MoveDirectory(sourceNode, destinationNode))
                    {
                        destinationNode.Nodes.Add((TreeNode) sourceNode.Clone());
                        destinationNode.Expand();
                        sourceNode.Remove();
                    }
                }
                return;
            }

            if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
            {
                var items = e.Data.GetData("System.Windows.Forms.ListView.SelectedListViewItemCollection") as ListView.SelectedListViewItemCollection;
                if (items != null)
                {
                    foreach (ListViewItem item in items)
                    {
                        MoveFile(item.Tag as string, destinationNode);
                    }
                    LoadFiles();
                }
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files != null && destinationNode != null)
                {
                    UploadFilesAndFolders(files, destinationNode);
                }
                return;
            }
        }

        #region Event Handlers

        private void LoadingTimer_Tick(object sender, EventArgs e)
        {
            LoadingTimer.Stop();
            if (Frame.IDevice.IsConnected)
            {
                BindDirectories();
            }
            else
            {
                Frame.ShowNoConnectionToiPhone();
            }
        }

        private void UploadToIPhoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.UploadDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                FilesContextMenuStrip.Enabled = false;
                UploadToIPhoneButton.Enabled = false;
                DownloadFileFromIPhoneButton.Enabled = false;
                Cursor = Cursors.WaitCursor;
                UploadFilesAndFolders(UploadDialog.FileNames, DirectoryTreeView.SelectedNode);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        private void DownloadFileFromIPhoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (FilesListView.SelectedItems.Count > 1)
                {
                    if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                    {
                        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }

                    if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    FilesContextMenuStrip.Enabled = false;
                    UploadToIPhoneButton.Enabled = false;
                    DownloadFileFromIPhoneButton.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
                }
                else
                {
                    if (FilesListView.SelectedItems.Count == 0)
                    {
                        MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                    var fileName = GetSourceFileName(FilesListView.SelectedItems[0]);
                    var fileType = Frame.GetFileType(fileName);
                    var ext = global::System.IO.Path.GetExtension(fileName);
                    DownloadFileDialog.DefaultExt = ext;
                    DownloadFileDialog.OverwritePrompt = false;
                    DownloadFileDialog.AddExtension = false;
                    DownloadFileDialog.FileName = fileName;
                    DownloadFileDialog.Filter = "{0}|*{1}".FormatPlaceHolders(fileType, ext);
                    if (this.DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    FilesContextMenuStrip.Enabled = false;
                    UploadToIPhoneButton.Enabled = false;
                    DownloadFileFromIPhoneButton.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    DownloadFileAsync(FilesListView.SelectedItems[0], DownloadFileDialog.FileName, false, DownloadFinished);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilesListView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonItemsToDelete, Strings.Info, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            if (DeleteFile(FilesListView))
            {
                LoadFiles();
            }
        }

        void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (_listSorter.SortColumn == e.Column)
            {
                _listSorter.Order = _listSorter.Order == SortOrder.Ascending
                                  ? SortOrder.Descending
                                  : SortOrder.Ascending;
            }
            else
            {
                _listSorter.SortColumn = e.Column;
                _listSorter.Order = SortOrder.Ascending;
            }
            FilesListView.Sort();
        }

        void DescriptionSlidePictureBox_Click(object sender, EventArgs e)
        {
            DescriptionPanel.Visible = false;
            splitContainer1.Top = DescriptionPanel.Top + 4;
            splitContainer1.Height += DescriptionPanel.Height;
        }

        private void PreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForPreviewFinished);
        }

        private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadFiles();
        }

        private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BindDirectories();
        }

        private void DeleteFolderInContextMenuItem_Click(object sender, EventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            DeleteFolder(DirectoryTreeView.SelectedNode, true);
            DirectoryTreeView_AfterSelect(sender, new TreeViewEventArgs(DirectoryTreeView.SelectedNode));
        }

        private void DownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DirectoryTreeView.SelectedNode == null)
            {
                return;
            }

            if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                DownloadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode), DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void RenameFolderContextMenuItem_Click(object sender, EventArgs e)
        {
            RenameFolder(DirectoryTreeView.SelectedNode);
        }

        private void NewFolderContextMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewFolder(DirectoryTreeView.SelectedNode);
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
        {
            LoadFiles();
        }

        private void DirectoryTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DirectoryTreeView.SelectedNode = DirectoryTreeView.GetNodeAt(e.Location);
            }
        }

        private void DirectoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeleteFolderInContextMenuItem_Click(sender, e);
                    break;
                case Keys.F2:
                    RenameFolderContextMenuItem_Click(sender, e);
                    break;
                case Keys.F5:
                    RefreshDirsToolStripMenuItem_Click(sender, e);
                    break;
                case Keys.N:
                    if (e.Control)
                    {
                        NewFolderContextMenuItem_Click(sender, e);
                    }
                    break;
            }
        }
        #endregion

        private void DownloadFileFromIPhoneButton_Click_1(object sender, EventArgs e)
        {
            this.DownloadFileFromIPhoneButton.ContextMenuStrip.Show(this.DownloadFileFromIPhoneButton, new Point(5, this.DownloadFileFromIPhoneButton.Height - 5));
        }

        private void UploadToIPhoneButton_Click_1(object sender, EventArgs e)
        {
            this.UploadToIPhoneButton.ContextMenuStrip.Show(this.UploadToIPhoneButton, new Point(5, this.UploadToIPhoneButton.Height - 5));
        }

        private void UploadDirectoryMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
            {
                DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            _uploading = true;
            try
            {
                Cursor = Cursors.WaitCursor;
                UploadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode), DownloadBrowserDialog.SelectedPath, true, true, ReloadDirectory);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Cursor = Cursors.Default;
            }
        }

        private void EmailMenuItem_Click(object sender, EventArgs e)
        {
            SendListItemsPerEmail(FilesListView);
        }

        private void MyDocumentsMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.Personal, DownloadFinished);
        }

        private void DesktopMenuItem_Click(object sender, EventArgs e)
        {
            DownloadFilesAsync(FilesListView, Environment.SpecialFolder.DesktopDirectory, DownloadFinished);
        }

        protected override void DownloadFinished(Evrefen.IPhoneLib.TransferResult result)
        {
            base.DownloadFinished(result);
            LoadFiles();
            Cursor = Cursors.Default;
            UploadToIPhoneButton.Enabled = true;
            DownloadFileFromIPhoneButton.Enabled = true;
            FilesContextMenuStrip.Enabled = true;
        }

        private void AddFolders(string path, TreeNode selectedNode)
        {
            if (path == @"/")
            {
                path = string.Empty;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                var dirs = Frame.IDevice.GetDirectories(path);
                selectedNode.Nodes.Clear();
                if (dirs != null)
                {
                    foreach (var dir in dirs)
                    {
                        var newNode = new TreeNode(dir) { 
                            Name = string.Format("{0}/{1}", path, dir), 
                            ContextMenuStrip = DirectoryTreeContextMenu 
                        };
                        selectedNode.Nodes.Add(newNode);
                        var newPath = string.Format("{0}/{1}", path, dir);
                        if (Frame.IDevice.GetDirectories(newPath).Length > 0)
                        {
                            AddFolders(newPath, newNode);
                        }
                    }
                    selectedNode.Tag = false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void BindDirectories()
        {
            try
            {
                DirectoryTreeView.Enabled = Frame.IDevice.IsConnected;
                FilesListView.Enabled = Frame.IDevice.IsConnected;
                if (Frame.IDevice.IsConnected)
                {
                    DirectoryTreeView.Nodes.Clear();
                    DirectoryTreeView.Focus();
                    var root = new TreeNode(DEVICE_DOWNLOAD_ROOTPATH_NAME) { ImageIndex = 0, ContextMenuStrip = DirectoryTreeContextMenu };
                    DirectoryTreeView.Nodes.Add(root);
                    AddFolders(Evrefen.IPhoneLib.DeviceDirectories.GetDownloadPath(Frame.IDevice), root);
                    root.Expand();
                    if (this._uploading)
                    {
                        DirectoryTreeView.AfterSelect -= DirectoryTreeView_AfterSelect;
                    }
                    DirectoryTreeView.SelectedNode = root;
                    if (this._uploading)
                    {
                        DirectoryTreeView.AfterSelect += DirectoryTreeView_AfterSelect;
                    }
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                SubDirectoriesCountLabel.Text = string.Format(Strings.SubDirectoriesCount,
                    DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);
            }
        }

        protected override void IDevice_CreatedDirectory(object sender, EventArgs e)
        {
            base.IDevice_CreatedDirectory(sender, e);
            if (!this._uploading)
            {
                BindDirectories();
            }
        }

        protected override void IDevice_DeletedDirectory(object sender, EventArgs e)
        {
            base.IDevice_DeletedDirectory(sender, e);
            if (!this._uploading)
            {
                BindDirectories();
            }
        }

        protected override void IDevice_CreatedFile(object sender, EventArgs e)
        {
            base.IDevice_CreatedFile(sender, e);
            if (!this._uploading)
            {
                LoadFiles();
            }
        }

        protected override void IDevice_RenamedFileOrDirectory(object sender, RenamedEventArgs e)
        {
            base.IDevice_RenamedFileOrDirectory(sender, e);
            if (!this._uploading)
            {
                BindDirectories();
            }
        }

        bool _uploading = false;

        private void UploadFilesAndFolders(IEnumerable<string> sourceFiles, TreeNode destinationNode)
        {
            try
            {
                if (sourceFiles == null || !sourceFiles.Any())
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                IEnumerable<string> files = new List<string>(sourceFiles.Where(File.Exists));
                if (files.Any())
                {
                    UploadFilesAsync(files, GetIPhonePath(destinationNode), true, ReloadFolder);
                }

                IEnumerable<string> directories = new List<string>(sourceFiles.Where(Directory.Exists)); 
                if (!directories.Any())
                {
                    return;
                }
                
                foreach (var sourceFile in directories)
                {
                    try
                    {
                        if (!Directory.Exists(sourceFile))
                        {
                            continue;
                        }
                        UploadDirectoryAsync(GetIPhonePath(destinationNode), sourceFile, true, true,
                            ReloadDirectory);
                    }
                    catch (NotSupportedException ex)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                Cursor = Cursors.Default;                
            }
        }

        private void ReloadFolder(Evrefen.IPhoneLib.TransferResult transferResult)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Evrefen.IPhoneLib.TransferResult>(ReloadFolder), transferResult);
                return;
            }
            Cursor = Cursors.Default;
            if (transferResult.NotLoaded.Count > 0)
            {
                var message = GenerateErrorMessage(transferResult.NotLoaded);
                if (!message.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            LoadFiles();
            UploadToIPhoneButton.Enabled = true;
            DownloadFileFromIPhoneButton.Enabled = true;
            FilesContextMenuStrip.Enabled = true;
        }

        private void ReloadDirectory(Evrefen.IPhoneLib.TransferResult transferResult)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Evrefen.IPhoneLib.TransferResult>(ReloadDirectory), transferResult);
                return;
            }
            Cursor = Cursors.Default;
            if (transferResult.NotLoaded.Count > 0)
            {
                var message = GenerateErrorMessage(transferResult.NotLoaded);
                if (!message.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            _uploading = false;
            BindDirectories();
            UploadToIPhoneButton.Enabled = true;
            DownloadFileFromIPhoneButton.Enabled = true;
            FilesContextMenuStrip.Enabled = true;
        }

        private void LoadFiles()
        {
            if (FilesListView.InvokeRequired)
            {
                FilesListView.Invoke(new Action(LoadFiles));
                return;
            }
            if (Frame.IDevice.IsConnected)
            {
                LoadFiles(FilesListView, false, GetIPhonePath(DirectoryTreeView.SelectedNode));
                RemoveSystemFilesFromList("manifest.plist");
                RemoveSystemFilesFromList("downloads.28.sqlitedb");
                FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
            }
        }

        private void RemoveSystemFilesFromList(string fileName)
        {
            var item = FilesListView.FindItemWithText(fileName);
            if (item != null)
            {
                FilesListView.Items.Remove(item);
            }
        }
    }
}
