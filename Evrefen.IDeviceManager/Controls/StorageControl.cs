/*
 * Mirrors the device's download area in a folder tree and a file list, and moves files in both
 * directions. BindDirectories clears the tree and calls AddFolders, which walks the device
 * eagerly. Selecting a node fires AfterSelect, which calls LoadFiles for that node's device path.
 * Transfers go through the base class's async methods; their callbacks (DownloadFinished,
 * ReloadFolder, ReloadDirectory) reset the cursor, re-enable the controls disabled before the
 * transfer and refresh the views. The _uploading flag is shared between the directory-upload
 * command, the device change handlers and BindDirectories. Drag and drop uses three formats: a
 * TreeNode for folder moves, the selected-items collection for file moves, and FileDrop for files
 * from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Properties;
using Evrefen.Controls;
using Evrefen.Lima;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
/// <summary>
/// Storage screen: a folder tree of the device's download area on the left and the files of the
/// selected folder on the right. It supports upload, download, move, rename, delete, preview and
/// "send to".
/// </summary>
public class StorageControl : BaseUserControl
{
    #region Class members

    /// <summary>
    /// Holds the column and direction that FilesListView_ColumnClick changes. The list view
    /// consults it whenever Sort is called.
    /// </summary>
    Evrefen.Common.ColumnSorter.ListViewColumnSorter _listSorter;
    /// <summary>
    /// Set only by UploadDirectoryMenuItem_Click and cleared in ReloadDirectory. While it is true,
    /// the device change handlers skip rebuilding the tree or list, and BindDirectories keeps the
    /// file list from reloading.
    /// </summary>
    bool _uploading;

    /// <summary>
    /// Owns the context menus, the timer and the image list created in InitializeComponent, and is
    /// disposed in Dispose.
    /// </summary>
    private IContainer components;
    private ListView FilesListView;
    private GlassButton DownloadFileFromIPhoneButton;
    private GlassButton UploadToIPhoneButton;
    private Label FilesCountLabel;
    private ColumnHeader FileNameColumn;
    private ColumnHeader FileSizeColumn;
    private ColumnHeader FileTypeColumn;
    /// <summary>
    /// Set to 200 ms in InitializeComponent. It delays the first BindDirectories after Load.
    /// </summary>
    private System.Windows.Forms.Timer LoadingTimer;
    private SaveFileDialog DownloadFileDialog;
    private OpenFileDialog UploadDialog;
    /// <summary>
    /// Used by the multi-file download, the folder download and the directory upload, so its
    /// SelectedPath carries over between those commands.
    /// </summary>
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
    private ToolStripMenuItem RenameFileMenuItem;

    #endregion

    #region Initialize data

    /// <summary>
    /// Only builds the controls. No sorter is assigned and no frame events are subscribed here.
    /// </summary>
    public StorageControl()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The base is built with ListType.All, and the frame's device is read here, so frame and
    /// frame.Device must already exist.
    /// </summary>
    public StorageControl(Frame frame)
        : base(frame, ListType.All)
    {
        this.InitializeComponent();

        // The sorter must be in place before any column click, because FilesListView_ColumnClick
        // reads _listSorter.
        this._listSorter = new Evrefen.Common.ColumnSorter.ListViewColumnSorter();
        this.FilesListView.ListViewItemSorter = this._listSorter;

        // The connect event reloads the file list. Binding the tree waits for LoadingTimer.
        frame.CultureChanged += this.Frame_CultureChanged;
        frame.Device.Connected += this.Frame_IPhoneConnected;
    }

    #endregion

    #region Form events

    /// <summary>
    /// Runs once when the control is first shown. The tree is bound only after the timer fires, not
    /// here.
    /// </summary>
    private void StorageControl_Load(object sender, EventArgs e)
    {
        // The e-mail target is shown only when CheckOutlookInstalled reports true.
        this.EmailMenuItem.Visible = this.CheckOutlookInstalled();
        this.OnHideInfoStrip(e);
        // Applies the localized texts once on load, using the same code that runs when the culture
        // changes.
        this.Frame_CultureChanged(sender, e);
        // One-shot delay: LoadingTimer_Tick stops the timer before binding the tree.
        this.LoadingTimer.Start();

        //Analytics
        GoogleAnalytics.EasyTracker.GetTracker().SendView("Storage");
        GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "Storage", null, 0);
    }

    /// <summary>
    /// Wired to both the list view's KeyUp and the control's own KeyUp.
    /// </summary>
    private void StorageControl_KeyUp(object sender, KeyEventArgs e)
    {
        // F5 here reloads only the file list. F5 on the tree rebuilds the folders.
        if (e.KeyCode == Keys.F5)
        {
            this.LoadFiles();
            return;
        }

        if (e.KeyCode == Keys.A && e.Control)
        {
            // Ctrl+A selects every item one by one, so selection events fire once per item.
            foreach (ListViewItem item in this.FilesListView.Items)
            {
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// Also called directly from StorageControl_Load, so it must work before any device data is
    /// loaded. The count labels then read 0.
    /// </summary>
    private void Frame_CultureChanged(object sender, EventArgs e)
    {
        //---------------------------loading texts to controls
        this.FileNameColumn.Text = Resources.Strings.FileName;
        this.FileSizeColumn.Text = Resources.Strings.Size;
        this.FileTypeColumn.Text = Resources.Strings.Type;
        this.DownloadBrowserDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;


        // The button captions wrap the localized word in guillemets, for example "» Upload »".
        this.UploadToIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Upload);
        this.UploadToolStripMenuItem.Text = Resources.Strings.Upload;
        this.DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Resources.Strings.Download);
        this.DownloadToolStripMenuItem.Text = Resources.Strings.Download;
        this.RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
        this.DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;
        this.FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(0);
        this.DescriptionLabel.Text = Resources.Strings.StorageToolTip;
        this.PreviewToolStripMenuItem.Text = Resources.Strings.Preview;
        this.NewFolderContextMenuItem.Text = Resources.Strings.NewFolder;
        this.DeleteFolderInContextMenuItem.Text = Resources.Strings.DeleteFolder;
        this.RenameFolderContextMenuItem.Text = Resources.Strings.RenameFolder;
        this.RenameFileMenuItem.Text = Resources.Strings.RenameFolder;
        
        this.RefreshDirsToolStripMenuItem.Text = Resources.Strings.Refresh;
        this.DownloadFolderToolStripMenuItem.Text = Resources.Strings.Download;

        this.UploadDirMenuItem.Text = Resources.Strings.Upload;
        this.UploadDirectoryMenuItem.Text = Resources.Strings.Directory;
        this.UploadFilesMenuItem.Text = Resources.Strings.Files;

        this.SendToMenuItem.Text = Resources.Strings.SendTo;
        this.DesktopMenuItem.Text = Resources.Strings.Desktop;
        this.MyDocumentsMenuItem.Text = Resources.Strings.MyDocuments;
        this.EmailMenuItem.Text = Resources.Strings.EmailReceiver;

        this.DownloadDirectoryMenuItem.Text = Resources.Strings.Directory;
        this.DownloadFilesMenuItem.Text = Resources.Strings.Files;

        //----------------------------localized texts
        this.FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(this.FilesListView.Items.Count);
        // The subfolder count is that of the selected node's direct children, or 0 when no node is
        // selected.
        this.SubDirectoriesCountLabel.Text = Resources.Strings.SubDirectoriesCount.FormatPlaceHolders(this.DirectoryTreeView.SelectedNode == null ? 0 : this.DirectoryTreeView.SelectedNode.Nodes.Count);
    }

    /// <summary>
    /// Switches the file list view mode.
    /// </summary>
    public override void SetFileView(View view)
    {
        this.FilesListView.View = view;
    }

    #endregion

    #region Methods

    #region File drag and drop events
    
    private void FilesListView_MouseClick(object sender, MouseEventArgs e)
    {
        // Left clicks leave the enabled state unchanged. Only a right click recomputes it from the
        // current selection.
        if (e.Button == MouseButtons.Right)
        {
            // A right click enables the transfer buttons and menu items only when at least one
            // file is selected.
            bool enableButtons = this.FilesListView.SelectedItems.Count > 0;
            this.UploadToIPhoneButton.Enabled = enableButtons;
            this.UploadToolStripMenuItem.Enabled = enableButtons;

            this.DownloadFileFromIPhoneButton.Enabled = enableButtons;
            this.DownloadToolStripMenuItem.Enabled = enableButtons;
        }
    }

    private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
    {

        // With nothing selected no drag starts, so DragOver and DragDrop never see the list-item
        // format from this list.
        if (this.FilesListView.SelectedItems.Count > 0)
        {
            // This format string must match the one tested in DragEnter, DragOver and
            // DirectoryTreeView_DragDrop, or drops of list items are not recognised.
            this.DoDragDrop(new DataObject("System.Windows.Forms.ListView.SelectedListViewItemCollection", this.FilesListView.SelectedItems), DragDropEffects.All);

        }//if
    }

    private void FilesListView_DragOver(object sender, DragEventArgs e)
    {
        // pos and e.X/e.Y are compared as screen coordinates. For example, with pos.X 100 and the
        // designer width 491, any X above 100+491-34 = 557 starts the outward drag.
        Point pos = this.FilesListView.PointToScreen(this.FilesListView.Location);
        if (this.FilesListView.SelectedItems.Count > 0)
        {
            // Once the cursor goes above the list, or comes within 34 pixels of its right or
            // bottom edge, a new drag starts. It carries the selected files as a FileDrop, so a
            // drop outside the control receives real files.
            if (e.X > (pos.X + this.FilesListView.Width - 34) || e.Y < pos.Y || e.Y>(pos.Y+this.FilesListView.Height-34))
            {
                // The files come from DownloadFiles, which runs inside the drag handler.
                this.DoDragDrop(new DataObject(DataFormats.FileDrop, this.DownloadFiles(this.FilesListView)), DragDropEffects.Copy);
            }//if
        }//if

        // autoConvert is true, so data that can be converted to this format also counts.
        if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
        {
            e.Effect = DragDropEffects.Copy;
        }//if
        else if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            // External files dropped on the list are accepted as a copy.
            e.Effect = DragDropEffects.Copy;
        }//if
        else
        {
            e.Effect = DragDropEffects.None;
        }//if
    }

    private void FilesListView_DragEnter(object sender, DragEventArgs e)
    {
        // Accepts the same formats as FilesListView_DragOver, without the outward-drag check. The
        // two handlers must stay in step or the cursor shows the wrong effect.
        if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection", true))
        {
            e.Effect = DragDropEffects.Copy;
        }//if
        else if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Copy;

        }//if
        else
        {
            e.Effect = DragDropEffects.None;
        }//if
    }

    /// <summary>
    /// Only external FileDrop data is uploaded here. Dragging list items back onto the list has no
    /// effect apart from the UI reset.
    /// </summary>
    private void FilesListView_DragDrop(object sender, DragEventArgs e)
    {
        try
        {
            // The context menu and both transfer buttons are disabled first, so a second transfer
            // cannot start while this one is being queued.
            this.FilesContextMenuStrip.Enabled = false;
            this.UploadToIPhoneButton.Enabled = false;
            this.DownloadFileFromIPhoneButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            // autoConvert is false here, so only data stored exactly as FileDrop is uploaded.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Uploads into the folder selected in the tree.
                this.UploadFilesAndFolders(e.Data.GetData(DataFormats.FileDrop, false) as string[], this.DirectoryTreeView.SelectedNode);
            }//if
        }
        catch (Exception ex)
        {
            // Failures are traced with no source object and never shown to the user.
            Trace.WriteLine(null, TraceLevel.Error, ex);
        }
        finally
        {
            // The controls are re-enabled as soon as the upload call returns, whether it succeeded
            // or threw.
            this.FilesContextMenuStrip.Enabled = true;
            this.UploadToIPhoneButton.Enabled = true;
            this.DownloadFileFromIPhoneButton.Enabled = true;
            this.Cursor = Cursors.Default;
        }
    }

    #endregion

    #region Folder drag and drop events

    private void DirectoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
        // The dragged TreeNode itself is the payload. DirectoryTreeView_DragDrop reads it back
        // under the "System.Windows.Forms.TreeNode" format.
        this.DoDragDrop(e.Item, DragDropEffects.Move);
    }

    private void DirectoryTreeView_DragOver(object sender, DragEventArgs e)
    {
        // Folders and list items dragged inside the control are moved. Files from outside are
        // copied.
        if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
        {
            e.Effect = DragDropEffects.Move;
        }//if
        else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
        {
            e.Effect = DragDropEffects.Move;
        }//if
        else if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Copy;
        }//if
        else
        {
            e.Effect = DragDropEffects.None;
        }//if
    }

    private void DirectoryTreeView_DragEnter(object sender, DragEventArgs e)
    {
        // Mirrors DirectoryTreeView_DragOver format for format. DragEnter sets the first effect
        // and DragOver keeps it updated.
        if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
        {
            e.Effect = DragDropEffects.Move;
        }//if
        else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
        {
            e.Effect = DragDropEffects.Move;
        }//if
        else if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Copy;
        }//if
        else
        {
            e.Effect = DragDropEffects.None;
        }//if
    }

    private void DirectoryTreeView_DragDrop(object sender, DragEventArgs e)
    {
        // e.X and e.Y are screen coordinates, so they are converted to tree-client coordinates
        // before GetNodeAt.
        Point pos = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
        // A drop on empty space targets the currently selected folder.
        TreeNode destinationNode = ((TreeView)sender).GetNodeAt(pos) ?? this.DirectoryTreeView.SelectedNode;

        if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
        {
            var sourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
            // The move is refused onto the folder itself, onto its current parent (which would
            // change nothing) and into one of its own descendants. MoveDirectory comes last, so
            // the device is changed only when the checks pass.
            if (destinationNode != sourceNode
                        && destinationNode != sourceNode.Parent
                        && sourceNode.FindChildNode(destinationNode, true) == null
                        && this.MoveDirectory(sourceNode, destinationNode))
            {
                // The clone carries the whole subtree and is added before the source node is
                // removed, so the tree mirrors the device move.
                destinationNode.Nodes.Add((TreeNode)sourceNode.Clone());
                // Expands the target so the moved folder is visible at once.
                destinationNode.Expand();
                sourceNode.Remove();
            }
        }
        else if (e.Data.GetDataPresent("System.Windows.Forms.ListView.SelectedListViewItemCollection"))
        {
            // The as cast gives null for any other payload, and the loop is then skipped.
            var selectedItems =
                    e.Data.GetData("System.Windows.Forms.ListView.SelectedListViewItemCollection") as
                    ListView.SelectedListViewItemCollection;
            if (selectedItems != null)
            {
                foreach (ListViewItem listViewItem in selectedItems)
                {
                    // Each selected file is moved on its own. The list is reloaded only once,
                    // after all of them.
                    this.MoveFile(listViewItem.Tag as string, destinationNode);
                }

                // Reloads for the selected folder, so the moved files disappear from the list,
                // which still shows the source folder.
                this.LoadFiles();
            }
        }
        else if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            var sourceFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            // Files from outside need a target folder. With no node under the cursor and none
            // selected, nothing is uploaded.
            if (sourceFiles != null && destinationNode != null)
            {
                this.UploadFilesAndFolders(sourceFiles, destinationNode);
            }
        }
    }

    #endregion

    #region Buttons

    /// <summary>
    /// Also bound to the Refresh menu item. Stopping an already stopped timer is harmless.
    /// </summary>
    private void LoadingTimer_Tick(object sender, EventArgs e)
    {
        // Stopped first, so a slow bind cannot be re-entered by the next tick.
        this.LoadingTimer.Stop();
        // While no device is connected, nothing is bound.
        if (this.Frame.Device.IsConnected)
        {
            this.BindDirectories();
        }
    }

    private void UploadToIPhoneButton_Click(object sender, EventArgs e)
    {
        try
        {
            // A cancelled dialog returns before anything is disabled, so no callback is needed to
            // restore the UI.
            if (this.UploadDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            this.FilesContextMenuStrip.Enabled = false;
            this.UploadToIPhoneButton.Enabled = false;
            this.DownloadFileFromIPhoneButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;


            // The UI disabled above is re-enabled by the ReloadFolder or ReloadDirectory callback.
            // If this call throws, only the cursor is reset here.
            this.UploadFilesAndFolders(this.UploadDialog.FileNames, this.DirectoryTreeView.SelectedNode);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(this, TraceLevel.Error, ex);
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Also bound to the Download menu item (Ctrl+D) and to the Files entry of the download
    /// drop-down.
    /// </summary>
    private void DownloadFileFromIPhoneButton_Click(object sender, EventArgs e)
    {
        try
        {
            // With several files selected, the user picks a target folder. With one file, the user
            // picks a target file name.
            if (this.FilesListView.SelectedItems.Count > 1)
            {
                // Shares DownloadBrowserDialog with the upload-directory command, so the last
                // chosen folder is remembered. The first use starts at the Personal folder.
                if (string.IsNullOrWhiteSpace(this.DownloadBrowserDialog.SelectedPath))
                {
                    this.DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                this.FilesContextMenuStrip.Enabled = false;
                this.UploadToIPhoneButton.Enabled = false;
                this.DownloadFileFromIPhoneButton.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                // DownloadFinished runs when the transfer ends and restores the controls disabled
                // above.
                this.DownloadFilesAsync(this.FilesListView.SelectedItems, this.DownloadBrowserDialog.SelectedPath, true, this.DownloadFinished);
            }
            else
            {
                // Reached with zero or one selected item. Zero shows a message and returns before
                // any dialog opens.
                if (this.FilesListView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The device file's name supplies the default save name, the extension and the
                // file type used in the filter.
                var sourcePath = this.GetSourceFileName(this.FilesListView.SelectedItems[0]);
                var type = this.Frame.GetFileType(sourcePath);
                var extension = Path.GetExtension(sourcePath);

                this.DownloadFileDialog.DefaultExt = extension;
                // No overwrite prompt, and the extension is not appended to the chosen name.
                this.DownloadFileDialog.OverwritePrompt = false;
                this.DownloadFileDialog.AddExtension = false;
                this.DownloadFileDialog.FileName = sourcePath;
                // For example, a type text T and the extension ".jpg" give the filter "T|*.jpg".
                this.DownloadFileDialog.Filter = "{0}|*{1}".FormatPlaceHolders(type, extension);
                if (this.DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                this.FilesContextMenuStrip.Enabled = false;
                this.UploadToIPhoneButton.Enabled = false;
                this.DownloadFileFromIPhoneButton.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                // Only the first selected item is downloaded, to the exact path chosen in the save
                // dialog.
                this.DownloadFileAsync(this.FilesListView.SelectedItems[0], this.DownloadFileDialog.FileName, false, this.DownloadFinished, true);
            }


        }
        catch (Exception ex)
        {
            Trace.WriteLine(null, TraceLevel.Error, ex);
        }
    }

    /// <summary>
    /// Also triggered by the Delete shortcut of the list's context menu.
    /// </summary>
    private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (FilesListView.SelectedItems.Count == 0)
        {
            MessageBox.Show(this, Resources.Strings.NonItemsToDelete, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // The list is reloaded only when DeleteFile returns true.
        if (this.DeleteFile(FilesListView))
        {
            // LoadFiles re-reads the folder from the device, so the list shows what remains after
            // the delete.
            LoadFiles();
        }//if
    }
            
    private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        // Clicking the sorted column again flips the order. A new column always starts ascending.
        if (this._listSorter.SortColumn == e.Column)
        {
            this._listSorter.Order = this._listSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
        }
        else
        {
            this._listSorter.SortColumn = e.Column;
            this._listSorter.Order = SortOrder.Ascending;
        }//if

        // Sort uses _listSorter through ListViewItemSorter, so the new column and order take
        // effect here.
        this.FilesListView.Sort();
    }

    private void DescriptionSlidePictureBox_Click(object sender, EventArgs e)
    {
        this.DescriptionPanel.Visible = false;
        // The split container moves up into the freed space and grows by the panel height. With
        // the designer values, the panel at y=1 and 23 px high gives top 5 and height 500+23=523.
        this.splitContainer1.Top = this.DescriptionPanel.Top + 4;
        this.splitContainer1.Height += this.DescriptionPanel.Height;
    }

    /// <summary>
    /// Bound to the list's DoubleClick and to the Ctrl+P menu item.
    /// </summary>
    private void PreviewToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Also runs on double click. The files go to the custom temp path, and
        // DownloadForPreviewFinished handles the result.
        this.DownloadFilesAsync(this.FilesListView.SelectedItems, this.Frame.UserSettings.CustomTempPath, true, this.DownloadForPreviewFinished);
    }

    /// <summary>
    /// Fires for programmatic selection too, such as BindDirectories selecting the root and the
    /// delete handler below.
    /// </summary>
    private void DirectoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        this.LoadFiles();
    }

    /// <summary>
    /// Reached from the tree's F5 key and the tree context menu. It rebuilds the whole tree from
    /// the device.
    /// </summary>
    private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.BindDirectories();
    }

    /// <summary>
    /// Also reached through the Delete key on the tree.
    /// </summary>
    private void DeleteFolderInContextMenuItem_Click(object sender, EventArgs e)
    {
        if (this.DirectoryTreeView.SelectedNode == null)
        {
            MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        this.DeleteFolder(this.DirectoryTreeView.SelectedNode, true);
        // Called directly so the file list is reloaded for whichever node is selected after the
        // delete.
        this.DirectoryTreeView_AfterSelect(sender, new TreeViewEventArgs(this.DirectoryTreeView.SelectedNode));
    }

    /// <summary>
    /// Bound to the tree's Download item and to the Directory entry of the download drop-down.
    /// </summary>
    private void DownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Nothing happens when no folder is selected or its file list is empty.
        if (this.DirectoryTreeView.SelectedNode == null || this.FilesListView.Items.Count == 0)
        {
            return;
        }

        if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
        {
            return;
        }

        // The cursor is reset in DownloadFinished.
        this.Cursor = Cursors.WaitCursor;
        try
        {
            // The selected node is turned into its device path, and the whole folder is copied
            // into the chosen local folder.
            this.DownloadDirectoryAsync(this.GetIPhonePath(this.DirectoryTreeView.SelectedNode), this.DownloadBrowserDialog.SelectedPath, true, this.DownloadFinished);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(null, TraceLevel.Error, ex);
        }
    }

    /// <summary>
    /// Also reached through F2 on the tree.
    /// </summary>
    private void RenameFolderContextMenuItem_Click(object sender, EventArgs e)
    {
        this.RenameFolder(this.DirectoryTreeView.SelectedNode);
    }

    /// <summary>
    /// With several files selected, only the first is renamed.
    /// </summary>
    private void RenameFileMenuItem_Click(object sender, EventArgs e)
    {
        if (this.FilesListView.SelectedItems.Count == 0)
        {
            MessageBox.Show(this, Resources.Strings.NonFilesSelected, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        this.RenameFile(this.FilesListView.SelectedItems[0]);
    }

    /// <summary>
    /// Reached through Ctrl+N on the tree and the New folder menu item.
    /// </summary>
    private void NewFolderContextMenuItem_Click(object sender, EventArgs e)
    {
        this.CreateNewFolder(this.DirectoryTreeView.SelectedNode);
    }
    #endregion

    #region Iphone connected event

    /// <summary>
    /// Reloads only the file list. LoadFiles itself checks the connection, and the tree is rebuilt
    /// by the timer or a refresh.
    /// </summary>
    private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
    {
        this.LoadFiles();
    }

    #endregion

    #region Additional button events

    private void DirectoryTreeView_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            // A right click selects the node under the mouse, so the context menu acts on that
            // folder. Clicking empty space selects null.
            this.DirectoryTreeView.SelectedNode = DirectoryTreeView.GetNodeAt(e.Location);
        }//if
    }

    private void DirectoryTreeView_KeyDown(object sender, KeyEventArgs e)
    {
        // Keys not listed here are left to the tree's default handling.
        switch (e.KeyCode)
        {
            case Keys.Delete:
                this.DeleteFolderInContextMenuItem_Click(sender, e);
                break;
            case Keys.F2:
                this.RenameFolderContextMenuItem_Click(sender, e);
                break;
            case Keys.F5:
                this.RefreshDirsToolStripMenuItem_Click(sender, e);
                break;
            case Keys.N:
                // Only Ctrl+N creates a folder. Plain N is ignored.
                if (e.Control)
                {
                    this.NewFolderContextMenuItem_Click(sender, e);
                }//if
                break;
        }//switch
    }

    /// <summary>
    /// The button itself downloads nothing. The actual work starts from the Files or Directory
    /// entry of the menu it opens.
    /// </summary>
    private void DownloadFileFromIPhoneButton_Click_1(object sender, EventArgs e)
    {
        // A left click opens the button's drop-down menu 5 px in from the left and 5 px above its
        // bottom edge.
        this.DownloadFileFromIPhoneButton.ContextMenuStrip.Show(this.DownloadFileFromIPhoneButton, new Point(5, DownloadFileFromIPhoneButton.Height - 5));
    }

    /// <summary>
    /// Opens the upload drop-down the same way. Its Files and Directory entries start the uploads.
    /// </summary>
    private void UploadToIPhoneButton_Click_1(object sender, EventArgs e)
    {
        this.UploadToIPhoneButton.ContextMenuStrip.Show(this.UploadToIPhoneButton, new Point(5, UploadToIPhoneButton.Height - 5));
    }

    /// <summary>
    /// Bound to the Directory entry of the upload drop-down and to the tree's Upload item. The
    /// target is the selected folder's device path.
    /// </summary>
    private void UploadDirectoryMenuItem_Click(object sender, EventArgs e)
    {
        // The same folder dialog chooses the local source directory for the upload.
        if (string.IsNullOrWhiteSpace(this.DownloadBrowserDialog.SelectedPath))
        {
            this.DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        if (this.DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
        {
            return;
        }

        // Set before the transfer starts, so device change events raised during it do not rebuild
        // the views.
        this._uploading = true;

        try
        {
            this.Cursor = Cursors.WaitCursor;
            // ReloadDirectory clears _uploading and rebuilds the tree when the transfer ends.
            this.UploadDirectoryAsync(this.GetIPhonePath(this.DirectoryTreeView.SelectedNode), this.DownloadBrowserDialog.SelectedPath, true, true, this.ReloadDirectory);
        }
        catch (Exception ex)
        {
            Trace.WriteLine(null, TraceLevel.Error, ex);
            // Only the cursor is restored on failure.
            this.Cursor = Cursors.Default;
        }
    }

    private void EmailMenuItem_Click(object sender, EventArgs e)
    {
        this.SendListItemsPerEmail<string>(this.FilesListView);
    }

    private void MyDocumentsMenuItem_Click(object sender, EventArgs e)
    {
        // Sends the selected files to the user's Personal folder, with DownloadFinished as the
        // callback.
        this.DownloadFilesAsync(this.FilesListView, Environment.SpecialFolder.Personal, this.DownloadFinished);
    }

    private void DesktopMenuItem_Click(object sender, EventArgs e)
    {
        // Same as the My Documents entry but targets the desktop folder.
        this.DownloadFilesAsync(this.FilesListView, Environment.SpecialFolder.DesktopDirectory, this.DownloadFinished);
    }
    #endregion

    #region Asynchronnous operations

    /// <summary>
    /// Restores the UI disabled when a download started, and refreshes the list.
    /// </summary>
    protected override void DownloadFinished(TransferResult result)
    {
        base.DownloadFinished(result);

        // The list is reloaded before the controls are re-enabled.
        this.LoadFiles();
        this.Cursor = Cursors.Default;
        this.UploadToIPhoneButton.Enabled = true;
        this.DownloadFileFromIPhoneButton.Enabled = true;
        this.FilesContextMenuStrip.Enabled = true;
    }

    /// <summary>
    /// Fills selectedNode with the device subfolders of path and recurses into each one that has
    /// subfolders. For example, path "/Downloads" and child "Music" give a node named
    /// "/Downloads/Music".
    /// </summary>
    private void AddFolders(string path, TreeNode selectedNode)
    {
        // Maps the root "/" to an empty string so child paths come out as "/name" and not
        // "//name".
        if (path == "/")
        {
            path = string.Empty;
        }

        try
        {
            this.Cursor = Cursors.WaitCursor;
            // A folder missing on the device yields no children. The node is still cleared.
            var directories = this.Frame.Device.FileSystem.ExistsDirectory(path) ? this.Frame.Device.FileSystem.GetDirectories(path) : new string[0];
            // Clearing first means a rebuild never duplicates children, even when the folder no
            // longer exists.
            selectedNode.Nodes.Clear();
            if (directories != null)
            {
                foreach (string directory in directories)
                {
                    // Name holds the full device path of the folder. Text holds only its own name.
                    var subNode = new TreeNode(directory) { Name = string.Format("{0}/{1}", path, directory), ContextMenuStrip = this.DirectoryTreeContextMenu };
                    selectedNode.Nodes.Add(subNode);
                    var subPath = string.Format("{0}/{1}", path, directory);
                    // The whole tree is loaded eagerly. Recursion happens only for folders that
                    // have subfolders.
                    if (this.Frame.Device.FileSystem.ExistsDirectory(subPath) && this.Frame.Device.FileSystem.GetDirectories(subPath).Length > 0)
                    {
                        this.AddFolders(subPath, subNode);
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
            // Each nested call also resets the cursor in its own finally, so the wait cursor can
            // revert before the outer walk ends.
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Rebuilds the folder tree from the device download path and selects the root node.
    /// </summary>
    private void BindDirectories()
    {
        try
        {
            // Both views stay disabled while no device is connected. The return leaves the old
            // tree in place.
            this.DirectoryTreeView.Enabled = this.Frame.Device.IsConnected;
            this.FilesListView.Enabled = this.Frame.Device.IsConnected;
            // Returning inside try still runs finally, so the count label is updated.
            if (!this.Frame.Device.IsConnected)
            {
                return;
            }

            // Clearing the tree drops the old selection. The new root is selected further down.
            this.DirectoryTreeView.Nodes.Clear();
            this.DirectoryTreeView.Focus();

            var rootNode = new TreeNode(DeviceDownloadRootPathName) { ImageIndex = 0, ContextMenuStrip = this.DirectoryTreeContextMenu };
            this.DirectoryTreeView.Nodes.Add(rootNode);
            // The device download path is read each time, so the tree always starts from the
            // current device.
            this.AddFolders(DeviceDirectories.GetDownloadPath(this.Frame.Device), rootNode);
            rootNode.Expand();

            // While an upload is running, selecting the root must not fire AfterSelect, so the
            // file list is not reloaded.
            if (this._uploading)
            {
                this.DirectoryTreeView.AfterSelect -= this.DirectoryTreeView_AfterSelect;
            }

            this.DirectoryTreeView.SelectedNode = rootNode;

            if (this._uploading)
            {
                // Re-attached right away, so later user selections load files again.
                this.DirectoryTreeView.AfterSelect += this.DirectoryTreeView_AfterSelect;
            }
        }
        catch (Exception ex)
        {
            Trace.WriteLine(this, TraceLevel.Error, ex);
        }
        finally
        {
            // In finally so the count label is refreshed even after a failure or when no device is
            // connected.
            this.SubDirectoriesCountLabel.Text = string.Format(Resources.Strings.SubDirectoriesCount, this.DirectoryTreeView.SelectedNode == null ? 0 : this.DirectoryTreeView.SelectedNode.Nodes.Count);
        }
    }

    protected override void IDevice_CreatedDirectory(object sender, EventArgs e)
    {
        base.IDevice_CreatedDirectory(sender, e);
        // While a directory upload runs, each created item would trigger a full rebuild.
        // ReloadDirectory rebuilds once at the end instead.
        if (!this._uploading)
        {
            this.BindDirectories();
        }
    }

    protected override void IDevice_DeletedDirectory(object sender, EventArgs e)
    {
        base.IDevice_DeletedDirectory(sender, e);
        if (!this._uploading)
        {
            this.BindDirectories();
        }
    }

    /// <summary>
    /// A new file only reloads the list. The tree is not rebuilt.
    /// </summary>
    protected override void IDevice_CreatedFile(object sender, EventArgs e)
    {
        base.IDevice_CreatedFile(sender, e);
        if (!this._uploading)
        {
            this.LoadFiles();
        }
    }

    /// <summary>
    /// A rename can affect any folder, so the whole tree is rebuilt rather than only the list.
    /// </summary>
    protected override void IDevice_RenamedFileOrDirectory(object sender, RenamedEventArgs e)
    {
        base.IDevice_RenamedFileOrDirectory(sender, e);
        if (!this._uploading)
        {
            this.BindDirectories();
        }
    }

    /// <summary>
    /// Upploads one or more files and directories.
    /// </summary>
    private void UploadFilesAndFolders(IEnumerable<string> sourceFiles, TreeNode destinationNode)
    {
        try
        {
            // Null or empty input returns before the wait cursor is set.
            if (sourceFiles == null || !sourceFiles.Any())
            {
                return;
            }

            // The wait cursor is reset by the transfer callbacks or by the outer catch.
            this.Cursor = Cursors.WaitCursor;

            // Splits the input into files and directories. Paths that are neither are ignored. The
            // lists are built once so the Exists checks are not repeated.
            IEnumerable<string> files = new List<string>(sourceFiles.Where(File.Exists));

            if (files.Any())
            {
                // All files go as one batch with one ReloadFolder callback. Each directory is a
                // separate transfer with its own ReloadDirectory callback.
                this.UploadFilesAsync(files, this.GetIPhonePath(destinationNode), true, this.ReloadFolder);
            }//if

            // Directory paths are collected separately from files, so one drop can start both
            // kinds of transfer.
            IEnumerable<string> dirs = new List<string>(sourceFiles.Where(Directory.Exists));

            if (!dirs.Any())
            {
                // With files but no directories, the cursor stays waiting until ReloadFolder runs.
                return;
            }

            foreach (string dir in dirs)
            {
                try
                {
                    // Checked again inside the loop, so a directory removed since the split is
                    // skipped.
                    if (Directory.Exists(dir))
                    {
                        this.UploadDirectoryAsync(this.GetIPhonePath(destinationNode), dir, true, true, this.ReloadDirectory);
                    }//if
                }
                catch (NotSupportedException ex)
                {
                    // Only NotSupportedException is caught per directory. Any other exception goes
                    // to the outer catch, and the remaining directories are not started.
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }//try-catch
            }//foreach
        }
        catch (Exception ex)
        {
            Trace.WriteLine(null, TraceLevel.Error, ex);
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Callback for a file batch upload. It reports files that failed and refreshes only the list.
    /// </summary>
    private void ReloadFolder(TransferResult transferResult)
    {
        // Transfer callbacks may arrive off the UI thread, so the work is re-run there through
        // Invoke.
        if (this.InvokeRequired)
        {
            this.Invoke(new Action<TransferResult>(this.ReloadFolder), transferResult);
            return;
        }

        this.Cursor = Cursors.Default;
        // Builds the text from the failed items and shows it only when it is not blank.
        if (transferResult.NotLoaded.Count > 0)
        {
            var errorMessages = this.GenerateErrorMessage(transferResult.NotLoaded);
            if (!string.IsNullOrWhiteSpace(errorMessages))
            {
                MessageBox.Show(this, errorMessages, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        this.LoadFiles();
        this.UploadToIPhoneButton.Enabled = true;
        this.DownloadFileFromIPhoneButton.Enabled = true;
        this.FilesContextMenuStrip.Enabled = true;
    }

    /// <summary>
    /// Callback for each directory upload. Unlike ReloadFolder it rebuilds the whole tree, since
    /// new folders may have been created.
    /// </summary>
    private void ReloadDirectory(TransferResult transferResult)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action<TransferResult>(this.ReloadDirectory), transferResult);
            return;
        }

        this.Cursor = Cursors.Default;

        if (transferResult.NotLoaded.Count > 0)
        {
            var errorMessages = this.GenerateErrorMessage(transferResult.NotLoaded);
            if (!string.IsNullOrWhiteSpace(errorMessages))
            {
                MessageBox.Show(this, errorMessages, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // Cleared before BindDirectories so AfterSelect stays hooked and the file list is reloaded
        // for the new root selection.
        this._uploading = false;
        this.BindDirectories();
        this.UploadToIPhoneButton.Enabled = true;
        this.DownloadFileFromIPhoneButton.Enabled = true;
        this.FilesContextMenuStrip.Enabled = true;
    }

    /// <summary>
    /// Wraps the base overload with the current folder's device path.
    /// </summary>
    private void LoadFiles()
    {
        // Marshals to the UI thread when called from a device event or callback.
        if (this.FilesListView.InvokeRequired)
        {
            this.FilesListView.Invoke(new Action(this.LoadFiles));
            return;
        }

        if (this.Frame.Device.IsConnected)
        {
            // Reads the folder of the selected node; the device path for a null node comes from
            // GetIPhonePath.
            this.LoadFiles(this.FilesListView, false, this.GetIPhonePath(this.DirectoryTreeView.SelectedNode));
            // Hides device bookkeeping files by name. The count below is taken after they are
            // removed.
            this.RemoveSystemFilesFromList("manifest.plist");
            this.RemoveSystemFilesFromList("downloads.28.sqlitedb");
            this.RemoveSystemFilesFromList("downloads.28.sqlitedb-shm");
            this.RemoveSystemFilesFromList("downloads.28.sqlitedb-wal");
            this.FilesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(this.FilesListView.Items.Count);
        }
    }

    private void RemoveSystemFilesFromList(string fileName)
    {
        // FindItemWithText matches the first item whose text begins with fileName. At most one
        // item is removed per call.
        var itemForDelete = this.FilesListView.FindItemWithText(fileName);
        if (itemForDelete != null)
        {
            this.FilesListView.Items.Remove(itemForDelete);
        }
    }
    #endregion

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Disposes the designer components (menus, timer, image list) before the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components is null only if InitializeComponent never ran.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and wires every child control. Several menu items share handlers here, for example
    /// both Delete shortcuts and both F5 shortcuts, so renaming a handler affects more than one
    /// command.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(StorageControl));
        this.FilesListView = new ListView();
        this.FileNameColumn = new ColumnHeader();
        this.FileSizeColumn = new ColumnHeader();
        this.FileTypeColumn = new ColumnHeader();
        this.FilesContextMenuStrip = new ContextMenuStrip(this.components);
        this.PreviewToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.SendToMenuItem = new ToolStripMenuItem();
        this.DesktopMenuItem = new ToolStripMenuItem();
        this.MyDocumentsMenuItem = new ToolStripMenuItem();
        this.EmailMenuItem = new ToolStripMenuItem();
        this.RenameFileMenuItem = new ToolStripMenuItem();
        this.DownloadToolStripMenuItem = new ToolStripMenuItem();
        this.UploadToolStripMenuItem = new ToolStripMenuItem();
        this.DeleteToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem1 = new ToolStripSeparator();
        this.RefreshToolStripMenuItem = new ToolStripMenuItem();
        this.DownloadFileFromIPhoneButton = new GlassButton();
        this.DownloadMenuStrip = new ContextMenuStrip(this.components);
        this.DownloadFilesMenuItem = new ToolStripMenuItem();
        this.DownloadDirectoryMenuItem = new ToolStripMenuItem();
        this.UploadToIPhoneButton = new GlassButton();
        this.UploadMenuStrip = new ContextMenuStrip(this.components);
        this.UploadFilesMenuItem = new ToolStripMenuItem();
        this.UploadDirectoryMenuItem = new ToolStripMenuItem();
        this.FilesCountLabel = new Label();
        this.LoadingTimer = new System.Windows.Forms.Timer(this.components);
        this.DownloadFileDialog = new SaveFileDialog();
        this.UploadDialog = new OpenFileDialog();
        this.DownloadBrowserDialog = new FolderBrowserDialog();
        this.DescriptionPanel = new Panel();
        this.DescriptionSlidePictureBox = new PictureBox();
        this.DescriptionLabel = new Label();
        this.splitContainer1 = new SplitContainer();
        this.DirectoryTreeView = new TreeView();
        this.DirectoryImageList = new ImageList(this.components);
        this.SubDirectoriesCountLabel = new Label();
        this.DirectoryTreeContextMenu = new ContextMenuStrip(this.components);
        this.NewFolderContextMenuItem = new ToolStripMenuItem();
        this.RenameFolderContextMenuItem = new ToolStripMenuItem();
        this.DownloadFolderToolStripMenuItem = new ToolStripMenuItem();
        this.UploadDirMenuItem = new ToolStripMenuItem();
        this.DeleteFolderInContextMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.RefreshDirsToolStripMenuItem = new ToolStripMenuItem();
        this.FilesContextMenuStrip.SuspendLayout();
        this.DownloadMenuStrip.SuspendLayout();
        this.UploadMenuStrip.SuspendLayout();
        this.DescriptionPanel.SuspendLayout();
        ((ISupportInitialize)this.DescriptionSlidePictureBox).BeginInit();
        ((ISupportInitialize)this.splitContainer1).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.DirectoryTreeContextMenu.SuspendLayout();
        this.SuspendLayout();

        this.FilesListView.AllowDrop = true;
        this.FilesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.FilesListView.Columns.AddRange(new ColumnHeader[] { this.FileNameColumn, this.FileSizeColumn, this.FileTypeColumn });
        this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
        this.FilesListView.Location = new Point(0, 19);
        this.FilesListView.Name = "FilesListView";
        this.FilesListView.ShowItemToolTips = true;
        this.FilesListView.Size = new Size(491, 481);
        this.FilesListView.Sorting = SortOrder.Ascending;
        this.FilesListView.TabIndex = 0;
        this.FilesListView.UseCompatibleStateImageBehavior = false;
        this.FilesListView.View = View.Details;
        this.FilesListView.ColumnClick += new ColumnClickEventHandler(this.FilesListView_ColumnClick);
        this.FilesListView.ItemDrag += new ItemDragEventHandler(this.FilesListView_ItemDrag);
        this.FilesListView.DragDrop += new DragEventHandler(this.FilesListView_DragDrop);
        this.FilesListView.DragEnter += new DragEventHandler(this.FilesListView_DragEnter);
        this.FilesListView.DragOver += new DragEventHandler(this.FilesListView_DragOver);
        this.FilesListView.DoubleClick += new EventHandler(this.PreviewToolStripMenuItem_Click);
        this.FilesListView.KeyUp += new KeyEventHandler(this.StorageControl_KeyUp);
        this.FilesListView.MouseClick += new MouseEventHandler(this.FilesListView_MouseClick);

        this.FileNameColumn.Text = "File name";
        this.FileNameColumn.Width = 250;

        this.FileSizeColumn.Text = "Size";
        this.FileSizeColumn.TextAlign = HorizontalAlignment.Right;
        this.FileSizeColumn.Width = 120;

        this.FileTypeColumn.Text = "Type";
        this.FileTypeColumn.Width = 120;

        this.FilesContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToMenuItem,
            this.RenameFileMenuItem,
            this.DownloadToolStripMenuItem,
            this.UploadToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.RefreshToolStripMenuItem });
        this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
        this.FilesContextMenuStrip.Size = new Size(171, 170);

        this.PreviewToolStripMenuItem.Image = Properties.Resources.Preview_16;
        this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
        this.PreviewToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
        this.PreviewToolStripMenuItem.Size = new Size(170, 22);
        this.PreviewToolStripMenuItem.Text = "Preview";
        this.PreviewToolStripMenuItem.Click += new EventHandler(this.PreviewToolStripMenuItem_Click);

        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new Size(167, 6);

        this.SendToMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.DesktopMenuItem, this.MyDocumentsMenuItem, this.EmailMenuItem });
        this.SendToMenuItem.Name = "SendToMenuItem";
        this.SendToMenuItem.Size = new Size(170, 22);
        this.SendToMenuItem.Text = "Send to";

        this.DesktopMenuItem.Name = "DesktopMenuItem";
        this.DesktopMenuItem.Size = new Size(155, 22);
        this.DesktopMenuItem.Text = "Desktop";
        this.DesktopMenuItem.Click += new EventHandler(this.DesktopMenuItem_Click);

        this.MyDocumentsMenuItem.Name = "MyDocumentsMenuItem";
        this.MyDocumentsMenuItem.Size = new Size(155, 22);
        this.MyDocumentsMenuItem.Text = "My Documents";
        this.MyDocumentsMenuItem.Click += new EventHandler(this.MyDocumentsMenuItem_Click);

        this.EmailMenuItem.Name = "EmailMenuItem";
        this.EmailMenuItem.Size = new Size(155, 22);
        this.EmailMenuItem.Text = "Email";
        this.EmailMenuItem.Click += new EventHandler(this.EmailMenuItem_Click);

        this.RenameFileMenuItem.Name = "RenameFileMenuItem";
        this.RenameFileMenuItem.Size = new Size(170, 22);
        this.RenameFileMenuItem.Text = "Rename";
        this.RenameFileMenuItem.Click += new EventHandler(this.RenameFileMenuItem_Click);

        this.DownloadToolStripMenuItem.Image = Properties.Resources.undo16;
        this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
        this.DownloadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.D;
        this.DownloadToolStripMenuItem.Size = new Size(170, 22);
        this.DownloadToolStripMenuItem.Text = "Download";
        this.DownloadToolStripMenuItem.Click += new EventHandler(this.DownloadFileFromIPhoneButton_Click);

        this.UploadToolStripMenuItem.Image = Properties.Resources.redo16;
        this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
        this.UploadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.U;
        this.UploadToolStripMenuItem.Size = new Size(170, 22);
        this.UploadToolStripMenuItem.Text = "Upload";
        this.UploadToolStripMenuItem.Click += new EventHandler(this.UploadToIPhoneButton_Click);

        this.DeleteToolStripMenuItem.Image = Properties.Resources.delete16;
        this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
        this.DeleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
        this.DeleteToolStripMenuItem.Size = new Size(170, 22);
        this.DeleteToolStripMenuItem.Text = "Delete";
        this.DeleteToolStripMenuItem.Click += new EventHandler(this.DeleteToolStripMenuItem_Click);

        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new Size(167, 6);

        this.RefreshToolStripMenuItem.Image = Properties.Resources.refresh_16;
        this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
        this.RefreshToolStripMenuItem.ShortcutKeys = Keys.F5;
        this.RefreshToolStripMenuItem.Size = new Size(170, 22);
        this.RefreshToolStripMenuItem.Text = "Refresh";
        this.RefreshToolStripMenuItem.Click += new EventHandler(this.LoadingTimer_Tick);

        this.DownloadFileFromIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.DownloadFileFromIPhoneButton.ContextMenuStrip = this.DownloadMenuStrip;
        this.DownloadFileFromIPhoneButton.Cursor = Cursors.Hand;
        this.DownloadFileFromIPhoneButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.DownloadFileFromIPhoneButton.Location = new Point(635, 534);
        this.DownloadFileFromIPhoneButton.Margin = new Padding(1);
        this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
        this.DownloadFileFromIPhoneButton.Padding = new Padding(2);
        this.DownloadFileFromIPhoneButton.Size = new Size(155, 34);
        this.DownloadFileFromIPhoneButton.TabIndex = 11;
        this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
        this.DownloadFileFromIPhoneButton.Click += new EventHandler(this.DownloadFileFromIPhoneButton_Click_1);

        this.DownloadMenuStrip.Items.AddRange(new ToolStripItem[] { this.DownloadFilesMenuItem, this.DownloadDirectoryMenuItem });
        this.DownloadMenuStrip.Name = "DirectoryTreeContextMenu";
        this.DownloadMenuStrip.Size = new Size(123, 48);

        this.DownloadFilesMenuItem.Image = Properties.Resources.undo16;
        this.DownloadFilesMenuItem.Name = "DownloadFilesMenuItem";
        this.DownloadFilesMenuItem.Size = new Size(122, 22);
        this.DownloadFilesMenuItem.Text = "Files";
        this.DownloadFilesMenuItem.Click += new EventHandler(this.DownloadFileFromIPhoneButton_Click);

        this.DownloadDirectoryMenuItem.Image = Properties.Resources.undo16;
        this.DownloadDirectoryMenuItem.Name = "DownloadDirectoryMenuItem";
        this.DownloadDirectoryMenuItem.Size = new Size(122, 22);
        this.DownloadDirectoryMenuItem.Text = "Directory";
        this.DownloadDirectoryMenuItem.Click += new EventHandler(this.DownloadFolderToolStripMenuItem_Click);

        this.UploadToIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.UploadToIPhoneButton.ContextMenuStrip = this.UploadMenuStrip;
        this.UploadToIPhoneButton.Cursor = Cursors.Hand;
        this.UploadToIPhoneButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.UploadToIPhoneButton.Location = new Point(478, 534);
        this.UploadToIPhoneButton.Margin = new Padding(1);
        this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
        this.UploadToIPhoneButton.Padding = new Padding(2);
        this.UploadToIPhoneButton.Size = new Size(150, 34);
        this.UploadToIPhoneButton.TabIndex = 10;
        this.UploadToIPhoneButton.Text = "» Upload Files »";
        this.UploadToIPhoneButton.Click += new EventHandler(this.UploadToIPhoneButton_Click_1);

        this.UploadMenuStrip.Items.AddRange(new ToolStripItem[] { this.UploadFilesMenuItem, this.UploadDirectoryMenuItem });
        this.UploadMenuStrip.Name = "DirectoryTreeContextMenu";
        this.UploadMenuStrip.Size = new Size(123, 48);

        this.UploadFilesMenuItem.Image = Properties.Resources.redo16;
        this.UploadFilesMenuItem.Name = "UploadFilesMenuItem";
        this.UploadFilesMenuItem.Size = new Size(122, 22);
        this.UploadFilesMenuItem.Text = "Files";
        this.UploadFilesMenuItem.Click += new EventHandler(this.UploadToIPhoneButton_Click);

        this.UploadDirectoryMenuItem.Image = Properties.Resources.redo16;
        this.UploadDirectoryMenuItem.Name = "UploadDirectoryMenuItem";
        this.UploadDirectoryMenuItem.Size = new Size(122, 22);
        this.UploadDirectoryMenuItem.Text = "Directory";
        this.UploadDirectoryMenuItem.Click += new EventHandler(this.UploadDirectoryMenuItem_Click);

        this.FilesCountLabel.AutoSize = true;
        this.FilesCountLabel.ForeColor = Color.White;
        this.FilesCountLabel.Location = new Point(3, 3);
        this.FilesCountLabel.Name = "FilesCountLabel";
        this.FilesCountLabel.Size = new Size(68, 13);
        this.FilesCountLabel.TabIndex = 12;
        this.FilesCountLabel.Text = "Count of files";

        this.LoadingTimer.Interval = 200;
        this.LoadingTimer.Tick += new EventHandler(this.LoadingTimer_Tick);

        this.UploadDialog.Multiselect = true;

        this.DescriptionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.DescriptionPanel.BackColor = Color.LightYellow;
        this.DescriptionPanel.Controls.Add(this.DescriptionSlidePictureBox);
        this.DescriptionPanel.Controls.Add(this.DescriptionLabel);
        this.DescriptionPanel.Cursor = Cursors.Default;
        this.DescriptionPanel.Location = new Point(4, 1);
        this.DescriptionPanel.Name = "DescriptionPanel";
        this.DescriptionPanel.Size = new Size(784, 23);
        this.DescriptionPanel.TabIndex = 14;

        this.DescriptionSlidePictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.DescriptionSlidePictureBox.Cursor = Cursors.Hand;
        this.DescriptionSlidePictureBox.Image = Properties.Resources.delete16;
        this.DescriptionSlidePictureBox.Location = new Point(765, 3);
        this.DescriptionSlidePictureBox.Name = "DescriptionSlidePictureBox";
        this.DescriptionSlidePictureBox.Size = new Size(16, 16);
        this.DescriptionSlidePictureBox.TabIndex = 2;
        this.DescriptionSlidePictureBox.TabStop = false;
        this.DescriptionSlidePictureBox.Click += new EventHandler(this.DescriptionSlidePictureBox_Click);

        this.DescriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.DescriptionLabel.AutoEllipsis = true;
        this.DescriptionLabel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.DescriptionLabel.Location = new Point(3, 2);
        this.DescriptionLabel.Name = "DescriptionLabel";
        this.DescriptionLabel.Size = new Size(762, 21);
        this.DescriptionLabel.TabIndex = 1;
        this.DescriptionLabel.Text = "Description";

        this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.splitContainer1.Location = new Point(3, 31);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Panel1.Controls.Add(this.DirectoryTreeView);
        this.splitContainer1.Panel1.Controls.Add(this.SubDirectoriesCountLabel);
        this.splitContainer1.Panel2.Controls.Add(this.FilesListView);
        this.splitContainer1.Panel2.Controls.Add(this.FilesCountLabel);
        this.splitContainer1.Size = new Size(787, 500);
        this.splitContainer1.SplitterDistance = 292;
        this.splitContainer1.TabIndex = 15;

        this.DirectoryTreeView.AllowDrop = true;
        this.DirectoryTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.DirectoryTreeView.ImageIndex = 0;
        this.DirectoryTreeView.ImageList = this.DirectoryImageList;
        this.DirectoryTreeView.Location = new Point(0, 19);
        this.DirectoryTreeView.Name = "DirectoryTreeView";
        this.DirectoryTreeView.PathSeparator = "/";
        this.DirectoryTreeView.SelectedImageIndex = 1;
        this.DirectoryTreeView.ShowNodeToolTips = true;
        this.DirectoryTreeView.ShowRootLines = false;
        this.DirectoryTreeView.Size = new Size(292, 481);
        this.DirectoryTreeView.TabIndex = 0;
        this.DirectoryTreeView.ItemDrag += new ItemDragEventHandler(this.DirectoryTreeView_ItemDrag);
        this.DirectoryTreeView.AfterSelect += new TreeViewEventHandler(this.DirectoryTreeView_AfterSelect);
        this.DirectoryTreeView.DragDrop += new DragEventHandler(this.DirectoryTreeView_DragDrop);
        this.DirectoryTreeView.DragEnter += new DragEventHandler(this.DirectoryTreeView_DragEnter);
        this.DirectoryTreeView.DragOver += new DragEventHandler(this.DirectoryTreeView_DragOver);
        this.DirectoryTreeView.KeyDown += new KeyEventHandler(this.DirectoryTreeView_KeyDown);
        this.DirectoryTreeView.MouseClick += new MouseEventHandler(this.DirectoryTreeView_MouseClick);

        this.DirectoryImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("DirectoryImageList.ImageStream")));
        this.DirectoryImageList.TransparentColor = Color.Transparent;
        this.DirectoryImageList.Images.SetKeyName(0, "folder_16.png");
        this.DirectoryImageList.Images.SetKeyName(1, "folder2_16.png");

        this.SubDirectoriesCountLabel.AutoSize = true;
        this.SubDirectoriesCountLabel.ForeColor = Color.White;
        this.SubDirectoriesCountLabel.Location = new Point(0, 3);
        this.SubDirectoriesCountLabel.Name = "SubDirectoriesCountLabel";
        this.SubDirectoriesCountLabel.Size = new Size(68, 13);
        this.SubDirectoriesCountLabel.TabIndex = 17;
        this.SubDirectoriesCountLabel.Text = "Count of files";

        this.DirectoryTreeContextMenu.Items.AddRange(new ToolStripItem[] {
            this.NewFolderContextMenuItem,
            this.RenameFolderContextMenuItem,
            this.DownloadFolderToolStripMenuItem,
            this.UploadDirMenuItem,
            this.DeleteFolderInContextMenuItem,
            this.toolStripSeparator2,
            this.RefreshDirsToolStripMenuItem });
        this.DirectoryTreeContextMenu.Name = "DirectoryTreeContextMenu";
        this.DirectoryTreeContextMenu.Size = new Size(185, 142);

        this.NewFolderContextMenuItem.Name = "NewFolderContextMenuItem";
        this.NewFolderContextMenuItem.ShortcutKeys = Keys.Control | Keys.N;
        this.NewFolderContextMenuItem.Size = new Size(184, 22);
        this.NewFolderContextMenuItem.Text = "New folder...";
        this.NewFolderContextMenuItem.Click += new EventHandler(this.NewFolderContextMenuItem_Click);

        this.RenameFolderContextMenuItem.Name = "RenameFolderContextMenuItem";
        this.RenameFolderContextMenuItem.ShortcutKeys = Keys.F2;
        this.RenameFolderContextMenuItem.Size = new Size(184, 22);
        this.RenameFolderContextMenuItem.Text = "Rename";
        this.RenameFolderContextMenuItem.Click += new EventHandler(this.RenameFolderContextMenuItem_Click);

        this.DownloadFolderToolStripMenuItem.Image = Properties.Resources.undo16;
        this.DownloadFolderToolStripMenuItem.Name = "DownloadFolderToolStripMenuItem";
        this.DownloadFolderToolStripMenuItem.Size = new Size(184, 22);
        this.DownloadFolderToolStripMenuItem.Text = "Download";
        this.DownloadFolderToolStripMenuItem.Click += new EventHandler(this.DownloadFolderToolStripMenuItem_Click);

        this.UploadDirMenuItem.Image = Properties.Resources.redo16;
        this.UploadDirMenuItem.Name = "UploadDirMenuItem";
        this.UploadDirMenuItem.Size = new Size(184, 22);
        this.UploadDirMenuItem.Text = "Upload";
        this.UploadDirMenuItem.Click += new EventHandler(this.UploadDirectoryMenuItem_Click);

        this.DeleteFolderInContextMenuItem.Image = Properties.Resources.delete16;
        this.DeleteFolderInContextMenuItem.Name = "DeleteFolderInContextMenuItem";
        this.DeleteFolderInContextMenuItem.ShortcutKeys = Keys.Delete;
        this.DeleteFolderInContextMenuItem.Size = new Size(184, 22);
        this.DeleteFolderInContextMenuItem.Text = "Delete";
        this.DeleteFolderInContextMenuItem.Click += new EventHandler(this.DeleteFolderInContextMenuItem_Click);

        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new Size(181, 6);

        this.RefreshDirsToolStripMenuItem.Image = Properties.Resources.refresh_16;
        this.RefreshDirsToolStripMenuItem.Name = "RefreshDirsToolStripMenuItem";
        this.RefreshDirsToolStripMenuItem.ShortcutKeys = Keys.F5;
        this.RefreshDirsToolStripMenuItem.Size = new Size(184, 22);
        this.RefreshDirsToolStripMenuItem.Text = "Refresh";
        this.RefreshDirsToolStripMenuItem.Click += new EventHandler(this.RefreshDirsToolStripMenuItem_Click);

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.DescriptionPanel);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this.DownloadFileFromIPhoneButton);
        this.Controls.Add(this.UploadToIPhoneButton);
        this.Name = "StorageControl";
        this.Size = new Size(792, 572);
        this.Load += new EventHandler(this.StorageControl_Load);
        this.KeyUp += new KeyEventHandler(this.StorageControl_KeyUp);
        this.FilesContextMenuStrip.ResumeLayout(false);
        this.DownloadMenuStrip.ResumeLayout(false);
        this.UploadMenuStrip.ResumeLayout(false);
        this.DescriptionPanel.ResumeLayout(false);
        ((ISupportInitialize)this.DescriptionSlidePictureBox).EndInit();
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel1.PerformLayout();
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.Panel2.PerformLayout();
        ((ISupportInitialize)this.splitContainer1).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.DirectoryTreeContextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
}
