namespace Evrefen.SystemControl.Forms
{
    partial class FormRescue
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Backup files", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Reg Backup files", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Other Backup files", System.Windows.Forms.HorizontalAlignment.Left);
            this.rbcMain = new Evrefen.Controls.Ribbon.RibbonControl();
            this.tabMain = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgBackup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.btnDelete = new Evrefen.Controls.GlassButton();
            this.btnCancel = new Evrefen.Controls.GlassButton();
            this.btnRestore = new Evrefen.Controls.GlassButton();
            this.btnOpen = new Evrefen.Controls.GlassButton();
            this.lvwBackupFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colLastChanges = new System.Windows.Forms.ColumnHeader();
            this.rbcMain.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.rbgBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbcMain
            // 
            this.rbcMain.Controls.Add(this.tabMain);
            this.rbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbcMain.Location = new System.Drawing.Point(0, 0);
            this.rbcMain.Name = "rbcMain";
            this.rbcMain.SelectedIndex = 0;
            this.rbcMain.Size = new System.Drawing.Size(496, 307);
            this.rbcMain.TabIndex = 0;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.rbgBackup);
            this.tabMain.Location = new System.Drawing.Point(4, 25);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(488, 278);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "Backup files";
            this.tabMain.UseVisualStyleBackColor = true;
            // 
            // rbgBackup
            // 
            this.rbgBackup.Controls.Add(this.btnDelete);
            this.rbgBackup.Controls.Add(this.btnCancel);
            this.rbgBackup.Controls.Add(this.btnRestore);
            this.rbgBackup.Controls.Add(this.btnOpen);
            this.rbgBackup.Controls.Add(this.lvwBackupFiles);
            this.rbgBackup.Location = new System.Drawing.Point(2, 1);
            this.rbgBackup.Margin = new System.Windows.Forms.Padding(1);
            this.rbgBackup.Name = "rbgBackup";
            this.rbgBackup.Size = new System.Drawing.Size(486, 275);
            this.rbgBackup.TabIndex = 1;
            this.rbgBackup.TabStop = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(112, 232);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(84, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(281, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel nicht sichbar";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRestore.Enabled = false;
            this.btnRestore.Location = new System.Drawing.Point(6, 232);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 23);
            this.btnRestore.TabIndex = 3;
            this.btnRestore.Text = "Restore ";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.Enabled = false;
            this.btnOpen.Location = new System.Drawing.Point(396, 232);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(84, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open ";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lvwBackupFiles
            // 
            this.lvwBackupFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwBackupFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colSize,
            this.colType,
            this.colLastChanges});
            this.lvwBackupFiles.FullRowSelect = true;
            listViewGroup1.Header = "Backup files";
            listViewGroup1.Name = "grpXmlBackupFiles";
            listViewGroup2.Header = "Reg Backup files";
            listViewGroup2.Name = "grpRegBackupFiles";
            listViewGroup3.Header = "Other Backup files";
            listViewGroup3.Name = "grpOtherBackupFiles";
            this.lvwBackupFiles.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.lvwBackupFiles.Location = new System.Drawing.Point(6, 19);
            this.lvwBackupFiles.Name = "lvwBackupFiles";
            this.lvwBackupFiles.Size = new System.Drawing.Size(474, 207);
            this.lvwBackupFiles.TabIndex = 1;
            this.lvwBackupFiles.UseCompatibleStateImageBehavior = false;
            this.lvwBackupFiles.View = System.Windows.Forms.View.Details;
            this.lvwBackupFiles.SelectedIndexChanged += new System.EventHandler(this.lvwBackupFiles_SelectedIndexChanged);
            this.lvwBackupFiles.DoubleClick += new System.EventHandler(this.btnOpen_Click);
            this.lvwBackupFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwBackupFiles_ColumnClick);
            this.lvwBackupFiles.MouseHover += new System.EventHandler(this.lvwBackupFiles_MouseHover);
            // 
            // colFileName
            // 
            this.colFileName.Text = "Name";
            this.colFileName.Width = 150;
            // 
            // colSize
            // 
            this.colSize.Text = "Size";
            this.colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSize.Width = 80;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colType.Width = 100;
            // 
            // colLastChanges
            // 
            this.colLastChanges.Text = "Last changes";
            this.colLastChanges.Width = 120;
            // 
            // FormRescue
            // 
            this.AcceptButton = this.btnOpen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(496, 307);
            this.Controls.Add(this.rbcMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(496, 307);
            this.MinimumSize = new System.Drawing.Size(496, 307);
            this.Name = "FormRescue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormBackup";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormRescue_MouseMove);
            this.rbcMain.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.rbgBackup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Ribbon.RibbonControl rbcMain;
        private Evrefen.Controls.Ribbon.RibbonGroup rbgBackup;
        private Evrefen.Controls.GlassButton btnRestore;
        private Evrefen.Controls.GlassButton btnOpen;
        private System.Windows.Forms.ListView lvwBackupFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colLastChanges;
        private Evrefen.Controls.Ribbon.RibbonTab tabMain;
        private Evrefen.Controls.GlassButton btnCancel;
        private Evrefen.Controls.GlassButton btnDelete;
    }
}
