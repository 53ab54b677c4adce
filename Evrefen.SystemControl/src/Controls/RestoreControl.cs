/*
 * A restore step for the backup wizard: it shows localized button texts and theme colors, asks the
 * host to go back to the Target step, and starts a disk restore of the worker's last backup
 * profile.
 */
using System;
using System.Windows.Forms;
using Evrefen.SysBackup;
using Evrefen.FileSystem;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Controls
{
  public partial class RestoreControl : BackupBaseControl
  {
    private RestoreControl()
      : this(null)
    {
    }
   
    public RestoreControl(IFrame frame)
      : base(frame)
    {
      // Each culture change re-runs SetDefaultTexts, so the button texts follow the frame's
      // language after load.
      frame.CultureChanged+=SetDefaultTexts;
      BackColor = ThemeManager.ColorSettings.ClientBackColor;
      InitializeComponent();
    }

    private void RestoreControl_Load(object sender, EventArgs e)
    {
      SetDefaultTexts(sender, e);
      // The scheme handler is called once here to apply the current theme colors.
      ThemeManager_SchemeChanged(sender, e);

    }

    private void ThemeManager_SchemeChanged(object sender, EventArgs e)
    {
      BackColor = ThemeManager.ColorSettings.ClientBackColor;
      // Overrides the designer's WhiteSmoke so the panel matches the control's themed background.
      InformationPanel.BackColor = BackColor;
    }

    private void SetDefaultTexts(object sender, EventArgs e)
    {
      StartRestoreButton.Text = strings.StartRestoreButton;
      BackButton.Text = strings.Back;
      CancelButton.Text = strings.Cancel;
    }

    private void BackButton_Click(object sender, EventArgs e)
    {
      OnControlChanged(new EventArgs<BackupControlStep>(BackupControlStep.Target));
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {

    }

    private void StartRestoreButton_Click(object sender, EventArgs e)
    {
      if (BackupRestoreWorker.CanBreak)
      {
        // The label changes only when CanBreak is true; the restore below starts in either case.
        StartRestoreButton.Text = strings.BreakRestore;
      }
      new Evrefen.SysBackup.Worker.RestoreFromDisk().Start(BackupRestoreWorker.LastBackupProfile);
    }
  }
}
