/*
 * Backs up Outlook e-mail account settings and PST data to a folder the user picks. Load fills the
 * destination combo from the saved backup folders and lists the Outlook component's accounts
 * grouped by profile, or disables the inputs when the component is not installed or its major
 * version is 8 or lower. CheckForRaiseEvent enables Finish only while a usable path and at least
 * one account exist. Finish exports the account settings in registry format, then the PST files,
 * and slides the form closed on success. ShowDialog(owner, frame) must be used, because every
 * handler relies on the _frame it stores.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

#endregion using

namespace Evrefen.OfficeCleanUP.Forms
{
  internal partial class FormOutlookBackupWizard : FormOutlookWizard
  {
    #region constructor

    /// <summary>
    /// The theme's header color replaces the white set in the designer, and the shared ColumnSorter
    /// is later toggled by lvwEMails_ColumnClick.
    /// </summary>
    internal FormOutlookBackupWizard()
    {
      InitializeComponent();

      ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
      lblBackup.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
      lblWizardOLKBackupDescription.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;

      // Assign the column sorter to the ListView control.
      lvwEMails.ListViewItemSorter = ColumnSorter;
    }

    #endregion constructor

    #region event handler

    /// <summary>
    /// Load calls this, and ShowDialog also subscribes it to the frame's CultureChanged event, so
    /// the labels and headers follow a culture switch while the wizard is open.
    /// </summary>
    private void SetCultureTexts(object sender, EventArgs e)
    {
      Text = strings.WizardOLKBackupHeader;
      lblWizardOLKBackupDescription.Text = strings.WizardOLKBackupDescription;
      lblBackup.Text = strings.WizardOLKAvailableEmails;
      btnDestinationPath.ToolTipText = strings.SelectFolderDestination;
      toolTip1.SetToolTip(cboDestinationPathList, strings.SelectFolderDestinationCombo);
      btnClose.Text = strings.Cancel;
      btnFinish.Text = strings.Finish;
      colEmailAccount.Text = strings.Account;
      colEmailAddress.Text = strings.EMailAddress;
      colEmailName.Text = strings.Name;
    }

    private void FormOutlookBackupWizard_Load(object sender, EventArgs e)
    {
      cboDestinationPathList.Items.Clear();
      // With no saved folders, the personal folder is only typed in as text and the list stays
      // empty. Because the combo is Sorted, index 0 is the alphabetically first saved folder.
      if (_frame.UserSettings.OutlookBackupFolders.Count == 0)
      {
        cboDestinationPathList.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      } else
      {
        foreach (RecentFolder folder in _frame.UserSettings.OutlookBackupFolders)
        {
          cboDestinationPathList.Items.Add(folder.DestinationPath);
        }
        cboDestinationPathList.SelectedIndex = 0;
      }

      // This runs before the support check so that the not-supported message below can overwrite
      // the description it sets.
      SetCultureTexts(sender, e);

      if (!(OutlookComponent is ComponentNotInstalled) && OutlookComponent.Version.Major > 8)
      {
        if (OutlookComponent != null)
        {
          lvwEMails.Items.Clear();
          // Null entries are skipped. Each item keeps its EMail in Tag, which Finish and the hover
          // tooltip read back, and is grouped by its profile.
          foreach (EMail email in ((IOutlookBaseSupport)OutlookComponent).EMails)
          {
            if (email == null) continue;
            var item = new ListViewItem();
            item.Text = email.Account;
            item.SubItems.Add(email.Name);
            item.SubItems.Add(email.EMailAddress);
            item.Group = GetListviewGroup(lvwEMails, email.Profile);
            item.Tag = email;
            lvwEMails.Items.Add(item);
          }
        }
      } else
      {
        btnDestinationPath.Enabled = false;
        cboDestinationPathList.Enabled = false;
        lvwEMails.Enabled = false;
        lblWizardOLKBackupDescription.Text = strings.OutlookExportWasNotSupported;
      }

      // This runs after the list is filled. In the unsupported branch the list is empty, so Finish
      // stays disabled.
      CheckForRaiseEvent(sender, e);
      WindowsAPI.ReduceAppMemory();
    }

    private void btnFinish_Click(object sender, EventArgs e)
    {
      // The export is refused while Outlook is running, and the wizard stays open.
      if (OutlookComponent.IsRunning)
      {
        MessageBox.Show(this, string.Format(strings.ExportImportCanntBeStarting, string.Format("{0} {1}", OutlookComponent.VersionReader.FullAppName, strings.AppIsStarted)), strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      try
      {
        Cursor = Cursors.WaitCursor;
        // if destination does not exists we create it.
        if (!Directory.Exists(cboDestinationPathList.Text) && !Directory.CreateDirectory(cboDestinationPathList.Text).Exists)
        {
          throw new IOException(string.Format(strings.FolderCantCreating, cboDestinationPathList.Text));
        }

        // if the pathname does not exsists we add it..
        if (!_frame.UserSettings.IsBackupFolderExists(cboDestinationPathList.Text))
        {
          _frame.UserSettings.OutlookBackupFolders.Add(new RecentFolder(cboDestinationPathList.Text));
        }

        var emails = new List<EMail>();
        // get all listed e-mail accounts
        foreach (ListViewItem item in lvwEMails.Items)
        {
          emails.Add(item.Tag as EMail);
        }

        // The export result decides whether PST files are exported. The second trace below logs
        // this same flag, not a PST result.
        var result = EMail.Export(OutlookComponent, emails, _frame.CreateRegistryBackupFile(cboDestinationPathList.Text, BackupTypes.RegeditFormat), true, BackupTypes.RegeditFormat);

        Trace.WriteLine(this, TraceLevel.Verbose, string.Format("email backup {0}", result));

        if (result)
        {
          PSTFile.Export(PSTFile.Read(OutlookComponent), cboDestinationPathList.Text, this);
        }

        Trace.WriteLine(this, TraceLevel.Verbose, string.Format("pst backup {0}", result));

        // A failure is thrown so the catch below traces and shows it; the wizard then stays open
        // and the cursor is reset.
        if (!result)
        {
          throw new Exception(strings.OutlookExportError);
        }

        // The success dialog's return value decides whether it is shown on later exports.
        if (_frame.UserSettings.ShowExportSuccess)
        {
          _frame.UserSettings.ShowExportSuccess = FormSuccess.ShowDialog(this, _frame, strings.OutlookExportSuccess);
          FormSuccess = null;
        }
        btnClose_Click(sender, e);
      } catch (Exception ex)
      {
        Trace.WriteLine(this, TraceLevel.Error, ex);
        MessageBox.Show(this, ex.Message, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);
      } finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Removing the handler before adding it keeps exactly one subscription, even if Close is
    /// clicked twice. FormSlider_SliderEnd removes it again before closing.
    /// </summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
      _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
      _frame.FormSlider.SliderEnd += FormSlider_SliderEnd;
      _frame.FormSlider.StartFormSlider(this, false);
    }

    private void FormSlider_SliderEnd(object sender, EventArgs e)
    {
      _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
      Close();
    }
    #endregion event handler

    private void lvwEMails_MouseHover(object sender, EventArgs e)
    {
      lvwEMails.Focus();
    }

    #region methods

    private void CheckForRaiseEvent(object sender, EventArgs e)
    {
      // Only the path root must exist, because Finish creates any missing folders. For example,
      // "D:\Backup\New" enables Finish whenever "D:\" exists. An empty list, or a path that cannot
      // be read (invalid characters, only spaces), keeps Finish disabled.
      try
      {
        btnFinish.Enabled = !string.IsNullOrEmpty(cboDestinationPathList.Text)
          && Directory.Exists(Path.GetPathRoot(cboDestinationPathList.Text))
          && lvwEMails.Items.Count > 0;
      } catch (ArgumentException)
      {
        btnFinish.Enabled = false;
      }
    }

    private void btnDestinationPath_Click(object sender, EventArgs e)
    {
      cboDestinationPathList.Text = SelectFolderPath(cboDestinationPathList.Text, strings.SelectFolderDestination);
    }

    /// <summary>
    /// Each click flips the order, whichever column was clicked. For example, after an ascending
    /// sort on column 0, a click on column 2 sorts column 2 in descending order.
    /// </summary>
    private void lvwEMails_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (ColumnSorter.Order == SortOrder.Ascending)
      {
        ColumnSorter.Order = SortOrder.Descending;
      } else
      {
        ColumnSorter.Order = SortOrder.Ascending;
      }
      ColumnSorter.SortColumn = e.Column;
      lvwEMails.Sort();
    }

    /// <summary>
    /// The balloon appears at the last point recorded by lvwEMail_MouseMove. A third line is added
    /// only for the default profile.
    /// </summary>
    private void lvwEMails_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
    {
      if (e == null || e.Item == null) return;
      var email = e.Item.Tag as EMail;
      if (email == null) return;

      var builder = new System.Text.StringBuilder();
      builder.AppendFormat("{0}:\t{1}\n", strings.Name, email.Name);
      builder.AppendFormat("{0}:\t{1}", strings.Profile, email.Profile);
      if (email.IsDefaultProfile)
      {
        builder.AppendFormat("\n{0}", strings.DefaultProfile);
      }
      toolTip1.ToolTipTitle = email.Account;
      toolTip1.Show(builder.ToString(), lvwEMails, _mousePosition);
    }

    private void lvwEMail_MouseMove(object sender, MouseEventArgs e)
    {
      _mousePosition = e.Location; // Get the mouse position on current window control
    }

    #endregion methods

    #region public accessors

    /// <summary>
    /// _frame is set before the form loads, because Load reads the user settings from it. Opacity
    /// starts at 0 so the slider can fade the form in.
    /// </summary>
    internal void ShowDialog(IWin32Window owner, IFrame frame)
    {
      _frame = frame;
      _frame.CultureChanged += SetCultureTexts;
      Opacity = 0.0;
      _frame.FormSlider.StartFormSlider(this, true);
      ShowDialog(owner);
    }

    #endregion public accessors
  }
}
