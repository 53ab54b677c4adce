namespace Evrefen.SystemControl.Controls
{
    partial class BackupProfileControl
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
            if (disposing && (components != null)) {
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
            this.BackupProfileHeader = new Evrefen.Controls.Caption();
            this.pnlAnalyseInformations = new Evrefen.Controls.BorderPanel();
            this.BackButton = new Evrefen.Controls.GlassButton();
            this.ProfileNameAndCreateDateLabel = new System.Windows.Forms.Label();
            this.ProfileNameLabel = new System.Windows.Forms.Label();
            this.ResetChangesButton = new Evrefen.Controls.GlassButton();
            this.BackupPathTextBox = new System.Windows.Forms.TextBox();
            this.DestinationPathLabel = new System.Windows.Forms.Label();
            this.ApplyProfileSettingsButton = new Evrefen.Controls.GlassButton();
            this.CompressionCheckBox = new System.Windows.Forms.CheckBox();
            this.ProfileComboBox = new System.Windows.Forms.ComboBox();
            this.FileSystemTreeObject = new Evrefen.SysBackup.Controls.FileSystemTree(this.Frame);
            this.ContextMenuControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RefreshMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectDestinationButton = new Evrefen.Controls.GlassButton();
            this.OnlyNewOrChanges = new System.Windows.Forms.CheckBox();
            this.StartupTimer = new System.Windows.Forms.Timer(this.components);
            this.SelectedPathErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.InfoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlAnalyseInformations.SuspendLayout();
            this.ContextMenuControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPathErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // BackupProfileHeader
            // 
            this.BackupProfileHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BackupProfileHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.BackupProfileHeader.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Default;
            this.BackupProfileHeader.Location = new System.Drawing.Point(4, 5);
            this.BackupProfileHeader.Name = "BackupProfileHeader";
            this.BackupProfileHeader.Size = new System.Drawing.Size(716, 22);
            this.BackupProfileHeader.TabIndex = 11;
            this.BackupProfileHeader.Text = "System settings";
            // 
            // pnlAnalyseInformations
            // 
            this.pnlAnalyseInformations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAnalyseInformations.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAnalyseInformations.BottomBorderSize = 1;
            this.pnlAnalyseInformations.Controls.Add(this.BackButton);
            this.pnlAnalyseInformations.Controls.Add(this.ProfileNameAndCreateDateLabel);
            this.pnlAnalyseInformations.Controls.Add(this.ProfileNameLabel);
            this.pnlAnalyseInformations.Controls.Add(this.ResetChangesButton);
            this.pnlAnalyseInformations.Controls.Add(this.BackupPathTextBox);
            this.pnlAnalyseInformations.Controls.Add(this.DestinationPathLabel);
            this.pnlAnalyseInformations.Controls.Add(this.ApplyProfileSettingsButton);
            this.pnlAnalyseInformations.Controls.Add(this.CompressionCheckBox);
            this.pnlAnalyseInformations.Controls.Add(this.ProfileComboBox);
            this.pnlAnalyseInformations.Controls.Add(this.FileSystemTreeObject);
            this.pnlAnalyseInformations.Controls.Add(this.SelectDestinationButton);
            this.pnlAnalyseInformations.Controls.Add(this.OnlyNewOrChanges);
            this.pnlAnalyseInformations.LeftBorderSize = 1;
            this.pnlAnalyseInformations.Location = new System.Drawing.Point(4, 28);
            this.pnlAnalyseInformations.Name = "pnlAnalyseInformations";
            this.pnlAnalyseInformations.RightBorderSize = 1;
            this.pnlAnalyseInformations.Size = new System.Drawing.Size(716, 458);
            this.pnlAnalyseInformations.TabIndex = 12;
            this.pnlAnalyseInformations.TopBorderSize = 1;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BackButton.GlowColor = System.Drawing.Color.Gray;
            this.BackButton.Location = new System.Drawing.Point(13, 396);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(86, 55);
            this.BackButton.TabIndex = 74;
            this.BackButton.Text = "< Back";
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // ProfileNameAndCreateDateLabel
            // 
            this.ProfileNameAndCreateDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ProfileNameAndCreateDateLabel.AutoEllipsis = true;
            this.ProfileNameAndCreateDateLabel.Location = new System.Drawing.Point(302, 13);
            this.ProfileNameAndCreateDateLabel.Name = "lblProfileNameAndCreateDate";
            this.ProfileNameAndCreateDateLabel.Size = new System.Drawing.Size(401, 24);
            this.ProfileNameAndCreateDateLabel.TabIndex = 72;
            this.ProfileNameAndCreateDateLabel.Text = "Name and create date of the profile";
            // 
            // ProfileNameLabel
            // 
            this.ProfileNameLabel.AutoSize = true;
            this.ProfileNameLabel.Location = new System.Drawing.Point(12, 13);
            this.ProfileNameLabel.Name = "ProfileNameLabel";
            this.ProfileNameLabel.Size = new System.Drawing.Size(68, 13);
            this.ProfileNameLabel.TabIndex = 66;
            this.ProfileNameLabel.Text = "Profile name:";
            // 
            // ResetChangesButton
            // 
            this.ResetChangesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetChangesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ResetChangesButton.Enabled = false;
            this.ResetChangesButton.GlowColor = System.Drawing.Color.Gray;
            this.ResetChangesButton.Location = new System.Drawing.Point(617, 396);
            this.ResetChangesButton.Name = "ResetChangesButton";
            this.ResetChangesButton.Size = new System.Drawing.Size(86, 55);
            this.ResetChangesButton.TabIndex = 10;
            this.ResetChangesButton.Text = "Reset changes";
            this.ResetChangesButton.Click += new System.EventHandler(this.ResetChangesButton_Click);
            // 
            // BackupPathTextBox
            // 
            this.BackupPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BackupPathTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.BackupPathTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.BackupPathTextBox.Location = new System.Drawing.Point(115, 40);
            this.BackupPathTextBox.Name = "BackupPathTextBox";
            this.BackupPathTextBox.Size = new System.Drawing.Size(538, 20);
            this.BackupPathTextBox.TabIndex = 6;
            this.BackupPathTextBox.TextChanged += new System.EventHandler(this.BackupPathTextBox_TextChanged);
            this.BackupPathTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // DestinationPathLabel
            // 
            this.DestinationPathLabel.AutoSize = true;
            this.DestinationPathLabel.Location = new System.Drawing.Point(12, 43);
            this.DestinationPathLabel.Name = "DestinationPathLabel";
            this.DestinationPathLabel.Size = new System.Drawing.Size(87, 13);
            this.DestinationPathLabel.TabIndex = 68;
            this.DestinationPathLabel.Text = "Destination path:";
            // 
            // ApplyProfileSettingsButton
            // 
            this.ApplyProfileSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplyProfileSettingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ApplyProfileSettingsButton.Enabled = false;
            this.ApplyProfileSettingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ApplyProfileSettingsButton.Location = new System.Drawing.Point(105, 396);
            this.ApplyProfileSettingsButton.Name = "ApplyProfileSettingsButton";
            this.ApplyProfileSettingsButton.Size = new System.Drawing.Size(506, 55);
            this.ApplyProfileSettingsButton.TabIndex = 12;
            this.ApplyProfileSettingsButton.Tag = "";
            this.ApplyProfileSettingsButton.Text = "» Apply Profile Settings »";
            this.ApplyProfileSettingsButton.UseCompatibleTextRendering = true;
            this.ApplyProfileSettingsButton.Click += new System.EventHandler(this.ApplyProfileSettingsButton_Click);
            // 
            // CompressionCheckBox
            // 
            this.CompressionCheckBox.AutoSize = true;
            this.CompressionCheckBox.Location = new System.Drawing.Point(115, 66);
            this.CompressionCheckBox.Name = "CompressionCheckBox";
            this.CompressionCheckBox.Size = new System.Drawing.Size(104, 17);
            this.CompressionCheckBox.TabIndex = 2;
            this.CompressionCheckBox.Text = "File compression";
            this.CompressionCheckBox.UseVisualStyleBackColor = true;
            this.CompressionCheckBox.Click += new System.EventHandler(this.CompressionCheckBox_Click);
            this.CompressionCheckBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // ProfileComboBox
            // 
            this.ProfileComboBox.FormattingEnabled = true;
            this.ProfileComboBox.Location = new System.Drawing.Point(115, 10);
            this.ProfileComboBox.Name = "ProfileComboBox";
            this.ProfileComboBox.Size = new System.Drawing.Size(168, 21);
            this.ProfileComboBox.TabIndex = 0;
            this.ProfileComboBox.SelectedIndexChanged += new System.EventHandler(this.ProfileComboBox_SelectedIndexChanged);
            this.ProfileComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // FileSystemTreeObject
            // 
            this.FileSystemTreeObject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FileSystemTreeObject.CheckBoxesFileList = true;
            this.FileSystemTreeObject.CheckBoxesTree = true;
            this.FileSystemTreeObject.ContextMenuStrip = this.ContextMenuControl;
            this.FileSystemTreeObject.Frame = null;
            this.FileSystemTreeObject.ListColumnLastChangedWidth = 120;
            this.FileSystemTreeObject.ListColumnNameWidth = 180;
            this.FileSystemTreeObject.ListColumnSizeWidth = 60;
            this.FileSystemTreeObject.ListColumnTypeWidth = 110;
            this.FileSystemTreeObject.ListviewView = System.Windows.Forms.View.Details;
            this.FileSystemTreeObject.LoadAtStart = false;
            this.FileSystemTreeObject.Location = new System.Drawing.Point(13, 89);
            this.FileSystemTreeObject.Name = "FileSystemTreeObject";
            this.FileSystemTreeObject.Size = new System.Drawing.Size(690, 301);
            this.FileSystemTreeObject.TabIndex = 8;
            this.FileSystemTreeObject.TreeWidth = 250;
            this.FileSystemTreeObject.UseWinExplorerIcons = true;
            // 
            // ContextMenuControl
            // 
            this.ContextMenuControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshMenu});
            this.ContextMenuControl.Name = "ContextMenu";
            this.ContextMenuControl.Size = new System.Drawing.Size(136, 26);
            // 
            // RefreshMenu
            // 
            this.RefreshMenu.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.RefreshMenu.Name = "RefreshMenu";
            this.RefreshMenu.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshMenu.Size = new System.Drawing.Size(135, 22);
            this.RefreshMenu.Text = "Refresh";
            this.RefreshMenu.Click += new System.EventHandler(this.RefreshMenu_Click);
            // 
            // SelectDestinationButton
            // 
            this.SelectDestinationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectDestinationButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SelectDestinationButton.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
            this.SelectDestinationButton.Location = new System.Drawing.Point(673, 39);
            this.SelectDestinationButton.Name = "SelectDestinationButton";
            this.SelectDestinationButton.Size = new System.Drawing.Size(30, 23);
            this.SelectDestinationButton.TabIndex = 4;
            this.SelectDestinationButton.Click += new System.EventHandler(this.SelectDestinationButton_Click);
            // 
            // OnlyNewOrChanges
            // 
            this.OnlyNewOrChanges.AutoSize = true;
            this.OnlyNewOrChanges.Location = new System.Drawing.Point(292, 66);
            this.OnlyNewOrChanges.Name = "OnlyNewOrChanges";
            this.OnlyNewOrChanges.Size = new System.Drawing.Size(202, 17);
            this.OnlyNewOrChanges.TabIndex = 73;
            this.OnlyNewOrChanges.Text = "Only new or changes files and folders";
            this.OnlyNewOrChanges.UseVisualStyleBackColor = true;
            this.OnlyNewOrChanges.Click += new System.EventHandler(this.OnlyNewOrChanges_Click);
            this.OnlyNewOrChanges.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // StartupTimer
            // 
            this.StartupTimer.Interval = 200;
            this.StartupTimer.Tick += new System.EventHandler(this.StartupTimer_Tick);
            // 
            // SelectedPathErrorProvider
            // 
            this.SelectedPathErrorProvider.ContainerControl = this;
            // 
            // InfoToolTip
            // 
            this.InfoToolTip.BackColor = System.Drawing.Color.AliceBlue;
            this.InfoToolTip.IsBalloon = true;
            // 
            // BackupProfileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BackupProfileHeader);
            this.Controls.Add(this.pnlAnalyseInformations);
            this.Name = "BackupProfileControl";
            this.Size = new System.Drawing.Size(725, 491);
            this.Load += new System.EventHandler(this.BackupProfileControl_Load);
            this.pnlAnalyseInformations.ResumeLayout(false);
            this.pnlAnalyseInformations.PerformLayout();
            this.ContextMenuControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectedPathErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Caption BackupProfileHeader;
        private Evrefen.Controls.BorderPanel pnlAnalyseInformations;
        private Evrefen.Controls.GlassButton ApplyProfileSettingsButton;
        private Evrefen.SysBackup.Controls.FileSystemTree FileSystemTreeObject;
        private Evrefen.Controls.GlassButton ResetChangesButton;
        private System.Windows.Forms.Label ProfileNameAndCreateDateLabel;
        private System.Windows.Forms.CheckBox CompressionCheckBox;
        private System.Windows.Forms.TextBox BackupPathTextBox;
        private System.Windows.Forms.Label DestinationPathLabel;
        private System.Windows.Forms.ComboBox ProfileComboBox;
        private System.Windows.Forms.Label ProfileNameLabel;
        private Evrefen.Controls.GlassButton SelectDestinationButton;
        private System.Windows.Forms.Timer StartupTimer;
        private System.Windows.Forms.CheckBox OnlyNewOrChanges;
        private System.Windows.Forms.ErrorProvider SelectedPathErrorProvider;
        private System.Windows.Forms.ToolTip InfoToolTip;
        private System.Windows.Forms.ContextMenuStrip ContextMenuControl;
        private System.Windows.Forms.ToolStripMenuItem RefreshMenu;
        private Evrefen.Controls.GlassButton BackButton;
    }
}
