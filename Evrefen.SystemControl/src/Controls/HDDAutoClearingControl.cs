/*
 * Shows a list of folders and files to clean and edits the scheduled task that runs the cleaning.
 * Both lists are read lazily from Frame.DataPath and written back only when the main form closes.
 * Load, and the Update menu item, drop the cached lists and start a 100 ms timer. The timer tick
 * fills the list view, seeds the temp folders on first use, and puts a TaskControl for the
 * cleaning task under the status label. The add and remove handlers change the list view and the
 * backing lists together, so that both always hold the same paths.
 */
using Evrefen.Common.IconHelper;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Properties;
using Evrefen.TaskScheduler;
using Evrefen.TaskScheduler.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Evrefen.FileSystem;
namespace Evrefen.SystemControl.Controls
{
  public partial class HDDAutoClearingControl : BaseControl
  {
    /// <summary>
    /// The last load, save or remove result for the task. It picks the status text again after a
    /// culture change and decides whether the remove button is enabled.
    /// </summary>
    private enum LastStatus : byte
    {
      LoadedDisabled,
      LoadedEnabled,
      Saved,
      Removed
    }
    #region Class data

    private ListViewGroup _foldersGroup;
    private ListViewGroup _filesGroup;
    private LastStatus _lastStatus;

    #endregion

    #region Accessor

    /// <summary>
    /// Created on first use, so SetDefaultTexts can set its header before or after the group is
    /// added to the list view.
    /// </summary>
    private ListViewGroup FoldersGroup
    {
      get
      {
        if (_foldersGroup == null)
        {
          _foldersGroup = new ListViewGroup();
        }
        return _foldersGroup;
      }
    }

    private ListViewGroup FilesGroup
    {
      get
      {
        if (_filesGroup == null)
        {
          _filesGroup = new ListViewGroup();
        }
        return _filesGroup;
      }
    }

    private IconListManager _iconManager;

    /// <summary>
    /// Built lazily over the two image lists. It is first reached in the tick or in AddFile_Click,
    /// after the constructor has put the folder icon at index 0 of both lists, so file icons get
    /// indices after it.
    /// </summary>
    private IconListManager IconList
    {
      get
      {
        if (_iconManager == null)
        {
          _iconManager = new IconListManager(imlSmallImages, imlLargeImages);
        }
        return _iconManager;
      }
    }

    private Folder _folder;

    private Folder Folder 
    {
      get 
      {
        if (_folder == null)
        {
          _folder = new Folder();
        }
        return _folder;
      }
    }

    private DirectoriesAsXml _directoryClear;

    /// <summary>
    /// Deserialised from Frame.DataPath on first access. Setting _directoryClear to null makes the
    /// next access read the stored file again.
    /// </summary>
    private DirectoriesAsXml SelectedDirectoryList
    {
      get
      {
        if (_directoryClear == null)
        {
          _directoryClear = DirectoriesAsXml.Deserialize(Frame.DataPath);
        }
        return _directoryClear;
      }
    }

    private FilesAsXml _filesToDelete;

    /// <summary>
    /// Loaded from Frame.DataPath in the same lazy way as SelectedDirectoryList, and reset in the
    /// same way.
    /// </summary>
    private FilesAsXml FilesToDelete
    {
      get
      {
        if (_filesToDelete == null)
        {
          _filesToDelete = FilesAsXml.Deserialize(Frame.DataPath);
        }
        return _filesToDelete;
      }
    }

    private TaskManager _taskMan = null;
    public TaskManager TaskManager
    {
      get
      {
        if (_taskMan == null)
        {
          _taskMan = new TaskManager();
        }
        return _taskMan;
      }
    }

    private TaskControl _taskControl = null;
    /// <summary>
    /// Stays null until a timer tick has created or opened the cleaning task, so callers must check
    /// it or run after a load.
    /// </summary>
    private TaskControl TaskControl
    {
      get
      {
        return _taskControl;
      }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="HDDAutoClearingControl"/> Klasse.
    /// </summary>
    private HDDAutoClearingControl()
      : base(null)
    {
      // Passes a null frame to the base and subscribes to no frame or theme events.
      InitializeComponent();
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="HDDAutoClearingControl"/> Klasse.
    /// </summary>
    /// <param name="frame">IFrame mit den wichtigsten Laufzeit Informationen.</param>
    public HDDAutoClearingControl(IFrame frame)
      :base(frame)
    {
      InitializeComponent();

      Frame.CultureChanged += SetDefaultTexts;
      Frame.MainFormClosing += Frame_MainFormClosing;
      ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

      // Folder items are added with image index 0, so the folder icons must be the first images in
      // each list before any file icon is added.
      FolderFilesListView.Groups.Add(FilesGroup);
      FolderFilesListView.Groups.Add(FoldersGroup);
      FolderFilesListView.ListViewItemSorter = ListViewSorter;

      imlLargeImages.Images.Add(Properties.Resources.folder2_32);
      imlSmallImages.Images.Add(Properties.Resources.folder_16);
      openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

      // Called with a null sender, so the status switch below is skipped and lblStatus keeps its
      // designer text until the first load.
      SetDefaultTexts(null, null);
    }

    #endregion

    #region Events

    private void SetDefaultTexts(object sender, EventArgs e)
    {
      cptAutomaticFolderCleaning.Text = Resources.strings.cptAutomaticFolderClearing;
      StartManualClearing.Text = Resources.strings.StartManualClearing;
      FolderSelectTab.Text = Resources.strings.FolderSelectionTab;
      TaskSchedulerTab.Text = Resources.strings.TaskSchedulerTab;
      NameColumn.Text = Resources.strings.Folder;
      FoldersGroup.Header = Resources.strings.FoldersGroup;
      FilesGroup.Header = Resources.strings.FilesGroup;
      cmnuRemove.Text = Resources.strings.Remove;
      cmnuRemoveAll.Text = Resources.strings.RemoveAll;
      mnuAddFile.Text = Resources.strings.AddFile;
      mnuAddFolder.Text = Resources.strings.AddFolder;
      mnuUpdateList.Text = Resources.strings.Refresh;
      btnAddFile.ToolTipText = Resources.strings.AddFile;
      btnAddFolder.ToolTipText = Resources.strings.AddFolder;
      btnAddTempFolders.ToolTipText = Resources.strings.AddTempFolders;
      openFileDialog1.Title = Resources.strings.SelectFile;
      btnActivateTask.Text = Resources.strings.TaskSchedulerSave;
      btnRemoveScheduledTask.Text = Resources.strings.TaskSchedulerRemove;
      cptAction.Text = Resources.strings.Actions;

      // TaskControl is null before the first successful load, and then only the static texts
      // change.
      if (TaskControl != null)
      {
        TaskControl.SetCultureText(sender, e);
      }
      // Only a culture change raised by the frame reaches this block, and it restores the status
      // text that matches the last task result.
      if (sender is IFrame)
      {
        switch (_lastStatus)
        {
          case LastStatus.LoadedDisabled:
            lblStatus.Text = Resources.strings.TaskSchedulerFolderStatusDisabled;
            break;
          case LastStatus.LoadedEnabled:
            lblStatus.Text = Resources.strings.TaskSchedulerFolderStatusEnabled;
            break;
          case LastStatus.Saved:
            lblStatus.Text = Resources.strings.TaskSchedulerFolderAdded;
            break;
          case LastStatus.Removed:
            lblStatus.Text = Resources.strings.TaskSchedulerFolderRemoved;
            break;
        }
      }
    }
    
    private void HDDAutoClearingControl_Load(object sender, EventArgs e)
    {
      // Dropping both lists forces a fresh deserialisation from Frame.DataPath on the next access,
      // so "Update" (F5) discards unsaved in-memory edits.
      _directoryClear = null; 
      _filesToDelete = null;
      tmrLoad.Interval = 100;
      tmrLoad.Start();
      ThemeManager_SchemeChanged(sender, e);
    }

    private void ThemeManager_SchemeChanged(object sender, EventArgs e)
    {
      BackColor = ThemeManager.ColorSettings.ClientBackColor;

      // The chained assignment gives both bordered panels the control's new theme colour.
      pnlAction.BackColor =
      pnlAnalyseInformations.BackColor = BackColor;
    }

    private void tmrLoad_Tick(object sender, EventArgs e)
    {
      tmrLoad.Stop();

      FolderFilesListView.Items.Clear();

      // Temp folders are seeded only on first use, when the list is empty and no stored file
      // exists yet. A user who emptied the list on purpose keeps it empty. Passing false adds the
      // folders to the list only, because the loop below puts every list entry into the view.
      if (SelectedDirectoryList.Count == 0 && !File.Exists(DirectoriesAsXml.GetFullFilePath(Frame.DataPath))) 
      {
        AddTempFolders(false);
      }

      for (Int32 x = 0; x < SelectedDirectoryList.Count; x++)
      {
        if (string.IsNullOrEmpty(SelectedDirectoryList[x]))
        {
          // After RemoveAt the next entry moves down into index x, so x is stepped back. Example:
          // for ["a", "", "b"], the entry at 1 is removed, x goes back to 0 and then forward to 1,
          // which is now "b".
          SelectedDirectoryList.RemoveAt(x);
          x--;
          continue;
        }
        FolderFilesListView.Items.Add(new ListViewItem(SelectedDirectoryList[x], 0, FoldersGroup));
      }

      for (Int32 x = 0; x < FilesToDelete.Count; x++)
      {
        if (string.IsNullOrEmpty(FilesToDelete[x]))
        {
          FilesToDelete.RemoveAt(x);
          x--;
          continue;
        }
        // Files get their own icon index from the icon manager. Folders always use index 0.
        Int32 imageIndex = IconList.AddFileIcon(FilesToDelete[x]);
        FolderFilesListView.Items.Add(new ListViewItem(FilesToDelete[x], imageIndex, FilesGroup));
      }

      StartManualClearing.Enabled = FolderFilesListView.Items.Count > 0;

      #region Task Scheduler
      try
      {
        // Set first so that a failure anywhere below still leaves the remove button disabled
        // through the finally block.
        _lastStatus = LastStatus.LoadedDisabled;
        string taskName = GetCleaningTask();
        pnlTaskControl.SuspendLayout();

        // lblStatus is child 0. Child 1 is the task control added by an earlier load, and it is
        // removed so that reloads do not stack controls.
        if (pnlTaskControl.Controls.Count > 1)
        {
          pnlTaskControl.Controls.RemoveAt(1);
        }

        if (TaskManager.ExistsCleaningTask(taskName))
        {
          try
          {
            _taskControl = TaskManager.EditTaskEx(taskName, PropPages.TriggerSchedule);
            lblStatus.Text = Resources.strings.TaskSchedulerFolderStatusEnabled;
            _lastStatus = LastStatus.LoadedEnabled;
          }
          catch (TaskNotFoundException tnfex)
          {
            // The task was listed but could not be opened. A new, unsaved task is created under
            // the same name instead.
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, tnfex);
            CreateNewTask(taskName);
          }
        }
        else
        {
          CreateNewTask(taskName);
        }

        // If either path threw, this line is not reached, and the outer catch only traces the
        // error.
        _taskControl.Dock = System.Windows.Forms.DockStyle.Fill;
        _taskControl.BackColor = Color.Transparent;
        pnlTaskControl.Controls.Add(_taskControl);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex);
      }
      finally
      {
        EnableButtons(_lastStatus);
        pnlTaskControl.ResumeLayout();
      }
      #endregion
    }
    #endregion

    #region Events

    private void Frame_MainFormClosing(object sender, FormClosingEventArgs e)
    {
      // If a list was never loaded, reading the property here loads it first, so the stored data
      // is written back unchanged.
      SelectedDirectoryList.Serialize(Frame.DataPath);
      FilesToDelete.Serialize(Frame.DataPath);
    }

    private void FolderListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // Clicking the current sort column flips the order. A different column always starts
      // ascending.
      if (ListViewSorter.SortColumn == e.Column)
      {
        ListViewSorter.Order = ListViewSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
      }
      else
      {
        ListViewSorter.Order = SortOrder.Ascending;
      }
      ListViewSorter.SortColumn = e.Column;
      FolderFilesListView.Sort();
    }

    private void Remove_Click(object sender, EventArgs e)
    {
      RemoveListViewSelectedItems();
    }

    private void RemoveAll_Click(object sender, EventArgs e)
    {
      // Selecting every item lets the removal path below also clear both backing lists, not just
      // the view.
      foreach (ListViewItem item in FolderFilesListView.Items)
      {
        item.Selected = true;
      }

      RemoveListViewSelectedItems();
    }

    private void AddFolder_Click(object sender, EventArgs e)
    {
      string newFolder;
      if (FolderBrowse(out newFolder) == DialogResult.OK &&
          !string.IsNullOrEmpty(newFolder))
      {
        // The check runs against every item, files included, and ignores case, so a folder path
        // that matches a listed file is refused too.
        foreach (ListViewItem item in FolderFilesListView.Items)
        {
          if (item.Text.Equals(newFolder, StringComparison.InvariantCultureIgnoreCase))
          {
            MessageBox.Show(string.Format(Resources.strings.FolderAlwaysExists, newFolder), Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
        }

        DialogResult result = DialogResult.Yes;
        // Paths that contain "\temp" or "\tmp" anywhere are accepted without asking. Example:
        // "C:\Users\x\AppData\Local\Temp" is added at once, while "D:\Data" first needs a Yes.
        if (newFolder.IndexOf("\\temp", StringComparison.InvariantCultureIgnoreCase) == -1 &&
            newFolder.IndexOf("\\tmp", StringComparison.InvariantCultureIgnoreCase) == -1)
        {
           result = MessageBox.Show(string.Format(Resources.strings.FolderIsNotTempFolder, newFolder), Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        
        if (result == DialogResult.Yes)
        {
          FolderFilesListView.Items.Add(new ListViewItem(newFolder, 0, FoldersGroup));
          SelectedDirectoryList.Add(newFolder);
        }

        StartManualClearing.Enabled = FolderFilesListView.Items.Count > 0;
      }
    }

    private void AddFile_Click(object sender, EventArgs e)
    {
      // Clearing the name stops the dialog from offering the previous selection again. Multiselect
      // is on, so FileNames can hold several paths.
      openFileDialog1.FileName = null;
      if (openFileDialog1.ShowDialog(this) == DialogResult.Cancel)
      {
        return;
      }

      string[] files = openFileDialog1.FileNames;
      if (files != null)
      {
        bool exists;
        Int32 imageIndex;
        foreach (string fileName in files)
        {
          exists = false;
          foreach (ListViewItem item in FolderFilesListView.Items)
          {
            // Each duplicate is reported on its own and skipped, while the rest of the selection
            // is still added.
            if (fileName.Equals(item.Text, StringComparison.InvariantCultureIgnoreCase))
            {
              MessageBox.Show(string.Format(Resources.strings.FileAlwaysExists, fileName), Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
              exists = true;
            }
          }
          if (!exists)
          {
            imageIndex = IconList.AddFileIcon(fileName);
            FolderFilesListView.Items.Add(new ListViewItem(fileName, imageIndex, FilesGroup));
            FilesToDelete.Add(fileName);
          }
        }

        StartManualClearing.Enabled = FolderFilesListView.Items.Count > 0;
      }
    }

    private void StartManualClearing_Click(object sender, EventArgs e)
    {
      if (FolderFilesListView.Items.Count == 0)
      {
        return;
      }

      try
      {
        Cursor = Cursors.WaitCursor;

        // The folders are cleared first, then the listed files are deleted, as the scheduled run
        // does; the guard above counts files and folders together.
        Folder.Clear(this, true, SelectedDirectoryList);
        new Common.FileFunctions().Delete(FilesToDelete.ToArray(), true, this);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void btnActivateTask_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        // Save reports whether the task was stored. Only a true result changes the status and
        // enables the remove button.
        if (TaskControl.Save(sender, e))
        {
          lblStatus.Text = Resources.strings.TaskSchedulerFolderAdded;
          _lastStatus = LastStatus.Saved;
          EnableButtons(_lastStatus);
        }
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void btnRemoveScheduledTask_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;

        string taskName = GetCleaningTask();
        // If no task exists under the resolved name, nothing changes and no message is shown.
        if (TaskManager.ExistsCleaningTask(taskName))
        {

          TaskManager.DeleteTask(taskName);
          lblStatus.Text = Resources.strings.TaskSchedulerFolderRemoved;
          _lastStatus = LastStatus.Removed;

          // Reloading rebuilds the task control, which now creates a new, not yet saved task; it
          // keeps both in-memory lists.
          tmrLoad.Start();
        }

      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void btnAddTempFolders_Click(object sender, System.EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        // Passing true also adds the folders to the view, because the view is already filled at
        // this point. Folders already in the list are skipped.
        AddTempFolders(true);
      }
      catch (Exception ex)
      {
        Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
      }
      finally
      {
        // Done in finally because some folders may have been added before an exception.
        StartManualClearing.Enabled = FolderFilesListView.Items.Count > 0;
        Cursor = Cursors.Default;
      }
    }

    #endregion

    #region Methods

    private void RemoveListViewSelectedItems()
    {
      for (Int32 x = 0; x < FolderFilesListView.Items.Count; x++)
      {
        if (FolderFilesListView.Items[x].Selected)
        {
          // The directory list is checked first, so a path held in both lists leaves only its
          // directory entry. The item is removed from the view in every case.
          if (SelectedDirectoryList.Contains(FolderFilesListView.Items[x].Text))
          {
            SelectedDirectoryList.Remove(FolderFilesListView.Items[x].Text);
          }
          else if (FilesToDelete.Contains(FolderFilesListView.Items[x].Text))
          {
            FilesToDelete.Remove(FolderFilesListView.Items[x].Text);
          }
          FolderFilesListView.Items.RemoveAt(x);
          // This makes up for the shift after RemoveAt, so the item that moves into index x is
          // still checked.
          x--;
        }
      }
      StartManualClearing.Enabled = FolderFilesListView.Items.Count > 0;
    }

    private string GetCleaningTask()
    {
      var names = TaskManager.GetTaskList;
      // Two names are formatted with the application display name. The first one that exists as a
      // cleaning task is used. When neither exists, values[0] is returned, and it becomes the name
      // for a new task.
      string[] values = {
                                String.Format(Resources.strings.TaskSchedulerFolderNameDE, Frame.AppSettings.AppDisplayName),
                                String.Format(Resources.strings.TaskSchedulerFolderNameEN, Frame.AppSettings.AppDisplayName)
                              };

      // An empty task list needs no existence checks, so the first name is returned at once.
      if (names == null || names.Length == 0)
      {
        return values[0];
      }
      
      foreach (string value in values)
      {
        if (TaskManager.ExistsCleaningTask(value))
        {
          return value;
        }
      }

      return values[0];
    }

    private void CreateNewTask(string taskName)
    {
      // The new task runs this executable with the automatic folder-clear parameter. It stays
      // unsaved until btnActivateTask_Click, so its status is disabled.
      _taskControl = TaskManager.CreateTaskEx(taskName, Frame.ExecutablePath, SystemControl.Frame.SCHEDULE_AUTOFOLDERCLEAR_PARAM, PropPages.TriggerSchedule);
      _lastStatus = LastStatus.LoadedDisabled;
      lblStatus.Text = Resources.strings.TaskSchedulerFolderStatusDisabled;
    }

    private void EnableButtons(LastStatus status)
    {
      // The remove button is enabled only when a task exists on the scheduler, which means it was
      // loaded as existing or was just saved.
      switch (status)
      {
        case LastStatus.LoadedDisabled:
        case LastStatus.Removed:
          btnRemoveScheduledTask.Enabled = false;
          break;
        case LastStatus.LoadedEnabled:
        case LastStatus.Saved:
          btnRemoveScheduledTask.Enabled = true;
          break;
        default:
          btnRemoveScheduledTask.Enabled = true;
          break;
      }
    }

    private void AddTempFolders(bool addToListView)
    {
      // There are three sources: LocalApplicationData\Temp, the machine TEMP variable and the
      // machine TMP variable. Each is added at most once, compared without case. Example: if TEMP
      // and TMP both point to the same folder, only the TEMP entry is added.
      string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp";
      if (!SelectedDirectoryList.Exists(fol => fol.Equals(folder, StringComparison.InvariantCultureIgnoreCase)))
      {
        SelectedDirectoryList.Add(folder);
        
        if (addToListView)
        {
          FolderFilesListView.Items.Add(new ListViewItem(folder, 0, FoldersGroup));
        }
      }

      // An unset machine variable (always so under Mono) gives null, which the list refuses, so it
      // is skipped.
      folder = Environment.GetEnvironmentVariable("temp", EnvironmentVariableTarget.Machine);
      if (folder != null && !SelectedDirectoryList.Exists(fol => fol.Equals(folder, StringComparison.InvariantCultureIgnoreCase)))
      {
        SelectedDirectoryList.Add(folder);

        if (addToListView)
        {
          FolderFilesListView.Items.Add(new ListViewItem(folder, 0, FoldersGroup));
        }
      }

      // This gets the same null and duplicate handling as the TEMP variable above.
      folder = Environment.GetEnvironmentVariable("tmp", EnvironmentVariableTarget.Machine);
      if (folder != null && !SelectedDirectoryList.Exists(fol => fol.Equals(folder, StringComparison.InvariantCultureIgnoreCase)))
      {
        SelectedDirectoryList.Add(folder);

        if (addToListView)
        {
          FolderFilesListView.Items.Add(new ListViewItem(folder, 0, FoldersGroup));
        }
      }
    }
    #endregion
  }
}
