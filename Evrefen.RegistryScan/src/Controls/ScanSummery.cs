/*
 * A summary page with one action button and a backup checkbox. The button is built from a panel, a
 * link and three stacked 48x48 icons. The owner drives the button through IsScanStarted,
 * ErrorsFound and EnableStartButton, and each of those setters rewrites lnkStart.Text.
 * pnlStart_Click reads that text back to choose an action: OnRegistryBackup followed by
 * OnScanStart(true), or OnDeleteErrors, or OnScanStart(false). Setup runs in a fixed order: store
 * the owned FormRegScan, build the designer controls, set the thread culture, then load the
 * localized texts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Evrefen.RegistryScan.Data;
using Evrefen.RegistryScan.Forms;
using Evrefen.Common;
using Evrefen.Common.Logging;


namespace Evrefen.RegistryScan.Controls
{
  /// <summary>
  /// Panel with one action button whose meaning (start, stop or delete found errors) is carried by
  /// the text of lnkStart.
  /// </summary>
  internal class ScanSummery : UserControl
  {
    #region Members
    /// <summary>
    /// Carries true to request a scan start and false to request a stop. pnlStart_Click is its only
    /// raiser, and it raises nothing unless OnDeleteErrors also has a subscriber.
    /// </summary>
    internal event ScanStatusHandler OnScanStart;
    /// <summary>
    /// Receives the clicked panel, link or picture as sender, unlike OnRegistryBackup, which
    /// receives the checkbox.
    /// </summary>
    internal event System.EventHandler OnDeleteErrors;
    /// <summary>
    /// Optional: without a subscriber, a checked backup box is ignored and the scan still starts.
    /// </summary>
    internal event System.EventHandler OnRegistryBackup;

    private Log _logger = null;
    private TD.Eyefinder.HeaderControl headerCtlSummery;
    private SteepValley.Windows.Forms.XPDivider xpDivider1;
    private TD.Eyefinder.HeaderControl headerCtlSummeryMain;
    private ScanCategoryResult scanCategoryResult1;
    private System.Windows.Forms.LinkLabel lnkStart;
    private System.Windows.Forms.Panel pnlStart;
    private System.Windows.Forms.PictureBox picStart;
    private System.Windows.Forms.PictureBox picInfo;
    private System.Windows.Forms.PictureBox picStop;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.PictureBox picDelete;
    private System.Windows.Forms.Label lblSummeryText2;
    private System.Windows.Forms.Label lblSummeryText1;
    private System.Windows.Forms.CheckBox ckbRegistryBackup;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Owned by this control: clearing the property disposes the form it held.
    /// </summary>
    private FormRegScan _formregscan;
    private FormRegScan oFormRegScan {
      get {return _formregscan;}
      set { 
        // Assigning null disposes the previous form; assigning a new form does not dispose the old
        // one.
        if(value == null && _formregscan != null){
          _formregscan.Dispose();
        }
        _formregscan = value;
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Passes straight through to scanCategoryResult1; this control keeps no copy of the text.
    /// </summary>
    internal string HeaderText {
      get {return scanCategoryResult1.HeaderText;}
      set {scanCategoryResult1.HeaderText = value;}
    }
    internal string DetailsText {
      get {return scanCategoryResult1.Text;}
      set {scanCategoryResult1.DetailsText = value;}
    }

    /// <summary>
    /// Write-only. The three 48x48 pictures share one spot in pnlStart, so bring-to-front picks the
    /// visible icon. The link text set here is what pnlStart_Click later compares against.
    /// </summary>
    internal bool IsScanStarted{
      set {
        if(value == true){
          // Text 10033 matches neither comparison in pnlStart_Click, so a click in this state
          // falls to the else branch and raises OnScanStart(false).
          lnkStart.Text = Language.GetString(10033);
          pnlStart.SendToBack();
          picDelete.SendToBack();
          picStop.BringToFront();
          // The backup choice is locked while a scan runs, since the backup is only taken before
          // OnScanStart(true).
          ckbRegistryBackup.Enabled = false;
          toolTip1.SetToolTip(lnkStart, Language.GetString(10058));
          toolTip1.SetToolTip(pnlStart, Language.GetString(10058));
        }else{
          lnkStart.Text = Language.GetString(10032);
          picStop.SendToBack();
          picDelete.SendToBack();
          pnlStart.BringToFront();
          ckbRegistryBackup.Enabled = true;
          toolTip1.SetToolTip(lnkStart, Language.GetString(10057));
          toolTip1.SetToolTip(pnlStart, Language.GetString(10057));
        }
        // Both state setters reveal the result box that MyInitialize hides at start.
        scanCategoryResult1.Visible = true; 
      }
    }
    /// <summary>
    /// Write-only. False restores the start state but, unlike IsScanStarted, leaves the backup
    /// checkbox as it is.
    /// </summary>
    internal bool ErrorsFound {
      set {
        if(value == true){
          // Text 10034 is the one pnlStart_Click matches to raise OnDeleteErrors instead of a scan
          // event.
          lnkStart.Text = Language.GetString(10034);
          pnlStart.SendToBack();
          picStop.SendToBack();
          picDelete.BringToFront();
          toolTip1.SetToolTip(lnkStart, Language.GetString(10059));
          toolTip1.SetToolTip(pnlStart, Language.GetString(10059));
        }else{
          lnkStart.Text = Language.GetString(10032);
          picStop.SendToBack();
          picDelete.SendToBack();
          pnlStart.BringToFront();
          toolTip1.SetToolTip(lnkStart, Language.GetString(10057));
          toolTip1.SetToolTip(pnlStart, Language.GetString(10057));
        }
        scanCategoryResult1.Visible = true; 
      }
    }

    /// <summary>
    /// Enables or disables every clickable part of the button together, so no single icon stays
    /// clickable alone.
    /// </summary>
    internal bool EnableStartButton{
      set {
        // Each picture sits inside pnlStart and has its own Click handler, so each needs its own
        // Enabled flag.
        pnlStart.Enabled = value;
        picStart.Enabled = value;
        picStop.Enabled = value;
        picInfo.Enabled = value;
        picDelete.Enabled = value;
        lnkStart.Enabled = value;
      }
    }
    #endregion

    #region constructor/destructor
    /// <summary>
    /// The parameter shares the property's name, so the body uses "this." to reach the property
    /// setter rather than the parameter.
    /// </summary>
    internal ScanSummery(FormRegScan oFormRegScan){
      try {
        // The logger is fetched first, so it exists even if a later step throws into the empty
        // catch.
        _logger = LogManager.GetLogger(typeof(ScanSummery));

        // Stored before InitializeComponent; any exception in the constructor is swallowed,
        // leaving the control possibly half set up.
        this.oFormRegScan = oFormRegScan;

        //This call is needed for the Windows Form Designer.
        InitializeComponent();

        // The culture must be set before MyInitialize so the localized texts are fetched in the
        // application's language.
        System.Threading.Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;
        // Replaces the designer's fixed German texts, such as "Zusammenfassung" and "Start", with
        // strings looked up through Language.
        MyInitialize();
      } catch{};
    }
    #endregion

    #region dispose
    protected override void Dispose( bool disposing )
    {
      // Managed children and the owned form are released only on the disposing path, not when
      // called from a finalizer.
      if(disposing) {
        if(components != null)
          components.Dispose();
        // Setting null disposes the owned FormRegScan.
        this.oFormRegScan = null;
      }
      
      // Runs on both paths, after this control's own cleanup.
      base.Dispose(disposing);
    }   
  
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanSummery));
      this.headerCtlSummeryMain = new TD.Eyefinder.HeaderControl();
      this.picInfo = new System.Windows.Forms.PictureBox();
      this.headerCtlSummery = new TD.Eyefinder.HeaderControl();
      this.lblSummeryText1 = new System.Windows.Forms.Label();
      this.lblSummeryText2 = new System.Windows.Forms.Label();
      this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
      this.picStart = new System.Windows.Forms.PictureBox();
      this.lnkStart = new System.Windows.Forms.LinkLabel();
      this.pnlStart = new System.Windows.Forms.Panel();
      this.picStop = new System.Windows.Forms.PictureBox();
      this.picDelete = new System.Windows.Forms.PictureBox();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.ckbRegistryBackup = new System.Windows.Forms.CheckBox();
      this.scanCategoryResult1 = new Evrefen.RegistryScan.Controls.ScanCategoryResult();
      ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
      this.headerCtlSummery.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picStart)).BeginInit();
      this.pnlStart.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picStop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picDelete)).BeginInit();
      this.SuspendLayout();
      // 
      // headerCtlSummeryMain
      // 
      this.headerCtlSummeryMain.Dock = System.Windows.Forms.DockStyle.Top;
      this.headerCtlSummeryMain.ForeColor = System.Drawing.SystemColors.ControlText;
      this.headerCtlSummeryMain.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.headerCtlSummeryMain.Image = ((System.Drawing.Image)(resources.GetObject("headerCtlSummeryMain.Image")));
      this.headerCtlSummeryMain.Location = new System.Drawing.Point(0, 0);
      this.headerCtlSummeryMain.Name = "headerCtlSummeryMain";
      this.headerCtlSummeryMain.Size = new System.Drawing.Size(624, 24);
      this.headerCtlSummeryMain.TabIndex = 2;
      this.headerCtlSummeryMain.Text = "   Zusammenfassung";
      // 
      // picInfo
      // 
      this.picInfo.Image = ((System.Drawing.Image)(resources.GetObject("picInfo.Image")));
      this.picInfo.Location = new System.Drawing.Point(8, 144);
      this.picInfo.Name = "picInfo";
      this.picInfo.Size = new System.Drawing.Size(18, 18);
      this.picInfo.TabIndex = 0;
      this.picInfo.TabStop = false;
      // 
      // headerCtlSummery
      // 
      this.headerCtlSummery.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.headerCtlSummery.Controls.Add(this.lblSummeryText1);
      this.headerCtlSummery.Controls.Add(this.lblSummeryText2);
      this.headerCtlSummery.Controls.Add(this.xpDivider1);
      this.headerCtlSummery.Controls.Add(this.picInfo);
      this.headerCtlSummery.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.headerCtlSummery.HeaderStyle = TD.Eyefinder.HeaderStyle.Vista;
      this.headerCtlSummery.Location = new System.Drawing.Point(8, 32);
      this.headerCtlSummery.Name = "headerCtlSummery";
      this.headerCtlSummery.Size = new System.Drawing.Size(610, 184);
      this.headerCtlSummery.TabIndex = 3;
      this.headerCtlSummery.Text = "Übersicht";
      // 
      // lblSummeryText1
      // 
      this.lblSummeryText1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblSummeryText1.Location = new System.Drawing.Point(32, 24);
      this.lblSummeryText1.Name = "lblSummeryText1";
      this.lblSummeryText1.Size = new System.Drawing.Size(578, 120);
      this.lblSummeryText1.TabIndex = 7;
      this.lblSummeryText1.Text = "label1";
      // 
      // lblSummeryText2
      // 
      this.lblSummeryText2.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblSummeryText2.Location = new System.Drawing.Point(32, 144);
      this.lblSummeryText2.Name = "lblSummeryText2";
      this.lblSummeryText2.Size = new System.Drawing.Size(578, 32);
      this.lblSummeryText2.TabIndex = 6;
      this.lblSummeryText2.Text = "label1";
      // 
      // xpDivider1
      // 
      this.xpDivider1.Location = new System.Drawing.Point(8, 24);
      this.xpDivider1.Name = "xpDivider1";
      this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
      this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
      this.xpDivider1.Size = new System.Drawing.Size(16, 120);
      this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
      this.xpDivider1.TabIndex = 4;
      // 
      // picStart
      // 
      this.picStart.Cursor = System.Windows.Forms.Cursors.Hand;
      this.picStart.Image = ((System.Drawing.Image)(resources.GetObject("picStart.Image")));
      this.picStart.Location = new System.Drawing.Point(0, 0);
      this.picStart.Name = "picStart";
      this.picStart.Size = new System.Drawing.Size(48, 48);
      this.picStart.TabIndex = 5;
      this.picStart.TabStop = false;
      this.picStart.Click += new System.EventHandler(this.pnlStart_Click);
      // 
      // lnkStart
      // 
      this.lnkStart.DisabledLinkColor = System.Drawing.Color.Gray;
      this.lnkStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lnkStart.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
      this.lnkStart.LinkColor = System.Drawing.Color.Black;
      this.lnkStart.Location = new System.Drawing.Point(56, 16);
      this.lnkStart.Name = "lnkStart";
      this.lnkStart.Size = new System.Drawing.Size(166, 16);
      this.lnkStart.TabIndex = 6;
      this.lnkStart.TabStop = true;
      this.lnkStart.Text = "Start";
      this.lnkStart.VisitedLinkColor = System.Drawing.Color.Black;
      this.lnkStart.Click += new System.EventHandler(this.pnlStart_Click);
      // 
      // pnlStart
      // 
      this.pnlStart.Controls.Add(this.lnkStart);
      this.pnlStart.Controls.Add(this.picStart);
      this.pnlStart.Controls.Add(this.picStop);
      this.pnlStart.Controls.Add(this.picDelete);
      this.pnlStart.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pnlStart.Location = new System.Drawing.Point(32, 232);
      this.pnlStart.Name = "pnlStart";
      this.pnlStart.Size = new System.Drawing.Size(225, 48);
      this.pnlStart.TabIndex = 7;
      this.pnlStart.Click += new System.EventHandler(this.pnlStart_Click);
      // 
      // picStop
      // 
      this.picStop.Cursor = System.Windows.Forms.Cursors.Hand;
      this.picStop.Image = ((System.Drawing.Image)(resources.GetObject("picStop.Image")));
      this.picStop.Location = new System.Drawing.Point(0, 0);
      this.picStop.Name = "picStop";
      this.picStop.Size = new System.Drawing.Size(48, 48);
      this.picStop.TabIndex = 0;
      this.picStop.TabStop = false;
      this.picStop.Click += new System.EventHandler(this.pnlStart_Click);
      // 
      // picDelete
      // 
      this.picDelete.Image = ((System.Drawing.Image)(resources.GetObject("picDelete.Image")));
      this.picDelete.Location = new System.Drawing.Point(0, 0);
      this.picDelete.Name = "picDelete";
      this.picDelete.Size = new System.Drawing.Size(48, 48);
      this.picDelete.TabIndex = 8;
      this.picDelete.TabStop = false;
      this.picDelete.Click += new System.EventHandler(this.pnlStart_Click);
      // 
      // ckbRegistryBackup
      // 
      this.ckbRegistryBackup.AutoSize = true;
      this.ckbRegistryBackup.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.ckbRegistryBackup.Location = new System.Drawing.Point(49, 286);
      this.ckbRegistryBackup.Name = "ckbRegistryBackup";
      this.ckbRegistryBackup.Size = new System.Drawing.Size(168, 18);
      this.ckbRegistryBackup.TabIndex = 8;
      this.ckbRegistryBackup.Text = "Registry Backup vor Analyse";
      this.ckbRegistryBackup.UseVisualStyleBackColor = true;
      // 
      // scanCategoryResult1
      // 
      this.scanCategoryResult1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.scanCategoryResult1.BackColor = System.Drawing.Color.White;
      this.scanCategoryResult1.Location = new System.Drawing.Point(263, 232);
      this.scanCategoryResult1.Name = "scanCategoryResult1";
      this.scanCategoryResult1.Size = new System.Drawing.Size(355, 80);
      this.scanCategoryResult1.TabIndex = 4;
      // 
      // ScanSummery
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.ckbRegistryBackup);
      this.Controls.Add(this.pnlStart);
      this.Controls.Add(this.scanCategoryResult1);
      this.Controls.Add(this.headerCtlSummery);
      this.Controls.Add(this.headerCtlSummeryMain);
      this.Name = "ScanSummery";
      this.Size = new System.Drawing.Size(624, 440);
      this.Tag = "zusammenfassung";
      ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
      this.headerCtlSummery.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.picStart)).EndInit();
      this.pnlStart.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.picStop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picDelete)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region event handler
    private void MyInitialize(){
      // An exception here silently stops the remaining lookups, so any later label keeps its
      // designer default text.
      try{
        // The three leading spaces copy the indent of the designer text, keeping the title clear
        // of the header image.
        headerCtlSummeryMain.Text = "   " + Language.GetString(11100);
        headerCtlSummery.Text = Language.GetString(10048);
        scanCategoryResult1.HeaderText = Language.GetString(10109);
        lblSummeryText1.Text = Language.GetString(10047);
        lblSummeryText2.Text = Language.GetString(10113);

        // Hidden until a scan state is first set.
        scanCategoryResult1.Visible = false;
        // This text is the start state that pnlStart_Click recognizes.
        lnkStart.Text = Language.GetString(10032);
        ckbRegistryBackup.Text = Language.GetString(10119);
        toolTip1.SetToolTip(lnkStart, Language.GetString(10057));
        toolTip1.SetToolTip(pnlStart, Language.GetString(10057));
        // The picture tooltips are set only here. The state setters update only the lnkStart and
        // pnlStart tips, so each picture keeps its own fixed tip in every state.
        toolTip1.SetToolTip(picStart, Language.GetString(10057));
        toolTip1.SetToolTip(picStop, Language.GetString(10058));
        toolTip1.SetToolTip(picDelete, Language.GetString(10059));
        toolTip1.SetToolTip(ckbRegistryBackup, Language.GetString(10120));
      }catch{
      }
    }

    /// <summary>
    /// Shared by the panel, link and all three pictures. The state is read back from lnkStart.Text
    /// by comparing localized strings, so the texts set in the state setters must match these
    /// lookups exactly.
    /// </summary>
    private void pnlStart_Click(object sender, System.EventArgs e) {
      // Nothing happens unless both OnScanStart and OnDeleteErrors have subscribers.
      if(OnScanStart != null && OnDeleteErrors != null){
        // Example: after MyInitialize or IsScanStarted = false, the text equals GetString(10032),
        // so CompareTo returns 0 and the start branch runs.
        if(lnkStart.Text.CompareTo(Language.GetString(10032)) == 0){
          //Falls gewünscht, vorher noch ein Backup erzeugen
          if(ckbRegistryBackup.Checked && this.OnRegistryBackup != null){
            // Raised before OnScanStart(true) so the backup exists before scanning begins; the
            // checkbox is passed as sender.
            this.OnRegistryBackup(ckbRegistryBackup, e);
          }
          // The button text is not changed here; it keeps the start text until the owner sets
          // IsScanStarted or ErrorsFound.
          OnScanStart(true);
        }else if(lnkStart.Text.CompareTo(Language.GetString(10034)) == 0){
          // The text stays at 10034 afterwards until the owner sets ErrorsFound = false or
          // IsScanStarted.
          OnDeleteErrors(sender, e);
        }else{
          // Any other text, i.e. the stop state, requests stopping the scan.
          OnScanStart(false);
        }
      }
    }
    #endregion
  }
}
