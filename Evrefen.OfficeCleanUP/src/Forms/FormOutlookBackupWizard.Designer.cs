namespace Evrefen.OfficeCleanUP.Forms
{
  partial class FormOutlookBackupWizard
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      btnFinish = new Evrefen.Controls.GlassButton();
      btnClose = new Evrefen.Controls.GlassButton();
      lvwEMails = new System.Windows.Forms.ListView();
      colEmailAccount = new System.Windows.Forms.ColumnHeader();
      colEmailName = new System.Windows.Forms.ColumnHeader();
      colEmailAddress = new System.Windows.Forms.ColumnHeader();
      lblBackup = new System.Windows.Forms.Label();
      lblWizardOLKBackupDescription = new System.Windows.Forms.Label();
      btnDestinationPath = new Evrefen.Controls.GlassButton();
      cboDestinationPathList = new System.Windows.Forms.ComboBox();
      toolTip1 = new System.Windows.Forms.ToolTip(components);
      SuspendLayout();
      // 
      // btnFinish
      // 
      btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnFinish.AnimateGlow = true;
      btnFinish.Location = new System.Drawing.Point(365, 270);
      btnFinish.Name = "btnFinish";
      btnFinish.Size = new System.Drawing.Size(108, 23);
      btnFinish.TabIndex = 0;
      btnFinish.Text = "Finish";
      btnFinish.Click += new System.EventHandler(btnFinish_Click);
      // 
      // btnClose
      // 
      btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      btnClose.AnimateGlow = true;
      btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      btnClose.Location = new System.Drawing.Point(17, 270);
      btnClose.Name = "btnClose";
      btnClose.Size = new System.Drawing.Size(108, 23);
      btnClose.TabIndex = 1;
      btnClose.Text = "Close";
      btnClose.Click += new System.EventHandler(btnClose_Click);
      // 
      // lvwEMails
      // 
      lvwEMails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      lvwEMails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colEmailAccount, colEmailName, colEmailAddress });
      lvwEMails.FullRowSelect = true;
      lvwEMails.HideSelection = false;
      lvwEMails.Location = new System.Drawing.Point(32, 134);
      lvwEMails.Name = "lvwEMails";
      lvwEMails.Size = new System.Drawing.Size(427, 117);
      lvwEMails.Sorting = System.Windows.Forms.SortOrder.Ascending;
      lvwEMails.TabIndex = 135;
      lvwEMails.UseCompatibleStateImageBehavior = false;
      lvwEMails.View = System.Windows.Forms.View.Details;
      lvwEMails.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(lvwEMails_ItemMouseHover);
      lvwEMails.SelectedIndexChanged += new System.EventHandler(CheckForRaiseEvent);
      lvwEMails.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(lvwEMails_ColumnClick);
      lvwEMails.MouseMove += new System.Windows.Forms.MouseEventHandler(lvwEMail_MouseMove);
      lvwEMails.MouseHover += new System.EventHandler(lvwEMails_MouseHover);
      // 
      // colEmailAccount
      // 
      colEmailAccount.Text = "Account";
      colEmailAccount.Width = 100;
      // 
      // colEmailName
      // 
      colEmailName.Text = "Name";
      colEmailName.Width = 100;
      // 
      // colEmailAddress
      // 
      colEmailAddress.Text = "E-Mail-Adresse";
      colEmailAddress.Width = 200;
      // 
      // lblBackup
      // 
      lblBackup.AutoSize = true;
      lblBackup.ForeColor = System.Drawing.Color.White;
      lblBackup.Location = new System.Drawing.Point(29, 118);
      lblBackup.Name = "lblBackup";
      lblBackup.Size = new System.Drawing.Size(180, 13);
      lblBackup.TabIndex = 134;
      lblBackup.Text = "Available Outlook profiles for backup";
      // 
      // lblWizardOLKBackupDescription
      // 
      lblWizardOLKBackupDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      lblWizardOLKBackupDescription.ForeColor = System.Drawing.Color.White;
      lblWizardOLKBackupDescription.Location = new System.Drawing.Point(20, 45);
      lblWizardOLKBackupDescription.Name = "lblWizardOLKBackupDescription";
      lblWizardOLKBackupDescription.Size = new System.Drawing.Size(450, 40);
      lblWizardOLKBackupDescription.TabIndex = 132;
      lblWizardOLKBackupDescription.Text = "What do you do?";
      // 
      // btnDestinationPath
      // 
      btnDestinationPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      btnDestinationPath.AnimateGlow = true;
      btnDestinationPath.Image = Evrefen.OfficeCleanUP.Properties.Resources.folder_16;
      btnDestinationPath.Location = new System.Drawing.Point(431, 87);
      btnDestinationPath.Name = "btnDestinationPath";
      btnDestinationPath.Size = new System.Drawing.Size(28, 23);
      btnDestinationPath.TabIndex = 131;
      btnDestinationPath.Click += new System.EventHandler(btnDestinationPath_Click);
      // 
      // cboDestinationPathList
      // 
      cboDestinationPathList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      cboDestinationPathList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      cboDestinationPathList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
      cboDestinationPathList.FormattingEnabled = true;
      cboDestinationPathList.Location = new System.Drawing.Point(32, 89);
      cboDestinationPathList.MaxDropDownItems = 10;
      cboDestinationPathList.Name = "cboDestinationPathList";
      cboDestinationPathList.Size = new System.Drawing.Size(393, 21);
      cboDestinationPathList.Sorted = true;
      cboDestinationPathList.TabIndex = 137;
      cboDestinationPathList.SelectedIndexChanged += new System.EventHandler(CheckForRaiseEvent);
      cboDestinationPathList.TextChanged += new System.EventHandler(CheckForRaiseEvent);
      // 
      // toolTip1
      // 
      toolTip1.BackColor = System.Drawing.Color.AliceBlue;
      toolTip1.IsBalloon = true;
      // 
      // FormOutlookBackupWizard
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(490, 310);
      Controls.Add(cboDestinationPathList);
      Controls.Add(lvwEMails);
      Controls.Add(lblBackup);
      Controls.Add(lblWizardOLKBackupDescription);
      Controls.Add(btnDestinationPath);
      Controls.Add(btnClose);
      Controls.Add(btnFinish);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormOutlookBackupWizard";
      ShowIcon = false;
      ShowInTaskbar = false;
      Text = "Outlook backup wizard";
      TopMost = true;
      Load += new System.EventHandler(FormOutlookBackupWizard_Load);
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    private Evrefen.Controls.GlassButton btnFinish;
    private Evrefen.Controls.GlassButton btnClose;
    private System.Windows.Forms.ListView lvwEMails;
    private System.Windows.Forms.ColumnHeader colEmailAccount;
    private System.Windows.Forms.ColumnHeader colEmailName;
    private System.Windows.Forms.ColumnHeader colEmailAddress;
    private System.Windows.Forms.Label lblBackup;
    private System.Windows.Forms.Label lblWizardOLKBackupDescription;
    private Evrefen.Controls.GlassButton btnDestinationPath;
    private System.Windows.Forms.ComboBox cboDestinationPathList;
    private System.Windows.Forms.ToolTip toolTip1;
  }
}
