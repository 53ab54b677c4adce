using Evrefen.Controls;

namespace Evrefen.SystemControl.Controls
{
    partial class BackupProfileManagement
    {
        #region Components designer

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackupProfileHeader = new Evrefen.Controls.Caption();
            this.MainPanel = new Evrefen.Controls.BorderPanel();
            this.ProfilesListView = new System.Windows.Forms.ListView();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.CompressColumn = new System.Windows.Forms.ColumnHeader();
            this.OnlyNewColumn = new System.Windows.Forms.ColumnHeader();
            this.SizeColumn = new System.Windows.Forms.ColumnHeader();
            this.LastChangedColumn = new System.Windows.Forms.ColumnHeader();
            this.ImportButton = new Evrefen.Controls.GlassButton();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.ProfileNameLabel = new System.Windows.Forms.Label();
            this.BackButton = new Evrefen.Controls.GlassButton();
            this.DeleteButton = new Evrefen.Controls.GlassButton();
            this.ExportButton = new Evrefen.Controls.GlassButton();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.FileOpen = new System.Windows.Forms.OpenFileDialog();
            this.WaitTimer = new System.Windows.Forms.Timer(this.components);
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackupProfileHeader
            // 
            this.BackupProfileHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BackupProfileHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.BackupProfileHeader.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.ThemeDependant;
            this.BackupProfileHeader.Location = new System.Drawing.Point(4, 5);
            this.BackupProfileHeader.Name = "BackupProfileHeader";
            this.BackupProfileHeader.Size = new System.Drawing.Size(716, 22);
            this.BackupProfileHeader.TabIndex = 13;
            this.BackupProfileHeader.Text = "System settings";
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.MainPanel.BottomBorderSize = 1;
            this.MainPanel.Controls.Add(this.ProfilesListView);
            this.MainPanel.Controls.Add(this.ImportButton);
            this.MainPanel.Controls.Add(this.DescriptionLabel);
            this.MainPanel.Controls.Add(this.ProfileNameLabel);
            this.MainPanel.Controls.Add(this.BackButton);
            this.MainPanel.Controls.Add(this.DeleteButton);
            this.MainPanel.Controls.Add(this.ExportButton);
            this.MainPanel.LeftBorderSize = 1;
            this.MainPanel.Location = new System.Drawing.Point(4, 28);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.RightBorderSize = 1;
            this.MainPanel.Size = new System.Drawing.Size(716, 458);
            this.MainPanel.TabIndex = 14;
            this.MainPanel.TopBorderSize = 1;
            // 
            // ProfilesListView
            // 
            this.ProfilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProfilesListView.CheckBoxes = true;
            this.ProfilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.CompressColumn,
            this.OnlyNewColumn,
            this.SizeColumn,
            this.LastChangedColumn});
            this.ProfilesListView.FullRowSelect = true;
            this.ProfilesListView.Location = new System.Drawing.Point(13, 64);
            this.ProfilesListView.Name = "ProfilesListView";
            this.ProfilesListView.Size = new System.Drawing.Size(690, 326);
            this.ProfilesListView.TabIndex = 78;
            this.ProfilesListView.UseCompatibleStateImageBehavior = false;
            this.ProfilesListView.View = System.Windows.Forms.View.Details;
            this.ProfilesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ProfilesListView_ItemChecked);
            this.ProfilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ProfilesListView_ColumnClick);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 300;
            // 
            // CompressColumn
            // 
            this.CompressColumn.Text = "Compress";
            this.CompressColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // OnlyNewColumn
            // 
            this.OnlyNewColumn.Text = "Only changed";
            this.OnlyNewColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.OnlyNewColumn.Width = 80;
            // 
            // SizeColumn
            // 
            this.SizeColumn.Text = "Size";
            this.SizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SizeColumn.Width = 80;
            // 
            // LastChangedColumn
            // 
            this.LastChangedColumn.Text = "Last changed";
            this.LastChangedColumn.Width = 120;
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportButton.Image = global::Evrefen.SystemControl.Properties.Resources.folder2_32;
            this.ImportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ImportButton.Location = new System.Drawing.Point(507, 396);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(196, 55);
            this.ImportButton.TabIndex = 77;
            this.ImportButton.Text = "» Import »";
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionLabel.Location = new System.Drawing.Point(10, 12);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(693, 36);
            this.DescriptionLabel.TabIndex = 76;
            this.DescriptionLabel.Text = "You can here other backup profile import and the exists backup profiles deleting " +
                "or exporting. Please select at first a profile in the list and after this step t" +
                "he button.";
            // 
            // ProfileNameLabel
            // 
            this.ProfileNameLabel.AutoSize = true;
            this.ProfileNameLabel.Location = new System.Drawing.Point(10, 48);
            this.ProfileNameLabel.Name = "ProfileNameLabel";
            this.ProfileNameLabel.Size = new System.Drawing.Size(68, 13);
            this.ProfileNameLabel.TabIndex = 66;
            this.ProfileNameLabel.Text = "Profile name:";
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BackButton.Location = new System.Drawing.Point(13, 396);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(86, 55);
            this.BackButton.TabIndex = 79;
            this.BackButton.Text = "< Back";
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeleteButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DeleteButton.Enabled = false;
            this.DeleteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeleteButton.Image = global::Evrefen.SystemControl.Properties.Resources.delete_24;
            this.DeleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DeleteButton.Location = new System.Drawing.Point(105, 396);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(196, 55);
            this.DeleteButton.TabIndex = 12;
            this.DeleteButton.Text = "» Delete »";
            this.DeleteButton.UseCompatibleTextRendering = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // ExportButton
            // 
            this.ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExportButton.Enabled = false;
            this.ExportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExportButton.Image = global::Evrefen.SystemControl.Properties.Resources.folder2_32;
            this.ExportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ExportButton.Location = new System.Drawing.Point(306, 396);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(196, 55);
            this.ExportButton.TabIndex = 4;
            this.ExportButton.Text = "» Export »";
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Interval = 150;
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // FileOpen
            // 
            this.FileOpen.Multiselect = true;
            // 
            // WaitTimer
            // 
            this.WaitTimer.Interval = 2000;
            this.WaitTimer.Tick += new System.EventHandler(this.WaitTimer_Tick);
            // 
            // BackupProfileManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BackupProfileHeader);
            this.Controls.Add(this.MainPanel);
            this.Name = "BackupProfileManagement";
            this.Size = new System.Drawing.Size(725, 491);
            this.Load += new System.EventHandler(this.BackupProfileManagement_Load);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Components

        private Evrefen.Controls.Caption BackupProfileHeader;
        private Evrefen.Controls.BorderPanel MainPanel;
        private System.Windows.Forms.Label ProfileNameLabel;
        private GlassButton DeleteButton;
        private System.Windows.Forms.Label DescriptionLabel;
        private GlassButton ImportButton;
        private GlassButton ExportButton;
        private GlassButton BackButton;
        private System.Windows.Forms.ListView ProfilesListView;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        private System.Windows.Forms.ColumnHeader LastChangedColumn;
        private System.Windows.Forms.ColumnHeader CompressColumn;
        private System.Windows.Forms.ColumnHeader OnlyNewColumn;
        private System.Windows.Forms.Timer LoadTimer;
        private System.Windows.Forms.OpenFileDialog FileOpen;
        private System.Windows.Forms.Timer WaitTimer;

        #endregion
    }
}
