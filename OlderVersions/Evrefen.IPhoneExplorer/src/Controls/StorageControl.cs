/*
 * Presents the connected device's storage as a folder tree on the left and the selected folder's
 * files in a list on the right, and moves files and folders between device and PC through buttons,
 * context menus, keys and drag-and-drop. Loading runs Load, then a one-shot timer, then
 * BindDirectories and the recursive AddFolders; selecting the tree root then fires AfterSelect,
 * which calls LoadFiles. Transfers go to asynchronous base-class helpers whose callbacks
 * (DownloadFinished, ReloadFolder, ReloadDirectory) restore the cursor, re-enable the controls and
 * reload. Tree node Names carry full device paths, and the shared _uploading flag holds back tree
 * rebuilds from device events while a folder upload runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.ColumnSorter;
using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneLib;

namespace Evrefen.IPhoneExplorer.Controls
{
  /// <summary>
  /// Transfer, listing and dialog helpers used without a receiver here (LoadFiles with arguments,
  /// GetIPhonePath, the Download and Upload async methods, Frame) come from BaseUserControl; this
  /// class wires them to its own controls.
  /// </summary>
  public class StorageControl : BaseUserControl
  {
    /// <summary>
    /// Set to true only in UploadDirectoryMenuItem_Click and cleared only in ReloadDirectory. While
    /// true, the device event overrides skip their reloads and BindDirectories detaches AfterSelect
    /// around its root selection.
    /// </summary>
    private bool _uploading = false;

    #region Private variables
    /// <summary>
    /// Owns the timer, the image list and the context menus created with it, so Dispose releases
    /// them together.
    /// </summary>
    private IContainer components;

    private ListView FilesListView;
    private ColumnHeader FileNameColumn;
    private ColumnHeader FileSizeColumn;
    private ColumnHeader FileTypeColumn;
    private Evrefen.Controls.GlassButton DownloadFileFromIPhoneButton;
    private Evrefen.Controls.GlassButton UploadToIPhoneButton;
    private Label FilesCountLabel;
    /// <summary>
    /// Assigned only in the Frame constructor. FilesListView_ColumnClick reads and changes its
    /// column and order before re-sorting.
    /// </summary>
    readonly Common.ColumnSorter.ListViewColumnSorter _listSorter;
    /// <summary>
    /// Runs for a single 200 ms tick after Load; its handler also serves the files menu's Refresh
    /// item.
    /// </summary>
    private Timer LoadingTimer;
    /// <summary>
    /// Reconfigured before each single-file download, with extension, filter and file name taken
    /// from the selected item.
    /// </summary>
    private SaveFileDialog DownloadFileDialog;
    private OpenFileDialog UploadDialog;
    private ContextMenuStrip FilesContextMenuStrip;
    private ToolStripMenuItem DownloadToolStripMenuItem;
    private ToolStripMenuItem UploadToolStripMenuItem;
    private ToolStripMenuItem DeleteToolStripMenuItem;
    private ToolStripMenuItem RefreshToolStripMenuItem;
    /// <summary>
    /// One folder browser serves multi-file download, folder download and folder upload, so the
    /// SelectedPath chosen in one carries over to the others.
    /// </summary>
    private FolderBrowserDialog DownloadBrowserDialog;
    private Panel DescriptionPanel;
    private Label DescriptionLabel;
    private PictureBox DescriptionSlidePictureBox;
    private ToolStripMenuItem PreviewToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripMenuItem1;
    private SplitContainer splitContainer1;
    /// <summary>
    /// PathSeparator is "/", matching the device paths stored in node Names; image 0 marks folders
    /// and image 1 the selected one.
    /// </summary>
    private TreeView DirectoryTreeView;
    private ContextMenuStrip DirectoryTreeContextMenu;
    private ToolStripMenuItem NewFolderContextMenuItem;
    private ToolStripMenuItem RenameFolderContextMenuItem;
    private ToolStripMenuItem DownloadFolderToolStripMenuItem;
    private ToolStripMenuItem DeleteFolderInContextMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem RefreshDirsToolStripMenuItem;
    /// <summary>
    /// Holds the two folder images, keyed folder_16.png at index 0 and folder2_16.png at index 1,
    /// which the tree uses for normal and selected nodes.
    /// </summary>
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
    #endregion

    /// <summary>
    /// Managed components are released only on the disposing path; the finalizer path goes straight
    /// to the base.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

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

    /// <summary>
    /// Builds the controls and, through InitializeComponent, attaches every designer event handler,
    /// but sets up no sorter or Frame subscriptions.
    /// </summary>
    public StorageControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only this constructor creates the column sorter and subscribes to culture and connection
    /// events. The parameterless one only builds the controls.
    /// </summary>
    public StorageControl(Frame frame) :
      base(frame, new ListType[] { ListType.All })
    {
      InitializeComponent();
      // Installing the sorter as ListViewItemSorter makes each Sort call and item insertion use
      // its current column and order.
      _listSorter = new ListViewColumnSorter();
      FilesListView.ListViewItemSorter = _listSorter;
      // Culture changes re-read every visible text, and a connection change reloads the file list.
      frame.CultureChanged += Frame_CultureChanged;
      frame.IPhone.Connect += Frame_IPhoneConnectionChanged;
    }

    #region Events

    /// <summary>
    /// Runs once when the control is first shown; texts are set before the timer starts the first
    /// device listing.
    /// </summary>
    private void StorageControl_Load(object sender, EventArgs e)
    {
      // The Email entry under Send to is shown only when the Outlook check succeeds.
      EmailMenuItem.Visible = CheckOutlookInstalled();
      // Called directly, so localized texts and counts appear without waiting for a culture change
      // event.
      Frame_CultureChanged(sender, e);
      // The tree is bound on the first tick, 200 ms after Load, rather than inside Load itself.
      LoadingTimer.Start();
    }

    /// <summary>
    /// Attached both to the list and to the control itself. F5 reloads only the file list, not the
    /// tree; Ctrl+A selects every listed item.
    /// </summary>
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

    /// <summary>
    /// Re-reads every caption from the resource strings, so it can run again at any time after a
    /// culture switch; the two large buttons wrap their text as "» text »".
    /// </summary>
    void Frame_CultureChanged(object sender, EventArgs e)
    {
      FileNameColumn.Text = Resources.Strings.FileName;
      FileSizeColumn.Text = Resources.Strings.Size;
      FileTypeColumn.Text = Resources.Strings.Type;
      DownloadBrowserDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;
      UploadToIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Upload);
      UploadToolStripMenuItem.Text = Resources.Strings.Upload;
      DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Download);
      DownloadToolStripMenuItem.Text = Resources.Strings.Download;
      RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
      DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;
      FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(0);
      DescriptionLabel.Text = Resources.Strings.StorageToolTip;
      PreviewToolStripMenuItem.Text = Resources.Strings.Preview;
      NewFolderContextMenuItem.Text = Resources.Strings.NewFolder;
      DeleteFolderInContextMenuItem.Text = Resources.Strings.DeleteFolder;
      RenameFolderContextMenuItem.Text = Resources.Strings.RenameFolder;
      RefreshDirsToolStripMenuItem.Text = Resources.Strings.Refresh;
      DownloadFolderToolStripMenuItem.Text = Resources.Strings.Download;
      UploadDirMenuItem.Text = Resources.Strings.Upload;
      UploadDirectoryMenuItem.Text = Resources.Strings.Directory;
      UploadFilesMenuItem.Text = Resources.Strings.Files;
      SendToMenuItem.Text = Resources.Strings.SendTo;
      DesktopMenuItem.Text = Resources.Strings.Desktop;
      MyDocumentsMenuItem.Text = Resources.Strings.MyDocuments;
      EmailMenuItem.Text = Resources.Strings.EmailReceiver;

      DownloadDirectoryMenuItem.Text = Resources.Strings.Directory;
      DownloadFilesMenuItem.Text = Resources.Strings.Files;
      // This replaces the zero count set a few lines above with the real number of listed items.
      FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
      // Counts only the direct children of the selected node, and 0 when nothing is selected.
      SubDirectoriesCountLabel.Text = Resources.Strings.SubDirectoriesCount.FormatPlaceHolders(
        DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);
    }

    /// <summary>
    /// Switches the list between display modes such as Details or icon views; only the files list
    /// is affected.
    /// </summary>
    public override void SetFileView(View view)
    {
      FilesListView.View = view;
    }

    #region FilesListView

    /// <summary>
    /// Runs before the context menu opens, so its entries reflect the selection at the moment of
    /// the right-click.
    /// </summary>
    private void FilesListView_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        // The download buttons and menu entries follow whether any file is selected when the menu
        // opens; upload needs no selection.
        bool hasSelection = FilesListView.SelectedItems.Count > 0;
        UploadToIPhoneButton.Enabled = true;
        UploadToolStripMenuItem.Enabled = true;
        DownloadFileFromIPhoneButton.Enabled = hasSelection;
        DownloadToolStripMenuItem.Enabled = hasSelection;
      }
    }

    /// <summary>
    /// Starts a drag only when something is selected; Scroll, Move and Copy are all allowed so both
    /// the tree (Move) and this list (Copy) can accept it.
    /// </summary>
    private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (FilesListView.SelectedItems.Count > 0)
      {
        // This custom format name must match the string checked in the DragEnter, DragOver and
        // DragDrop handlers of both the list and the tree.
        DoDragDrop(new DataObject("System.Windows.Forms.ListView.SelectedListViewItemCollection",
                          FilesListView.SelectedItems), DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy);
      }
    }

    private void FilesListView_DragOver(object sender, DragEventArgs e)
    {
      // e.X and e.Y are screen coordinates, so the list's top-left corner is also taken in screen
      // terms. With that corner at (100, 200) on a 450 by 358 list, the second drag starts once X
      // passes 516, Y drops below 200 or Y passes 524.
      Point pt = FilesListView.PointToScreen(Point.Empty);
      if (FilesListView.SelectedItems.Count > 0
          && e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
      {
        // While this list's own items are dragged, once the cursor comes within 34 px of the
        // right or bottom edge, or goes above the top, a second drag is started. It carries a
        // FileDrop of the selected files so they can be dropped outside the program.
        // DownloadFiles runs synchronously here, inside the drag event.
        if (e.X > (pt.X + FilesListView.Width - 34) || e.Y < pt.Y || e.Y > (pt.Y + FilesListView.Height - 34))
        {
          DoDragDrop(new DataObject(DataFormats.FileDrop, DownloadFiles(FilesListView)), DragDropEffects.Copy);
        }
      }
      // Items dragged from this list are shown as Copy here, even though the tree treats the same
      // data as Move.
      if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Same classification as the second half of DragOver: own items and external files both show
    /// Copy, and anything else is refused.
    /// </summary>
    private void FilesListView_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Dropping here uploads into the folder selected in the tree, not into a folder under the
    /// cursor.
    /// </summary>
    private void FilesListView_DragDrop(object sender, DragEventArgs e)
    {
      try
      {
        // The menu and buttons are disabled during the drop, and the finally block always enables
        // them again, even if the upload throws.
        FilesContextMenuStrip.Enabled = false;
        UploadToIPhoneButton.Enabled = false;
        DownloadFileFromIPhoneButton.Enabled = false;
        Cursor = Cursors.WaitCursor;
        // Check the format of the data
        if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
        {
          // Only files dropped from outside are handled. Items dragged within the list itself are
          // accepted visually but not acted on.
          UploadFilesAndFolders(e.Data.GetData(DataFormats.FileDrop, false) as string[], DirectoryTreeView.SelectedNode);
        }
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      finally
      {
        FilesContextMenuStrip.Enabled = true;
        UploadToIPhoneButton.Enabled = true;
        DownloadFileFromIPhoneButton.Enabled = true;
        Cursor = Cursors.Default;
      }
    }

    #endregion

    /// <summary>
    /// The TreeNode itself is the drag data; the tree's DragEnter, DragOver and DragDrop recognise
    /// it by the TreeNode type name.
    /// </summary>
    private void DirectoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      DoDragDrop(e.Item, DragDropEffects.Move);
    }

    /// <summary>
    /// Folder nodes and list items dragged onto the tree are moves on the device, while external
    /// files are copies (uploads).
    /// </summary>
    private void DirectoryTreeView_DragOver(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(TreeNode).ToString(), false))
      {
        e.Effect = DragDropEffects.Move;
      }
      else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
      {
        e.Effect = DragDropEffects.Move;
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    private void DirectoryTreeView_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(TreeNode).ToString(), false))
      {
        e.Effect = DragDropEffects.Move;
      }
      else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
      {
        e.Effect = DragDropEffects.Move;
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    private void DirectoryTreeView_DragDrop(object sender, DragEventArgs e)
    {
      TreeView tv = ((TreeView)sender);
      // Drop coordinates arrive in screen terms and are converted to tree client coordinates
      // before hit-testing the node under the cursor.
      Point pt = tv.PointToClient(new Point(e.X, e.Y));
      TreeNode destinationNode = tv.GetNodeAt(pt);
      // Dropping on an empty area of the tree falls back to the currently selected folder.
      if (destinationNode == null)
        destinationNode = DirectoryTreeView.SelectedNode;
      if (e.Data.GetDataPresent(typeof(TreeNode).ToString(), false))
      {
        TreeNode NewNode = (TreeNode)e.Data.GetData(typeof(TreeNode).ToString());
        // A folder cannot be dropped onto itself or onto its current parent, and FindChildNode
        // must return null for the target.
        if (destinationNode != NewNode && destinationNode != NewNode.Parent
            && NewNode.FindChildNode(destinationNode, true) == null)
        {
          // Move the node to the new location:
          if (MoveDirectory(NewNode, destinationNode))
          {
            // The node is cloned with its subtree into the target before the original is removed,
            // and only when MoveDirectory reports success, so a failed device move leaves the tree
            // unchanged.
            destinationNode.Nodes.Add((TreeNode)NewNode.Clone());
            destinationNode.Expand();
            NewNode.Remove();
          }
        }
      }
      else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
      {
        var sourceFilesNodes = e.Data.GetData("System.Windows.Forms.ListView.SelectedListViewItemCollection")
                               as ListView.SelectedListViewItemCollection;
        if (sourceFilesNodes != null)
        {
          foreach (ListViewItem item in sourceFilesNodes)
          {
            // Each list item's Tag is passed as the device path of the file being moved.
            MoveFile(item.Tag as string, destinationNode);
          }
          // The list is reloaded once after all moves, so moved files disappear from the current
          // folder's view.
          LoadFiles();
        }
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        var sourceFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
        // A file drop with no node under the cursor and no selected node does nothing.
        if (sourceFiles != null && destinationNode != null)
        {
          UploadFilesAndFolders(sourceFiles, destinationNode);
        }
      }
    }
    #region Buttons Events

    private void LoadingTimer_Tick(object sender, EventArgs e)
    {
      // The timer fires only once: it is stopped on the first tick. The Refresh menu item reuses
      // this handler, and stopping an idle timer does nothing.
      LoadingTimer.Stop();
      if (Frame.IPhone.IsConnected)
      {
        // Rebuilding the tree selects the root, and that selection loads the file list.
        BindDirectories();
      }
      else
      {
        Frame.ShowNoConnectionToiPhone();
      }
    }

    /// <summary>
    /// Shared by the files menu's Upload item and the Files entry of the upload button's menu. The
    /// controls disabled here are enabled again by the ReloadFolder or ReloadDirectory callbacks
    /// when the transfers end.
    /// </summary>
    private void UploadToIPhoneButton_Click(object sender, EventArgs e)
    {
      try
      {
        // The dialog allows multiple selection, so FileNames can hold several files, all uploaded
        // to the selected tree folder.
        if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
          return;
        FilesContextMenuStrip.Enabled = false;
        UploadToIPhoneButton.Enabled = false;
        DownloadFileFromIPhoneButton.Enabled = false;
        Cursor = Cursors.WaitCursor;
        UploadFilesAndFolders(UploadDialog.FileNames, DirectoryTreeView.SelectedNode);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(this, TraceLevel.Error, ex);
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Shared by the files menu's Download item and the Files entry of the download button's menu;
    /// the branch is chosen by how many files are selected.
    /// </summary>
    private void DownloadFileFromIPhoneButton_Click(object sender, EventArgs e)
    {
      try
      {
        // Two or more selected files go to a folder chosen in a folder browser, which starts in My
        // Documents if no path is set. A single file gets a save dialog instead.
        if (FilesListView.SelectedItems.Count > 1)
        {
          if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
          {
            DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
          }
          if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
            return;
          FilesContextMenuStrip.Enabled = false;
          UploadToIPhoneButton.Enabled = false;
          DownloadFileFromIPhoneButton.Enabled = false;
          Cursor = Cursors.WaitCursor;
          // Returns as soon as the transfer is started; DownloadFinished then restores the cursor
          // and controls.
          DownloadFilesAsync(FilesListView.SelectedItems, DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
        }
        else
        {
          // With nothing selected, an info message is shown instead of a dialog.
          if (FilesListView.SelectedItems.Count == 0)
          {
            MessageBox.Show(this, Resources.Strings.NonFilesSelected,
              Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
          // This name sets the type, extension, filter and suggested file name of the save dialog.
          var fileName = GetSourceFileName(FilesListView.SelectedItems[0]);
          string fileType = Frame.GetFileType(fileName);
          string ext = Path.GetExtension(fileName);
          DownloadFileDialog.DefaultExt = ext;
          // The overwrite prompt and automatic extension are turned off, so the name is used
          // exactly as entered.
          DownloadFileDialog.OverwritePrompt = false;
          DownloadFileDialog.AddExtension = false;
          DownloadFileDialog.FileName = fileName;
          // The filter is built from the file's type name and extension, for example "Image|*.jpg"
          // for a .jpg file.
          DownloadFileDialog.Filter = "{0}|*{1}".FormatPlaceHolders(fileType, ext);
          if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
            return;

          FilesContextMenuStrip.Enabled = false;
          UploadToIPhoneButton.Enabled = false;
          DownloadFileFromIPhoneButton.Enabled = false;
          Cursor = Cursors.WaitCursor;
          // The buttons disabled above are enabled again in DownloadFinished once the asynchronous
          // transfer ends.
          DownloadFileAsync(FilesListView.SelectedItems[0], DownloadFileDialog.FileName, false, DownloadFinished);
        }
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
      }
    }

    #endregion

    #region ListView functions

    /// <summary>
    /// The list is reloaded only when DeleteFile reports success; otherwise it stays as it was.
    /// </summary>
    private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (FilesListView.SelectedItems.Count == 0)
      {
        MessageBox.Show(this, Resources.Strings.NonItemsToDelete,
          Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else if (DeleteFile(FilesListView))
      {
        LoadFiles();
      }
    }

    private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (_listSorter.SortColumn == e.Column)
      {
        // Clicking the same column again reverses the order. Clicking a new column sorts it
        // ascending.
        _listSorter.Order = (_listSorter.Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
      }
      else
      {
        _listSorter.SortColumn = e.Column;
        _listSorter.Order = SortOrder.Ascending;
      }
      // Re-sorts every item using the sorter's updated column and order.
      FilesListView.Sort();
    }

    #endregion

    private void DescriptionSlidePictureBox_Click(object sender, EventArgs e)
    {
      DescriptionPanel.Visible = false;
      // Hiding the tip moves the split area up into its place and grows it by the panel's height.
      // With the designer's 23 px panel at top 1, the area moves to top 5 and grows by 23 px.
      splitContainer1.Top = DescriptionPanel.Top + 4;
      splitContainer1.Height += DescriptionPanel.Height;
    }

    /// <summary>
    /// Downloads the selection into the user's configured temp path, after which
    /// DownloadForPreviewFinished takes over the result.
    /// </summary>
    private void PreviewToolStripMenuItem_Click(object sender, EventArgs e)
    {
      DownloadFilesAsync(FilesListView.SelectedItems, Frame.UserSettings.CustomTempPath, true,
        DownloadForPreviewFinished);
    }

    /// <summary>
    /// Fires for user selections and for the root selection made by BindDirectories, so every
    /// folder change reloads the file list.
    /// </summary>
    private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      LoadFiles();
    }

    /// <summary>
    /// Rebuilds the whole tree from the device, discarding current expansion and selection.
    /// </summary>
    private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      BindDirectories();
    }

    private void DeleteFolderInContextMenuItem_Click(object sender, EventArgs e)
    {
      if (DirectoryTreeView.SelectedNode == null)
      {
        MessageBox.Show(this, Resources.Strings.NonFilesSelected,
          Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      DeleteFolder(DirectoryTreeView.SelectedNode, true);
      // After the delete, the file list is reloaded for whichever node is now selected.
      DirectoryTreeView_AfterSelect(sender, new TreeViewEventArgs(DirectoryTreeView.SelectedNode));
    }

    /// <summary>
    /// Downloads the selected device folder into a local folder picked in the shared browser
    /// dialog; DownloadFinished restores the cursor afterwards.
    /// </summary>
    private void DownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Folder download does nothing when no folder is selected.
      if (DirectoryTreeView.SelectedNode == null)
      {
        return;
      }
      if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
        return;
      Cursor = Cursors.WaitCursor;
      try
      {
        DownloadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode),
          DownloadBrowserDialog.SelectedPath, true, DownloadFinished);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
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

    /// <summary>
    /// Reloads only the file list; when the device is gone, LoadFiles shows the no-connection
    /// message instead.
    /// </summary>
    private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
    {
      LoadFiles();
    }

    private void DirectoryTreeView_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        var node = DirectoryTreeView.GetNodeAt(e.Location);
        // A right-click selects the node under the cursor, so the context menu acts on it.
        // Clicking empty space sets the selection to null.
        DirectoryTreeView.SelectedNode = node;
      }
    }

    /// <summary>
    /// Mirrors the tree menu's shortcut keys so they also work when the tree has focus without the
    /// menu open.
    /// </summary>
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

        // N is handled only with Ctrl held, matching the menu shortcut.
        case Keys.N:
          if (e.Control)
            NewFolderContextMenuItem_Click(sender, e);
          break;
      }
    }

    private void DownloadFileFromIPhoneButton_Click_1(object sender, EventArgs e)
    {
      // A left click on the button opens its menu just under the button's bottom-left corner, 5 px
      // inside.
      DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton,
        new Point(5, DownloadFileFromIPhoneButton.Height - 5));
    }

    /// <summary>
    /// A left click opens the upload button's menu of Files and Directory at the same offset as the
    /// download button.
    /// </summary>
    private void UploadToIPhoneButton_Click_1(object sender, EventArgs e)
    {
      UploadToIPhoneButton.ContextMenuStrip.Show(UploadToIPhoneButton,
        new Point(5, UploadToIPhoneButton.Height - 5));
    }

    /// <summary>
    /// Shared by the Directory entry of the upload button's menu and the tree menu's Upload item.
    /// The folder browser here picks the local source folder, and the selected tree node is the
    /// device destination.
    /// </summary>
    private void UploadDirectoryMenuItem_Click(object sender, EventArgs e)
    {
      if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
      {
        DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
      }
      if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
        return;
      // This flag is set before the transfer starts, so the device events fired while it runs are
      // held back until ReloadDirectory clears it.
      _uploading = true;
      try
      {
        Cursor = Cursors.WaitCursor;
        UploadDirectoryAsync(GetIPhonePath(DirectoryTreeView.SelectedNode),
          DownloadBrowserDialog.SelectedPath, true, true, ReloadDirectory);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Sends the selected list items by email; the menu entry is visible only when the Load-time
    /// check passed.
    /// </summary>
    private void EmailMenuItem_Click(object sender, EventArgs e)
    {
      SendListItemsPerEmail(FilesListView);
    }

    /// <summary>
    /// Downloads the list's selection straight into My Documents, with no dialog.
    /// </summary>
    private void MyDocumentsMenuItem_Click(object sender, EventArgs e)
    {
      DownloadFilesAsync(FilesListView, Environment.SpecialFolder.MyDocuments, DownloadFinished);
    }

    /// <summary>
    /// Downloads the list's selection straight to the desktop, with no dialog.
    /// </summary>
    private void DesktopMenuItem_Click(object sender, EventArgs e)
    {
      DownloadFilesAsync(FilesListView, Environment.SpecialFolder.Desktop, DownloadFinished);
    }
    #endregion

    /// <summary>
    /// This undoes the disabling done before each download and reloads the list.
    /// </summary>
    protected override void DownloadFinished(TransferResult result)
    {
      // Base handling runs first, then the list is reloaded and the UI unlocked.
      base.DownloadFinished(result);
      LoadFiles();
      Cursor = Cursors.Default;
      UploadToIPhoneButton.Enabled = true;
      DownloadFileFromIPhoneButton.Enabled = true;
      FilesContextMenuStrip.Enabled = true;
    }

    #region private functions

    /// <summary>
    /// Fills selectedNode with the subfolders of the device path, recursively. For example, path
    /// "/" becomes "", a child "Music" gets Name "/Music", and its own children are listed from
    /// "/Music" and named "/Music/Live" and so on.
    /// </summary>
    void AddFolders(string path, TreeNode selectedNode)
    {
      // The device root arrives as "/" and is turned into an empty string. Child paths are built
      // as path + "/" + dir, so this gives "/Music" rather than "//Music".
      if (path == "/")
      {
        path = string.Empty;
      }
      try
      {
        Cursor = Cursors.WaitCursor;
        var dirs = Frame.IPhone.GetDirectories(path);
        // Children are cleared only after the listing call returns, so a failing call leaves the
        // node's existing children in place.
        selectedNode.Nodes.Clear();
        if (dirs != null)
        {
          foreach (var dir in dirs)
          {
            // Each node's Name holds its full device path (for example "/Music" or "/Music/Live"),
            // while Text holds only the folder name shown to the user.
            var newNode = new TreeNode(dir) { Name = path + "/" + dir, ContextMenuStrip = DirectoryTreeContextMenu };
            selectedNode.Nodes.Add(newNode);
            var childDir = path + "/" + dir;
            // The whole folder tree is loaded up front, recursing into every folder. Each child
            // costs one extra GetDirectories call, and the recursion only happens when that call
            // reports at least one subfolder.
            if (Frame.IPhone.GetDirectories(childDir).Length > 0)
            {
              AddFolders(childDir, newNode);
            }
          }
          // Tag is set to false only when the listing returned something. If it returned null, Tag
          // is left untouched.
          selectedNode.Tag = false;
        }
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Replaces the entire tree with a fresh root and its full folder hierarchy, then selects the
    /// root.
    /// </summary>
    void BindDirectories()
    {
      try
      {
        // When the device is not connected, the tree and list are disabled instead of cleared.
        DirectoryTreeView.Enabled = Frame.IPhone.IsConnected;
        FilesListView.Enabled = Frame.IPhone.IsConnected;
        if (Frame.IPhone.IsConnected)
        {
          DirectoryTreeView.Nodes.Clear();
          DirectoryTreeView.Focus();
          // The root's text comes from the base-class constant, and its Name is not set here.
          var root = new TreeNode(DEVICE_DOWNLOAD_ROOTPATH_NAME)
          {
            ImageIndex = 0,
            ContextMenuStrip = DirectoryTreeContextMenu
          };
          DirectoryTreeView.Nodes.Add(root);
          // The tree is rooted at the device's download path; a path of "/" is handled by
          // AddFolders as the device root.
          AddFolders(IPhoneDirectories.GetDownloadPath(Frame.IPhone), root);
          root.Expand();
          // While an upload is running, selecting the root must not fire AfterSelect, which would
          // start a file reload in the middle of the transfer. The handler is removed here and
          // added back after the selection.
          if (_uploading)
          {
            DirectoryTreeView.AfterSelect -= DirectoryTreeView_AfterSelect;
          }
          DirectoryTreeView.SelectedNode = root;
          if (_uploading)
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
        Common.Trace.WriteLine(this, TraceLevel.Error, ex);
      }
      finally
      {
        // The subfolder count is refreshed in finally, so it also reflects a failed or partial
        // bind.
        SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount,
          DirectoryTreeView.SelectedNode == null ? 0 : DirectoryTreeView.SelectedNode.Nodes.Count);
      }
    }

    /// <summary>
    /// Each device event override runs the base handler first and then rebuilds the tree (or, for
    /// created files, the list) unless an upload is in progress.
    /// </summary>
    protected override void IPhone_CreatedDirectory(object sender, EventArgs e)
    {
      base.IPhone_CreatedDirectory(sender, e);
      // While an upload is running, each created folder would trigger a full tree rebuild. These
      // rebuilds are skipped, and ReloadDirectory rebuilds once at the end.
      if (!_uploading)
      {
        BindDirectories();
      }
    }

    protected override void IPhone_DeletedDirectory(object sender, EventArgs e)
    {
      base.IPhone_DeletedDirectory(sender, e);
      if (!_uploading)
      {
        BindDirectories();
      }
    }

    /// <summary>
    /// A new file affects only the current listing, so only the file list is reloaded, not the
    /// tree.
    /// </summary>
    protected override void IPhone_CreatedFile(object sender, EventArgs e)
    {
      base.IPhone_CreatedFile(sender, e);
      if (!_uploading)
      {
        LoadFiles();
      }
    }

    protected override void IPhone_RenamedFileOrDirectory(object sender, RenamedEventArgs e)
    {
      base.IPhone_RenamedFileOrDirectory(sender, e);
      if (!_uploading)
      {
        BindDirectories();
      }
    }

    /// <summary>
    /// Drives every upload path: dialog, list drop and tree drop. sourceFiles is enumerated several
    /// times, once for the count and once each for files and folders.
    /// </summary>
    void UploadFilesAndFolders(IEnumerable<string> sourceFiles, TreeNode destinationNode)
    {
      try
      {
        // A null or empty list returns before the cursor is changed.
        if (sourceFiles == null || sourceFiles.Count() == 0)
          return;
        Cursor = Cursors.WaitCursor;
        // The given paths are split into existing files and existing folders. Any path that is
        // neither is ignored.
        var files = new List<string>(sourceFiles.Where(File.Exists));
        // For example, a drop of a.jpg, b.mp3 and a folder Photos sends a.jpg and b.mp3 as one
        // batch ending in ReloadFolder, and starts Photos separately, ending in ReloadDirectory.
        if (files.Count() > 0)
        {
          // All files go up in one asynchronous batch. Each folder is then started as its own
          // transfer, which ends in ReloadDirectory.
          UploadFilesAsync(files, GetIPhonePath(destinationNode), true, ReloadFolder);
        }
        var folders = new List<string>(sourceFiles.Where(Directory.Exists));
        if (folders.Count == 0)
          return;
        foreach (var folder in folders)
        {
          try
          {
            // Existence is checked again just before each folder transfer starts.
            if (Directory.Exists(folder))
            {
              UploadDirectoryAsync(GetIPhonePath(destinationNode), folder, true, true, ReloadDirectory);
            }
          }
          catch (NotSupportedException nsex)
          {
            Common.Trace.WriteLine(this, TraceLevel.Error, nsex);
          }
        }
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Callback for file batches: reports files that failed, reloads only the list (the tree is
    /// unchanged by file uploads) and re-enables the controls.
    /// </summary>
    void ReloadFolder(TransferResult transferResult)
    {
      // Transfer callbacks may run on a worker thread. The method re-enters itself on the UI
      // thread before updating the cursor, message boxes or buttons.
      if (InvokeRequired)
      {
        // Invoke blocks the calling thread until the UI-thread run of this method has finished.
        Invoke(new Action<TransferResult>(ReloadFolder), transferResult);
        return;
      }
      Cursor = Cursors.Default;
      // A warning is shown only when some items failed and the generated message is not blank.
      if (transferResult.NotLoaded.Count > 0)
      {
        var message = GenerateErrorMessage(transferResult.NotLoaded);
        if (!message.IsNullOrTrimmedEmpty())
        {
          MessageBox.Show(this, message, Resources.Strings.Warning,
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      LoadFiles();
      UploadToIPhoneButton.Enabled = true;
      DownloadFileFromIPhoneButton.Enabled = true;
      FilesContextMenuStrip.Enabled = true;
    }

    /// <summary>
    /// Callback for folder uploads: like ReloadFolder, but it clears the upload flag and rebuilds
    /// the whole tree, since new folders may have been created.
    /// </summary>
    void ReloadDirectory(TransferResult transferResult)
    {
      if (InvokeRequired)
      {
        Invoke(new Action<TransferResult>(ReloadDirectory), transferResult);
        return;
      }
      Cursor = Cursors.Default;
      if (transferResult.NotLoaded.Count > 0)
      {
        var message = GenerateErrorMessage(transferResult.NotLoaded);
        if (!message.IsNullOrTrimmedEmpty())
        {
          MessageBox.Show(this, message, Resources.Strings.Warning,
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      // The flag is cleared before the rebuild. That way the rebuild keeps AfterSelect attached,
      // selecting the root reloads the file list, and the device events below rebuild the tree
      // again.
      _uploading = false;
      BindDirectories();
      UploadToIPhoneButton.Enabled = true;
      DownloadFileFromIPhoneButton.Enabled = true;
      FilesContextMenuStrip.Enabled = true;
    }

    /// <summary>
    /// Fills the list with the files of the selected tree folder, dropping one manifest entry, and
    /// updates the file count.
    /// </summary>
    void LoadFiles()
    {
      // Device events and connection changes can arrive off the UI thread, so the call is
      // marshalled back onto the list's thread before any control is touched.
      if (FilesListView.InvokeRequired)
      {
        FilesListView.Invoke(new Action(LoadFiles));
        return;
      }
      if (Frame.IPhone.IsConnected)
      {
        // The base overload fills the list from the device path derived from the selected node.
        LoadFiles(FilesListView, false, GetIPhonePath(DirectoryTreeView.SelectedNode));
        // The entry named manifest.plist is removed from the list, and the count label is computed
        // after the removal. With 5 items listed, one of them manifest.plist, the label shows 4.
        var manifestitem = FilesListView.FindItemWithText("manifest.plist");
        if (manifestitem != null)
        {
          FilesListView.Items.Remove(manifestitem);
        }
        FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(FilesListView.Items.Count);
      }
      else
      {
        Frame.ShowNoConnectionToiPhone();
      }
    }
    #endregion
  }
}
