/*
 * Shows the video files of a connected device in a list view and lets the user preview, download,
 * upload, delete and refresh them. Loading is never done directly: connection changes, F5, delete,
 * upload and LoadFiles all start LoadTimer, and its tick stops the timer and performs one load.
 * The recursive flag and the startup paths are stored by LoadFiles and read back on every reload,
 * so reloads repeat the last request. Files leave the device through a temporary copy before being
 * copied to their target or opened.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IPhoneLib;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Resources;
using System.IO;
using System.Drawing;

namespace Evrefen.IPhoneExplorer.Controls
{
  public partial class VideoControl : BaseUserControl
  {
    /// <summary>
    /// Parameterless constructor that only builds the controls; it subscribes to no device or
    /// culture events.
    /// </summary>
    public VideoControl()
    {
      InitializeComponent();
    }
    public VideoControl(Frame frame)
      : base(frame, ListType.Video)
    {
      // The frame supplies the device events and culture changes, so it is checked before any
      // control is built.
      if (frame == null)
      {
        throw (new ArgumentNullException("frame", "The parameter 'frame' can not be null."));
      }
      InitializeComponent();
      frame.IDevice.Connect += new ConnectEventHandler(Frame_IPhoneConnectionChanged);
      frame.IDevice.Disconnect += new ConnectEventHandler(Frame_IPhoneConnectionChanged);
      frame.CultureChanged += new EventHandler(Frame_CultureChanged);
      // Applies the current culture's texts once, because the handler otherwise runs only on later
      // changes.
      Frame_CultureChanged(null, EventArgs.Empty);
      FilesListView.SmallImageList = FilesSmallImageList;
      FilesListView.LargeImageList = FilesLargeImageList;
    }
    private void Frame_CultureChanged(object sender, EventArgs e)
    {
      FileNameColumn.Text = Strings.FileName;
      FileSizeColumn.Text = Strings.Size;
      FileTypeColumn.Text = Strings.Type;
      DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
      PreviewToolStripMenuItem.Text = Strings.Preview;
      UploadToIPhoneButton.Text = String.Format("» {0} »", Strings.Upload);
      UploadToolStripMenuItem.Text = Strings.Upload;
      DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
      DownloadToolStripMenuItem.Text = Strings.Download;
      RefreshToolStripMenuItem.Text = Strings.Refresh;
      DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
    }
    private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
    {
      // Connect and disconnect both end here, so either one triggers a full reload through the
      // timer.
      LoadTimer.Start();
    }
    private void FilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      ListView_ColumnClick(FilesListView, e);
    }
    private void LoadTimer_Tick(object sender, EventArgs e)
    {
      // Stopping first makes each Start cause exactly one load, however often Start was called
      // before the tick.
      LoadTimer.Stop();
      LoadFiles(FilesListView, this.SearchFilesRecursive, this.DeviceStartupPath);
      FilesCountLabel.Text = String.Format(Strings.FilesCount, FilesListView.Items.Count);
    }
    private void UploadToIPhoneButton_Click(object sender, EventArgs e)
    {
      if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
      {
        return;
      }
      foreach (string fileToUpload in UploadDialog.FileNames)
      {
        OnUploading(new EventArgs<string>(String.Format(Strings.UploadFile, fileToUpload)));
        try
        {
          // Every file goes to the first stored startup path, so DeviceStartupPath must hold at
          // least one entry.
          UploadFile(fileToUpload, DeviceStartupPath[0], true, false);
        }
        catch (Exception ex)
        {
          // A failed file is traced and skipped, and the loop goes on with the remaining files.
          Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, Strings.IPhoneOccursUploadError);
        }
      }
      LoadTimer.Start();
      OnLoaded(EventArgs.Empty);
    }
    private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
    {
      if (FilesListView.SelectedItems.Count == 0)
      {
        MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      string downloadedFile;
      string targetFile;
      ListViewItem item;
      string targetFilePath;
      if (FilesListView.SelectedItems.Count > 1)
      {
        if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
        {
          return;
        }
        foreach (ListViewItem listItem in FilesListView.SelectedItems)
        {
          // Each item is first fetched into the system temp folder, then copied under its list
          // text into the chosen folder.
          downloadedFile = DownloadFile(listItem, Path.GetTempPath());
          // File.Copy overwrites a file with that name that already exists in the chosen folder.
          targetFile = string.Format(@"{0}\{1}", DownloadBrowserDialog.SelectedPath, listItem.Text); ;
          File.Copy(downloadedFile, targetFile, true);
          OnDownloadFromIPhone(new EventArgs<string>(String.Format(Strings.DownloadFile, listItem.Text)));
        }
      }
      else
      {
        item = FilesListView.SelectedItems[0];
        // The item's name is proposed only when no earlier name is set, so a later single download
        // starts from the name last chosen in the dialog.
        if (string.IsNullOrEmpty(DownloadFileDialog.FileName) || DownloadFileDialog.FileName.Equals("---"))
        {
          DownloadFileDialog.FileName = item.Text;
        }
        if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
        {
          return;
        }
        targetFilePath = DownloadFile(item, Path.GetTempPath());
        File.Copy(targetFilePath, DownloadFileDialog.FileName, true);
        OnDownloadFromIPhone(new EventArgs<string>(String.Format(Strings.DownloadFile, DownloadFileDialog.FileName)));
      }
      OnLoaded(EventArgs.Empty);
    }
    private void PreviewButton_Click(object sender, EventArgs e)
    {
      string targetFilePath;
      foreach (ListViewItem item in FilesListView.SelectedItems)
      {
        // Each selected item is fetched and then opened with the program registered for its file
        // type.
        targetFilePath = DownloadFile(item);
        Processing.ProgramStart(targetFilePath);
      }
    }
    private void VideoControl_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.F5)
      {
        LoadTimer.Start();
      }
    }
    private void FilesListView_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        bool hasSelection = FilesListView.SelectedItems.Count > 0;
        PreviewToolStripMenuItem.Enabled = hasSelection;
        // Upload needs no selection, so it stays enabled while the download and preview entries
        // follow the selection.
        UploadToIPhoneButton.Enabled = true;
        UploadToolStripMenuItem.Enabled = true;
        DownloadFileFromIPhoneButton.Enabled = hasSelection;
        DownloadToolStripMenuItem.Enabled = hasSelection;
      }
    }
    private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      // DownloadFiles yields local paths of the selected items; null means there is nothing to
      // offer as a drag.
      string[] sel = DownloadFiles(FilesListView);
      if (sel != null)
      {
        // Offered as a file drop with copy effect so that drop targets accepting file lists can
        // take the downloaded files.
        this.DoDragDrop(new DataObject(DataFormats.FileDrop, sel), DragDropEffects.Copy);
      }
    }
    private void FilesListView_DragOver(object sender, DragEventArgs e)
    {
      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      else
      {
        e.Effect = DragDropEffects.Copy;
        string[] sel = (String[])e.Data.GetData(DataFormats.FileDrop);
        Point p = FilesListView.PointToClient(new Point(e.X, e.Y));
        ListViewItem item = FilesListView.GetItemAt(p.X, p.Y);
      }
    }
    private void FilesListView_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }
    private void FilesListView_DragDrop(object sender, DragEventArgs e)
    {
      // Adds one list entry per dropped path, labelled with the full local path.
      string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
      foreach (string filePath in files)
      {
        FilesListView.Items.Add(new ListViewItem(filePath));
      }
    }
    private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The list is reloaded only when DeleteFile reports success.
      if (DeleteFile(FilesListView))
      {
        LoadTimer.Start();
      }
    }
    private void FilesListView_MouseHover(object sender, EventArgs e)
    {
      // Taking focus on hover lets the F5 key handled in KeyUp reach the list without a click.
      FilesListView.Focus();
    }
    private void OpenVideo(string downloadedFile)
    {
      OnLoaded(EventArgs.Empty);
    }
    public void LoadFiles(params string[] iPhoneStartupPath)
    {
      LoadFiles(false, iPhoneStartupPath);
    }
    public void LoadFiles(bool recursive, params string[] iPhoneStartupPath)
    {
      // Clears the count first; it is filled in again after the timer's load.
      FilesCountLabel.Text = null;
      // Only an empty list starts a load, so calling again after files are shown neither loads
      // again nor replaces the stored path or flag.
      if (FilesListView.Items.Count == 0)
      {
        this.SearchFilesRecursive = recursive;
        this.DeviceStartupPath = iPhoneStartupPath;
        LoadTimer.Start();
      }
    }
    public override void SetFileView(View view)
    {
      FilesListView.View = view;
    }
  }
}
