/*
 * Options dialog that shows program settings from one section of a settings store, plus three
 * update options from a separate store under the fixed "Update" section, and writes both back. The
 * constructor validates a license, keeps the section name, builds the controls and may hide the
 * language picker. The Load handler then fills the controls, localizes them, syncs the update
 * controls and clears the pending-change state. Edits reach txtChanged, which enables Apply. OK
 * and Apply both run SaveOptions and then read the _plausibily field it sets, to decide whether to
 * close or disable Apply.
 */
namespace Evrefen.RegistryCleanUP.Common.Forms
{
    using Evrefen.Common;
    using Evrefen.Common.GetLicense;
    using Evrefen.Common.Logging;
    using Evrefen.Common.Settings;
    using Evrefen.Controls;
    using Evrefen.Update.Settings;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;

    /// <summary>
    /// LicenseManager.Validate in the constructor uses this attribute to find the provider that
    /// grants or refuses the license for this form type.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    public class FormOptions : Form
    {
        /// <summary>
        /// Backing delegate for OnChangeStatusBar. It is null while no handler is attached, which
        /// is why it is checked before it is invoked.
        /// </summary>
        private EventHandler _onChangeStatusBar;
        /// <summary>
        /// Container that owns the tooltip, focus provider and balloon tip created in
        /// InitializeComponent. Dispose releases it only on the disposing path.
        /// </summary>
        private IContainer components;
        private CheckBox ckbAutoDownload;
        private CheckBox ckbAutoInstall;
        private CheckBox ckbCheck4Updates;
        private CheckBox ckbCheck4UpdatesAfterStart;
        private CheckBox ckbCloseAfterRegScan;
        private CheckBox ckbDeleteRegFileAfterDays;
        private CheckBox ckbDeleteRegFileAfterReDo;
        private CheckBox ckbDeleteToRecycleBin;
        private CheckBox ckbErrorDeleteAutomatic;
        private CheckBox ckbRegScanAutoStart;
        private CheckBox ckbStatusBar;
        private CheckBox ckbTurbo4Analysis;
        private CheckBox ckbUpdateSilent;
        private CheckBox ckbWindowSettings;
        private ComboBox cboDeleteRegFileAfterDays;
        private ComboBox cboLanguage;
        private HelpProvider helpProvider1;
        private Label lblCheck4UpdatesAfterDays;
        private Label lblCheck4UpdatesAfterStartSec;
        private Label lblDeleteRegFileAfterDays1;
        private Label lblDeleteRegFileAfterDays2;
        private Label lblLanguage;
        private Label lblRegistertTimeout;
        private Button btnClose;
        private Button btnOK;
        private Button btnSaveOptions;
        private RotationLabel rotationLabel1;
        private TabControl tabMainOptions;
        private TabPage tabPageStandard;
        private TabPage tabPageUpdate;
        private TextBox txtCheck4UpdatesAfterDays;
        private TextBox txtCheck4UpdatesAfterStartSec;
        private TextBox txtRegisterTimeout;
        private ToolTip toolTip1;
        private VerlaufPanel verlaufPanel1;
        private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
        private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
        /// <summary>
        /// Backing field for oSaveThread. It holds a thread whose start routine is SaveOptions.
        /// </summary>
        private Thread _savethread;
        /// <summary>
        /// Settings section name given to the constructor. Every Settings read and write in this
        /// form passes it as the first argument.
        /// </summary>
        private String _xmlsection;
        /// <summary>
        /// Cached seller data, filled on first access to Seller.
        /// </summary>
        private SellerDatas _seller;
        /// <summary>
        /// License object returned by the validation in the constructor, kept for the lifetime of
        /// the form.
        /// </summary>
        private EvrefenLicense _license;
        private Log _logger;
        /// <summary>
        /// Result of the last SaveOptions call. The OK and Apply handlers read it right after
        /// calling SaveOptions, so it must be settled before SaveOptions returns.
        /// </summary>
        private bool _plausibily;

        /// <summary>
        /// The synchronized accessors lock on the form instance, so adding and removing handlers
        /// from different threads do not lose entries. The event is raised when the status bar
        /// checkbox changes.
        /// </summary>
        public event EventHandler OnChangeStatusBar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns the other argument when one is null, so the first
                // subscriber becomes the whole invocation list.
                this._onChangeStatusBar = (EventHandler) Delegate.Combine(this._onChangeStatusBar, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last matching entry and yields null once the list
                // is empty, which the null check before raising the event depends on.
                this._onChangeStatusBar = (EventHandler) Delegate.Remove(this._onChangeStatusBar, value);
            }
        }

        /// <summary>
        /// Each read first clears the backing field through the setter, so the null check always
        /// passes. Every read therefore returns a new, unstarted thread that would run SaveOptions,
        /// and reading it starts nothing.
        /// </summary>
        private Thread oSaveThread
        {
            get
            {
                this.oSaveThread = null;
                if (this._savethread == null)
                {
                    this._savethread = new Thread(new ThreadStart(this.SaveOptions));
                }
                return this._savethread;
            }
            set
            {
                this._savethread = value;
            }
        }

        /// <summary>
        /// The seller data is read from Seller.txt in the startup folder on first use and then
        /// reused.
        /// </summary>
        private SellerDatas Seller
        {
            get
            {
                if (this._seller == null)
                {
                    // The file name is joined to StartupPath with a literal backslash. The
                    // constructor reads the "title" entry twice through this one cached instance.
                    this._seller = new SellerDatas(Application.StartupPath + @"\Seller.txt");
                }
                return this._seller;
            }
        }

        /// <summary>
        /// xmlSection names the settings section used by ReadProperties, SaveOptions and the change
        /// handlers that read or write settings directly.
        /// </summary>
        public FormOptions(String xmlSection)
        {
            // LicenseManager.Validate throws when no valid license is granted, so the form cannot
            // be built without one.
            this._license = (EvrefenLicense) LicenseManager.Validate(base.GetType(), this);
            this._logger = LogManager.GetLogger(typeof (FormOptions));
            this._xmlsection = xmlSection;
            // The controls exist only after InitializeComponent, so the visibility changes below
            // must follow it.
            this.InitializeComponent();
            // The language picker is hidden only when all three checks pass: the seller title is
            // present, it equals "Registre Nettoyeur" ignoring case, and the installed Windows UI
            // culture is French. If any check fails, the picker stays visible.
            if ((!String.IsNullOrEmpty(this.Seller["title"])) && 
                (String.Compare(this.Seller["title"], "Registre Nettoyeur", true) == 0) &&
                (String.Compare(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName, "fr", true) == 0))
            {
                // Hiding affects only display. ReadProperties still sets the combo text, and
                // SaveOptions still stores a language taken from it.
                this.lblLanguage.Visible = false;
                this.cboLanguage.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The null check covers disposal before InitializeComponent has created the container.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared by the Cancel button and by btnOK_Click after a successful save. btnClose is also
        /// the form's CancelButton, so pressing Escape runs this handler too.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The dialog closes only if the save succeeded. After a failed or rejected save it stays
        /// open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // SaveOptions runs synchronously here, so _plausibily already holds this call's result
            // when it is tested.
            this.SaveOptions();
            if (this._plausibily)
            {
                this.btnClose_Click(sender, e);
            }
        }

        /// <summary>
        /// Apply stays enabled after a failed save, so the user can retry.
        /// </summary>
        private void btnSaveOptions_Click(object sender, EventArgs e)
        {
            this.SaveOptions();
            if (this._plausibily)
            {
                this.btnSaveOptions.Enabled = false;
            }
        }

        /// <summary>
        /// Every update sub-control follows the master checkbox. Change tracking for the master
        /// comes from its Click event, which is wired to txtChanged.
        /// </summary>
        private void ckbCheck4Updates_CheckedChanged(object sender, EventArgs e)
        {
            // FormOptions_Load also calls this handler directly, so it should change nothing but
            // Enabled states.
            this.ckbCheck4UpdatesAfterStart.Enabled = this.ckbCheck4Updates.Checked;
            this.txtCheck4UpdatesAfterDays.Enabled = this.ckbCheck4Updates.Checked;
            this.lblCheck4UpdatesAfterDays.Enabled = this.ckbCheck4Updates.Checked;
            this.ckbCheck4UpdatesAfterStart.Enabled = this.ckbCheck4Updates.Checked;
            this.txtCheck4UpdatesAfterStartSec.Enabled = this.ckbCheck4Updates.Checked;
            this.lblCheck4UpdatesAfterStartSec.Enabled = this.ckbCheck4Updates.Checked;
        }

        /// <summary>
        /// Checking after-start disables the day interval, because only one timing mode applies.
        /// </summary>
        private void ckbCheck4UpdatesAfterStart_CheckedChanged(object sender, EventArgs e)
        {
            // Only the day field and its label respond here. The seconds field and its label keep
            // the state the master handler gave them.
            this.lblCheck4UpdatesAfterDays.Enabled = !this.ckbCheck4UpdatesAfterStart.Checked;
            this.txtCheck4UpdatesAfterDays.Enabled = !this.ckbCheck4UpdatesAfterStart.Checked;
            this.txtChanged(sender, e);
        }

        private void ckbCloseAfterRegScan_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbCloseAfterRegScan.Checked)
            {
                // Setting Checked raises this box's own CheckedChanged whenever the value changes,
                // and that event is wired to txtChanged, so Apply is enabled as well.
                this.ckbErrorDeleteAutomatic.Checked = true;
                // While exit-after-scan stays checked, disabling stops the user from clearing the
                // forced value. SaveOptions still reads Checked from the disabled box.
                this.ckbErrorDeleteAutomatic.Enabled = false;
            }
            else
            {
                // While exit-after-scan is checked, automatic repair is forced on and locked.
                // Unchecking it restores the last saved ErrorAutodel value instead of keeping the
                // forced one.
                this.ckbErrorDeleteAutomatic.Checked = (bool) Settings.GetValue(this._xmlsection, "ErrorAutodel", false);
                // This is the only place that undoes the lock set in the checked branch.
                this.ckbErrorDeleteAutomatic.Enabled = true;
            }
            this.txtChanged(sender, e);
        }

        private void ckbDeleteRegFileAfterDays_CheckedChanged(object sender, EventArgs e)
        {
            // The label pair and the days combo are usable only while delete-after-time is on.
            // SaveOptions checks the combo's Enabled state before it rejects an empty value.
            this.lblDeleteRegFileAfterDays1.Enabled = this.ckbDeleteRegFileAfterDays.Checked;
            this.lblDeleteRegFileAfterDays2.Enabled = this.ckbDeleteRegFileAfterDays.Checked;
            this.cboDeleteRegFileAfterDays.Enabled = this.ckbDeleteRegFileAfterDays.Checked;
            this.txtChanged(sender, e);
        }

        /// <summary>
        /// This uses Click rather than CheckedChanged, so the confirmation appears only when the
        /// user acts, not when ReadProperties sets the value. Answering No, which is the default
        /// button, puts the check back. Apply is enabled either way.
        /// </summary>
        private void ckbDeleteToRecycleBin_Click(object sender, EventArgs e)
        {
            // With automatic checking, Click fires after Checked has already toggled. An unchecked
            // box here means the user just turned the option off. Turning it on asks nothing,
            // because the short-circuit skips the message box.
            if ((!this.ckbDeleteToRecycleBin.Checked) && 
                (DialogResult.No == MessageBox.Show(Language.GetString(10043), Language.GetString(10044), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)))
            {
                // Setting Checked from code does not raise Click, so restoring the check does not
                // ask the question again.
                this.ckbDeleteToRecycleBin.Checked = true;
            }
            this.txtChanged(sender, e);
        }

        private void ckbStatusBar_CheckedChanged(object sender, EventArgs e)
        {
            // This value is written to the store at once, not on save, so Cancel does not undo it.
            // It also runs during loading whenever the stored value differs from the designer
            // default.
            Settings.SetValue(this._xmlsection, "ShowStatusBar", this.ckbStatusBar.Checked);
            this.txtChanged(sender, e);
            // Subscribers get the checkbox as sender. This runs after the setting is stored, so
            // they can read the new value.
            if (this._onChangeStatusBar != null)
            {
                // The original EventArgs is passed through unchanged and carries no status bar
                // value.
                this._onChangeStatusBar(sender, e);
            }
        }

        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a language only marks a pending change. The texts on this form are set by
            // SetCultureText, which is called only from FormOptions_Load.
            this.btnSaveOptions.Enabled = true;
        }

        private void FormOptions_Load(object sender, EventArgs e)
        {
            // Order matters here. Loading values and setting localized texts both fire change
            // handlers, which enable the Apply button. Syncing the update controls comes next, and
            // Apply is disabled last so the dialog opens with nothing pending.
            this.ReadProperties();
            this.SetCultureText();
            // This is called directly because CheckedChanged fires only when the value actually
            // changes. Without this call, the enabled state of the update controls could stay at
            // the designer defaults.
            this.ckbCheck4Updates_CheckedChanged(sender, e);
            this.btnSaveOptions.Enabled = false;
        }

        /// <summary>
        /// Designer layout and event wiring, and the wiring decides change tracking. Most
        /// checkboxes and the retention combo call txtChanged directly, and several boxes use
        /// dedicated handlers that also call it. lblCheck4UpdatesAfterDays calls it on TextChanged.
        /// The language combo enables Apply itself. ckbCheck4Updates uses Click for tracking and
        /// CheckedChanged for enabling. MaxLength on the text fields limits only typed input, not
        /// text loaded from settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabMainOptions = new System.Windows.Forms.TabControl();
            this.tabPageStandard = new System.Windows.Forms.TabPage();
            this.ckbTurbo4Analysis = new System.Windows.Forms.CheckBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.ckbDeleteToRecycleBin = new System.Windows.Forms.CheckBox();
            this.lblDeleteRegFileAfterDays2 = new System.Windows.Forms.Label();
            this.cboDeleteRegFileAfterDays = new System.Windows.Forms.ComboBox();
            this.lblDeleteRegFileAfterDays1 = new System.Windows.Forms.Label();
            this.ckbDeleteRegFileAfterDays = new System.Windows.Forms.CheckBox();
            this.ckbDeleteRegFileAfterReDo = new System.Windows.Forms.CheckBox();
            this.ckbCloseAfterRegScan = new System.Windows.Forms.CheckBox();
            this.ckbErrorDeleteAutomatic = new System.Windows.Forms.CheckBox();
            this.ckbRegScanAutoStart = new System.Windows.Forms.CheckBox();
            this.ckbStatusBar = new System.Windows.Forms.CheckBox();
            this.ckbWindowSettings = new System.Windows.Forms.CheckBox();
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
            this.tabMainOptions.Size = new System.Drawing.Size(354, 293);
            this.tabMainOptions.TabIndex = 54;
            // 
            // tabPageStandard
            // 
            this.tabPageStandard.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPageStandard.Controls.Add(this.ckbTurbo4Analysis);
            this.tabPageStandard.Controls.Add(this.lblLanguage);
            this.tabPageStandard.Controls.Add(this.cboLanguage);
            this.tabPageStandard.Controls.Add(this.ckbDeleteToRecycleBin);
            this.tabPageStandard.Controls.Add(this.lblDeleteRegFileAfterDays2);
            this.tabPageStandard.Controls.Add(this.cboDeleteRegFileAfterDays);
            this.tabPageStandard.Controls.Add(this.lblDeleteRegFileAfterDays1);
            this.tabPageStandard.Controls.Add(this.ckbDeleteRegFileAfterDays);
            this.tabPageStandard.Controls.Add(this.ckbDeleteRegFileAfterReDo);
            this.tabPageStandard.Controls.Add(this.ckbCloseAfterRegScan);
            this.tabPageStandard.Controls.Add(this.ckbErrorDeleteAutomatic);
            this.tabPageStandard.Controls.Add(this.ckbRegScanAutoStart);
            this.tabPageStandard.Controls.Add(this.ckbStatusBar);
            this.tabPageStandard.Controls.Add(this.ckbWindowSettings);
            this.tabPageStandard.Location = new System.Drawing.Point(4, 22);
            this.tabPageStandard.Name = "tabPageStandard";
            this.tabPageStandard.Size = new System.Drawing.Size(346, 267);
            this.tabPageStandard.TabIndex = 0;
            this.tabPageStandard.Text = "Allgemein";
            this.tabPageStandard.ToolTipText = "Standardeinstellungen";
            // 
            // ckbTurbo4Analysis
            // 
            this.ckbTurbo4Analysis.AutoSize = true;
            this.ckbTurbo4Analysis.Location = new System.Drawing.Point(16, 243);
            this.ckbTurbo4Analysis.Name = "ckbTurbo4Analysis";
            this.ckbTurbo4Analysis.Size = new System.Drawing.Size(153, 17);
            this.ckbTurbo4Analysis.TabIndex = 27;
            this.ckbTurbo4Analysis.Text = "Turbo for Registry analysis ";
            this.ckbTurbo4Analysis.UseVisualStyleBackColor = true;
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(128, 220);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(205, 16);
            this.lblLanguage.TabIndex = 26;
            this.lblLanguage.Text = "Lang";
            // 
            // cboLanguage
            // 
            this.cboLanguage.Items.AddRange(new object[] {
            "English",
            "Deutsch",
            "Français"});
            this.cboLanguage.Location = new System.Drawing.Point(16, 216);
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
            this.ckbDeleteToRecycleBin.Location = new System.Drawing.Point(16, 140);
            this.xpFocusProvider1.SetMargin(this.ckbDeleteToRecycleBin, 0);
            this.ckbDeleteToRecycleBin.Name = "ckbDeleteToRecycleBin";
            this.xpFocusProvider1.SetShowFocus(this.ckbDeleteToRecycleBin, true);
            this.helpProvider1.SetShowHelp(this.ckbDeleteToRecycleBin, true);
            this.ckbDeleteToRecycleBin.Size = new System.Drawing.Size(317, 31);
            this.ckbDeleteToRecycleBin.TabIndex = 22;
            this.ckbDeleteToRecycleBin.Text = "Recylebin";
            this.ckbDeleteToRecycleBin.Click += new System.EventHandler(this.ckbDeleteToRecycleBin_Click);
            // 
            // lblDeleteRegFileAfterDays2
            // 
            this.lblDeleteRegFileAfterDays2.AutoSize = true;
            this.lblDeleteRegFileAfterDays2.Enabled = false;
            this.lblDeleteRegFileAfterDays2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDeleteRegFileAfterDays2.Location = new System.Drawing.Point(212, 194);
            this.lblDeleteRegFileAfterDays2.Name = "lblDeleteRegFileAfterDays2";
            this.lblDeleteRegFileAfterDays2.Size = new System.Drawing.Size(78, 13);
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
            this.cboDeleteRegFileAfterDays.Location = new System.Drawing.Point(160, 190);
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
            this.lblDeleteRegFileAfterDays1.Location = new System.Drawing.Point(16, 194);
            this.lblDeleteRegFileAfterDays1.Name = "lblDeleteRegFileAfterDays1";
            this.lblDeleteRegFileAfterDays1.Size = new System.Drawing.Size(59, 13);
            this.lblDeleteRegFileAfterDays1.TabIndex = 19;
            this.lblDeleteRegFileAfterDays1.Text = "Datei nach";
            // 
            // ckbDeleteRegFileAfterDays
            // 
            this.ckbDeleteRegFileAfterDays.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbDeleteRegFileAfterDays.Location = new System.Drawing.Point(16, 170);
            this.xpFocusProvider1.SetMargin(this.ckbDeleteRegFileAfterDays, 0);
            this.ckbDeleteRegFileAfterDays.Name = "ckbDeleteRegFileAfterDays";
            this.xpFocusProvider1.SetShowFocus(this.ckbDeleteRegFileAfterDays, true);
            this.helpProvider1.SetShowHelp(this.ckbDeleteRegFileAfterDays, true);
            this.ckbDeleteRegFileAfterDays.Size = new System.Drawing.Size(317, 16);
            this.ckbDeleteRegFileAfterDays.TabIndex = 18;
            this.ckbDeleteRegFileAfterDays.Text = "Sicherungsdatei nach Zeit löschen";
            this.ckbDeleteRegFileAfterDays.CheckedChanged += new System.EventHandler(this.ckbDeleteRegFileAfterDays_CheckedChanged);
            // 
            // ckbDeleteRegFileAfterReDo
            // 
            this.ckbDeleteRegFileAfterReDo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbDeleteRegFileAfterReDo.Location = new System.Drawing.Point(16, 126);
            this.xpFocusProvider1.SetMargin(this.ckbDeleteRegFileAfterReDo, 0);
            this.ckbDeleteRegFileAfterReDo.Name = "ckbDeleteRegFileAfterReDo";
            this.xpFocusProvider1.SetShowFocus(this.ckbDeleteRegFileAfterReDo, true);
            this.helpProvider1.SetShowHelp(this.ckbDeleteRegFileAfterReDo, true);
            this.ckbDeleteRegFileAfterReDo.Size = new System.Drawing.Size(317, 16);
            this.ckbDeleteRegFileAfterReDo.TabIndex = 17;
            this.ckbDeleteRegFileAfterReDo.Text = "Sicherungsdatei nach Rücksicherung löschen";
            this.ckbDeleteRegFileAfterReDo.CheckedChanged += new System.EventHandler(this.txtChanged);
            // 
            // ckbCloseAfterRegScan
            // 
            this.ckbCloseAfterRegScan.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbCloseAfterRegScan.Location = new System.Drawing.Point(16, 104);
            this.xpFocusProvider1.SetMargin(this.ckbCloseAfterRegScan, 0);
            this.ckbCloseAfterRegScan.Name = "ckbCloseAfterRegScan";
            this.xpFocusProvider1.SetShowFocus(this.ckbCloseAfterRegScan, true);
            this.helpProvider1.SetShowHelp(this.ckbCloseAfterRegScan, true);
            this.ckbCloseAfterRegScan.Size = new System.Drawing.Size(317, 16);
            this.ckbCloseAfterRegScan.TabIndex = 16;
            this.ckbCloseAfterRegScan.Text = "Nach Analyse Programm beenden";
            this.ckbCloseAfterRegScan.CheckedChanged += new System.EventHandler(this.ckbCloseAfterRegScan_CheckedChanged);
            // 
            // ckbErrorDeleteAutomatic
            // 
            this.ckbErrorDeleteAutomatic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbErrorDeleteAutomatic.Location = new System.Drawing.Point(16, 82);
            this.xpFocusProvider1.SetMargin(this.ckbErrorDeleteAutomatic, 0);
            this.ckbErrorDeleteAutomatic.Name = "ckbErrorDeleteAutomatic";
            this.xpFocusProvider1.SetShowFocus(this.ckbErrorDeleteAutomatic, true);
            this.helpProvider1.SetShowHelp(this.ckbErrorDeleteAutomatic, true);
            this.ckbErrorDeleteAutomatic.Size = new System.Drawing.Size(317, 16);
            this.ckbErrorDeleteAutomatic.TabIndex = 15;
            this.ckbErrorDeleteAutomatic.Text = "Fehler automatisch entfernen";
            this.ckbErrorDeleteAutomatic.CheckedChanged += new System.EventHandler(this.txtChanged);
            // 
            // ckbRegScanAutoStart
            // 
            this.ckbRegScanAutoStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbRegScanAutoStart.Location = new System.Drawing.Point(16, 60);
            this.xpFocusProvider1.SetMargin(this.ckbRegScanAutoStart, 0);
            this.ckbRegScanAutoStart.Name = "ckbRegScanAutoStart";
            this.xpFocusProvider1.SetShowFocus(this.ckbRegScanAutoStart, true);
            this.helpProvider1.SetShowHelp(this.ckbRegScanAutoStart, true);
            this.ckbRegScanAutoStart.Size = new System.Drawing.Size(317, 16);
            this.ckbRegScanAutoStart.TabIndex = 14;
            this.ckbRegScanAutoStart.Text = "Analyse bei Programmstart starten";
            this.ckbRegScanAutoStart.CheckedChanged += new System.EventHandler(this.txtChanged);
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
            this.ckbStatusBar.Size = new System.Drawing.Size(317, 16);
            this.ckbStatusBar.TabIndex = 12;
            this.ckbStatusBar.Text = "Statusleiste anzeigen";
            this.ckbStatusBar.CheckedChanged += new System.EventHandler(this.ckbStatusBar_CheckedChanged);
            // 
            // ckbWindowSettings
            // 
            this.ckbWindowSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpProvider1.SetHelpString(this.ckbWindowSettings, "");
            this.ckbWindowSettings.Location = new System.Drawing.Point(16, 16);
            this.xpFocusProvider1.SetMargin(this.ckbWindowSettings, 0);
            this.ckbWindowSettings.Name = "ckbWindowSettings";
            this.xpFocusProvider1.SetShowFocus(this.ckbWindowSettings, true);
            this.helpProvider1.SetShowHelp(this.ckbWindowSettings, true);
            this.ckbWindowSettings.Size = new System.Drawing.Size(317, 16);
            this.ckbWindowSettings.TabIndex = 10;
            this.ckbWindowSettings.Text = "Fenstereinstellungen speichern";
            this.ckbWindowSettings.CheckedChanged += new System.EventHandler(this.txtChanged);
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
            this.tabPageUpdate.Size = new System.Drawing.Size(346, 267);
            this.tabPageUpdate.TabIndex = 2;
            this.tabPageUpdate.Text = "Online-Update";
            this.tabPageUpdate.ToolTipText = "Updateeinstellungen";
            // 
            // lblCheck4UpdatesAfterStartSec
            // 
            this.lblCheck4UpdatesAfterStartSec.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCheck4UpdatesAfterStartSec.Location = new System.Drawing.Point(58, 148);
            this.lblCheck4UpdatesAfterStartSec.Name = "lblCheck4UpdatesAfterStartSec";
            this.lblCheck4UpdatesAfterStartSec.Size = new System.Drawing.Size(285, 29);
            this.lblCheck4UpdatesAfterStartSec.TabIndex = 15;
            this.lblCheck4UpdatesAfterStartSec.Text = "label1";
            // 
            // txtCheck4UpdatesAfterStartSec
            // 
            this.txtCheck4UpdatesAfterStartSec.Enabled = false;
            this.txtCheck4UpdatesAfterStartSec.Location = new System.Drawing.Point(32, 144);
            this.txtCheck4UpdatesAfterStartSec.MaxLength = 3;
            this.txtCheck4UpdatesAfterStartSec.Name = "txtCheck4UpdatesAfterStartSec";
            this.txtCheck4UpdatesAfterStartSec.Size = new System.Drawing.Size(24, 20);
            this.txtCheck4UpdatesAfterStartSec.TabIndex = 14;
            this.txtCheck4UpdatesAfterStartSec.Text = "30";
            // 
            // lblCheck4UpdatesAfterDays
            // 
            this.lblCheck4UpdatesAfterDays.AutoSize = true;
            this.lblCheck4UpdatesAfterDays.Location = new System.Drawing.Point(58, 104);
            this.lblCheck4UpdatesAfterDays.Name = "lblCheck4UpdatesAfterDays";
            this.lblCheck4UpdatesAfterDays.Size = new System.Drawing.Size(35, 13);
            this.lblCheck4UpdatesAfterDays.TabIndex = 10;
            this.lblCheck4UpdatesAfterDays.Text = "label1";
            this.lblCheck4UpdatesAfterDays.TextChanged += new System.EventHandler(this.txtChanged);
            // 
            // ckbCheck4UpdatesAfterStart
            // 
            this.ckbCheck4UpdatesAfterStart.AutoSize = true;
            this.ckbCheck4UpdatesAfterStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbCheck4UpdatesAfterStart.Location = new System.Drawing.Point(32, 125);
            this.xpFocusProvider1.SetMargin(this.ckbCheck4UpdatesAfterStart, 0);
            this.ckbCheck4UpdatesAfterStart.Name = "ckbCheck4UpdatesAfterStart";
            this.xpFocusProvider1.SetShowFocus(this.ckbCheck4UpdatesAfterStart, true);
            this.ckbCheck4UpdatesAfterStart.Size = new System.Drawing.Size(73, 18);
            this.ckbCheck4UpdatesAfterStart.TabIndex = 9;
            this.ckbCheck4UpdatesAfterStart.Text = "afterstart";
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
            this.ckbCheck4Updates.Size = new System.Drawing.Size(316, 16);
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
            this.ckbUpdateSilent.Size = new System.Drawing.Size(316, 16);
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
            this.ckbAutoDownload.Size = new System.Drawing.Size(316, 16);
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
            this.ckbAutoInstall.Size = new System.Drawing.Size(316, 16);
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
            this.btnSaveOptions.Location = new System.Drawing.Point(338, 325);
            this.xpFocusProvider1.SetMargin(this.btnSaveOptions, 0);
            this.btnSaveOptions.Name = "btnSaveOptions";
            this.xpFocusProvider1.SetShowFocus(this.btnSaveOptions, true);
            this.btnSaveOptions.Size = new System.Drawing.Size(88, 24);
            this.btnSaveOptions.TabIndex = 58;
            this.btnSaveOptions.Text = "Ü&bernehmen";
            this.toolTip1.SetToolTip(this.btnSaveOptions, "Einstellungen speichern");
            this.btnSaveOptions.UseVisualStyleBackColor = false;
            this.btnSaveOptions.Click += new System.EventHandler(this.btnSaveOptions_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(154, 325);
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
            this.btnClose.Location = new System.Drawing.Point(242, 325);
            this.xpFocusProvider1.SetMargin(this.btnClose, 0);
            this.btnClose.Name = "btnClose";
            this.xpFocusProvider1.SetShowFocus(this.btnClose, true);
            this.btnClose.Size = new System.Drawing.Size(88, 24);
            this.btnClose.TabIndex = 56;
            this.btnClose.Text = "&Abbrechen";
            this.toolTip1.SetToolTip(this.btnClose, "Schließen ohne speichern");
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
            this.verlaufPanel1.Size = new System.Drawing.Size(56, 363);
            this.verlaufPanel1.TabIndex = 55;
            this.verlaufPanel1.Vertical = false;
            // 
            // rotationLabel1
            // 
            this.rotationLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rotationLabel1.BackColor = System.Drawing.Color.Transparent;
            this.rotationLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rotationLabel1.ForeColor = System.Drawing.Color.DimGray;
            this.rotationLabel1.IsStandardLabel = false;
            this.rotationLabel1.Location = new System.Drawing.Point(16, 40);
            this.rotationLabel1.Name = "rotationLabel1";
            this.rotationLabel1.Rotate = true;
            this.rotationLabel1.RotateRate = 180F;
            this.rotationLabel1.Size = new System.Drawing.Size(40, 283);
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(442, 363);
            this.Controls.Add(this.btnSaveOptions);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.verlaufPanel1);
            this.Controls.Add(this.tabMainOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormOption";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormOptions_Load);
            this.tabMainOptions.ResumeLayout(false);
            this.tabPageStandard.ResumeLayout(false);
            this.tabPageStandard.PerformLayout();
            this.tabPageUpdate.ResumeLayout(false);
            this.tabPageUpdate.PerformLayout();
            this.verlaufPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Everything loads inside one try block. A stored value of an unexpected type makes its
        /// cast throw, and every control after it keeps its designer default. Keys must match the
        /// ones used in SaveOptions.
        /// </summary>
        private void ReadProperties()
        {
            // Declared outside the try only to hold the stored language code. It is not used after
            // the block.
            String cultureString = null;
            try
            {
                this._logger.Info("ReadProperties Optionen ->");
                this.ckbCheck4Updates.Checked = (bool) Settings.GetValue(this._xmlsection, "Check4Updates", true);
                // If this turns on, its handler disables the day field and label and also enables
                // Apply.
                this.ckbCheck4UpdatesAfterStart.Checked = (bool) Settings.GetValue(this._xmlsection, "Check4UpdatesAfterStart", false);
                // This value is stored as an integer, so it is converted to text for the field.
                // The default is 30.
                this.txtCheck4UpdatesAfterDays.Text = Settings.GetValue(this._xmlsection, "Check4UpdatesAfterDays", 30).ToString();
                // Turning this on enables the retention label pair and combo through its handler,
                // before the combo's text is loaded further down.
                this.ckbDeleteRegFileAfterDays.Checked = (bool) Settings.GetValue(this._xmlsection, "DelFileAfterDays", false);
                this.ckbDeleteRegFileAfterReDo.Checked = (bool) Settings.GetValue(this._xmlsection, "DelFileAfterReDo", false);
                // The designer starts this box checked, so a stored false changes it here.
                this.ckbDeleteToRecycleBin.Checked = (bool) Settings.GetValue(this._xmlsection, "DelToRecycleBin", false);
                this.ckbStatusBar.Checked = (bool) Settings.GetValue(this._xmlsection, "ShowStatusBar", true);
                this.ckbWindowSettings.Checked = (bool) Settings.GetValue(this._xmlsection, "SaveWindowSettings", false);
                this.ckbRegScanAutoStart.Checked = (bool) Settings.GetValue(this._xmlsection, "ScanAutostart", false);
                // Order matters with the next line. If CloseAfterScan loads as true, its handler
                // then forces this box checked and disabled. For example, stored ErrorAutodel
                // false with CloseAfterScan true gives a checked, locked box. In the reverse order
                // the box would end up unchecked yet disabled.
                this.ckbErrorDeleteAutomatic.Checked = (bool) Settings.GetValue(this._xmlsection, "ErrorAutodel", false);
                this.ckbCloseAfterRegScan.Checked = (bool) Settings.GetValue(this._xmlsection, "CloseAfterScan", false);
                // Cast to String. A value stored as another type throws here, which leaves the
                // seconds field, the turbo box, the language and the update options at their
                // designer defaults.
                this.cboDeleteRegFileAfterDays.Text = (String) Settings.GetValue(this._xmlsection, "DelFileAfterDays_Days", "30");
                this.txtCheck4UpdatesAfterStartSec.Text = (String) Settings.GetValue(this._xmlsection, "Check4UpdatesAfterStartSec", "30");
                // The label's enabled state follows the after-start box here, but FormOptions_Load
                // then recomputes it from the master update checkbox.
                this.lblCheck4UpdatesAfterStartSec.Enabled = this.ckbCheck4UpdatesAfterStart.Checked;
                // The day label's enabled state is the inverse of after-start, matching the
                // after-start handler.
                this.lblCheck4UpdatesAfterDays.Enabled = !this.ckbCheck4UpdatesAfterStart.Checked;
                // Unlike most booleans above, the fallback argument here is true.
                this.ckbTurbo4Analysis.Checked = (bool) Settings.GetValue(this._xmlsection, "Turbo4Analysis", true);
                // If the stored code is unknown, English is shown. If the store returns null,
                // Deutsch is shown. This differs from saving, where unmatched text becomes "de".
                cultureString = (String) Settings.GetValue(this._xmlsection, "Language", "de");
                if (cultureString != null)
                {
                    // Codes compare case-insensitively, so "EN" also selects English.
                    if (String.Compare(cultureString, "en", true) == 0)
                    {
                        // Items[0] is "English". Setting Text to an item's text can change the
                        // selection and raise SelectedIndexChanged, which enables Apply.
                        this.cboLanguage.Text = this.cboLanguage.Items[0].ToString();
                    }
                    else if (String.Compare(cultureString, "de", true) == 0)
                    {
                        this.cboLanguage.Text = this.cboLanguage.Items[1].ToString();
                    }
                    else if (String.Compare(cultureString, "fr", true) == 0)
                    {
                        this.cboLanguage.Text = this.cboLanguage.Items[2].ToString();
                    }
                    else
                    {
                        this.cboLanguage.Text = this.cboLanguage.Items[0].ToString();
                    }
                }
                else
                {
                    this.cboLanguage.Text = this.cboLanguage.Items[1].ToString();
                }
                // These come from the separate update store under the fixed "Update" section, not
                // _xmlsection. They are read last, so any earlier throw leaves them at their
                // designer defaults.
                this.ckbAutoDownload.Checked = (bool) UpdateSettings.GetValue("Update", "autodownload", false);
                this.ckbAutoInstall.Checked = (bool) UpdateSettings.GetValue("Update", "autoinstall", false);
                this.ckbUpdateSilent.Checked = (bool) UpdateSettings.GetValue("Update", "silentmodus", false);
            }
            catch (Exception exception)
            {
                // The error is logged and swallowed. The dialog still opens, with the controls
                // from the failing key onwards unchanged.
                this._logger.Error("ReadProperties Optionen: ", exception);
            }
            this._logger.Info("ReadProperties Optionen <-");
        }

        private void SaveOptions()
        {
            // Fallback day interval, written when the text cannot be converted.
            Int32 num = 30;
            // The flag starts false and becomes true only after both stores are written. Every
            // early return and every exception leaves it false, which keeps OK from closing and
            // Apply from disabling.
            this._plausibily = false;
            try
            {
                this._logger.Info("SaveOptions ->");
                this.Cursor = Cursors.WaitCursor;

                // An empty retention value blocks saving only while its checkbox is enabled. The
                // field is reset to "30" and nothing at all is written. The reset also re-enables
                // Apply through txtChanged.
                if ((this.cboDeleteRegFileAfterDays.Enabled) && (this.cboDeleteRegFileAfterDays.Text.Equals(string.Empty)))
                {
                    // Title and text come from the Language table. The box is modal, so the reset
                    // below happens after the user dismisses it.
                    MessageBox.Show(Language.GetString(10031), Language.GetString(10032), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.cboDeleteRegFileAfterDays.Text = "30";
                    this._logger.Debug("DeleteRegFileAfterDays falscher Wert");
                    return;
                }
                // Text that is not a number keeps the default. For example, "7" stores 7, while ""
                // or "ab" stores 30.
                try
                {
                    // Format errors and overflow errors both land in the empty catch, which leaves
                    // num at its fallback.
                    num = Convert.ToInt32(this.txtCheck4UpdatesAfterDays.Text);
                }
                catch
                {
                }

                
                // Keys are written one at a time. If one write throws, the keys already written
                // keep their new values.
                Settings.SetValue(this._xmlsection, "Check4Updates", this.ckbCheck4Updates.Checked);
                Settings.SetValue(this._xmlsection, "Check4UpdatesAfterStart", this.ckbCheck4UpdatesAfterStart.Checked);
                // Stored as an int, which ReadProperties turns back into text with ToString rather
                // than a cast.
                Settings.SetValue(this._xmlsection, "Check4UpdatesAfterDays", num);
                Settings.SetValue(this._xmlsection, "DelFileAfterDays", this.ckbDeleteRegFileAfterDays.Checked);
                Settings.SetValue(this._xmlsection, "DelFileAfterReDo", this.ckbDeleteRegFileAfterReDo.Checked);
                Settings.SetValue(this._xmlsection, "Check4UpdateAfterStart", this.ckbCheck4UpdatesAfterStart.Checked);
                // Written as the checkbox stands, after the Click confirmation has already had its
                // chance to restore it.
                Settings.SetValue(this._xmlsection, "DelToRecycleBin", this.ckbDeleteToRecycleBin.Checked);
                // Written again here, even though the checkbox handler already stored it on
                // change.
                Settings.SetValue(this._xmlsection, "ShowStatusBar", this.ckbStatusBar.Checked);
                Settings.SetValue(this._xmlsection, "SaveWindowSettings", this.ckbWindowSettings.Checked);
                // These two values are stored as strings without checks, and ReadProperties casts
                // them back to String.
                Settings.SetValue(this._xmlsection, "DelFileAfterDays_Days", this.cboDeleteRegFileAfterDays.Text);
                Settings.SetValue(this._xmlsection, "Check4UpdatesAfterStartSec", this.txtCheck4UpdatesAfterStartSec.Text);
                Settings.SetValue(this._xmlsection, "ScanAutostart", this.ckbRegScanAutoStart.Checked);
                // While exit-after-scan is checked this is always true, because that box's handler
                // forces it.
                Settings.SetValue(this._xmlsection, "ErrorAutodel", this.ckbErrorDeleteAutomatic.Checked);
                Settings.SetValue(this._xmlsection, "CloseAfterScan", this.ckbCloseAfterRegScan.Checked);
                Settings.SetValue(this._xmlsection, "Turbo4Analysis", this.ckbTurbo4Analysis.Checked);

                // The language is mapped by item position: 0 is "en", 1 is "de", 2 is "fr".
                // ReadProperties uses the same indexes, so reordering the items breaks both
                // directions. Text that matches no item is saved as "de".
                if (String.Compare(this.cboLanguage.Text, this.cboLanguage.Items[0].ToString(), true) == 0)
                {
                    // Only these three codes are written, and ReadProperties matches the same
                    // three.
                    Settings.SetValue(this._xmlsection, "Language", "en");
                }
                else if (String.Compare(this.cboLanguage.Text, this.cboLanguage.Items[1].ToString(), true) == 0)
                {
                    Settings.SetValue(this._xmlsection, "Language", "de");
                }
                else if (String.Compare(this.cboLanguage.Text, this.cboLanguage.Items[2].ToString(), true) == 0)
                {
                    Settings.SetValue(this._xmlsection, "Language", "fr");
                }
                else
                {
                    Settings.SetValue(this._xmlsection, "Language", "de");
                }
                this._logger.Debug("Programmeinstellungen gespeichert");

                // The update options go to a separate store under the "Update" section. If writing
                // the program settings throws, these are never written.
                UpdateSettings.SetValue("Update", "autodownload", this.ckbAutoDownload.Checked);
                UpdateSettings.SetValue("Update", "autoinstall", this.ckbAutoInstall.Checked);
                UpdateSettings.SetValue("Update", "silentmodus", this.ckbUpdateSilent.Checked);
                this._logger.Debug("Updateeinstellungen gespeichert");

                this._plausibily = true;

                return;
            }
            catch (Exception exception)
            {
                // The failure is only logged as a warning, and the user sees no message.
                this._logger.Warn("SaveOptions", exception);
                return;
            }
            finally
            {
                // The cursor is reset here so it is restored on the validation return and on
                // exceptions too.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces the designer's German texts with strings from the Language table, chosen by
        /// number. Changing lblCheck4UpdatesAfterDays.Text raises its TextChanged, which is wired
        /// to txtChanged, so Load must disable Apply afterwards. Most inputs get the same key for
        /// tooltip and help string. ckbCheck4Updates, txtCheck4UpdatesAfterDays,
        /// ckbCheck4UpdatesAfterStart and cboLanguage use a different key for each.
        /// </summary>
        private void SetCultureText()
        {
            this.Text = Language.GetString(10003);

            this.btnOK.Text = Language.GetString(10000);
            this.btnClose.Text = Language.GetString(10001);
            this.btnSaveOptions.Text = Language.GetString(10002);

            // The window title and the rotated side label share one key.
            this.rotationLabel1.Text = Language.GetString(10003);
            this.tabPageStandard.Text = Language.GetString(10004);
            this.tabPageUpdate.Text = Language.GetString(10005);

            this.ckbAutoDownload.Text = Language.GetString(10007);
            this.ckbAutoInstall.Text = Language.GetString(10009);

            this.ckbCloseAfterRegScan.Text = Language.GetString(10011);
            this.ckbDeleteRegFileAfterDays.Text = Language.GetString(10013);
            this.ckbDeleteRegFileAfterReDo.Text = Language.GetString(10015);
            this.ckbErrorDeleteAutomatic.Text = Language.GetString(10017);
            this.ckbRegScanAutoStart.Text = Language.GetString(10021);
            this.ckbStatusBar.Text = Language.GetString(10023);
            this.ckbUpdateSilent.Text = Language.GetString(10025);
            this.ckbWindowSettings.Text = Language.GetString(10027);
            this.ckbDeleteToRecycleBin.Text = Language.GetString(10034);

            this.lblDeleteRegFileAfterDays1.Text = Language.GetString(10029);
            this.lblDeleteRegFileAfterDays2.Text = Language.GetString(10030);

            // Assigning Text on checkboxes does not raise CheckedChanged, so these calls leave the
            // Enabled states from ReadProperties as they are.
            this.ckbCheck4Updates.Text = Language.GetString(10056);
            this.lblCheck4UpdatesAfterDays.Text = Language.GetString(10057);
            this.ckbCheck4UpdatesAfterStart.Text = Language.GetString(10058);
            
            this.lblLanguage.Text = Language.GetString(10065);
            this.lblCheck4UpdatesAfterStartSec.Text = Language.GetString(10068);
            this.ckbTurbo4Analysis.Text = Language.GetString(10046);


            // ToolTipandText
            this.toolTip1.SetToolTip(this.btnOK, Language.GetString(10070));
            this.toolTip1.SetToolTip(this.btnClose, Language.GetString(10071));
            this.toolTip1.SetToolTip(this.btnSaveOptions, Language.GetString(10072));
            this.toolTip1.SetToolTip(this.ckbAutoDownload, Language.GetString(10008));
            this.helpProvider1.SetHelpString(this.ckbAutoDownload, Language.GetString(10008));
            this.toolTip1.SetToolTip(this.ckbAutoInstall, Language.GetString(10010));
            this.helpProvider1.SetHelpString(this.ckbAutoInstall, Language.GetString(10010));
            this.toolTip1.SetToolTip(this.ckbCloseAfterRegScan, Language.GetString(10012));
            this.helpProvider1.SetHelpString(this.ckbCloseAfterRegScan, Language.GetString(10012));
            this.toolTip1.SetToolTip(this.ckbDeleteRegFileAfterDays, Language.GetString(10014));
            this.helpProvider1.SetHelpString(this.ckbDeleteRegFileAfterDays, Language.GetString(10014));
            this.toolTip1.SetToolTip(this.ckbDeleteRegFileAfterReDo, Language.GetString(10016));
            this.helpProvider1.SetHelpString(this.ckbDeleteRegFileAfterReDo, Language.GetString(10016));
            this.toolTip1.SetToolTip(this.ckbErrorDeleteAutomatic, Language.GetString(10018));
            this.helpProvider1.SetHelpString(this.ckbErrorDeleteAutomatic, Language.GetString(10018));
            this.toolTip1.SetToolTip(this.ckbRegScanAutoStart, Language.GetString(10022));
            this.helpProvider1.SetHelpString(this.ckbRegScanAutoStart, Language.GetString(10022));
            this.toolTip1.SetToolTip(this.ckbStatusBar, Language.GetString(10024));
            this.helpProvider1.SetHelpString(this.ckbStatusBar, Language.GetString(10024));
            this.toolTip1.SetToolTip(this.ckbUpdateSilent, Language.GetString(10026));
            this.helpProvider1.SetHelpString(this.ckbUpdateSilent, Language.GetString(10026));
            this.toolTip1.SetToolTip(this.ckbWindowSettings, Language.GetString(10028));
            this.helpProvider1.SetHelpString(this.ckbWindowSettings, Language.GetString(10028));
            this.toolTip1.SetToolTip(this.ckbDeleteToRecycleBin, Language.GetString(10042));
            this.helpProvider1.SetHelpString(this.ckbDeleteToRecycleBin, Language.GetString(10042));
            this.toolTip1.SetToolTip(this.cboDeleteRegFileAfterDays, Language.GetString(10045));
            this.helpProvider1.SetHelpString(this.cboDeleteRegFileAfterDays, Language.GetString(10045));
            this.toolTip1.SetToolTip(this.ckbCheck4Updates, Language.GetString(10059));
            this.helpProvider1.SetHelpString(this.ckbCheck4Updates, Language.GetString(10060));
            this.toolTip1.SetToolTip(this.txtCheck4UpdatesAfterDays, Language.GetString(10061));
            this.helpProvider1.SetHelpString(this.txtCheck4UpdatesAfterDays, Language.GetString(10062));
            this.toolTip1.SetToolTip(this.ckbCheck4UpdatesAfterStart, Language.GetString(10063));
            this.helpProvider1.SetHelpString(this.ckbCheck4UpdatesAfterStart, Language.GetString(10064));
            this.toolTip1.SetToolTip(this.cboLanguage, Language.GetString(10066));
            this.helpProvider1.SetHelpString(this.cboLanguage, Language.GetString(10067));
            this.toolTip1.SetToolTip(this.txtCheck4UpdatesAfterStartSec, Language.GetString(10069));
            this.helpProvider1.SetHelpString(this.txtCheck4UpdatesAfterStartSec, Language.GetString(10069));
            this.toolTip1.SetToolTip(this.ckbTurbo4Analysis, Language.GetString(10047));
            this.helpProvider1.SetHelpString(this.ckbTurbo4Analysis, Language.GetString(10047));

        }

        /// <summary>
        /// This handler is shared by most inputs. Any edit enables Apply, and only a successful
        /// Apply or a fresh load disables it again.
        /// </summary>
        private void txtChanged(object sender, EventArgs e)
        {
            // Both arguments are ignored, so any event with the EventHandler shape can use this,
            // including Click and TextChanged.
            this.btnSaveOptions.Enabled = true;
        }
    }
}
