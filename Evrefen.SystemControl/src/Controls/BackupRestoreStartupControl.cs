/*
 * Shows the entry page of the backup area, where each of five buttons only reports a
 * BackupControlStep through OnControlChanged. Texts come from the strings resources and are
 * reapplied on the frame's CultureChanged, and colors follow ThemeManager.SchemeChanged. On a
 * first start, Load starts a one-shot timer that converts profile XML files from an older sibling
 * folder and saves them under Frame.DataPath.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Resources;
using Evrefen.SysBackup;
using Evrefen.SysBackup.Data;

namespace Evrefen.SystemControl.Controls
{
  public partial class BackupRestoreStartupControl : BackupBaseControl
  {
    #region Konstruktoren, Destruktur

    private BackupRestoreStartupControl() : this(null) {}

    /// <inheritdoc/>
    public BackupRestoreStartupControl(IFrame frame) : base(frame)
    {
      frame.CultureChanged += new EventHandler(this.SetDefaultTexts);
      ThemeManager.SchemeChanged += new EventHandler(this.ThemeManager_SchemeChanged);
      InitializeComponent();
    }

    #endregion

    #region Event-Handling

    private void BackupRestoreStartupControl_Load(object sender, EventArgs e)
    {
      // Applies the current culture's texts once, because CultureChanged only covers later
      // changes; the handler ignores its arguments, so null is fine.
      this.SetDefaultTexts(null, null);
      if (Frame.UserSettings.IsFirstStart)
      {
        // No Interval is set, so the timer fires after the WinForms default of 100 ms, once
        // loading has finished.
        ConvertTimer.Start();
      }

      // Called directly to apply the current scheme, since SchemeChanged only reports later
      // changes.
      ThemeManager_SchemeChanged(sender, e);
    }

    private void ThemeManager_SchemeChanged(object sender, EventArgs e)
    {
      this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
      this.pnlMainPanel.BackColor = BackColor;
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Setting all texts in default language.
    /// </summary>
    private void SetDefaultTexts(object sender, EventArgs e)
    {
      this.StartupHeader.Text = strings.BackupRestoreStartupHeader;
      this.StartBackupButton.Text = strings.StartBackupButton;
      this.StartBackupButton.DescriptionText = strings.StartBackupButtonDesc;
      this.StartRestoreButton.Text = strings.StartRestoreButton;
      this.StartRestoreButton.DescriptionText = strings.StartRestoreButtonDesc;
      this.ConfigureProfilesButton.Text = strings.ConfigureProfilesButton;
      this.ConfigureProfilesButton.DescriptionText = strings.ConfigureProfilesButtonDesc;
      this.ImportExportButton.Text = strings.ImportExportButton;
      this.ImportExportButton.DescriptionText = strings.ImportExportButtonDesc;
      this.BackupSchedulerButton.Text = strings.BackupSchedulerButton;
      this.BackupSchedulerButton.DescriptionText = strings.BackupSchedulerButtonDesc;
    }

    #endregion

    #region Button-Click

    private void StartBackup_Click(object sender, EventArgs e)
    {
      // The click only announces the chosen step; switching pages is left to the code that handles
      // OnControlChanged.
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.ConfigureBackup));
    }

    private void StartRestore_Click(object sender, EventArgs e)
    {
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.ConfigureRestore));
    }

    private void ConfigureProfilesButton_Click(object sender, EventArgs e)
    {
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.ConfigureProfiles));
    }

    private void ImportExportButton_Click(object sender, EventArgs e)
    {
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.ConfigureImportExport));
    }

    private void BackupSchedulerButton_Click(object sender, EventArgs e)
    {
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.ConfigureScheduler));
    }

    #endregion

    #region Convert older profiles to new format
    private void ConvertTimer_Tick(object sender, EventArgs e)
    {
      // Stopped first so the conversion runs only once per load.
      ConvertTimer.Stop();
      // With DataPath C:\Data\App\ and display name App, removing the name gives C:\Data\\,
      // collapsing the double backslash gives C:\Data\, and the suffix yields C:\Data\System
      // Control 2007.
      string folder = Frame.DataPath.Replace(Frame.AppSettings.AppDisplayName, string.Empty);
      folder = folder.Replace("\\\\", "\\");
      folder += "System Control 2007";

      if (Directory.Exists(folder))
      {
        Profile p;
        foreach (string file in Directory.GetFiles(folder, "*.xml"))
        {
          // A file that fails to convert or save is skipped silently and the loop goes on.
          try
          {
            p = ProfileConverter.Start(file, ProfileVersionType.System2007);
            // Converted profiles go into the current DataPath, not back into the older folder.
            Profile.Save(p, Frame.DataPath);
          }
          catch {}
        }
      }

    }
    #endregion
  }
}
