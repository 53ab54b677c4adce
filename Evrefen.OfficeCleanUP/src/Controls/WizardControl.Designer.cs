using Evrefen.Controls;
using Evrefen.OfficeCleanUP.Properties;

namespace Evrefen.OfficeCleanUP.Controls
{
  partial class WizardControl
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
      this.tmrStart = new System.Windows.Forms.Timer(this.components);
      this.borderPanel1 = new Evrefen.Controls.BorderPanel();
      this.pnlAction = new Evrefen.Controls.BorderPanel();
      this.btnStartWizard = new Evrefen.Controls.GlassButton();
      this.lblStatus = new System.Windows.Forms.Label();
      this.cptAction = new Evrefen.Controls.Caption();
      this.cptRepairWizard = new Evrefen.Controls.Caption();
      this.tmrLoading = new System.Windows.Forms.Timer(this.components);
      this.ckbRepairWithInstallerInclUser = new System.Windows.Forms.CheckBox();
      this.picRepair = new System.Windows.Forms.PictureBox();
      this.pgbRepairProgress = new System.Windows.Forms.ProgressBar();
      this.divider1 = new Evrefen.Controls.Divider();
      this.lblWizardDescription = new System.Windows.Forms.Label();
      this.ckbAllInstalledOfficeApplications = new System.Windows.Forms.CheckBox();
      this.ckbOneNote = new System.Windows.Forms.CheckBox();
      this.ckbInfopath = new System.Windows.Forms.CheckBox();
      this.ckbVisio = new System.Windows.Forms.CheckBox();
      this.ckbFrontpage = new System.Windows.Forms.CheckBox();
      this.rdoQuickRepair = new System.Windows.Forms.RadioButton();
      this.ckbOutlook = new System.Windows.Forms.CheckBox();
      this.ckbExcel = new System.Windows.Forms.CheckBox();
      this.ckbAccess = new System.Windows.Forms.CheckBox();
      this.ckbOfficeCommon = new System.Windows.Forms.CheckBox();
      this.ckbPowerpoint = new System.Windows.Forms.CheckBox();
      this.ckbWord = new System.Windows.Forms.CheckBox();
      this.ckbPublisher = new System.Windows.Forms.CheckBox();
      this.rdoUseInstaller = new System.Windows.Forms.RadioButton();
      this.ckbProject = new System.Windows.Forms.CheckBox();
      this.borderPanel1.SuspendLayout();
      this.pnlAction.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picRepair)).BeginInit();
      this.SuspendLayout();
      // 
      // borderPanel1
      // 
      this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
      this.borderPanel1.BottomBorderSize = 1;
      this.borderPanel1.Controls.Add(this.ckbRepairWithInstallerInclUser);
      this.borderPanel1.Controls.Add(this.picRepair);
      this.borderPanel1.Controls.Add(this.pgbRepairProgress);
      this.borderPanel1.Controls.Add(this.divider1);
      this.borderPanel1.Controls.Add(this.lblWizardDescription);
      this.borderPanel1.Controls.Add(this.ckbAllInstalledOfficeApplications);
      this.borderPanel1.Controls.Add(this.ckbOneNote);
      this.borderPanel1.Controls.Add(this.ckbInfopath);
      this.borderPanel1.Controls.Add(this.ckbVisio);
      this.borderPanel1.Controls.Add(this.ckbFrontpage);
      this.borderPanel1.Controls.Add(this.rdoQuickRepair);
      this.borderPanel1.Controls.Add(this.ckbOutlook);
      this.borderPanel1.Controls.Add(this.ckbExcel);
      this.borderPanel1.Controls.Add(this.ckbAccess);
      this.borderPanel1.Controls.Add(this.ckbOfficeCommon);
      this.borderPanel1.Controls.Add(this.ckbPowerpoint);
      this.borderPanel1.Controls.Add(this.ckbWord);
      this.borderPanel1.Controls.Add(this.ckbPublisher);
      this.borderPanel1.Controls.Add(this.rdoUseInstaller);
      this.borderPanel1.Controls.Add(this.ckbProject);
      this.borderPanel1.LeftBorderSize = 1;
      this.borderPanel1.Location = new System.Drawing.Point(4, 28);
      this.borderPanel1.Name = "borderPanel1";
      this.borderPanel1.RightBorderSize = 1;
      this.borderPanel1.Size = new System.Drawing.Size(708, 323);
      this.borderPanel1.TabIndex = 60;
      this.borderPanel1.TopBorderSize = 1;
      // 
      // pnlAction
      // 
      this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
      this.pnlAction.BottomBorderSize = 1;
      this.pnlAction.Controls.Add(this.btnStartWizard);
      this.pnlAction.Controls.Add(this.lblStatus);
      this.pnlAction.LeftBorderSize = 1;
      this.pnlAction.Location = new System.Drawing.Point(4, 379);
      this.pnlAction.Name = "pnlAction";
      this.pnlAction.RightBorderSize = 1;
      this.pnlAction.Size = new System.Drawing.Size(708, 88);
      this.pnlAction.TabIndex = 58;
      this.pnlAction.TopBorderSize = 1;
      // 
      // btnStartWizard
      // 
      this.btnStartWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.btnStartWizard.AnimateGlow = true;
      this.btnStartWizard.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnStartWizard.Enabled = false;
      this.btnStartWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnStartWizard.Location = new System.Drawing.Point(11, 21);
      this.btnStartWizard.Name = "btnStartWizard";
      this.btnStartWizard.Size = new System.Drawing.Size(684, 55);
      this.btnStartWizard.TabIndex = 55;
      this.btnStartWizard.Tag = "";
      this.btnStartWizard.Text = "» Start Wizard »";
      this.btnStartWizard.UseCompatibleTextRendering = true;
      this.btnStartWizard.Click += new System.EventHandler(this.btnStartWizard_Click);
      // 
      // lblStatus
      // 
      this.lblStatus.AutoEllipsis = true;
      this.lblStatus.Location = new System.Drawing.Point(8, 3);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(687, 16);
      this.lblStatus.TabIndex = 56;
      this.lblStatus.Text = "Wizard not started!";
      // 
      // cptAction
      // 
      this.cptAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.cptAction.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Header1;
      this.cptAction.Location = new System.Drawing.Point(4, 356);
      this.cptAction.Name = "cptAction";
      this.cptAction.Size = new System.Drawing.Size(708, 22);
      this.cptAction.TabIndex = 57;
      this.cptAction.Text = "Actions";
      // 
      // cptRepairWizard
      // 
      this.cptRepairWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cptRepairWizard.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.cptRepairWizard.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Header1;
      this.cptRepairWizard.Location = new System.Drawing.Point(4, 5);
      this.cptRepairWizard.Name = "cptRepairWizard";
      this.cptRepairWizard.Size = new System.Drawing.Size(708, 22);
      this.cptRepairWizard.TabIndex = 6;
      this.cptRepairWizard.Text = "Office Assistants";
      // 
      // tmrLoading
      // 
      this.tmrLoading.Enabled = true;
      this.tmrLoading.Tick += new System.EventHandler(this.tmrLoading_Tick);
      // 
      // ckbRepairWithInstallerInclUser
      // 
      this.ckbRepairWithInstallerInclUser.AutoSize = true;
      this.ckbRepairWithInstallerInclUser.Enabled = false;
      this.ckbRepairWithInstallerInclUser.Location = new System.Drawing.Point(265, 242);
      this.ckbRepairWithInstallerInclUser.Name = "ckbRepairWithInstallerInclUser";
      this.ckbRepairWithInstallerInclUser.Size = new System.Drawing.Size(128, 17);
      this.ckbRepairWithInstallerInclUser.TabIndex = 128;
      this.ckbRepairWithInstallerInclUser.Text = "Remove user settings";
      this.ckbRepairWithInstallerInclUser.UseVisualStyleBackColor = true;
      // 
      // picRepair
      // 
      this.picRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.picRepair.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.WizardBackground;
      this.picRepair.Location = new System.Drawing.Point(426, 76);
      this.picRepair.Name = "picRepair";
      this.picRepair.Size = new System.Drawing.Size(273, 222);
      this.picRepair.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.picRepair.TabIndex = 111;
      this.picRepair.TabStop = false;
      // 
      // pgbRepairProgress
      // 
      this.pgbRepairProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pgbRepairProgress.Location = new System.Drawing.Point(11, 304);
      this.pgbRepairProgress.Name = "pgbRepairProgress";
      this.pgbRepairProgress.Size = new System.Drawing.Size(684, 16);
      this.pgbRepairProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.pgbRepairProgress.TabIndex = 129;
      this.pgbRepairProgress.Visible = false;
      // 
      // divider1
      // 
      this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
      this.divider1.Location = new System.Drawing.Point(12, 203);
      this.divider1.Name = "divider1";
      this.divider1.PointColor = System.Drawing.Color.DarkGray;
      this.divider1.PointSize = new System.Drawing.Size(3, 3);
      this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
      this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
      this.divider1.Size = new System.Drawing.Size(408, 10);
      this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
      this.divider1.TabIndex = 110;
      // 
      // lblWizardDescription
      // 
      this.lblWizardDescription.BackColor = System.Drawing.Color.Transparent;
      this.lblWizardDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWizardDescription.Location = new System.Drawing.Point(9, 6);
      this.lblWizardDescription.Name = "lblWizardDescription";
      this.lblWizardDescription.Size = new System.Drawing.Size(684, 35);
      this.lblWizardDescription.TabIndex = 112;
      this.lblWizardDescription.Text = "Welcome to the Office repair Wizard. Please choose the Office products, which do" +
    " you will repair. Start with one click on the \"Start Wizard\".";
      // 
      // ckbAllInstalledOfficeApplications
      // 
      this.ckbAllInstalledOfficeApplications.AutoSize = true;
      this.ckbAllInstalledOfficeApplications.Location = new System.Drawing.Point(12, 44);
      this.ckbAllInstalledOfficeApplications.Name = "ckbAllInstalledOfficeApplications";
      this.ckbAllInstalledOfficeApplications.Size = new System.Drawing.Size(214, 17);
      this.ckbAllInstalledOfficeApplications.TabIndex = 113;
      this.ckbAllInstalledOfficeApplications.Text = "All installed Microsoft Office applications";
      this.ckbAllInstalledOfficeApplications.UseVisualStyleBackColor = true;
      this.ckbAllInstalledOfficeApplications.CheckedChanged += new System.EventHandler(this.ckbAllInstalledOfficeApplications_CheckedChanged);
      // 
      // ckbOneNote
      // 
      this.ckbOneNote.AutoSize = true;
      this.ckbOneNote.Location = new System.Drawing.Point(31, 182);
      this.ckbOneNote.Name = "ckbOneNote";
      this.ckbOneNote.Size = new System.Drawing.Size(115, 17);
      this.ckbOneNote.TabIndex = 119;
      this.ckbOneNote.Text = "Microsoft OneNote";
      this.ckbOneNote.UseVisualStyleBackColor = true;
      this.ckbOneNote.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbInfopath
      // 
      this.ckbInfopath.AutoSize = true;
      this.ckbInfopath.Location = new System.Drawing.Point(31, 159);
      this.ckbInfopath.Name = "ckbInfopath";
      this.ckbInfopath.Size = new System.Drawing.Size(111, 17);
      this.ckbInfopath.TabIndex = 118;
      this.ckbInfopath.Text = "Microsoft Infopath";
      this.ckbInfopath.UseVisualStyleBackColor = true;
      this.ckbInfopath.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbVisio
      // 
      this.ckbVisio.AutoSize = true;
      this.ckbVisio.Location = new System.Drawing.Point(247, 182);
      this.ckbVisio.Name = "ckbVisio";
      this.ckbVisio.Size = new System.Drawing.Size(94, 17);
      this.ckbVisio.TabIndex = 125;
      this.ckbVisio.Text = "Microsoft Visio";
      this.ckbVisio.UseVisualStyleBackColor = true;
      this.ckbVisio.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbFrontpage
      // 
      this.ckbFrontpage.AutoSize = true;
      this.ckbFrontpage.Location = new System.Drawing.Point(31, 136);
      this.ckbFrontpage.Name = "ckbFrontpage";
      this.ckbFrontpage.Size = new System.Drawing.Size(120, 17);
      this.ckbFrontpage.TabIndex = 117;
      this.ckbFrontpage.Text = "Microsoft Frontpage";
      this.ckbFrontpage.UseVisualStyleBackColor = true;
      this.ckbFrontpage.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // rdoQuickRepair
      // 
      this.rdoQuickRepair.AutoSize = true;
      this.rdoQuickRepair.Checked = true;
      this.rdoQuickRepair.Location = new System.Drawing.Point(31, 215);
      this.rdoQuickRepair.Name = "rdoQuickRepair";
      this.rdoQuickRepair.Size = new System.Drawing.Size(82, 17);
      this.rdoQuickRepair.TabIndex = 126;
      this.rdoQuickRepair.TabStop = true;
      this.rdoQuickRepair.Text = "Quick repair";
      this.rdoQuickRepair.UseVisualStyleBackColor = true;
      // 
      // ckbOutlook
      // 
      this.ckbOutlook.AutoSize = true;
      this.ckbOutlook.Location = new System.Drawing.Point(247, 67);
      this.ckbOutlook.Name = "ckbOutlook";
      this.ckbOutlook.Size = new System.Drawing.Size(109, 17);
      this.ckbOutlook.TabIndex = 120;
      this.ckbOutlook.Text = "Microsoft Outlook";
      this.ckbOutlook.UseVisualStyleBackColor = true;
      this.ckbOutlook.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbExcel
      // 
      this.ckbExcel.AutoSize = true;
      this.ckbExcel.Location = new System.Drawing.Point(31, 113);
      this.ckbExcel.Name = "ckbExcel";
      this.ckbExcel.Size = new System.Drawing.Size(98, 17);
      this.ckbExcel.TabIndex = 116;
      this.ckbExcel.Text = "Microsoft Excel";
      this.ckbExcel.UseVisualStyleBackColor = true;
      this.ckbExcel.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbAccess
      // 
      this.ckbAccess.AutoSize = true;
      this.ckbAccess.Location = new System.Drawing.Point(31, 90);
      this.ckbAccess.Name = "ckbAccess";
      this.ckbAccess.Size = new System.Drawing.Size(107, 17);
      this.ckbAccess.TabIndex = 115;
      this.ckbAccess.Text = "Microsoft Access";
      this.ckbAccess.UseVisualStyleBackColor = true;
      this.ckbAccess.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbOfficeCommon
      // 
      this.ckbOfficeCommon.AutoSize = true;
      this.ckbOfficeCommon.Location = new System.Drawing.Point(31, 67);
      this.ckbOfficeCommon.Name = "ckbOfficeCommon";
      this.ckbOfficeCommon.Size = new System.Drawing.Size(100, 17);
      this.ckbOfficeCommon.TabIndex = 114;
      this.ckbOfficeCommon.Text = "Microsoft Office";
      this.ckbOfficeCommon.UseVisualStyleBackColor = true;
      this.ckbOfficeCommon.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbPowerpoint
      // 
      this.ckbPowerpoint.AutoSize = true;
      this.ckbPowerpoint.Location = new System.Drawing.Point(247, 90);
      this.ckbPowerpoint.Name = "ckbPowerpoint";
      this.ckbPowerpoint.Size = new System.Drawing.Size(125, 17);
      this.ckbPowerpoint.TabIndex = 121;
      this.ckbPowerpoint.Text = "Microsoft Powerpoint";
      this.ckbPowerpoint.UseVisualStyleBackColor = true;
      this.ckbPowerpoint.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbWord
      // 
      this.ckbWord.AutoSize = true;
      this.ckbWord.Location = new System.Drawing.Point(247, 159);
      this.ckbWord.Name = "ckbWord";
      this.ckbWord.Size = new System.Drawing.Size(98, 17);
      this.ckbWord.TabIndex = 124;
      this.ckbWord.Text = "Microsoft Word";
      this.ckbWord.UseVisualStyleBackColor = true;
      this.ckbWord.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // ckbPublisher
      // 
      this.ckbPublisher.AutoSize = true;
      this.ckbPublisher.Location = new System.Drawing.Point(247, 136);
      this.ckbPublisher.Name = "ckbPublisher";
      this.ckbPublisher.Size = new System.Drawing.Size(115, 17);
      this.ckbPublisher.TabIndex = 123;
      this.ckbPublisher.Text = "Microsoft Publisher";
      this.ckbPublisher.UseVisualStyleBackColor = true;
      this.ckbPublisher.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // rdoUseInstaller
      // 
      this.rdoUseInstaller.AutoSize = true;
      this.rdoUseInstaller.Location = new System.Drawing.Point(247, 219);
      this.rdoUseInstaller.Name = "rdoUseInstaller";
      this.rdoUseInstaller.Size = new System.Drawing.Size(130, 17);
      this.rdoUseInstaller.TabIndex = 127;
      this.rdoUseInstaller.Text = "Use Repair installation";
      this.rdoUseInstaller.UseVisualStyleBackColor = true;
      this.rdoUseInstaller.CheckedChanged += new System.EventHandler(this.rdoUseInstaller_CheckedChanged);
      // 
      // ckbProject
      // 
      this.ckbProject.AutoSize = true;
      this.ckbProject.Location = new System.Drawing.Point(247, 113);
      this.ckbProject.Name = "ckbProject";
      this.ckbProject.Size = new System.Drawing.Size(105, 17);
      this.ckbProject.TabIndex = 122;
      this.ckbProject.Text = "Microsoft Project";
      this.ckbProject.UseVisualStyleBackColor = true;
      this.ckbProject.CheckedChanged += new System.EventHandler(this.CheckboxChecked_Changed);
      // 
      // WizardControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.borderPanel1);
      this.Controls.Add(this.pnlAction);
      this.Controls.Add(this.cptAction);
      this.Controls.Add(this.cptRepairWizard);
      this.Name = "WizardControl";
      this.Size = new System.Drawing.Size(718, 472);
      this.Load += new System.EventHandler(this.WizardControl_Load);
      this.borderPanel1.ResumeLayout(false);
      this.borderPanel1.PerformLayout();
      this.pnlAction.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.picRepair)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private Caption cptRepairWizard;
    private BorderPanel pnlAction;
    private GlassButton btnStartWizard;
    private Caption cptAction;
    private System.Windows.Forms.Timer tmrStart;
    private BorderPanel borderPanel1;
    private System.Windows.Forms.Label lblStatus;
    private System.Windows.Forms.Timer tmrLoading;
    private System.Windows.Forms.CheckBox ckbRepairWithInstallerInclUser;
    private System.Windows.Forms.PictureBox picRepair;
    private System.Windows.Forms.ProgressBar pgbRepairProgress;
    private Divider divider1;
    private System.Windows.Forms.Label lblWizardDescription;
    private System.Windows.Forms.CheckBox ckbAllInstalledOfficeApplications;
    private System.Windows.Forms.CheckBox ckbOneNote;
    private System.Windows.Forms.CheckBox ckbInfopath;
    private System.Windows.Forms.CheckBox ckbVisio;
    private System.Windows.Forms.CheckBox ckbFrontpage;
    private System.Windows.Forms.RadioButton rdoQuickRepair;
    private System.Windows.Forms.CheckBox ckbOutlook;
    private System.Windows.Forms.CheckBox ckbExcel;
    private System.Windows.Forms.CheckBox ckbAccess;
    private System.Windows.Forms.CheckBox ckbOfficeCommon;
    private System.Windows.Forms.CheckBox ckbPowerpoint;
    private System.Windows.Forms.CheckBox ckbWord;
    private System.Windows.Forms.CheckBox ckbPublisher;
    private System.Windows.Forms.RadioButton rdoUseInstaller;
    private System.Windows.Forms.CheckBox ckbProject;
  }
}
