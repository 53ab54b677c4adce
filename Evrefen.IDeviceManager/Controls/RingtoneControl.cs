/*
 * Lists the connected device's custom and system ringtones in a Windows Forms control, filters
 * them with a search box, plays the selected one, and moves tones between the PC and the device.
 * Loading runs FillListViewAsync, then GetMediaDataAsync, then UpdateUIMediaData. That last step
 * stores the full list in _mediaDatas, records custom tones in _deletableTones, and binds the
 * virtual list through FillView; the column getters then read each row on demand. Upload,
 * download, drag and send-to actions call base-class transfer helpers whose callbacks charge usage
 * limits and end with InAction(false), undoing the disabling done by InAction(true). A gray
 * search-box color marks placeholder text, and both SearchText_Changed and FillListViewAsync check
 * it before using the text as a query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls;
using Evrefen.Controls.ThemedControls;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Forms;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.IDeviceManager.Controls
{
  [Limitation.Limitation]
  public class RingtoneControl : RingtoneBaseControl
  {
    /// <summary>
    /// The gray fore color doubles as the placeholder flag. While SearchTextBox uses it, its text
    /// is a hint rather than a query, so SearchText_Changed ignores changes and FillListViewAsync
    /// sends no title filter.
    /// </summary>
    readonly Color SEARCH_DEFAULT_COLOR = Color.Gray;
    /// <summary>
    /// Full unfiltered tone list from the last load, custom tones first and then system tones. It
    /// is null from the start of FillListViewAsync until UpdateUIMediaData runs, and
    /// SearchText_Changed falls back to a device query while it is null.
    /// </summary>
    List<IMediaData> _mediaDatas;
    /// <summary>
    /// Custom tones from the last load. Only tones in this list may be deleted, so system tones are
    /// refused in DeleteToolStripMenuItem_Click. It is cleared at each reload and refilled in
    /// UpdateUIMediaData.
    /// </summary>
    readonly List<IMediaData> _deletableTones;
    /// <summary>
    /// Localized placeholder text, built from the Title and FileName strings. Enter, Leave and the
    /// culture handler compare the box text against it to tell the hint from a real query.
    /// </summary>
    string _searchBoxPreviewText;

    private IContainer components;
    private GlassButton UploadToIPhoneButton;
    private GlassButton DownloadFileFromIPhoneButton;
    private FolderBrowserDialog DownloadBrowserDialog;
    private OpenFileDialog UploadDialog;
    private ContextMenuStrip FilesContextMenuStrip;
    private ToolStripMenuItem PreviewToolStripMenuItem;
    private ToolStripMenuItem DownloadToolStripMenuItem;
    private ToolStripMenuItem UploadToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private Label FilesCountLabel;
    private SaveFileDialog DownloadFileDialog;
    private ToolStripMenuItem RefreshToolStripMenuItem;
    private ToolStripMenuItem DeleteToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private WMPlayerSmallControl Player;
    private ToolStripMenuItem PlayToolStripMenuItem;
    private ToolStripMenuItem SendToMenuItem;
    private ToolStripMenuItem DesktopMenuItem;
    private ToolStripMenuItem MyMusicMenuItem;
    private ToolStripMenuItem EmailMenuItem;
    private ToolStripMenuItem iTunesMenuItem;
    private ContextMenuStrip DownloadMenuStrip;
    private ToolStripMenuItem SendToITunesMenuItem;
    private VirtualObjectListView FilesListView;
    private OLVColumn TitleColumn;
    private OLVColumn FileNameColumn;
    private OLVColumn FileSizeColumn;
    private OLVColumn FileTypeColumn;
    private ImageList PersonImageList;
    private TaskboxSpecial SearchTaskbox;
    private TextBox SearchTextBox;
    private TaskboxSpecial PlayerTaskbox;
    private ToolStripMenuItem DownloadAllToolStripMenuItem1;
    private ToolStripMenuItem DownloadSelectedToolStripMenuItem1;
    private ToolStripMenuItem DownloadAllToolStripMenuItem;
    private ToolStripMenuItem DownloadSelectedToolStripMenuItem;

    /// <summary>
    /// Builds only the child controls; it hooks no device or culture events and wires no column
    /// getters.
    /// </summary>
    public RingtoneControl()
    {
      InitializeComponent();
      _deletableTones = new List<IMediaData>();
    }

    /// <summary>
    /// Restricts the base to ringtone lists, subscribes to connect, disconnect and culture events,
    /// and wires the virtual list to the row-reading methods below.
    /// </summary>
    public RingtoneControl(Frame frame)
      : base(frame, new[] {ListType.Ringtone})
    {
      InitializeComponent();
      SearchTaskbox.IsCollapsible = false;
      PlayerTaskbox.IsCollapsible = false;
      _deletableTones = new List<IMediaData>();
      frame.Device.Connected += Frame_IPhoneConnected;
      frame.Device.Disconnected += Frame_IPhoneDisconnected;
      frame.CultureChanged += Frame_CultureChanged;
      // Called once directly so captions and the search placeholder exist before any culture
      // change; the null sender is passed on to Player.SetCultureTexts.
      Frame_CultureChanged(null, EventArgs.Empty);

      FilesListView.EmptyListMsg = null;
      FilesListView.View = View.Details;
      FilesListView.SmallImageList = IconManager.SmallImageList;
      FilesListView.LargeImageList = IconManager.LargeImageList;
      FilesListView.MouseMove += FilesListView_MouseMove;
      FilesListView.CellToolTipGetter += FilesListView_ItemMouseHover;
      // The virtual list asks for each cell on demand. Every column delegates to GetRowText,
      // GetRowFileSize or GetRowImageIndex with its own column instance, which those methods
      // compare by reference to pick the value.
      TitleColumn.ImageGetter += delegate(object rowObject) { return GetRowImageIndex(rowObject, TitleColumn); };
      TitleColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, TitleColumn); };
      FileNameColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, FileNameColumn); };
      FileTypeColumn.AspectGetter += delegate(object rowObject) { return GetRowText(rowObject, FileTypeColumn); };
      FileSizeColumn.AspectGetter += delegate(object rowObject) { return GetRowFileSize(rowObject, FileSizeColumn); };
      // Size arrives from GetRowFileSize as a raw ulong byte count and becomes display text only
      // through this converter.
      FileSizeColumn.AspectToStringConverter += FileSizeToStringConverter;

      // The player stays disabled until a selection hands it a file in
      // FilesListView_ItemSelectionChanged.
      Player.Enabled = false;
      Player.Frame = Frame;
    }


    #region Form events

    /// <summary>
    /// Runs on Load and again on every reconnect. Upload, download and email are allowed when the
    /// device is the phone product type or reports major version 5 or higher. For example, another
    /// product type on version 4 gets both buttons disabled and the email item hidden. Email also
    /// needs CheckOutlookInstalled to pass.
    /// </summary>
    private void RingtoneControl_Load(object sender, EventArgs e)
    {
      EmailMenuItem.Visible = (Frame.Device.ProductType == ProductType.iPhone ||
                               Frame.Device.ProductVersion.Major >= 5) && CheckOutlookInstalled();
      UploadToIPhoneButton.Enabled = Frame.Device.ProductType == ProductType.iPhone ||
                                     Frame.Device.ProductVersion.Major >= 5;
      DownloadFileFromIPhoneButton.Enabled = Frame.Device.ProductType == ProductType.iPhone ||
                                             Frame.Device.ProductVersion.Major >= 5;
      // Sends one screen view and one load event per call, so each reconnect is tracked as another
      // view.
      GoogleAnalytics.EasyTracker.GetTracker().SendView("Ringtone");
      GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "Ringtone", null, 0);
    }

    /// <summary>
    /// Reapplies every localized caption, including the file count for the rows currently in the
    /// view.
    /// </summary>
    private void Frame_CultureChanged(object sender, EventArgs e)
    {
      TitleColumn.Text = Strings.Title;
      FileNameColumn.Text = Strings.FileName;
      FileSizeColumn.Text = Strings.Size;
      FileTypeColumn.Text = Strings.Type;
      DownloadBrowserDialog.Description = Strings.ExportFolderBrowserDialogDesc;
      PlayToolStripMenuItem.Text = Strings.Play;
      PreviewToolStripMenuItem.Text = Strings.PlayExternal;
      UploadToIPhoneButton.Text = string.Format("» {0} »", Strings.Upload);
      UploadToolStripMenuItem.Text = Strings.Upload;
      DownloadFileFromIPhoneButton.Text = string.Format("» {0} »", Strings.Download);
      DownloadToolStripMenuItem.Text = Strings.Download;
      RefreshToolStripMenuItem.Text = Strings.Refresh;
      DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
      SendToMenuItem.Text = Strings.SendTo;
      DesktopMenuItem.Text = Strings.Desktop;
      MyMusicMenuItem.Text = Strings.MyMusic;
      EmailMenuItem.Text = Strings.EmailReceiver;
      SendToITunesMenuItem.Text = "{0} iTunes".FormatPlaceHolders(Strings.SendTo);
      DownloadAllToolStripMenuItem.Text = Strings.DownloadAllItems;
      DownloadAllToolStripMenuItem1.Text = Strings.DownloadAllItems;
      DownloadSelectedToolStripMenuItem.Text = Strings.DownloadSelectedItem;
      DownloadSelectedToolStripMenuItem1.Text = Strings.DownloadSelectedItem;
      // If the box shows the old placeholder or is blank, the new-language placeholder replaces
      // it. Otherwise the user's query stays and only the stored placeholder is updated, so Enter
      // and Leave compare against the new wording.
      if (string.Equals(_searchBoxPreviewText, SearchTextBox.Text) || SearchTextBox.Text.IsNullOrTrimmedEmpty())
      {
        // Gray is set before Text, so the TextChanged that follows sees the placeholder flag and
        // SearchText_Changed does not filter by the hint.
        SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
        _searchBoxPreviewText = "{0} / {1}".FormatPlaceHolders(Strings.Title, Strings.FileName);
        SearchTextBox.Text = _searchBoxPreviewText;
      }
      else
        _searchBoxPreviewText = "{0} / {1}".FormatPlaceHolders(Strings.Title, Strings.FileName);
      SearchTaskbox.HeaderText = Strings.Search;
      PlayerTaskbox.HeaderText = Strings.Player;
      FilesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(FilesListView.GetItemCount());
      Player.SetCultureTexts(sender, e);
    }

    /// <summary>
    /// A reconnect reruns the Load checks and forces a full reload from the device.
    /// </summary>
    private void Frame_IPhoneConnected(object sender, ConnectEventArgs e)
    {
      RingtoneControl_Load(sender, e);
      FillListViewAsync(true);
    }

    /// <summary>
    /// Disabling the whole control blocks input until the next load reaches InAction(false), which
    /// sets Enabled back to true.
    /// </summary>
    private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
    {
      Enabled = false;
    }

    /// <summary>
    /// Also handles the context-menu Upload item. Files are picked in a multi-select dialog,
    /// trimmed to the remaining creation allowance when limited, and passed to CreateRingtones. The
    /// UI stays disabled until CreateRingtone_Finished runs.
    /// </summary>
    private void UploadToIPhoneButton_Click(object sender, EventArgs e)
    {
      // When Frame.ITunes reports IsQuicktimeInstalled, the broader audio filter is offered;
      // otherwise the dialog offers MP3 files only.
      UploadDialog.Filter = Frame.ITunes.IsQuicktimeInstalled
        ? Strings.AudioFileOpenFilter
        : Strings.AudioMP3OnlyFileOpenFilter;
      UploadDialog.FilterIndex = 0;
      if (UploadDialog.ShowDialog(this) == DialogResult.Cancel)
        return;
      try
      {
        // Stops here when the creation limit is used up. The allowance is counted under
        // RingtoneMakerControl's type rather than this control's type.
        if (IsLimitReached(LimitationType.RingtoneCreating, typeof(RingtoneMakerControl), true))
          return;
        var arr = UploadDialog.FileNames;
        if (IsLimited())
        {
          var limit = GetLimit(LimitationType.RingtoneCreating, typeof(RingtoneMakerControl));
          // When more files are chosen than the allowance, only the first AvailableCount names are
          // kept. For example, 5 files with 2 left uploads the first 2. A null limit leaves the
          // selection unchanged.
          if (limit != null && arr.Length > limit.AvailableCount)
          {
            Array.Clear(arr, 0, arr.Length);
            arr = new string[limit.AvailableCount];
            for (var i = 0; i < limit.AvailableCount; i++)
            {
              arr[i] = UploadDialog.FileNames[i];
            }
          }
        }
        InAction(true);
        CreateRingtones(arr, null, CreateRingtone_Finished);
      }
      catch (Exception exception)
      {
        // Logs the failure and undoes InAction(true) so the control does not stay disabled.
        Trace.WriteLine(this, TraceLevel.Error, exception, Strings.IPhoneOccursUploadError);
        InAction(false);
      }
    }

    private void DownloadFromIPhoneButton_Click(object sender, EventArgs e)
    {
      // A left click opens the same menu a right click would, anchored 5 pixels in from the
      // button's lower-left corner.
      DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton,
                                                         new Point(5, DownloadFileFromIPhoneButton.Height - 5));
    }

    /// <summary>
    /// Downloads every row currently in the view into a chosen folder, so an active search filter
    /// limits what is taken. The folder defaults to My Music when none was chosen before.
    /// </summary>
    private void DownloadAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (IsLimitReached(LimitationType.Download, GetType(), true))
          return;
        if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
          DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
          return;
        InAction(true);
        Cursor = Cursors.WaitCursor;
        IList<string> sources = new List<string>();
        IDictionary<string, string> destinationDictionary = new Dictionary<string, string>();
        // GetSourceFile yields the device-side path plus the file name to save under. Empty paths
        // are not queued, and for a repeated path the first destination name is kept.
        foreach (IMediaData mediaData in FilesListView.Objects)
        {
          string destinationFileName;
          var source = GetSourceFile(mediaData, out destinationFileName);
          if (!source.IsNullOrTrimmedEmpty())
            sources.Add(source);
          if (!destinationDictionary.ContainsKey(source))
            destinationDictionary.Add(source, destinationFileName);
        }
        // DownloadFinished later charges the download limit once per loaded file and re-enables
        // the UI.
        DownloadFilesAsync(sources, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, destinationDictionary);
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception);
        InAction(false);
      }
    }

    /// <summary>
    /// Several selected rows go to one chosen folder; a single row gets a save dialog prefilled
    /// with its title and extension. The limit trim runs before the count check, so the count left
    /// after trimming decides the branch.
    /// </summary>
    private void DownloadSelectedToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (FilesListView.SelectedObjects.Count == 0)
        {
          MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK,
                          MessageBoxIcon.Exclamation);
          return;
        }
        if (IsLimitReached(LimitationType.Download, GetType(), true))
          return;
        if (IsLimited())
          UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
        if (FilesListView.SelectedObjects.Count > 1)
        {
          if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
            DownloadBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
          if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
            return;
          InAction(true);
          Cursor = Cursors.WaitCursor;
          IList<string> sources = new List<string>();
          IDictionary<string, string> destinationDictionary = new Dictionary<string, string>();
          foreach (IMediaData mediaData in FilesListView.SelectedObjects)
          {
            string destinationFileName;
            var source = GetSourceFile(mediaData, out destinationFileName);
            if (!source.IsNullOrTrimmedEmpty())
              sources.Add(source);
            if (!destinationDictionary.ContainsKey(source))
              destinationDictionary.Add(source, destinationFileName);
          }
          DownloadFilesAsync(sources, DownloadBrowserDialog.SelectedPath, true, DownloadFinished, destinationDictionary);
        }
        else
        {
          var file = FilesListView.SelectedObject as IMediaData;
          if (file == null)
            return;
          // Rows flagged IsUserDisabled are reported as not found instead of being downloaded.
          if (file.IsUserDisabled)
          {
            MessageBox.Show(this, Strings.FileNotFound.FormatPlaceHolders(file.Title), Strings.Info,
                            MessageBoxButtons.OK);
            return;
          }
          if (file.File == null)
            return;
          if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
            DownloadFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
          DownloadFileDialog.FileName = file.Title;
          DownloadFileDialog.DefaultExt = file.File.Extension;
          DownloadFileDialog.AddExtension = true;
          // Builds a one-entry filter of the form "name|*.ext", using GetFileTypeName for the name
          // and falling back to the bare extension when it returns null.
          DownloadFileDialog.Filter = string.Format("{0}|*.{1}", GetFileTypeName(DownloadFileDialog.DefaultExt) ?? 
                                                                 DownloadFileDialog.DefaultExt,
                                                                 DownloadFileDialog.DefaultExt);
          DownloadFileDialog.OverwritePrompt = false;
          if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
            return;
          InAction(true);
          DownloadFileAsync(file, DownloadFileDialog.FileName, true, DownloadFinished, true);
        }
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception);
        InAction(false);
      }
    }

    /// <summary>
    /// Play and double-click both use the file already handed to the player when the selection
    /// changed.
    /// </summary>
    private void PlayToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Player.CheckFileAndPlay();
    }

    private void FilesListView_DoubleClick(object sender, EventArgs e)
    {
      Player.CheckFileAndPlay();
    }

    private void PreviewButton_Click(object sender, EventArgs e)
    {
      // Copies the selected tones into the user's custom temp path; DownloadForPreviewFinished
      // handles them afterward. No download-limit check runs here.
      DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, Frame.UserSettings.CustomTempPath, true, 
                                     DownloadForPreviewFinished, false, false);
    }

    private void FilesListView_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        // Right-clicking with nothing selected also disables the download button. It is enabled
        // again by the next InAction(false) or Load.
        var selected = FilesListView.SelectedObjects.Count > 0;
        PreviewToolStripMenuItem.Enabled = selected;
        UploadToIPhoneButton.Enabled = Frame.Device.ProductType == ProductType.iPhone ||
                                       Frame.Device.ProductVersion.Major >= 5;
        UploadToolStripMenuItem.Enabled = true;
        DownloadFileFromIPhoneButton.Enabled = selected;
        DownloadToolStripMenuItem.Enabled = selected;
      }
    }

    private void FilesListView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      // Dragging rows out counts as a download. It is refused when the limit is used up, and the
      // selection is trimmed to the allowance first.
      if (IsLimitReached(LimitationType.Download, GetType(), true))
        return;
      if (IsLimited())
        UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
      ItemDrag<IMediaData>(FilesListView, GetType(), false);
    }


    /// <summary>
    /// Only shell file drops are accepted, and always as a copy.
    /// </summary>
    private void FilesListView_DragOver(object sender, DragEventArgs e)
    {
      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      e.Effect = DragDropEffects.Copy;
    }

    private void FilesListView_DragEnter(object sender, DragEventArgs e)
    {
      e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
    }

    private void FilesListView_DragDrop(object sender, DragEventArgs e)
    {
      // The drop is taken only when the source offers exactly copy, move and link together. Any
      // other combination, including copy alone, is ignored.
      if (e.AllowedEffect != (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link))
        return;
      var fileNames = (string[]) e.Data.GetData(DataFormats.FileDrop, false);
      try
      {
        CreateRingtones(fileNames, null, CreateRingtone_Finished);
      }
      catch (Exception exception)
      {
        Trace.WriteLine(this, TraceLevel.Error, exception, Strings.IPhoneOccursUploadError);
        InAction(false);
      }
    }

    /// <summary>
    /// Deletion needs device major version 5 or higher. Rows without a file are skipped. Tones not
    /// in _deletableTones trigger one notice for the whole batch and are skipped. Each deletion
    /// result is ORed in, so one success is enough to reload.
    /// </summary>
    private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var appearanceSystemSounds = false;
      Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click ->");
      var somethingDeleted = false;
      if (Frame.Device.ProductVersion.Major < 5)
        return;
      foreach (IMediaData mediaData in FilesListView.SelectedObjects)
      {
        if(mediaData.File == null)
          continue;
        try
        {
          if (!_deletableTones.Contains(mediaData))
          {
            if (!appearanceSystemSounds)
              MessageBox.Show(this, Strings.DeleteSystemRingtone, Strings.Info, 
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            appearanceSystemSounds = true;
            continue;
          }
          Trace.WriteLine(null, TraceLevel.Verbose, "Try to delete ringtone '{0}'".FormatPlaceHolders(
                                                                    mediaData.File.Name));
          // If the media database cannot be reached and no backup is running, the temporary
          // database copy is removed and the method returns without reloading, even if earlier
          // tones were deleted.
          if (!Frame.Device.MultiMedia.IsAccessible && 
              !Frame.Device.IsBackupWorking)
          {
            DeleteTempFile(Frame.Device.MultiMedia.CopyOfDatabaseFile);
            MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return;
          }
          somethingDeleted |= Frame.Device.MultiMedia.DeleteRingtone(mediaData);
        }
        catch (Exception exception)
        {
          Trace.WriteLine(null, TraceLevel.Error, exception);
        }
      }
      if (somethingDeleted)
        FillListViewAsync(true);
      Trace.WriteLine(null, TraceLevel.Info, "DeleteToolStripMenuItem_Click <-");
    }

    private void FilesListView_MouseHover(object sender, EventArgs e)
    {
      // Hovering focuses the list, so F5 reaches FilesListView_KeyDown without a prior click.
      FilesListView.Focus();
    }

    private void FilesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      // With nothing selected the player is disabled. A selected row without a file returns before
      // the enable step and leaves the player as it was. Only the first selected row is handed to
      // the player.
      if (FilesListView.SelectedObjects.Count == 0)
      {
        Player.Enabled = false;
        return;
      }
      try
      {
        if (FilesListView.SelectedObjects[0] is IMediaData)
        {
          var file = FilesListView.SelectedObjects[0] as IMediaData;
          if(file.File == null)
            return;
          Player.SetFileToPlay(file.File.FullFilePath);
        }
        else
          return;
        Player.Enabled = true;
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception);
      }
    }

    private void DesktopMenuItem_Click(object sender, EventArgs e)
    {
      // Desktop and My Music copy the selection straight into that special folder without a
      // dialog, after the download-limit check.
      CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.DesktopDirectory);
    }

    private void MyMusicMenuItem_Click(object sender, EventArgs e)
    {
      CheckForLimitReachedBeforeDownload(Environment.SpecialFolder.MyMusic);
    }

    private void EmailMenuItem_Click(object sender, EventArgs e)
    {
      // Trims the selection to the allowance, then the base helper downloads and attaches it;
      // DownloadForSendAttatchedEmailFinished charges the limit.
      if (IsLimitReached(LimitationType.Download, GetType(), true))
        return;
      if (IsLimited())
        UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
      SendListItemsPerEmail<IMediaData>(FilesListView);
    }

    private void FilesListView_KeyDown(object sender, KeyEventArgs e)
    {
      // F5 in the list reloads everything from the device.
      if (e.KeyCode == Keys.F5)
        RefreshToolStripMenuItem_Click(sender, e);
    }

    private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
    {
      FillListViewAsync(true);
    }

    private void iTunesMenuItem_Click(object sender, EventArgs e)
    {
      SendToITunesMenuItem_Click(sender, e);
    }

    private void SendToITunesMenuItem_Click(object sender, EventArgs e)
    {
      if (IsLimitReached(LimitationType.Download, GetType(), true))
        return;
      if (IsLimited())
        UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
      // When no media path is set the user is asked for one. If it is still empty afterwards,
      // nothing is sent.
      if (Frame.UserSettings.ITunesMediaPath.IsNullOrTrimmedEmpty())
        Frame.SelectAndSetITunesMediaPath(false);
      if (!Frame.UserSettings.ITunesMediaPath.IsNullOrTrimmedEmpty())
        DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, Frame.UserSettings.ITunesMediaPath, true,
                                       DownloadFinished, false, false);
    }

    /// <summary>
    /// Filters the cached list in memory by case-insensitive substring on the title or file name.
    /// For example, the query "bell" keeps a title "Doorbell" and a file "bells.m4r". An empty
    /// query matches every row, since IndexOf with an empty string returns 0. While no list is
    /// cached, a device query with the title filter starts instead.
    /// </summary>
    private void SearchText_Changed(object sender, EventArgs e)
    {
      if (SearchTextBox.ForeColor == SEARCH_DEFAULT_COLOR)
        return;
      if (_mediaDatas != null)
      {
        FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView,
                                                                                      _mediaDatas.FindAll(m =>
                                                                                                          (m.Title != null
                                                                                                           &&
                                                                                                           m.Title.IndexOf(
                                                                                                             SearchTextBox
                                                                                                               .Text,
                                                                                                             StringComparison
                                                                                                               .
                                                                                                               InvariantCultureIgnoreCase) >
                                                                                                           -1) ||
                                                                                                          (m.File !=
                                                                                                           null &&
                                                                                                           m.File
                                                                                                             .Name
                                                                                                             .IndexOf(
                                                                                                               SearchTextBox
                                                                                                                 .Text,
                                                                                                               StringComparison
                                                                                                                 .
                                                                                                                 InvariantCultureIgnoreCase) >-1)));
      }
      else
        FillListViewAsync(false);
      FilesCountLabel.Text = Strings.FilesCount.Format(FilesListView.GetItemCount());
    }

    private void SearchTextBox_Enter(object sender, EventArgs e)
    {
      // The normal color is set before the text is cleared, so the resulting TextChanged filters
      // with an empty query and shows all rows.
      SearchTextBox.ForeColor = SystemColors.WindowText;
      if (_searchBoxPreviewText == SearchTextBox.Text)
        SearchTextBox.Text = null;
    }

    private void SearchTextBox_Leave(object sender, EventArgs e)
    {
      // Restores the gray placeholder when the box is left blank or unchanged. Gray is set first
      // so the text change does not filter, and the list keeps whatever rows the last query left.
      if (_searchBoxPreviewText == SearchTextBox.Text || SearchTextBox.Text.IsNullOrTrimmedEmpty())
      {
        SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
        SearchTextBox.Text = _searchBoxPreviewText;
      }
    }


    #endregion

    /// <summary>
    /// Shared body of the Desktop and My Music items.
    /// </summary>
    void CheckForLimitReachedBeforeDownload(Environment.SpecialFolder target)
    {
      if (IsLimitReached(LimitationType.Download, GetType(), true))
        return;
      if (IsLimited())
        UnselectionListViewIfLimited(LimitationType.Download, GetType(), FilesListView);
      DownloadFilesAsync<IMediaData>(FilesListView.SelectedObjects, target, false, DownloadFinished, false);
    }


    /// <summary>
    /// Receives the outcome of a ringtone creation. A true value takes one from the creation
    /// allowance under RingtoneMakerControl's type and reloads the list. InAction(false) runs in
    /// either case.
    /// </summary>
    void CreateRingtone_Finished(EventArgs<bool, IMediaData> e)
    {
      if (e.Value)
      {
        if (GetLimitProvider(LimitationType.RingtoneCreating) != null)
          GetLimitProvider(LimitationType.RingtoneCreating).Subtract(typeof(RingtoneMakerControl));
        FillListViewAsync(true);
      }
      InAction(false);
    }

    /// <summary>
    /// After the base handling, charges one download per loaded file when limited; for example, 4
    /// loaded files take 4 from the allowance. The provider is looked up afresh for each file, and
    /// the UI is re-enabled at the end.
    /// </summary>
    protected override void DownloadFinished(TransferResult result)
    {
      base.DownloadFinished(result);
      if (IsLimited())
      {
        for (var i = 0; i < result.Loaded.Count; i++)
        {
          if (GetLimitProvider(LimitationType.Download) != null)
            GetLimitProvider(LimitationType.Download).Subtract(GetType());
        }
      }
      InAction(false);
    }

    /// <summary>
    /// Charges the allowance the same way as DownloadFinished but leaves the UI state untouched.
    /// </summary>
    protected override void DownloadForSendAttatchedEmailFinished(TransferResult result)
    {
      base.DownloadForSendAttatchedEmailFinished(result);
      if (IsLimited())
      {
        for (var i = 0; i < result.Loaded.Count; i++)
        {
          if (GetLimitProvider(LimitationType.Download) != null)
            GetLimitProvider(LimitationType.Download).Subtract(GetType());
        }
      }
    }

    /// <summary>
    /// Passing true disables both buttons, the list and the whole control and shows the wait
    /// cursor. Passing false undoes all of that and calls OnLoaded, so every finished action also
    /// signals a completed load.
    /// </summary>
    void InAction(bool disable)
    {
      UploadToIPhoneButton.Enabled = !disable;
      DownloadFileFromIPhoneButton.Enabled = !disable;
      Cursor = disable ? Cursors.WaitCursor : Cursors.Default;
      Enabled = !disable;
      FilesListView.Enabled = !disable;
      if (!disable)
        OnLoaded(EventArgs.Empty);
    }

    /// <summary>
    /// The reload flag is passed as MediaTransferContainer.Reload to both tone queries. Caches are
    /// cleared and the UI disabled first. The title criterion is the box text unless the box shows
    /// the gray placeholder. GetMediaDataAsync fetches the tones, and UpdateUIMediaData applies
    /// them and re-enables the UI.
    /// </summary>
    void FillListViewAsync(bool reload)
    {
      FilesListView.EmptyListMsg = Strings.LoadingRingtones;
      InAction(true);
      if (_mediaDatas != null)
        _mediaDatas.Clear();
      _mediaDatas = null;
      if (_deletableTones != null)
        _deletableTones.Clear();
      var mediaTransfer = new MediaTransferContainer(Frame.Device,
                                                     new MediaSearchCriterias
                                                     {
                                                       Title = SearchTextBox.ForeColor == SEARCH_DEFAULT_COLOR
                                                                 ? null
                                                                 : SearchTextBox.Text,
                                                       MediaTypes = new[] {MediaType.Ringtone}
                                                     })
                            {Reload = reload};
      AsyncExecutionFinishedCallback<MediaTransferContainer, RingtoneTransfer>
        .Execute(GetMediaDataAsync, mediaTransfer, UpdateUIMediaData);
    }

    /// <summary>
    /// Reports errors through its result instead of throwing. An unreachable database becomes a
    /// DataException, and any other error is stored in result.Exception. Both lists are created up
    /// front, so the UI step can call AddRange even after a failure or a null argument.
    /// </summary>
    AsyncResult<MediaTransferContainer, RingtoneTransfer> GetMediaDataAsync(
      MediaTransferContainer argument)
    {
      IMediaData[] ringtones;
      var result = new AsyncResult<MediaTransferContainer, RingtoneTransfer>
                   {
                     Argument = argument, 
                     Result = new RingtoneTransfer
                              {
                                CustomTones = new List<IMediaData>(), 
                                SystemTones = new List<IMediaData>()
                              }
                   };
      if (argument == null)
        return result;
      try
      {
        if (!argument.Device.MultiMedia.IsAccessible)
        {
          result.Exception = new DataException(Strings.CouldNotConnectToDatabase);
          return result;
        }
        // Custom tones are read before system tones. A null or empty array leaves that list empty.
        ringtones = argument.Device.MultiMedia.GetCustomRingtones(argument.Reload, true);
        if (ringtones != null && ringtones.Length > 0)
          result.Result.CustomTones.AddRange(ringtones);
        ringtones = argument.Device.MultiMedia.GetSystemRingtones(argument.Reload, true);
        if (ringtones != null && ringtones.Length > 0)
          result.Result.SystemTones.AddRange(ringtones);
      }
      catch (Exception exception)
      {
        result.Exception = exception;
      }
      return result;
    }

    /// <summary>
    /// Custom tones come first in the view and are the only ones recorded as deletable. The view is
    /// filled even when loading failed, showing whatever arrived. Only a DataException with a
    /// failure message produces a dialog; other errors are only traced. The finally block
    /// re-enables the UI and removes the loading message however this ends.
    /// </summary>
    void UpdateUIMediaData(AsyncResult<MediaTransferContainer, RingtoneTransfer> result)
    {
      try
      {
        _mediaDatas = new List<IMediaData>();
        _deletableTones.AddRange(result.Result.CustomTones);
        _mediaDatas.AddRange(result.Result.CustomTones);
        _mediaDatas.AddRange(result.Result.SystemTones);

        FillView(_mediaDatas);
        if (result.Exception != null)
          Trace.WriteLine(null, TraceLevel.Error, result.Exception);
        if (result.Exception is DataException &&
            !result.FailureReasonMessage.IsNullOrTrimmedEmpty())
          MessageBox.Show(this, result.FailureReasonMessage, Strings.Error, MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
      }
      catch (Exception exception)
      {
        Trace.WriteLine(null, TraceLevel.Error, exception);
      }
      finally
      {
        InAction(false);
        FilesListView.EmptyListMsg = null;
      }
    }

    void FillView(List<IMediaData> mediaDatas)
    {
      // A null list shows as an empty view with a zero count.
      if (mediaDatas == null)
        mediaDatas = new List<IMediaData>();
      FilesListView.VirtualListDataSource = new VirtualListDataSource<IMediaData>(FilesListView, mediaDatas);
      FilesCountLabel.Text = Strings.FilesCount.Format(mediaDatas.Count);
    }

    /// <summary>
    /// Returns empty text for non-tone rows and while disconnected, so cached rows go blank after a
    /// disconnect. File name and type need a file; the type comes from Frame.GetFileType on the
    /// file name.
    /// </summary>
    string GetRowText(object mediaDataObject, OLVColumn column)
    {
      var mediaData = mediaDataObject as IMediaData;
      if (mediaData == null || !Frame.Device.IsConnected)
        return String.Empty;
      if (column == TitleColumn)
        return mediaData.Title;
      if (column == FileNameColumn && mediaData.File != null)
        return mediaData.File.Name;
      if (column == FileTypeColumn && mediaData.File != null)
        return Frame.GetFileType(mediaData.File.Name);
      return String.Empty;
    }

    /// <summary>
    /// Byte size for the size column. Returns 0 for non-tone rows, rows without a file, and while
    /// disconnected.
    /// </summary>
    ulong GetRowFileSize(object rowObject, OLVColumn column)
    {
      var mediaData = rowObject as IMediaData;
      if (mediaData == null || !Frame.Device.IsConnected)
        return 0;
      if (column == FileSizeColumn && mediaData.File != null)
        return mediaData.File.Size;
      return 0;
    }


    /// <summary>
    /// Picks an icon index from the file name for the title column only. It returns -1, meaning no
    /// image, for other columns, non-tone rows and while disconnected. A row without a file passes
    /// null to GetImageIndexForFile.
    /// </summary>
    int GetRowImageIndex(object mediaDataObject, OLVColumn column)
    {
      var song = mediaDataObject as IMediaData;
      if (song == null || !Frame.Device.IsConnected)
        return -1;
      if (column == TitleColumn)
        return GetImageIndexForFile(song.File != null ? song.File.Name : null);
      return -1;
    }

    /// <summary>
    /// Loads only when the view is empty, so repeated calls after a successful load do not query
    /// the device again.
    /// </summary>
    public void LoadFiles()
    {
      if (FilesListView.GetItemCount() == 0)
        FillListViewAsync(true);
    }

    /// <summary>
    /// Switches the list layout; the small and large image lists set in the constructor serve the
    /// different views.
    /// </summary>
    public override void SetFileView(View view)
    {
      FilesListView.View = view;
    }

    /// <summary>
    /// Disposes the designer container, which owns both context menus and the image list, before
    /// the base cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Creates the menus, dialogs, buttons, the virtual list with its four columns and the two
    /// taskboxes, lays them out, and wires their events to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      var resources = new ComponentResourceManager(typeof(RingtoneControl));
      FilesContextMenuStrip = new ContextMenuStrip(components);
      PreviewToolStripMenuItem = new ToolStripMenuItem();
      PlayToolStripMenuItem = new ToolStripMenuItem();
      toolStripSeparator1 = new ToolStripSeparator();
      SendToMenuItem = new ToolStripMenuItem();
      DesktopMenuItem = new ToolStripMenuItem();
      MyMusicMenuItem = new ToolStripMenuItem();
      EmailMenuItem = new ToolStripMenuItem();
      iTunesMenuItem = new ToolStripMenuItem();
      DownloadToolStripMenuItem = new ToolStripMenuItem();
      UploadToolStripMenuItem = new ToolStripMenuItem();
      DeleteToolStripMenuItem = new ToolStripMenuItem();
      toolStripMenuItem1 = new ToolStripSeparator();
      RefreshToolStripMenuItem = new ToolStripMenuItem();
      UploadToIPhoneButton = new GlassButton();
      DownloadFileFromIPhoneButton = new GlassButton();
      DownloadMenuStrip = new ContextMenuStrip(components);
      SendToITunesMenuItem = new ToolStripMenuItem();
      DownloadBrowserDialog = new FolderBrowserDialog();
      UploadDialog = new OpenFileDialog();
      FilesCountLabel = new Label();
      DownloadFileDialog = new SaveFileDialog();
      Player = new WMPlayerSmallControl();
      FilesListView = new VirtualObjectListView();
      TitleColumn = new OLVColumn();
      FileNameColumn = new OLVColumn();
      FileSizeColumn = new OLVColumn();
      FileTypeColumn = new OLVColumn();
      PersonImageList = new ImageList(components);
      SearchTaskbox = new TaskboxSpecial();
      SearchTextBox = new TextBox();
      PlayerTaskbox = new TaskboxSpecial();
      DownloadAllToolStripMenuItem1 = new ToolStripMenuItem();
      DownloadSelectedToolStripMenuItem1 = new ToolStripMenuItem();
      DownloadAllToolStripMenuItem = new ToolStripMenuItem();
      DownloadSelectedToolStripMenuItem = new ToolStripMenuItem();
      FilesContextMenuStrip.SuspendLayout();
      DownloadMenuStrip.SuspendLayout();
      ((ISupportInitialize) FilesListView).BeginInit();
      SearchTaskbox.SuspendLayout();
      PlayerTaskbox.SuspendLayout();
      SuspendLayout();
      // 
      // FilesContextMenuStrip
      // 
      FilesContextMenuStrip.Items.AddRange(new ToolStripItem[]
                                           {
                                             PreviewToolStripMenuItem, PlayToolStripMenuItem, toolStripSeparator1,
                                             SendToMenuItem, DownloadToolStripMenuItem, UploadToolStripMenuItem,
                                             DeleteToolStripMenuItem, toolStripMenuItem1, RefreshToolStripMenuItem
                                           });
      FilesContextMenuStrip.Name = "FilesContextMenuStrip";
      FilesContextMenuStrip.Size = new Size(171, 170);
      // 
      // PreviewToolStripMenuItem
      // 
      PreviewToolStripMenuItem.Image = Properties.Resources.Preview_16;
      PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
      PreviewToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
      PreviewToolStripMenuItem.Size = new Size(170, 22);
      PreviewToolStripMenuItem.Text = "&Preview";
      PreviewToolStripMenuItem.Click += PreviewButton_Click;
      // 
      // PlayToolStripMenuItem
      // 
      PlayToolStripMenuItem.Image = Properties.Resources.Play_1_Normal_icon_16;
      PlayToolStripMenuItem.Name = "PlayToolStripMenuItem";
      PlayToolStripMenuItem.Size = new Size(170, 22);
      PlayToolStripMenuItem.Text = "Play";
      PlayToolStripMenuItem.Click += PlayToolStripMenuItem_Click;
      // 
      // toolStripSeparator1
      // 
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new Size(167, 6);
      // 
      // SendToMenuItem
      // 
      SendToMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                            {
                                              DesktopMenuItem, MyMusicMenuItem, EmailMenuItem, iTunesMenuItem
                                            });
      SendToMenuItem.Name = "SendToMenuItem";
      SendToMenuItem.Size = new Size(170, 22);
      SendToMenuItem.Text = "Send to";
      // 
      // DesktopMenuItem
      // 
      DesktopMenuItem.Name = "DesktopMenuItem";
      DesktopMenuItem.Size = new Size(123, 22);
      DesktopMenuItem.Text = "Desktop";
      DesktopMenuItem.Click += DesktopMenuItem_Click;
      // 
      // MyMusicMenuItem
      // 
      MyMusicMenuItem.Name = "MyMusicMenuItem";
      MyMusicMenuItem.Size = new Size(123, 22);
      MyMusicMenuItem.Text = "MyMusic";
      MyMusicMenuItem.Click += MyMusicMenuItem_Click;
      // 
      // EmailMenuItem
      // 
      EmailMenuItem.Name = "EmailMenuItem";
      EmailMenuItem.Size = new Size(123, 22);
      EmailMenuItem.Text = "Email";
      EmailMenuItem.Click += EmailMenuItem_Click;
      // 
      // iTunesMenuItem
      // 
      iTunesMenuItem.Image = Properties.Resources.Apple_40;
      iTunesMenuItem.Name = "iTunesMenuItem";
      iTunesMenuItem.Size = new Size(123, 22);
      iTunesMenuItem.Text = "iTunes";
      iTunesMenuItem.Click += iTunesMenuItem_Click;
      // 
      // DownloadToolStripMenuItem
      // 
      DownloadToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                       {
                                                         DownloadAllToolStripMenuItem1,
                                                         DownloadSelectedToolStripMenuItem1
                                                       });
      DownloadToolStripMenuItem.Image = Properties.Resources.undo16;
      DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
      DownloadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.D;
      DownloadToolStripMenuItem.Size = new Size(170, 22);
      DownloadToolStripMenuItem.Text = "&Download";
      // 
      // UploadToolStripMenuItem
      // 
      UploadToolStripMenuItem.Image = Properties.Resources.redo16;
      UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
      UploadToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.U;
      UploadToolStripMenuItem.Size = new Size(170, 22);
      UploadToolStripMenuItem.Text = "&Upload";
      UploadToolStripMenuItem.Click += UploadToIPhoneButton_Click;
      // 
      // DeleteToolStripMenuItem
      // 
      DeleteToolStripMenuItem.Image = Properties.Resources.delete16;
      DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
      DeleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
      DeleteToolStripMenuItem.Size = new Size(170, 22);
      DeleteToolStripMenuItem.Text = "Delete";
      DeleteToolStripMenuItem.Click += DeleteToolStripMenuItem_Click;
      // 
      // toolStripMenuItem1
      // 
      toolStripMenuItem1.Name = "toolStripMenuItem1";
      toolStripMenuItem1.Size = new Size(167, 6);
      // 
      // RefreshToolStripMenuItem
      // 
      RefreshToolStripMenuItem.Image = Properties.Resources.refresh_16;
      RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
      RefreshToolStripMenuItem.ShortcutKeys = Keys.F5;
      RefreshToolStripMenuItem.Size = new Size(170, 22);
      RefreshToolStripMenuItem.Text = "Refresh";
      RefreshToolStripMenuItem.Click += RefreshToolStripMenuItem_Click;
      // 
      // UploadToIPhoneButton
      // 
      UploadToIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      UploadToIPhoneButton.Cursor = Cursors.Hand;
      UploadToIPhoneButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      UploadToIPhoneButton.Location = new Point(334, 397);
      UploadToIPhoneButton.Margin = new Padding(1);
      UploadToIPhoneButton.Name = "UploadToIPhoneButton";
      UploadToIPhoneButton.Padding = new Padding(2);
      UploadToIPhoneButton.Size = new Size(150, 34);
      UploadToIPhoneButton.TabIndex = 3;
      UploadToIPhoneButton.Text = "» Upload Files »";
      UploadToIPhoneButton.Click += UploadToIPhoneButton_Click;
      // 
      // DownloadFileFromIPhoneButton
      // 
      DownloadFileFromIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      DownloadFileFromIPhoneButton.ContextMenuStrip = DownloadMenuStrip;
      DownloadFileFromIPhoneButton.Cursor = Cursors.Hand;
      DownloadFileFromIPhoneButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      DownloadFileFromIPhoneButton.Location = new Point(491, 397);
      DownloadFileFromIPhoneButton.Margin = new Padding(1);
      DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
      DownloadFileFromIPhoneButton.Padding = new Padding(2);
      DownloadFileFromIPhoneButton.Size = new Size(155, 34);
      DownloadFileFromIPhoneButton.TabIndex = 4;
      DownloadFileFromIPhoneButton.Text = "» Download Files »";
      DownloadFileFromIPhoneButton.Click += DownloadFromIPhoneButton_Click;
      // 
      // DownloadMenuStrip
      // 
      DownloadMenuStrip.Items.AddRange(new ToolStripItem[]
                                       {
                                         SendToITunesMenuItem, DownloadAllToolStripMenuItem,
                                         DownloadSelectedToolStripMenuItem
                                       });
      DownloadMenuStrip.Name = "DownloadMenuStrip";
      DownloadMenuStrip.Size = new Size(153, 70);
      // 
      // SendToITunesMenuItem
      // 
      SendToITunesMenuItem.Image = Properties.Resources.Apple_40;
      SendToITunesMenuItem.Name = "SendToITunesMenuItem";
      SendToITunesMenuItem.Size = new Size(152, 22);
      SendToITunesMenuItem.Text = "Send to iTunes";
      SendToITunesMenuItem.Click += SendToITunesMenuItem_Click;
      // 
      // UploadDialog
      // 
      UploadDialog.Multiselect = true;
      // 
      // FilesCountLabel
      // 
      FilesCountLabel.AutoSize = true;
      FilesCountLabel.ForeColor = Color.White;
      FilesCountLabel.Location = new Point(3, 4);
      FilesCountLabel.Name = "FilesCountLabel";
      FilesCountLabel.Size = new Size(68, 13);
      FilesCountLabel.TabIndex = 6;
      FilesCountLabel.Text = "Count of files";
      // 
      // Player
      // 
      Player.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      Player.Frame = null;
      Player.ListTypes = null;
      Player.Location = new Point(7, 38);
      Player.Name = "Player";
      Player.Size = new Size(629, 54);
      Player.TabIndex = 7;
      // 
      // FilesListView
      // 
      FilesListView.Activation = ItemActivation.OneClick;
      FilesListView.AllowDrop = true;
      FilesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      FilesListView.Columns.AddRange(new ColumnHeader[] {TitleColumn, FileNameColumn, FileSizeColumn, FileTypeColumn});
      FilesListView.ContextMenuStrip = FilesContextMenuStrip;
      FilesListView.FullRowSelect = true;
      FilesListView.Location = new Point(6, 20);
      FilesListView.Name = "FilesListView";
      FilesListView.ShowGroups = false;
      FilesListView.Size = new Size(640, 220);
      FilesListView.Sorting = SortOrder.Ascending;
      FilesListView.TabIndex = 2;
      FilesListView.UseCompatibleStateImageBehavior = false;
      FilesListView.View = View.Details;
      FilesListView.VirtualMode = true;
      FilesListView.ItemDrag += FilesListView_ItemDrag;
      FilesListView.ItemSelectionChanged += FilesListView_ItemSelectionChanged;
      FilesListView.DragDrop += FilesListView_DragDrop;
      FilesListView.DragEnter += FilesListView_DragEnter;
      FilesListView.DragOver += FilesListView_DragOver;
      FilesListView.DoubleClick += FilesListView_DoubleClick;
      FilesListView.KeyDown += FilesListView_KeyDown;
      FilesListView.MouseClick += FilesListView_MouseClick;
      FilesListView.MouseHover += FilesListView_MouseHover;
      // 
      // TitleColumn
      // 
      TitleColumn.CellPadding = null;
      TitleColumn.Text = "Title";
      TitleColumn.Width = 200;
      // 
      // FileNameColumn
      // 
      FileNameColumn.CellPadding = null;
      FileNameColumn.Text = "File name";
      FileNameColumn.Width = 80;
      // 
      // FileSizeColumn
      // 
      FileSizeColumn.CellPadding = null;
      FileSizeColumn.HeaderTextAlign = HorizontalAlignment.Right;
      FileSizeColumn.Text = "Size";
      FileSizeColumn.TextAlign = HorizontalAlignment.Right;
      FileSizeColumn.Width = 80;
      // 
      // FileTypeColumn
      // 
      FileTypeColumn.CellPadding = null;
      FileTypeColumn.Text = "Type";
      FileTypeColumn.Width = 120;
      // 
      // PersonImageList
      // 
      PersonImageList.ImageStream = (ImageListStreamer) resources.GetObject("PersonImageList.ImageStream");
      PersonImageList.TransparentColor = Color.Transparent;
      PersonImageList.Images.SetKeyName(0, "user_16.png");
      PersonImageList.Images.SetKeyName(1, "user2_16.png");
      PersonImageList.Images.SetKeyName(2, "user_gray_16.png");
      PersonImageList.Images.SetKeyName(3, "FactoryYellow2-16.png");
      // 
      // SearchTaskbox
      // 
      SearchTaskbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      SearchTaskbox.BackColor = Color.Transparent;
      SearchTaskbox.Controls.Add(SearchTextBox);
      SearchTaskbox.DisableOnCollapse = false;
      SearchTaskbox.HeaderText = "Search";
      SearchTaskbox.Location = new Point(3, 227);
      SearchTaskbox.Name = "SearchTaskbox";
      SearchTaskbox.Padding = new Padding(4, 44, 4, 4);
      SearchTaskbox.Size = new Size(643, 78);
      SearchTaskbox.TabIndex = 28;
      SearchTaskbox.Theme = ThemeStyle.Custom;
      SearchTaskbox.ThemeFormat.BodyColor = Color.FromArgb(246, 246, 236);
      SearchTaskbox.ThemeFormat.BodyFont = new Font("Tahoma", 8F);
      SearchTaskbox.ThemeFormat.BodyTextColor = Color.FromArgb(150, 168, 103);
      SearchTaskbox.ThemeFormat.BorderColor = Color.White;
      SearchTaskbox.ThemeFormat.ChevronDown = (Bitmap) resources.GetObject("resource.ChevronDown");
      SearchTaskbox.ThemeFormat.ChevronDownHighlight = (Bitmap) resources.GetObject("resource.ChevronDownHighlight");
      SearchTaskbox.ThemeFormat.ChevronUp = (Bitmap) resources.GetObject("resource.ChevronUp");
      SearchTaskbox.ThemeFormat.ChevronUpHighlight = (Bitmap) resources.GetObject("resource.ChevronUpHighlight");
      SearchTaskbox.ThemeFormat.HeaderFont = new Font("Tahoma", 8F, FontStyle.Bold);
      SearchTaskbox.ThemeFormat.HeaderTextColor = Color.White;
      SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = Color.FromArgb(224, 231, 184);
      SearchTaskbox.ThemeFormat.LeftHeaderColor = Color.FromArgb(122, 142, 67);
      SearchTaskbox.ThemeFormat.RightHeaderColor = Color.FromArgb(150, 168, 103);
      // 
      // SearchTextBox
      // 
      SearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      SearchTextBox.Location = new Point(10, 48);
      SearchTextBox.Name = "SearchTextBox";
      SearchTextBox.Size = new Size(626, 20);
      SearchTextBox.TabIndex = 0;
      SearchTextBox.TextChanged += SearchText_Changed;
      SearchTextBox.Enter += SearchTextBox_Enter;
      SearchTextBox.Leave += SearchTextBox_Leave;
      // 
      // PlayerTaskbox
      // 
      PlayerTaskbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      PlayerTaskbox.BackColor = Color.Transparent;
      PlayerTaskbox.Controls.Add(Player);
      PlayerTaskbox.DisableOnCollapse = false;
      PlayerTaskbox.HeaderText = "Player";
      PlayerTaskbox.Location = new Point(3, 294);
      PlayerTaskbox.Name = "PlayerTaskbox";
      PlayerTaskbox.Padding = new Padding(4, 44, 4, 4);
      PlayerTaskbox.Size = new Size(643, 99);
      PlayerTaskbox.TabIndex = 29;
      PlayerTaskbox.Theme = ThemeStyle.Custom;
      PlayerTaskbox.ThemeFormat.BodyColor = Color.FromArgb(246, 246, 236);
      PlayerTaskbox.ThemeFormat.BodyFont = new Font("Tahoma", 8F);
      PlayerTaskbox.ThemeFormat.BodyTextColor = Color.FromArgb(150, 168, 103);
      PlayerTaskbox.ThemeFormat.BorderColor = Color.White;
      PlayerTaskbox.ThemeFormat.ChevronDown = (Bitmap) resources.GetObject("resource.ChevronDown1");
      PlayerTaskbox.ThemeFormat.ChevronDownHighlight = (Bitmap) resources.GetObject("resource.ChevronDownHighlight1");
      PlayerTaskbox.ThemeFormat.ChevronUp = (Bitmap) resources.GetObject("resource.ChevronUp1");
      PlayerTaskbox.ThemeFormat.ChevronUpHighlight = (Bitmap) resources.GetObject("resource.ChevronUpHighlight1");
      PlayerTaskbox.ThemeFormat.HeaderFont = new Font("Tahoma", 8F, FontStyle.Bold);
      PlayerTaskbox.ThemeFormat.HeaderTextColor = Color.White;
      PlayerTaskbox.ThemeFormat.HeaderTextHighlightColor = Color.FromArgb(224, 231, 184);
      PlayerTaskbox.ThemeFormat.LeftHeaderColor = Color.FromArgb(122, 142, 67);
      PlayerTaskbox.ThemeFormat.RightHeaderColor = Color.FromArgb(150, 168, 103);
      // 
      // DownloadAllToolStripMenuItem1
      // 
      DownloadAllToolStripMenuItem1.Name = "DownloadAllToolStripMenuItem1";
      DownloadAllToolStripMenuItem1.Size = new Size(152, 22);
      DownloadAllToolStripMenuItem1.Text = "All";
      DownloadAllToolStripMenuItem1.Click += DownloadAllToolStripMenuItem_Click;
      // 
      // DownloadSelectedToolStripMenuItem1
      // 
      DownloadSelectedToolStripMenuItem1.Name = "DownloadSelectedToolStripMenuItem1";
      DownloadSelectedToolStripMenuItem1.Size = new Size(152, 22);
      DownloadSelectedToolStripMenuItem1.Text = "Selected";
      DownloadSelectedToolStripMenuItem1.Click += DownloadSelectedToolStripMenuItem_Click;
      // 
      // DownloadAllToolStripMenuItem
      // 
      DownloadAllToolStripMenuItem.Image = Properties.Resources.undo16;
      DownloadAllToolStripMenuItem.Name = "DownloadAllToolStripMenuItem";
      DownloadAllToolStripMenuItem.Size = new Size(152, 22);
      DownloadAllToolStripMenuItem.Text = "All";
      DownloadAllToolStripMenuItem.Click += DownloadAllToolStripMenuItem_Click;
      // 
      // DownloadSelectedToolStripMenuItem
      // 
      DownloadSelectedToolStripMenuItem.Image = Properties.Resources.undo16;
      DownloadSelectedToolStripMenuItem.Name = "DownloadSelectedToolStripMenuItem";
      DownloadSelectedToolStripMenuItem.Size = new Size(152, 22);
      DownloadSelectedToolStripMenuItem.Text = "Selected";
      DownloadSelectedToolStripMenuItem.Click += DownloadSelectedToolStripMenuItem_Click;
      // 
      // RingtoneControl
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(FilesListView);
      Controls.Add(SearchTaskbox);
      Controls.Add(PlayerTaskbox);
      Controls.Add(FilesCountLabel);
      Controls.Add(DownloadFileFromIPhoneButton);
      Controls.Add(UploadToIPhoneButton);
      Name = "RingtoneControl";
      Size = new Size(649, 435);
      Load += RingtoneControl_Load;
      FilesContextMenuStrip.ResumeLayout(false);
      DownloadMenuStrip.ResumeLayout(false);
      ((ISupportInitialize) FilesListView).EndInit();
      SearchTaskbox.ResumeLayout(false);
      SearchTaskbox.PerformLayout();
      PlayerTaskbox.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
    
    /// <summary>
    /// Holds GetMediaDataAsync's result, keeping custom and system tones apart so UpdateUIMediaData
    /// can mark only the custom ones deletable.
    /// </summary>
    private class RingtoneTransfer
    {
      public List<IMediaData> CustomTones { get; set; }
      public List<IMediaData> SystemTones { get; set; }
    }
  }
}
