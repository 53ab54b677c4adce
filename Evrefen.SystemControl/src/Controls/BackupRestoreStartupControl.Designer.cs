namespace Evrefen.SystemControl.Controls
{
  partial class BackupRestoreStartupControl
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestoreStartupControl));
      this.StartupHeader = new Evrefen.Controls.Caption();
      this.pnlMainPanel = new Evrefen.Controls.BorderPanel();
      this.BackupSchedulerButton = new Evrefen.Controls.GlassButtonDesc();
      this.divider1 = new Evrefen.Controls.Divider();
      this.ImportExportButton = new Evrefen.Controls.GlassButtonDesc();
      this.ConfigureProfilesButton = new Evrefen.Controls.GlassButtonDesc();
      this.StartRestoreButton = new Evrefen.Controls.GlassButtonDesc();
      this.StartBackupButton = new Evrefen.Controls.GlassButtonDesc();
      this.divider3 = new Evrefen.Controls.Divider();
      this.divider2 = new Evrefen.Controls.Divider();
      this.divider4 = new Evrefen.Controls.Divider();
      this.ConvertTimer = new System.Windows.Forms.Timer(this.components);
      this.pnlMainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // StartupHeader
      // 
      this.StartupHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.StartupHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.StartupHeader.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Normal;
      this.StartupHeader.Location = new System.Drawing.Point(4, 5);
      this.StartupHeader.Name = "StartupHeader";
      this.StartupHeader.Size = new System.Drawing.Size(716, 22);
      this.StartupHeader.TabIndex = 11;
      this.StartupHeader.Text = "Available data backup and restore functions";
      // 
      // pnlMainPanel
      // 
      this.pnlMainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlMainPanel.BackColor = System.Drawing.Color.WhiteSmoke;
      this.pnlMainPanel.BottomBorderSize = 1;
      this.pnlMainPanel.Controls.Add(this.BackupSchedulerButton);
      this.pnlMainPanel.Controls.Add(this.divider1);
      this.pnlMainPanel.Controls.Add(this.ImportExportButton);
      this.pnlMainPanel.Controls.Add(this.ConfigureProfilesButton);
      this.pnlMainPanel.Controls.Add(this.StartRestoreButton);
      this.pnlMainPanel.Controls.Add(this.StartBackupButton);
      this.pnlMainPanel.Controls.Add(this.divider3);
      this.pnlMainPanel.Controls.Add(this.divider2);
      this.pnlMainPanel.Controls.Add(this.divider4);
      this.pnlMainPanel.LeftBorderSize = 1;
      this.pnlMainPanel.Location = new System.Drawing.Point(4, 28);
      this.pnlMainPanel.Name = "pnlMainPanel";
      this.pnlMainPanel.RightBorderSize = 1;
      this.pnlMainPanel.Size = new System.Drawing.Size(716, 396);
      this.pnlMainPanel.TabIndex = 12;
      this.pnlMainPanel.TopBorderSize = 1;
      // 
      // BackupSchedulerButton
      // 
      this.BackupSchedulerButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BackupSchedulerButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.BackupSchedulerButton.DescriptionForeColor = System.Drawing.Color.White;
      this.BackupSchedulerButton.DescriptionText = "Here can you create a new or edit an exists the automatic backup by the scheduler." +
          "";
      this.BackupSchedulerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BackupSchedulerButton.Image = ((System.Drawing.Image)(resources.GetObject("BackupSchedulerButton.Image")));
      this.BackupSchedulerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BackupSchedulerButton.Location = new System.Drawing.Point(10, 245);
      this.BackupSchedulerButton.Name = "BackupSchedulerButton";
      this.BackupSchedulerButton.Size = new System.Drawing.Size(692, 60);
      this.BackupSchedulerButton.TabIndex = 80;
      this.BackupSchedulerButton.Tag = "";
      this.BackupSchedulerButton.Text = "» Configure a scheduled backup »";
      this.BackupSchedulerButton.TextTopDistance = 4F;
      this.BackupSchedulerButton.UseCompatibleTextRendering = true;
      this.BackupSchedulerButton.Click += new System.EventHandler(this.BackupSchedulerButton_Click);
      // 
      // divider1
      // 
      this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.divider1.DirectionX = Evrefen.Controls.Direction.Right;
      this.divider1.Location = new System.Drawing.Point(9, 310);
      this.divider1.Name = "divider1";
      this.divider1.PointColor = System.Drawing.Color.DarkGray;
      this.divider1.PointSize = new System.Drawing.Size(3, 3);
      this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
      this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider1.Size = new System.Drawing.Size(696, 10);
      this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider1.TabIndex = 81;
      // 
      // ImportExportButton
      // 
      this.ImportExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ImportExportButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.ImportExportButton.DescriptionForeColor = System.Drawing.Color.White;
      this.ImportExportButton.DescriptionText = "Here can you import, export or deleting exists user defined backup profiles.";
      this.ImportExportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ImportExportButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_scan_file_48;
      this.ImportExportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ImportExportButton.Location = new System.Drawing.Point(11, 85);
      this.ImportExportButton.Name = "ImportExportButton";
      this.ImportExportButton.Size = new System.Drawing.Size(692, 60);
      this.ImportExportButton.TabIndex = 78;
      this.ImportExportButton.Tag = "";
      this.ImportExportButton.Text = "» Import, export or delete the backup profiles »";
      this.ImportExportButton.TextTopDistance = 4F;
      this.ImportExportButton.UseCompatibleTextRendering = true;
      this.ImportExportButton.Click += new System.EventHandler(this.ImportExportButton_Click);
      // 
      // ConfigureProfilesButton
      // 
      this.ConfigureProfilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ConfigureProfilesButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.ConfigureProfilesButton.DescriptionForeColor = System.Drawing.Color.White;
      this.ConfigureProfilesButton.DescriptionText = "Here can you create a new backup profile or edit exists backup profiles.";
      this.ConfigureProfilesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ConfigureProfilesButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_scan_file_48;
      this.ConfigureProfilesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ConfigureProfilesButton.Location = new System.Drawing.Point(10, 7);
      this.ConfigureProfilesButton.Name = "ConfigureProfilesButton";
      this.ConfigureProfilesButton.Size = new System.Drawing.Size(692, 60);
      this.ConfigureProfilesButton.TabIndex = 64;
      this.ConfigureProfilesButton.Tag = "";
      this.ConfigureProfilesButton.Text = "» Edit or create new backup profiles »";
      this.ConfigureProfilesButton.TextTopDistance = 4F;
      this.ConfigureProfilesButton.UseCompatibleTextRendering = true;
      this.ConfigureProfilesButton.Click += new System.EventHandler(this.ConfigureProfilesButton_Click);
      // 
      // StartRestoreButton
      // 
      this.StartRestoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.StartRestoreButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.StartRestoreButton.DescriptionForeColor = System.Drawing.Color.White;
      this.StartRestoreButton.DescriptionText = "Hera can you restoring an exists data backup from different storages.";
      this.StartRestoreButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.StartRestoreButton.Image = global::Evrefen.SystemControl.Properties.Resources.restore_drive_48;
      this.StartRestoreButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.StartRestoreButton.Location = new System.Drawing.Point(10, 327);
      this.StartRestoreButton.Name = "StartRestoreButton";
      this.StartRestoreButton.Size = new System.Drawing.Size(692, 60);
      this.StartRestoreButton.TabIndex = 65;
      this.StartRestoreButton.Tag = "";
      this.StartRestoreButton.Text = "» Start restore of a backup »";
      this.StartRestoreButton.TextTopDistance = 4F;
      this.StartRestoreButton.UseCompatibleTextRendering = true;
      this.StartRestoreButton.Click += new System.EventHandler(this.StartRestore_Click);
      // 
      // StartBackupButton
      // 
      this.StartBackupButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.StartBackupButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.StartBackupButton.DescriptionForeColor = System.Drawing.Color.White;
      this.StartBackupButton.DescriptionText = "Here can you create a new user defined backup of files or/and folders on this com" +
    "puter. The backup can created on a other harddisk, disks or network drives.";
      this.StartBackupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.StartBackupButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_cd_48;
      this.StartBackupButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.StartBackupButton.Location = new System.Drawing.Point(10, 164);
      this.StartBackupButton.Name = "StartBackupButton";
      this.StartBackupButton.Size = new System.Drawing.Size(692, 60);
      this.StartBackupButton.TabIndex = 63;
      this.StartBackupButton.Tag = "";
      this.StartBackupButton.Text = "» Start new backup »";
      this.StartBackupButton.TextTopDistance = 4F;
      this.StartBackupButton.UseCompatibleTextRendering = true;
      this.StartBackupButton.Click += new System.EventHandler(this.StartBackup_Click);
      // 
      // divider3
      // 
      this.divider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.divider3.DirectionX = Evrefen.Controls.Direction.Right;
      this.divider3.Location = new System.Drawing.Point(10, 70);
      this.divider3.Name = "divider3";
      this.divider3.PointColor = System.Drawing.Color.DarkGray;
      this.divider3.PointSize = new System.Drawing.Size(3, 3);
      this.divider3.ShadowColor = System.Drawing.Color.WhiteSmoke;
      this.divider3.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider3.Size = new System.Drawing.Size(696, 10);
      this.divider3.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider3.TabIndex = 76;
      // 
      // divider2
      // 
      this.divider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.divider2.DirectionX = Evrefen.Controls.Direction.Right;
      this.divider2.Location = new System.Drawing.Point(10, 229);
      this.divider2.Name = "divider2";
      this.divider2.PointColor = System.Drawing.Color.DarkGray;
      this.divider2.PointSize = new System.Drawing.Size(3, 3);
      this.divider2.ShadowColor = System.Drawing.Color.WhiteSmoke;
      this.divider2.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider2.Size = new System.Drawing.Size(692, 10);
      this.divider2.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider2.TabIndex = 79;
      // 
      // divider4
      // 
      this.divider4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.divider4.DirectionX = Evrefen.Controls.Direction.Right;
      this.divider4.Location = new System.Drawing.Point(10, 149);
      this.divider4.Name = "divider4";
      this.divider4.PointColor = System.Drawing.Color.DarkGray;
      this.divider4.PointSize = new System.Drawing.Size(3, 3);
      this.divider4.ShadowColor = System.Drawing.Color.WhiteSmoke;
      this.divider4.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider4.Size = new System.Drawing.Size(696, 10);
      this.divider4.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider4.TabIndex = 77;
      // 
      // ConvertTimer
      // 
      this.ConvertTimer.Tick += new System.EventHandler(this.ConvertTimer_Tick);
      // 
      // BackupRestoreStartupControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.StartupHeader);
      this.Controls.Add(this.pnlMainPanel);
      this.Name = "BackupRestoreStartupControl";
      this.Size = new System.Drawing.Size(725, 429);
      this.Load += new System.EventHandler(this.BackupRestoreStartupControl_Load);
      this.pnlMainPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private Evrefen.Controls.Caption StartupHeader;
    private Evrefen.Controls.BorderPanel pnlMainPanel;
    private Evrefen.Controls.GlassButtonDesc StartBackupButton;
    private Evrefen.Controls.GlassButtonDesc ConfigureProfilesButton;
    private Evrefen.Controls.GlassButtonDesc StartRestoreButton;
    private Evrefen.Controls.Divider divider4;
    private Evrefen.Controls.Divider divider3;
    private Evrefen.Controls.GlassButtonDesc ImportExportButton;
    private Evrefen.Controls.Divider divider2;
    private System.Windows.Forms.Timer ConvertTimer;
    private Evrefen.Controls.GlassButtonDesc BackupSchedulerButton;
    private Evrefen.Controls.Divider divider1;
  }
}
