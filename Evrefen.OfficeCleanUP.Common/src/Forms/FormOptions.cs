/*
 * Dialog that loads program options from the settings section named at construction, and update
 * options from the "Update" section of UpdateSettings, into check boxes, combos and text boxes,
 * then writes them back. Load runs ReadOptions, then SetCultureText for the visible texts, then
 * disables Apply. Most control changes route to txtChanged and enable Apply. OK and Apply both
 * call SaveOptions, and OK closes the form only when it returns true. The status bar box differs:
 * it writes its value at once and raises OnChangeStatusBar. Read and save failures are logged, not
 * rethrown.
 */
namespace Evrefen.OfficeCleanUP.Common.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    using Evrefen.Controls;
	using Evrefen.Common;
	using Evrefen.Common.GetLicense;
    using Evrefen.Common.Logging;
	using Evrefen.Common.Settings;
	using Evrefen.Update.Settings;
	using Evrefen.OfficeCleanUP.Common;


	/// <summary>
	/// This tells LicenseManager.Validate in the constructor which provider checks this form.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class FormOptions : System.Windows.Forms.Form
	{
        #region Private Fields
        //Logger
        private Log _logger;
        /// <summary>
        /// Holds the object returned by LicenseManager.Validate in the constructor.
        /// </summary>
        private EvrefenLicense _license;

        //publics
        public event EventHandler OnChangeStatusBar;        //enabled, disabled statusbar in mainform

        //privates
        private string _xmlsection;

        #endregion

        #region Controls
        private System.Windows.Forms.TabPage tabPageStandard;
        private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
        private VerlaufPanel verlaufPanel1;
        private RotationLabel rotationLabel1;
        private System.Windows.Forms.Button btnSaveOptions;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox ckbStatusBar;
        private System.Windows.Forms.CheckBox ckbWindowsSettings;
        private System.Windows.Forms.TabPage tabPageUpdate;
        private System.Windows.Forms.CheckBox ckbAutoInstall;
        private System.Windows.Forms.CheckBox ckbAutoDownload;
        private System.Windows.Forms.CheckBox ckbUpdateSilent;
        private System.Windows.Forms.TabControl tabMainOptions;
        private System.Windows.Forms.CheckBox ckbDeleteRegFileAfterReDo;
        private System.Windows.Forms.CheckBox ckbDeleteRegFileAfterDays;
        private System.Windows.Forms.Label lblDeleteRegFileAfterDays1;
        private System.Windows.Forms.ComboBox cboDeleteRegFileAfterDays;
        private Label lblDeleteRegFileAfterDays2;
        private ToolTip toolTip1;
        private CheckBox ckbDeleteToRecycleBin;
        private HelpProvider helpProvider1;
        private Label lblRegistertTimeout;
        private TextBox txtRegisterTimeout;
        private CheckBox ckbCheck4Updates;
        private TextBox txtCheck4UpdatesAfterDays;
        private Label lblCheck4UpdatesAfterDays;
        private CheckBox ckbCheck4UpdatesAfterStart;
        private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
        private Label lblLanguage;
        private ComboBox cboLanguage;
        private CheckBox ckbBackupBeforeDelete;
        private TextBox txtCheck4UpdatesAfterStartSec;
        private Label lblCheck4UpdatesAfterStartSec;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// xmlSection names the settings section used for every program option in this dialog. The
        /// update options use UpdateSettings instead.
        /// </summary>
        public FormOptions(string xmlSection)
		{
			// Every exception in this block is swallowed. If validation throws, the logger, the
			// section name and all controls stay null, because InitializeComponent is never
			// reached and the Load handler is never wired.
			try
			{
                _license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);

                _logger = LogManager.GetLogger(typeof(FormOptions));
                _xmlsection = xmlSection;
                InitializeComponent();
            }
			catch
			{
			}
		}

        #region Disposer

        /// <summary>
        /// When disposing is true, the components container is released along with what was
        /// registered with it: the tooltip, focus provider and balloon tip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call. On the finalizer path,
            // components is left to its own finalization.
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Baum Form Generated Code 
        /// <summary>
        /// Each control gets its initial value before its change handler is attached, so building
        /// the form does not enable Apply. These designer values stay in place for any setting that
        /// ReadOptions does not reach.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormOptions));
			this.tabMainOptions = new System.Windows.Forms.TabControl();
			this.tabPageStandard = new System.Windows.Forms.TabPage();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.ckbDeleteToRecycleBin = new System.Windows.Forms.CheckBox();
			this.lblDeleteRegFileAfterDays2 = new System.Windows.Forms.Label();
			this.cboDeleteRegFileAfterDays = new System.Windows.Forms.ComboBox();
			this.lblDeleteRegFileAfterDays1 = new System.Windows.Forms.Label();
			this.ckbDeleteRegFileAfterDays = new System.Windows.Forms.CheckBox();
			this.ckbDeleteRegFileAfterReDo = new System.Windows.Forms.CheckBox();
			this.ckbBackupBeforeDelete = new System.Windows.Forms.CheckBox();
			this.ckbStatusBar = new System.Windows.Forms.CheckBox();
			this.ckbWindowsSettings = new System.Windows.Forms.CheckBox();
			this.tabPageUpdate = new System.Windows.Forms.TabPage();
			this.lblCheck4UpdatesAfterStartSec = new System.Windows.Forms.Label();
			this.txtCheck4UpdatesAfterStartSec = new System.Windows.Forms.TextBox();
			this.lblCheck4UpdatesAfterDays = new System.Windows.Forms.Label();
			this.ckbCheck4UpdatesAfterStart = new System.Windows.Forms.CheckBox();
			this.txtCheck4UpdatesAfterDays = new System.Windows.Forms.TextBox();
			this.ckbCheck4Updates = new System.Windows.Forms.CheckBox();
			this.ckbUpdateSilent = new System.Windows.Forms.CheckBox();
			this.ckbAutoDownload = new System.Windows.Forms.CheckBox();
			this.ckbAutoInstall = new System.Windows.Forms.CheckBox();
			this.xpFocusProvider1 = new SteepValley.Windows.Forms.XPFocusProvider(this.components);
			this.btnSaveOptions = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.txtRegisterTimeout = new System.Windows.Forms.TextBox();
			this.verlaufPanel1 = new Evrefen.Controls.VerlaufPanel();
			this.rotationLabel1 = new Evrefen.Controls.RotationLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.lblRegistertTimeout = new System.Windows.Forms.Label();
			this.xpBalloonTip1 = new SteepValley.Windows.Forms.XPBalloonTip(this.components);
			this.tabMainOptions.SuspendLayout();
			this.tabPageStandard.SuspendLayout();
			this.tabPageUpdate.SuspendLayout();
			this.verlaufPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMainOptions
			// 
			this.tabMainOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabMainOptions.Controls.Add(this.tabPageStandard);
			this.tabMainOptions.Controls.Add(this.tabPageUpdate);
			this.tabMainOptions.Location = new System.Drawing.Point(72, 16);
			this.tabMainOptions.Name = "tabMainOptions";
			this.tabMainOptions.SelectedIndex = 0;
			this.tabMainOptions.Size = new System.Drawing.Size(354, 226);
			this.tabMainOptions.TabIndex = 54;
			// 
			// tabPageStandard
			// 
			this.tabPageStandard.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabPageStandard.Controls.Add(this.lblLanguage);
			this.tabPageStandard.Controls.Add(this.cboLanguage);
			this.tabPageStandard.Controls.Add(this.ckbDeleteToRecycleBin);
			this.tabPageStandard.Controls.Add(this.lblDeleteRegFileAfterDays2);
			this.tabPageStandard.Controls.Add(this.cboDeleteRegFileAfterDays);
			this.tabPageStandard.Controls.Add(this.lblDeleteRegFileAfterDays1);
			this.tabPageStandard.Controls.Add(this.ckbDeleteRegFileAfterDays);
			this.tabPageStandard.Controls.Add(this.ckbDeleteRegFileAfterReDo);
			this.tabPageStandard.Controls.Add(this.ckbBackupBeforeDelete);
			this.tabPageStandard.Controls.Add(this.ckbStatusBar);
			this.tabPageStandard.Controls.Add(this.ckbWindowsSettings);
			this.tabPageStandard.Location = new System.Drawing.Point(4, 22);
			this.tabPageStandard.Name = "tabPageStandard";
			this.tabPageStandard.Size = new System.Drawing.Size(346, 200);
			this.tabPageStandard.TabIndex = 0;
			this.tabPageStandard.Text = "Allgemein";
			this.tabPageStandard.ToolTipText = "Standardeinstellungen";
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(128, 174);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(88, 16);
			this.lblLanguage.TabIndex = 26;
			this.lblLanguage.Text = "Lang";
			// 
			// cboLanguage
			// 
			this.cboLanguage.Items.AddRange(new object[] {
            "English",
            "Deutsch"});
			this.cboLanguage.Location = new System.Drawing.Point(16, 170);
			this.xpFocusProvider1.SetMargin(this.cboLanguage, 0);
			this.cboLanguage.Name = "cboLanguage";
			this.xpFocusProvider1.SetShowFocus(this.cboLanguage, true);
			this.cboLanguage.Size = new System.Drawing.Size(112, 21);
			this.cboLanguage.TabIndex = 25;
			this.cboLanguage.Text = "Deutsch";
			this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
			// 
			// ckbDeleteToRecycleBin
			// 
			this.ckbDeleteToRecycleBin.Checked = true;
			this.ckbDeleteToRecycleBin.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbDeleteToRecycleBin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbDeleteToRecycleBin.Location = new System.Drawing.Point(16, 100);
			this.xpFocusProvider1.SetMargin(this.ckbDeleteToRecycleBin, 0);
			this.ckbDeleteToRecycleBin.Name = "ckbDeleteToRecycleBin";
			this.xpFocusProvider1.SetShowFocus(this.ckbDeleteToRecycleBin, true);
			this.helpProvider1.SetShowHelp(this.ckbDeleteToRecycleBin, true);
			this.ckbDeleteToRecycleBin.Size = new System.Drawing.Size(200, 16);
			this.ckbDeleteToRecycleBin.TabIndex = 22;
			this.ckbDeleteToRecycleBin.Text = "Recylebin";
			this.ckbDeleteToRecycleBin.Click += new System.EventHandler(this.ckbDeleteToRecycleBin_Click);
			// 
			// lblDeleteRegFileAfterDays2
			// 
			this.lblDeleteRegFileAfterDays2.AutoSize = true;
			this.lblDeleteRegFileAfterDays2.Enabled = false;
			this.lblDeleteRegFileAfterDays2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDeleteRegFileAfterDays2.Location = new System.Drawing.Point(132, 148);
			this.lblDeleteRegFileAfterDays2.Name = "lblDeleteRegFileAfterDays2";
			this.lblDeleteRegFileAfterDays2.Size = new System.Drawing.Size(78, 16);
			this.lblDeleteRegFileAfterDays2.TabIndex = 21;
			this.lblDeleteRegFileAfterDays2.Text = "Tagen löschen";
			// 
			// cboDeleteRegFileAfterDays
			// 
			this.cboDeleteRegFileAfterDays.Enabled = false;
			this.cboDeleteRegFileAfterDays.Items.AddRange(new object[] {
            "10",
            "20",
            "30",
            "50",
            "100"});
			this.cboDeleteRegFileAfterDays.Location = new System.Drawing.Point(80, 144);
			this.xpFocusProvider1.SetMargin(this.cboDeleteRegFileAfterDays, 0);
			this.cboDeleteRegFileAfterDays.MaxLength = 3;
			this.cboDeleteRegFileAfterDays.Name = "cboDeleteRegFileAfterDays";
			this.xpFocusProvider1.SetShowFocus(this.cboDeleteRegFileAfterDays, true);
			this.helpProvider1.SetShowHelp(this.cboDeleteRegFileAfterDays, true);
			this.cboDeleteRegFileAfterDays.Size = new System.Drawing.Size(48, 21);
			this.cboDeleteRegFileAfterDays.TabIndex = 20;
			this.cboDeleteRegFileAfterDays.Text = "30";
			this.cboDeleteRegFileAfterDays.TextChanged += new System.EventHandler(this.txtChanged);
			// 
			// lblDeleteRegFileAfterDays1
			// 
			this.lblDeleteRegFileAfterDays1.AutoSize = true;
			this.lblDeleteRegFileAfterDays1.Enabled = false;
			this.lblDeleteRegFileAfterDays1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDeleteRegFileAfterDays1.Location = new System.Drawing.Point(16, 148);
			this.lblDeleteRegFileAfterDays1.Name = "lblDeleteRegFileAfterDays1";
			this.lblDeleteRegFileAfterDays1.Size = new System.Drawing.Size(58, 16);
			this.lblDeleteRegFileAfterDays1.TabIndex = 19;
			this.lblDeleteRegFileAfterDays1.Text = "Datei nach";
			// 
			// ckbDeleteRegFileAfterDays
			// 
			this.ckbDeleteRegFileAfterDays.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbDeleteRegFileAfterDays.Location = new System.Drawing.Point(16, 120);
			this.xpFocusProvider1.SetMargin(this.ckbDeleteRegFileAfterDays, 0);
			this.ckbDeleteRegFileAfterDays.Name = "ckbDeleteRegFileAfterDays";
			this.xpFocusProvider1.SetShowFocus(this.ckbDeleteRegFileAfterDays, true);
			this.helpProvider1.SetShowHelp(this.ckbDeleteRegFileAfterDays, true);
			this.ckbDeleteRegFileAfterDays.Size = new System.Drawing.Size(208, 16);
			this.ckbDeleteRegFileAfterDays.TabIndex = 18;
			this.ckbDeleteRegFileAfterDays.Text = "Sicherungsdatei nach Zeit löschen";
			this.ckbDeleteRegFileAfterDays.CheckedChanged += new System.EventHandler(this.ckbDeleteRegFileAfterDays_CheckedChanged);
			// 
			// ckbDeleteRegFileAfterReDo
			// 
			this.ckbDeleteRegFileAfterReDo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbDeleteRegFileAfterReDo.Location = new System.Drawing.Point(16, 80);
			this.xpFocusProvider1.SetMargin(this.ckbDeleteRegFileAfterReDo, 0);
			this.ckbDeleteRegFileAfterReDo.Name = "ckbDeleteRegFileAfterReDo";
			this.xpFocusProvider1.SetShowFocus(this.ckbDeleteRegFileAfterReDo, true);
			this.helpProvider1.SetShowHelp(this.ckbDeleteRegFileAfterReDo, true);
			this.ckbDeleteRegFileAfterReDo.Size = new System.Drawing.Size(272, 16);
			this.ckbDeleteRegFileAfterReDo.TabIndex = 17;
			this.ckbDeleteRegFileAfterReDo.Text = "Sicherungsdatei nach Rücksicherung löschen";
			this.ckbDeleteRegFileAfterReDo.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// ckbBackupBeforeDelete
			// 
			this.ckbBackupBeforeDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbBackupBeforeDelete.Location = new System.Drawing.Point(16, 60);
			this.xpFocusProvider1.SetMargin(this.ckbBackupBeforeDelete, 0);
			this.ckbBackupBeforeDelete.Name = "ckbBackupBeforeDelete";
			this.xpFocusProvider1.SetShowFocus(this.ckbBackupBeforeDelete, true);
			this.helpProvider1.SetShowHelp(this.ckbBackupBeforeDelete, true);
			this.ckbBackupBeforeDelete.Size = new System.Drawing.Size(272, 16);
			this.ckbBackupBeforeDelete.TabIndex = 14;
			this.ckbBackupBeforeDelete.Text = "Programmeinstellungen vor Reparatur sichern";
			this.ckbBackupBeforeDelete.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// ckbStatusBar
			// 
			this.ckbStatusBar.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.helpProvider1.SetHelpString(this.ckbStatusBar, "");
			this.ckbStatusBar.Location = new System.Drawing.Point(16, 38);
			this.xpFocusProvider1.SetMargin(this.ckbStatusBar, 0);
			this.ckbStatusBar.Name = "ckbStatusBar";
			this.xpFocusProvider1.SetShowFocus(this.ckbStatusBar, true);
			this.helpProvider1.SetShowHelp(this.ckbStatusBar, true);
			this.ckbStatusBar.Size = new System.Drawing.Size(136, 16);
			this.ckbStatusBar.TabIndex = 12;
			this.ckbStatusBar.Text = "Statusleiste anzeigen";
			this.ckbStatusBar.CheckedChanged += new System.EventHandler(this.ckbStatusBar_CheckedChanged);
			// 
			// ckbWindowsSettings
			// 
			this.ckbWindowsSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.helpProvider1.SetHelpString(this.ckbWindowsSettings, "");
			this.ckbWindowsSettings.Location = new System.Drawing.Point(16, 16);
			this.xpFocusProvider1.SetMargin(this.ckbWindowsSettings, 0);
			this.ckbWindowsSettings.Name = "ckbWindowsSettings";
			this.xpFocusProvider1.SetShowFocus(this.ckbWindowsSettings, true);
			this.helpProvider1.SetShowHelp(this.ckbWindowsSettings, true);
			this.ckbWindowsSettings.Size = new System.Drawing.Size(184, 16);
			this.ckbWindowsSettings.TabIndex = 10;
			this.ckbWindowsSettings.Text = "Fenstereinstellungen speichern";
			this.ckbWindowsSettings.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// tabPageUpdate
			// 
			this.tabPageUpdate.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabPageUpdate.Controls.Add(this.lblCheck4UpdatesAfterStartSec);
			this.tabPageUpdate.Controls.Add(this.txtCheck4UpdatesAfterStartSec);
			this.tabPageUpdate.Controls.Add(this.lblCheck4UpdatesAfterDays);
			this.tabPageUpdate.Controls.Add(this.ckbCheck4UpdatesAfterStart);
			this.tabPageUpdate.Controls.Add(this.txtCheck4UpdatesAfterDays);
			this.tabPageUpdate.Controls.Add(this.ckbCheck4Updates);
			this.tabPageUpdate.Controls.Add(this.ckbUpdateSilent);
			this.tabPageUpdate.Controls.Add(this.ckbAutoDownload);
			this.tabPageUpdate.Controls.Add(this.ckbAutoInstall);
			this.tabPageUpdate.Location = new System.Drawing.Point(4, 22);
			this.tabPageUpdate.Name = "tabPageUpdate";
			this.tabPageUpdate.Size = new System.Drawing.Size(346, 200);
			this.tabPageUpdate.TabIndex = 2;
			this.tabPageUpdate.Text = "Online-Update";
			this.tabPageUpdate.ToolTipText = "Updateeinstellungen";
			// 
			// lblCheck4UpdatesAfterStartSec
			// 
			this.lblCheck4UpdatesAfterStartSec.AutoSize = true;
			this.lblCheck4UpdatesAfterStartSec.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCheck4UpdatesAfterStartSec.Location = new System.Drawing.Point(58, 148);
			this.lblCheck4UpdatesAfterStartSec.Name = "lblCheck4UpdatesAfterStartSec";
			this.lblCheck4UpdatesAfterStartSec.Size = new System.Drawing.Size(35, 16);
			this.lblCheck4UpdatesAfterStartSec.TabIndex = 12;
			this.lblCheck4UpdatesAfterStartSec.Text = "label1";
			// 
			// txtCheck4UpdatesAfterStartSec
			// 
			this.txtCheck4UpdatesAfterStartSec.Enabled = false;
			this.txtCheck4UpdatesAfterStartSec.Location = new System.Drawing.Point(32, 144);
			this.txtCheck4UpdatesAfterStartSec.MaxLength = 3;
			this.txtCheck4UpdatesAfterStartSec.Name = "txtCheck4UpdatesAfterStartSec";
			this.txtCheck4UpdatesAfterStartSec.Size = new System.Drawing.Size(24, 20);
			this.txtCheck4UpdatesAfterStartSec.TabIndex = 11;
			this.txtCheck4UpdatesAfterStartSec.Text = "30";
			// 
			// lblCheck4UpdatesAfterDays
			// 
			this.lblCheck4UpdatesAfterDays.AutoSize = true;
			this.lblCheck4UpdatesAfterDays.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCheck4UpdatesAfterDays.Location = new System.Drawing.Point(58, 104);
			this.lblCheck4UpdatesAfterDays.Name = "lblCheck4UpdatesAfterDays";
			this.lblCheck4UpdatesAfterDays.Size = new System.Drawing.Size(35, 16);
			this.lblCheck4UpdatesAfterDays.TabIndex = 10;
			this.lblCheck4UpdatesAfterDays.Text = "label1";
			this.lblCheck4UpdatesAfterDays.TextChanged += new System.EventHandler(this.txtChanged);
			// 
			// ckbCheck4UpdatesAfterStart
			// 
			this.ckbCheck4UpdatesAfterStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbCheck4UpdatesAfterStart.Location = new System.Drawing.Point(32, 125);
			this.xpFocusProvider1.SetMargin(this.ckbCheck4UpdatesAfterStart, 0);
			this.ckbCheck4UpdatesAfterStart.Name = "ckbCheck4UpdatesAfterStart";
			this.xpFocusProvider1.SetShowFocus(this.ckbCheck4UpdatesAfterStart, true);
			this.ckbCheck4UpdatesAfterStart.Size = new System.Drawing.Size(176, 16);
			this.ckbCheck4UpdatesAfterStart.TabIndex = 9;
			this.ckbCheck4UpdatesAfterStart.Text = "afterstart";
			this.ckbCheck4UpdatesAfterStart.Click += new System.EventHandler(this.ckbCheck4UpdatesAfterStart_Click);
			this.ckbCheck4UpdatesAfterStart.CheckedChanged += new System.EventHandler(this.ckbCheck4UpdatesAfterStart_CheckedChanged);
			// 
			// txtCheck4UpdatesAfterDays
			// 
			this.txtCheck4UpdatesAfterDays.Location = new System.Drawing.Point(32, 100);
			this.txtCheck4UpdatesAfterDays.MaxLength = 2;
			this.txtCheck4UpdatesAfterDays.Name = "txtCheck4UpdatesAfterDays";
			this.txtCheck4UpdatesAfterDays.Size = new System.Drawing.Size(24, 20);
			this.txtCheck4UpdatesAfterDays.TabIndex = 8;
			this.txtCheck4UpdatesAfterDays.Text = "30";
			// 
			// ckbCheck4Updates
			// 
			this.ckbCheck4Updates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbCheck4Updates.Location = new System.Drawing.Point(16, 80);
			this.xpFocusProvider1.SetMargin(this.ckbCheck4Updates, 0);
			this.ckbCheck4Updates.Name = "ckbCheck4Updates";
			this.xpFocusProvider1.SetShowFocus(this.ckbCheck4Updates, true);
			this.ckbCheck4Updates.Size = new System.Drawing.Size(192, 16);
			this.ckbCheck4Updates.TabIndex = 7;
			this.ckbCheck4Updates.Text = "Check4Updates";
			this.ckbCheck4Updates.Click += new System.EventHandler(this.txtChanged);
			this.ckbCheck4Updates.CheckedChanged += new System.EventHandler(this.ckbCheck4Updates_CheckedChanged);
			// 
			// ckbUpdateSilent
			// 
			this.ckbUpdateSilent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbUpdateSilent.Location = new System.Drawing.Point(16, 16);
			this.xpFocusProvider1.SetMargin(this.ckbUpdateSilent, 0);
			this.ckbUpdateSilent.Name = "ckbUpdateSilent";
			this.xpFocusProvider1.SetShowFocus(this.ckbUpdateSilent, true);
			this.ckbUpdateSilent.Size = new System.Drawing.Size(208, 16);
			this.ckbUpdateSilent.TabIndex = 4;
			this.ckbUpdateSilent.Text = "Update im Silentmodus (unsichtbar)";
			this.ckbUpdateSilent.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// ckbAutoDownload
			// 
			this.ckbAutoDownload.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbAutoDownload.Location = new System.Drawing.Point(16, 38);
			this.xpFocusProvider1.SetMargin(this.ckbAutoDownload, 0);
			this.ckbAutoDownload.Name = "ckbAutoDownload";
			this.xpFocusProvider1.SetShowFocus(this.ckbAutoDownload, true);
			this.ckbAutoDownload.Size = new System.Drawing.Size(216, 16);
			this.ckbAutoDownload.TabIndex = 5;
			this.ckbAutoDownload.Text = "Neue Version automatisch downloaden";
			this.ckbAutoDownload.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// ckbAutoInstall
			// 
			this.ckbAutoInstall.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbAutoInstall.Location = new System.Drawing.Point(16, 60);
			this.xpFocusProvider1.SetMargin(this.ckbAutoInstall, 0);
			this.ckbAutoInstall.Name = "ckbAutoInstall";
			this.xpFocusProvider1.SetShowFocus(this.ckbAutoInstall, true);
			this.ckbAutoInstall.Size = new System.Drawing.Size(200, 16);
			this.ckbAutoInstall.TabIndex = 6;
			this.ckbAutoInstall.Text = "Nach Download Installation starten";
			this.ckbAutoInstall.CheckedChanged += new System.EventHandler(this.txtChanged);
			// 
			// btnSaveOptions
			// 
			this.btnSaveOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveOptions.BackColor = System.Drawing.SystemColors.Control;
			this.btnSaveOptions.Enabled = false;
			this.btnSaveOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveOptions.Location = new System.Drawing.Point(338, 250);
			this.xpFocusProvider1.SetMargin(this.btnSaveOptions, 0);
			this.btnSaveOptions.Name = "btnSaveOptions";
			this.xpFocusProvider1.SetShowFocus(this.btnSaveOptions, true);
			this.btnSaveOptions.Size = new System.Drawing.Size(88, 24);
			this.btnSaveOptions.TabIndex = 58;
			this.btnSaveOptions.Text = "Ü&bernehmen";
			this.btnSaveOptions.Click += new System.EventHandler(this.btnSaveOptions_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(154, 250);
			this.xpFocusProvider1.SetMargin(this.btnOK, 0);
			this.btnOK.Name = "btnOK";
			this.xpFocusProvider1.SetShowFocus(this.btnOK, true);
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 57;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(242, 250);
			this.xpFocusProvider1.SetMargin(this.btnClose, 0);
			this.btnClose.Name = "btnClose";
			this.xpFocusProvider1.SetShowFocus(this.btnClose, true);
			this.btnClose.Size = new System.Drawing.Size(88, 24);
			this.btnClose.TabIndex = 56;
			this.btnClose.Text = "&Abbrechen";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// txtRegisterTimeout
			// 
			this.txtRegisterTimeout.Location = new System.Drawing.Point(16, 240);
			this.xpFocusProvider1.SetMargin(this.txtRegisterTimeout, 0);
			this.txtRegisterTimeout.MaxLength = 3;
			this.txtRegisterTimeout.Name = "txtRegisterTimeout";
			this.xpFocusProvider1.SetShowFocus(this.txtRegisterTimeout, true);
			this.txtRegisterTimeout.Size = new System.Drawing.Size(24, 20);
			this.txtRegisterTimeout.TabIndex = 27;
			this.txtRegisterTimeout.Text = "240";
			// 
			// verlaufPanel1
			// 
			this.verlaufPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.verlaufPanel1.Controls.Add(this.rotationLabel1);
			this.verlaufPanel1.LeftColor = System.Drawing.Color.CornflowerBlue;
			this.verlaufPanel1.Location = new System.Drawing.Point(0, 0);
			this.verlaufPanel1.Name = "verlaufPanel1";
			this.verlaufPanel1.RightColor = System.Drawing.Color.WhiteSmoke;
			this.verlaufPanel1.RotationRate = 0F;
			this.verlaufPanel1.Size = new System.Drawing.Size(56, 296);
			this.verlaufPanel1.TabIndex = 55;
			this.verlaufPanel1.Vertikal = false;
			// 
			// rotationLabel1
			// 
			this.rotationLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rotationLabel1.BackColor = System.Drawing.Color.Transparent;
			this.rotationLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rotationLabel1.ForeColor = System.Drawing.Color.DimGray;
			this.rotationLabel1.IsStandardLabel = false;
			this.rotationLabel1.Location = new System.Drawing.Point(16, 40);
			this.rotationLabel1.Name = "rotationLabel1";
			this.rotationLabel1.Rotate = true;
			this.rotationLabel1.RotateRate = 180F;
			this.rotationLabel1.Size = new System.Drawing.Size(40, 216);
			this.rotationLabel1.TabIndex = 0;
			this.rotationLabel1.Text = "Einstellungen";
			this.rotationLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRegistertTimeout
			// 
			this.lblRegistertTimeout.AutoSize = true;
			this.lblRegistertTimeout.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblRegistertTimeout.Location = new System.Drawing.Point(40, 244);
			this.lblRegistertTimeout.Name = "lblRegistertTimeout";
			this.lblRegistertTimeout.Size = new System.Drawing.Size(76, 16);
			this.lblRegistertTimeout.TabIndex = 28;
			this.lblRegistertTimeout.Text = "updatetimeout";
			// 
			// xpBalloonTip1
			// 
			this.xpBalloonTip1.Enabled = true;
			// 
			// FormOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(442, 296);
			this.Controls.Add(this.btnSaveOptions);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.verlaufPanel1);
			this.Controls.Add(this.tabMainOptions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Einstellungen";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormOptions_Load);
			this.tabMainOptions.ResumeLayout(false);
			this.tabPageStandard.ResumeLayout(false);
			this.tabPageUpdate.ResumeLayout(false);
			this.verlaufPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormOptions_Load(object sender, System.EventArgs e)
		{
			// ReadOptions sets Checked and Text values, which fire the change handlers and enable
			// the Apply button. Disabling it afterwards leaves the dialog unchanged on open, so
			// this line must stay last.
			ReadOptions();
			// Only captions, tooltips and help strings change here. The values read just before
			// are kept.
			SetCultureText();
            btnSaveOptions.Enabled = false;
		}

		/// <summary>
		/// Escape lands here too, because btnClose is the form's CancelButton. btnOK_Click also
		/// calls it after a successful save.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The options are saved first and the dialog closes afterwards, unless the day count
			// was empty.
			bool saved = SaveOptions();
			// If validation failed, resetting the combo to "30" has just raised txtChanged. This
			// line disables Apply again either way.
			btnSaveOptions.Enabled=false;
			if (saved)
				btnClose_Click(sender,e);
		}

		private void btnSaveOptions_Click(object sender, System.EventArgs e)
		{
			// The result is ignored here. After a failed validation the dialog stays open with
			// Apply disabled.
			SaveOptions();
			btnSaveOptions.Enabled=false;
		}

		/// <summary>
		/// This is the shared change handler. It only ever enables Apply, and saving is what
		/// disables it again.
		/// </summary>
		private void txtChanged(object sender, System.EventArgs e)
		{
            btnSaveOptions.Enabled = true;
		}

		#region Private Methods
		private void ReadOptions()
		{
			string language=null;
			try
			{
				_logger.Info("ReadOptions ->");

				// A stored value that is not a bool throws on the cast and jumps to the catch. The
				// settings after that point then keep their designer values.
				ckbBackupBeforeDelete.Checked = (bool) Settings.GetValue(_xmlsection, "BackupBeforeDel", true);
				// When the stored value differs from the box, ckbCheck4Updates_CheckedChanged runs
				// now. It turns the whole update group on or off before the later lines adjust
				// parts of it.
				ckbCheck4Updates.Checked = (bool) Settings.GetValue(_xmlsection, "Check4Updates", true);
				// This value is stored as an int by SaveOptions and shown as text, so 30 becomes
				// "30".
				txtCheck4UpdatesAfterDays.Text = Settings.GetValue(_xmlsection, "Check4UpdatesAfterDays", 30).ToString();
				// A change here runs ckbDeleteRegFileAfterDays_CheckedChanged. The day combo is
				// enabled before the stored day text is applied, and that enabled state decides
				// later whether SaveOptions validates it.
				ckbDeleteRegFileAfterDays.Checked = (bool) Settings.GetValue(_xmlsection, "DelFileAfterDays", false);
				ckbDeleteRegFileAfterReDo.Checked = (bool) Settings.GetValue(_xmlsection, "DelFileAfterReDo", false);
				// The fallback passed here is false, while the designer starts this box ticked.
				ckbDeleteToRecycleBin.Checked = (bool) Settings.GetValue(_xmlsection, "DelToRecycleBin", false);
				// If the stored value differs from the checkbox's current state,
				// ckbStatusBar_CheckedChanged fires here. It writes ShowStatusBar back and raises
				// OnChangeStatusBar while the dialog is still loading.
				ckbStatusBar.Checked = (bool) Settings.GetValue(_xmlsection, "ShowStatusBar", true);
				ckbWindowsSettings.Checked = (bool) Settings.GetValue(_xmlsection, "SaveWindowSettings", false);
                // These two values are stored as strings, exactly as typed, so they are cast to
                // string rather than converted.
                cboDeleteRegFileAfterDays.Text = (string)Settings.GetValue(_xmlsection, "DelFileAfterDays_Days", "30");
                // MaxLength 3 limits only what the user types. A longer stored string is shown in
                // full.
                txtCheck4UpdatesAfterStartSec.Text = (string)Settings.GetValue(_xmlsection, "Check4UpdatesAfterStartSec", "30");
                ckbCheck4UpdatesAfterStart.Checked = (bool)Settings.GetValue(_xmlsection, "Check4UpdatesAfterStart", false);
                // ckbCheck4UpdatesAfterStart_CheckedChanged runs only when the value changes.
                // These two lines set the labels even when it does not, and only this line touches
                // the seconds label.
                lblCheck4UpdatesAfterStartSec.Enabled = ckbCheck4UpdatesAfterStart.Checked;
                lblCheck4UpdatesAfterDays.Enabled = !ckbCheck4UpdatesAfterStart.Checked;
                language = (string)Settings.GetValue(_xmlsection, "Language", "de");

                // "en" selects Items[0], and anything else, including null, selects Items[1]. The
                // mapping relies on the item order set in InitializeComponent, and SaveOptions
                // uses the same order.
                if (language != null)
                {
                    if (language.Equals("en"))
                    {
                        // Setting Text to an item's text can raise SelectedIndexChanged and enable
                        // Apply. Load disables Apply again afterwards.
                        cboLanguage.Text = cboLanguage.Items[0].ToString();
                    }
                    else if (language.Equals("de"))
                    {
                        cboLanguage.Text = cboLanguage.Items[1].ToString();
                    }
                    else
                    {
                        cboLanguage.Text = cboLanguage.Items[1].ToString();
                    }
                }
                else
                {
                    cboLanguage.Text = cboLanguage.Items[1].ToString();
                }

                // The update options live in the "Update" section of UpdateSettings, not in
                // _xmlsection.
                ckbAutoDownload.Checked = (bool)UpdateSettings.GetValue("Update", "autodownload", false);
                ckbAutoInstall.Checked = (bool)UpdateSettings.GetValue("Update", "autoinstall", false);
                ckbUpdateSilent.Checked = (bool)UpdateSettings.GetValue("Update", "silentmodus", false);
            }
			catch( Exception ex )
			{
				_logger.Error("ReadOptions: ", ex);
			}
			// Runs after the catch too, so each read logs both entry and exit.
			_logger.Info("ReadOptions <-");
		}

		/// <summary>
		/// Returns false only when the enabled day combo is empty. A write that throws is logged as
		/// a warning and still returns true, so OK then closes the dialog.
		/// </summary>
		private bool SaveOptions()
		{
            // This is the fallback when the text is not an Int32. "7" saves 7, while "x" or an
            // empty box saves 30.
            int day = 30;
			try
			{
				_logger.Info("SaveOptions ->");
				// The wait cursor is set on this form. The finally block restores it on every exit
				// path, including the early return.
				Cursor=Cursors.WaitCursor;

				// The day count is checked only while the combo is enabled, which means
				// delete-after-days is ticked. An empty value warns, resets the text to "30" and
				// returns before anything is written. The finally block still restores the cursor.
				if (cboDeleteRegFileAfterDays.Enabled && cboDeleteRegFileAfterDays.Text.Equals(string.Empty))
				{
					MessageBox.Show(Language.GetString(10031), Language.GetString(10032), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					cboDeleteRegFileAfterDays.Text="30";
					_logger.Debug("DeleteRegFileAfterDays falscher Wert");
					return false;
				}

                try
                {
                    // No range check follows. "-5" fits the two-character box and saves -5, and
                    // "0" saves 0.
                    day = Convert.ToInt32(txtCheck4UpdatesAfterDays.Text);
                }
                catch
                {
                }

				Settings.SetValue(_xmlsection, "BackupBeforeDel", ckbBackupBeforeDelete.Checked);
				Settings.SetValue(_xmlsection, "Check4Updates", ckbCheck4Updates.Checked);
				Settings.SetValue(_xmlsection, "Check4UpdatesAfterStart", ckbCheck4UpdatesAfterStart.Checked);
				Settings.SetValue(_xmlsection, "Check4UpdatesAfterDays", day);
				Settings.SetValue(_xmlsection, "DelFileAfterDays", ckbDeleteRegFileAfterDays.Checked);
				Settings.SetValue(_xmlsection, "DelFileAfterReDo", ckbDeleteRegFileAfterReDo.Checked);
				// The same box state is written again under the key Check4UpdateAfterStart.
				// ReadOptions reads back only Check4UpdatesAfterStart.
				Settings.SetValue(_xmlsection, "Check4UpdateAfterStart", ckbCheck4UpdatesAfterStart.Checked);
				Settings.SetValue(_xmlsection, "DelToRecycleBin", ckbDeleteToRecycleBin.Checked);
				// ckbStatusBar_CheckedChanged has usually written this key already. Writing it
				// again here stores the same value.
				Settings.SetValue(_xmlsection, "ShowStatusBar", ckbStatusBar.Checked);
				Settings.SetValue(_xmlsection, "SaveWindowSettings", ckbWindowsSettings.Checked);
				// Only emptiness is checked above. Any non-empty text the combo holds is stored as
				// it stands, numeric or not, for example "abc".
				Settings.SetValue(_xmlsection, "DelFileAfterDays_Days", cboDeleteRegFileAfterDays.Text);
				Settings.SetValue(_xmlsection, "Check4UpdatesAfterStartSec", txtCheck4UpdatesAfterStartSec.Text);
                // The language is mapped back by display text. Any text other than the two items
                // is saved as "de".
                if (cboLanguage.Text.Equals(cboLanguage.Items[0].ToString()))
                {
                    Settings.SetValue(_xmlsection, "Language", "en");
                }
                else if (cboLanguage.Text.Equals(cboLanguage.Items[1].ToString()))
                {
                    Settings.SetValue(_xmlsection, "Language", "de");
                }
                else
                {
                    Settings.SetValue(_xmlsection, "Language", "de");
                }

				_logger.Debug("Programmeinstellungen gespeichert");

                // The update options are written last. An exception while writing the program
                // settings skips them.
                UpdateSettings.SetValue("Update", "autodownload", ckbAutoDownload.Checked);
                UpdateSettings.SetValue("Update", "autoinstall", ckbAutoInstall.Checked);
                UpdateSettings.SetValue("Update", "silentmodus", ckbUpdateSilent.Checked);
                _logger.Debug("Updateeinstellungen gespeichert");
            }
			catch( Exception ex )
			{
				// Settings written before the failing call stay written. The later ones, including
				// the update options, are not.
				_logger.Warn("SaveOptions", ex);
			}
			finally
			{
				Cursor=Cursors.Default;
				_logger.Info("SaveOptions <-");
			}
			return true;
		}
        #endregion

        /// <summary>
        /// "After start" and "every N days" are mutually exclusive in the UI, so the days field is
        /// disabled while this box is ticked.
        /// </summary>
        private void ckbCheck4UpdatesAfterStart_CheckedChanged(object sender, EventArgs e)
        {
            lblCheck4UpdatesAfterDays.Enabled = !ckbCheck4UpdatesAfterStart.Checked;
            txtCheck4UpdatesAfterDays.Enabled = !ckbCheck4UpdatesAfterStart.Checked;
            // This handler also runs when ReadOptions sets the box in code. Apply is then enabled
            // until Load disables it.
            txtChanged(sender, e);
        }

		/// <summary>
		/// The day label and combo are usable only while delete-after-days is ticked. Their enabled
		/// state also decides whether SaveOptions validates the combo.
		/// </summary>
		private void ckbDeleteRegFileAfterDays_CheckedChanged(object sender, System.EventArgs e)
		{
			lblDeleteRegFileAfterDays1.Enabled=ckbDeleteRegFileAfterDays.Checked;
			lblDeleteRegFileAfterDays2.Enabled=ckbDeleteRegFileAfterDays.Checked;
			cboDeleteRegFileAfterDays.Enabled=ckbDeleteRegFileAfterDays.Checked;
			txtChanged(sender, e);
		}

		/// <summary>
		/// Click is raised after Checked has already toggled. Unchecking asks for confirmation with
		/// No as the default button, and No ticks the box again. Setting Checked in code does not
		/// raise Click, so ReadOptions never shows this prompt.
		/// </summary>
		private void ckbDeleteToRecycleBin_Click(object sender, System.EventArgs e)
		{
			// Click fires after the toggle, so Checked already holds the new state. A false value
			// means the user has just unticked the box.
			if (ckbDeleteToRecycleBin.Checked == false
				&& DialogResult.No == MessageBox.Show(Language.GetString(10043), Language.GetString(10044), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ))
			{
				// Setting Checked in code raises no Click, so the prompt is not shown a second
				// time.
				ckbDeleteToRecycleBin.Checked=true;
			}
			txtChanged(sender, e);
		}

        /// <summary>
        /// This enables or disables the whole update-check group. Marking the dialog dirty comes
        /// from the Click handler that the designer also wires to txtChanged.
        /// </summary>
        private void ckbCheck4Updates_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking turns on every control in the group, including both the days and the seconds
            // fields, whatever the after-start box holds.
            ckbCheck4UpdatesAfterStart.Enabled = ckbCheck4Updates.Checked;
            txtCheck4UpdatesAfterDays.Enabled = ckbCheck4Updates.Checked;
            lblCheck4UpdatesAfterDays.Enabled = ckbCheck4Updates.Checked;
            ckbCheck4UpdatesAfterStart.Enabled = ckbCheck4Updates.Checked;
            txtCheck4UpdatesAfterStartSec.Enabled = ckbCheck4Updates.Checked;
            lblCheck4UpdatesAfterStartSec.Enabled = ckbCheck4Updates.Checked;
        }

        private void ckbCheck4UpdatesAfterStart_Click(object sender, EventArgs e)
        {
            // For a user click, CheckedChanged has already run before Click, so the days box
            // usually has this state already.
            txtCheck4UpdatesAfterDays.Enabled = !ckbCheck4UpdatesAfterStart.Checked;
        }

        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Typing into the combo without picking a list item does not raise this event. Apply
            // then stays in whatever state it was in.
            btnSaveOptions.Enabled = true;
        }

        /// <summary>
        /// ShowStatusBar is written at once, not on Apply, so it is already stored when
        /// OnChangeStatusBar subscribers run.
        /// </summary>
        private void ckbStatusBar_CheckedChanged(object sender, EventArgs e)
        {
            // The value is stored even if the dialog is later closed with Cancel. ReadOptions also
            // reaches this line when it sets a differing stored value.
            Settings.SetValue(_xmlsection, "ShowStatusBar", ckbStatusBar.Checked);
            txtChanged(sender, e);
            // The event stays null while nothing has subscribed.
            if (OnChangeStatusBar != null)
            {
                // The sender passed on is the status bar check box, not the form.
                OnChangeStatusBar(sender, e);
            }
        }

        /// <summary>
        /// This replaces the German designer texts, tooltips and help strings with strings from
        /// Language, looked up by number. It runs after ReadOptions on every load.
        /// </summary>
        private void SetCultureText()
        {
            // The title and the rotated side label share the same string.
            Text = Language.GetString(10003);

            btnOK.Text = Language.GetString(10000);
            btnClose.Text = Language.GetString(10001);
            btnSaveOptions.Text = Language.GetString(10002);

            rotationLabel1.Text = Language.GetString(10003);

            tabPageStandard.Text = Language.GetString(10004);
            tabPageUpdate.Text = Language.GetString(10005);
            
            ckbAutoDownload.Text = Language.GetString(10007);
            ckbAutoInstall.Text = Language.GetString(10009);
            ckbBackupBeforeDelete.Text = Language.GetString(10011);
            ckbDeleteRegFileAfterDays.Text = Language.GetString(10013);
            ckbDeleteRegFileAfterReDo.Text = Language.GetString(10015);
            ckbStatusBar.Text = Language.GetString(10023);
            ckbUpdateSilent.Text = Language.GetString(10025);
            ckbWindowsSettings.Text = Language.GetString(10027);

            ckbDeleteToRecycleBin.Text = Language.GetString(10034);

            lblDeleteRegFileAfterDays1.Text = Language.GetString(10029);
            lblDeleteRegFileAfterDays2.Text = Language.GetString(10030);

            ckbCheck4Updates.Text = Language.GetString(10056);
            lblCheck4UpdatesAfterDays.Text = Language.GetString(10057);
            ckbCheck4UpdatesAfterStart.Text = Language.GetString(10058);
            lblLanguage.Text = Language.GetString(10065);
            lblCheck4UpdatesAfterStartSec.Text = Language.GetString(10018);

            // Where a control gets both a tooltip and a help string, they are set together.
            // Setting the help string with the help provider makes it show for that control
            // through the dialog's help button.
            toolTip1.SetToolTip(ckbAutoDownload, Language.GetString(10008));
            helpProvider1.SetHelpString(ckbAutoDownload, Language.GetString(10008));
            toolTip1.SetToolTip(ckbAutoInstall, Language.GetString(10010));
            helpProvider1.SetHelpString(ckbAutoInstall, Language.GetString(10010));
            toolTip1.SetToolTip(ckbDeleteRegFileAfterDays, Language.GetString(10014));
            helpProvider1.SetHelpString(ckbBackupBeforeDelete, Language.GetString(10017));
            toolTip1.SetToolTip(ckbBackupBeforeDelete, Language.GetString(10012));
            helpProvider1.SetHelpString(ckbDeleteRegFileAfterDays, Language.GetString(10014));
            toolTip1.SetToolTip(ckbDeleteRegFileAfterReDo, Language.GetString(10016));
            helpProvider1.SetHelpString(ckbDeleteRegFileAfterReDo, Language.GetString(10016));
            toolTip1.SetToolTip(ckbStatusBar, Language.GetString(10024));
            helpProvider1.SetHelpString(ckbStatusBar, Language.GetString(10024));
            toolTip1.SetToolTip(ckbUpdateSilent, Language.GetString(10026));
            helpProvider1.SetHelpString(ckbUpdateSilent, Language.GetString(10026));
            toolTip1.SetToolTip(ckbWindowsSettings, Language.GetString(10028));
            helpProvider1.SetHelpString(ckbWindowsSettings, Language.GetString(10028));
            toolTip1.SetToolTip(ckbDeleteToRecycleBin, Language.GetString(10042));
            helpProvider1.SetHelpString(ckbDeleteToRecycleBin, Language.GetString(10042));
            toolTip1.SetToolTip(cboDeleteRegFileAfterDays, Language.GetString(10045));
            helpProvider1.SetHelpString(cboDeleteRegFileAfterDays, Language.GetString(10045));

            toolTip1.SetToolTip(ckbCheck4Updates, Language.GetString(10059));
            helpProvider1.SetHelpString(ckbCheck4Updates, Language.GetString(10060));
            toolTip1.SetToolTip(txtCheck4UpdatesAfterDays, Language.GetString(10061));
            helpProvider1.SetHelpString(txtCheck4UpdatesAfterDays, Language.GetString(10062));
            toolTip1.SetToolTip(ckbCheck4UpdatesAfterStart, Language.GetString(10063));
            helpProvider1.SetHelpString(ckbCheck4UpdatesAfterStart, Language.GetString(10064));
            toolTip1.SetToolTip(cboLanguage, Language.GetString(10066));
            helpProvider1.SetHelpString(cboLanguage, Language.GetString(10067));
            toolTip1.SetToolTip(txtCheck4UpdatesAfterStartSec, Language.GetString(10019));
            helpProvider1.SetHelpString(txtCheck4UpdatesAfterStartSec, Language.GetString(10019));
        }
	}
}
