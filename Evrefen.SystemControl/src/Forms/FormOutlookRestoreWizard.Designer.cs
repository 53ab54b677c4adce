using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Properties;

namespace Evrefen.SystemControl.Forms
{
    internal partial class FormOutlookRestoreWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private GlassButton btnFinish;
        private GlassButton btnClose;

        private ListView lvwAvailableBackupFiles;
        private ColumnHeader colBackupDate;
        private Label lblBackup;
        private Label lblWizardOLKBackupDescription;
        private GlassButton btnSourcePath;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox cboSourcePathList;
        private ToolTip toolTip1;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFinish = new Evrefen.Controls.GlassButton();
            this.btnClose = new Evrefen.Controls.GlassButton();
            this.lvwAvailableBackupFiles = new System.Windows.Forms.ListView();
            this.colBackupDate = new System.Windows.Forms.ColumnHeader();
            this.lblBackup = new System.Windows.Forms.Label();
            this.lblWizardOLKBackupDescription = new System.Windows.Forms.Label();
            this.btnSourcePath = new Evrefen.Controls.GlassButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.cboSourcePathList = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnFinish.Location = new System.Drawing.Point(365, 270);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(108, 23);
            this.btnFinish.TabIndex = 0;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(17, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(108, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lvwAvailableBackupFiles
            // 
            this.lvwAvailableBackupFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwAvailableBackupFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBackupDate});
            this.lvwAvailableBackupFiles.FullRowSelect = true;
            this.lvwAvailableBackupFiles.Location = new System.Drawing.Point(32, 134);
            this.lvwAvailableBackupFiles.Name = "lvwAvailableBackupFiles";
            this.lvwAvailableBackupFiles.Size = new System.Drawing.Size(427, 117);
            this.lvwAvailableBackupFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwAvailableBackupFiles.TabIndex = 135;
            this.lvwAvailableBackupFiles.UseCompatibleStateImageBehavior = false;
            this.lvwAvailableBackupFiles.View = System.Windows.Forms.View.Details;
            this.lvwAvailableBackupFiles.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvwAvailableBackupFiles_ItemMouseHover);
            this.lvwAvailableBackupFiles.SelectedIndexChanged += new System.EventHandler(this.CheckForRaiseEvent);
            this.lvwAvailableBackupFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwAvailableBackupFiles_ColumnClick);
            this.lvwAvailableBackupFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvwAvailableBackupFiles_MouseMove);
            this.lvwAvailableBackupFiles.MouseHover += new System.EventHandler(this.lvwEMails_MouseHover);
            // 
            // colBackupDate
            // 
            this.colBackupDate.Text = "Create date";
            this.colBackupDate.Width = 400;
            // 
            // lblBackup
            // 
            this.lblBackup.AutoSize = true;
            this.lblBackup.ForeColor = System.Drawing.Color.White;
            this.lblBackup.Location = new System.Drawing.Point(29, 118);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new System.Drawing.Size(136, 13);
            this.lblBackup.TabIndex = 134;
            this.lblBackup.Text = "Available Outlook backup\'s";
            // 
            // lblWizardOLKBackupDescription
            // 
            this.lblWizardOLKBackupDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardOLKBackupDescription.ForeColor = System.Drawing.Color.White;
            this.lblWizardOLKBackupDescription.Location = new System.Drawing.Point(20, 45);
            this.lblWizardOLKBackupDescription.Name = "lblWizardOLKBackupDescription";
            this.lblWizardOLKBackupDescription.Size = new System.Drawing.Size(450, 40);
            this.lblWizardOLKBackupDescription.TabIndex = 132;
            this.lblWizardOLKBackupDescription.Text = "What do you do?";
            // 
            // btnSourcePath
            // 
            this.btnSourcePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSourcePath.Image = global::Evrefen.SystemControl.Properties.Resources.folder_16;
            this.btnSourcePath.Location = new System.Drawing.Point(431, 87);
            this.btnSourcePath.Name = "btnSourcePath";
            this.btnSourcePath.Size = new System.Drawing.Size(28, 23);
            this.btnSourcePath.TabIndex = 131;
            this.btnSourcePath.Click += new System.EventHandler(this.btnDestinationPath_Click);
            // 
            // cboSourcePathList
            // 
            this.cboSourcePathList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSourcePathList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboSourcePathList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.cboSourcePathList.FormattingEnabled = true;
            this.cboSourcePathList.Location = new System.Drawing.Point(32, 89);
            this.cboSourcePathList.MaxDropDownItems = 10;
            this.cboSourcePathList.Name = "cboSourcePathList";
            this.cboSourcePathList.Size = new System.Drawing.Size(393, 21);
            this.cboSourcePathList.Sorted = true;
            this.cboSourcePathList.TabIndex = 137;
            this.cboSourcePathList.SelectedIndexChanged += new System.EventHandler(this.cboSourcePathList_SelectedIndexChanged);
            this.cboSourcePathList.TextChanged += new System.EventHandler(this.cboSourcePathList_SelectedIndexChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // FormOutlookRestoreWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 310);
            this.Controls.Add(this.cboSourcePathList);
            this.Controls.Add(this.lvwAvailableBackupFiles);
            this.Controls.Add(this.lblBackup);
            this.Controls.Add(this.lblWizardOLKBackupDescription);
            this.Controls.Add(this.btnSourcePath);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFinish);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(490, 310);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 310);
            this.Name = "FormOutlookRestoreWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Outlook restore wizard";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormOutlookBackupWizard_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
