using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Controls.Ribbon;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneExplorer.Properties;

namespace Evrefen.IPhoneExplorer.Forms {
  public class FormAboutBox : Form {
    /// <summary>
    /// Null until Show(owner, frame) runs. SetDefaultTexts and the logo double-click dereference it
    /// without a check, and CloseInternal picks slider or plain Close from it.
    /// </summary>
    private Frame _frame;

    private IContainer components;
    private RibbonControl rbcMain;
    private RibbonTab tabAbout;
    private RibbonGroup rbgAbout;
    private Evrefen.Controls.Line line1;
    private Label lblCopyright;
    private Label lblProductVersion;
    private Label lblProductName;
    private PictureBox logoPictureBox;
    private Evrefen.Controls.GlassButton btnOK;
    private LinkLabel CompanyLink;
    private PictureBox DonatePictureBox;
    private LinkLabel DonateLinkLabel;
    private Evrefen.Controls.Line line2;
    private Evrefen.Controls.Line line3;
    private Label ThanksForTranslationLabel;

    #region class Events

    /// <summary>
    /// The form takes no donate action itself. Subscribers decide what a click on the link or the
    /// picture does.
    /// </summary>
    public event EventHandler DonateClicked;
    protected virtual void OnDonateClicked(EventArgs e) {
      var handler = DonateClicked;
      if (handler != null)
        handler(this, e);
    }

    #endregion

    #region class Properties

    private string AssemblyCopyright {
      get {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0) {
          return "";
        }
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
      }
    }
    #endregion

    #region class Construction/Destruction

    public FormAboutBox() {
      InitializeComponent();
      // Starts fully transparent; the form only becomes visible through the frame's slider, so a
      // plain Show without a frame leaves an invisible window.
      Opacity = 0;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region class Implementation

    private void btnOK_Click(object sender, EventArgs e) {
      CloseInternal();
    }
    /// <summary>
    /// Return and Escape close through the slider too, same as the OK button.
    /// </summary>
    private void rbcMain_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) {
        CloseInternal();
      }
    }

    /// <summary>
    /// Its parameter list differs from Form.Show(owner), so it does not hide that method. The call
    /// below reaches the base overload.
    /// </summary>
    public void Show(IWin32Window owner, Frame frame) {
      _frame = frame;
      // Without a frame there is no culture or slider, so nothing is shown.
      if (_frame == null)
        return;
      // Subscribed on every call and never removed, so calling Show twice on one instance
      // refreshes the texts twice per culture change.
      _frame.CultureChanged += Frame_CultureChanged;
      SetDefaultTexts();
      Show(owner);
      // Opening slide; the form must already be shown before the slider animates it.
      _frame.FormSlider.StartFormSlider(this, true);
    }
    private void SetDefaultTexts() {
      // Strings.About and Strings.Version each take one placeholder, filled with the product name
      // and the product version.
      tabAbout.Text = string.Format(Strings.About, Application.ProductName);
      lblProductName.Text = Application.ProductName;
      lblProductVersion.Text = string.Format(Strings.Version, Application.ProductVersion);
      lblCopyright.Text = AssemblyCopyright;
      DonateLinkLabel.Text = Strings.Donate;
      // Both cases are listed per language; any other language, including an empty name, falls
      // back to the English image.
      switch (_frame.CurrentUICultureInfo.TwoLetterISOLanguageName) {
        case "de":
        case "DE":
          DonatePictureBox.Image = Properties.Resources.paypal_donate_de;
          break;
        case "fr":
        case "FR":
          DonatePictureBox.Image = Properties.Resources.paypal_donate_fr;
          break;
        case "pt":
        case "PT":
          DonatePictureBox.Image = Properties.Resources.paypal_donate_pt;
          break;
        case "tr":
        case "TR":
          DonatePictureBox.Image = Properties.Resources.paypal_donate_tr;
          break;
        default:
          DonatePictureBox.Image = Properties.Resources.paypal_donate_en;
          break;
      }
      btnOK.Text = Strings.OK;
      ThanksForTranslationLabel.Text = Strings.ThanksForTranslation;
    }
    /// <summary>
    /// Reached from the OK button and from Return or Escape in the ribbon. None of these calls
    /// Close while a frame is set.
    /// </summary>
    private void CloseInternal() {
      // With a frame the slider performs the close; Close is only called directly when no frame
      // was ever set.
      if (_frame != null)
        _frame.FormSlider.StartFormSlider(this, false);
      else
        Close();
    }

    private void logoPictureBox_DoubleClick(object sender, EventArgs e) {
      string message;
      // Toggles between Verbose and Warning only; any other level counts as not verbose and
      // switches to Verbose.
      if (_frame.UserSettings.TraceLevel == TraceLevel.Verbose) {
        _frame.UserSettings.TraceLevel = TraceLevel.Warning;
        message = Strings.LoggingDisabled;
      }
      else {
        _frame.UserSettings.TraceLevel = TraceLevel.Verbose;
        message = Strings.LoggingEnabled;
      }
      // Owned by the frame's main form, so this path requires a frame to have been supplied.
      MessageBox.Show(_frame.Form, message, _frame.Form.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Runs on each culture change of the frame and refills every text and the donate image from
    /// the new culture.
    /// </summary>
    private void Frame_CultureChanged(object sender, EventArgs e) {
      SetDefaultTexts();
    }
    private void CompanyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      // The address opened is the link label's displayed text, so changing that text changes the
      // target.
      Common.Processing.LoadURLinBrowser(CompanyLink.Text);
    }
    #endregion

    private void DonateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      // The link and the image raise the same DonateClicked event; the handler is copied first so
      // a concurrent unsubscribe cannot null it.
      DonatePictureBox_Click(sender, e);
    }
    private void DonatePictureBox_Click(object sender, EventArgs e) {
      OnDonateClicked(e);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      this.rbcMain = new RibbonControl();
      this.tabAbout = new RibbonTab();
      this.rbgAbout = new RibbonGroup();
      this.ThanksForTranslationLabel = new Label();
      this.line3 = new Evrefen.Controls.Line();
      this.line2 = new Evrefen.Controls.Line();
      this.DonateLinkLabel = new LinkLabel();
      this.DonatePictureBox = new PictureBox();
      this.CompanyLink = new LinkLabel();
      this.btnOK = new Evrefen.Controls.GlassButton();
      this.line1 = new Evrefen.Controls.Line();
      this.lblCopyright = new Label();
      this.lblProductVersion = new Label();
      this.lblProductName = new Label();
      this.logoPictureBox = new PictureBox();
      this.rbcMain.SuspendLayout();
      this.tabAbout.SuspendLayout();
      this.rbgAbout.SuspendLayout();
      ((ISupportInitialize)(this.DonatePictureBox)).BeginInit();
      ((ISupportInitialize)(this.logoPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // rbcMain
      // 
      this.rbcMain.Controls.Add(this.tabAbout);
      this.rbcMain.Dock = DockStyle.Fill;
      this.rbcMain.Location = new Point(0, 0);
      this.rbcMain.Name = "rbcMain";
      this.rbcMain.SelectedIndex = 0;
      this.rbcMain.Size = new Size(438, 400);
      this.rbcMain.TabIndex = 24;
      this.rbcMain.KeyDown += new KeyEventHandler(this.rbcMain_KeyDown);
      // 
      // tabAbout
      // 
      this.tabAbout.Controls.Add(this.rbgAbout);
      this.tabAbout.Location = new Point(4, 25);
      this.tabAbout.Name = "tabAbout";
      this.tabAbout.Size = new Size(430, 371);
      this.tabAbout.TabIndex = 0;
      this.tabAbout.Text = "About";
      this.tabAbout.UseVisualStyleBackColor = true;
      // 
      // rbgAbout
      // 
      this.rbgAbout.Controls.Add(this.ThanksForTranslationLabel);
      this.rbgAbout.Controls.Add(this.line3);
      this.rbgAbout.Controls.Add(this.line2);
      this.rbgAbout.Controls.Add(this.DonateLinkLabel);
      this.rbgAbout.Controls.Add(this.DonatePictureBox);
      this.rbgAbout.Controls.Add(this.CompanyLink);
      this.rbgAbout.Controls.Add(this.btnOK);
      this.rbgAbout.Controls.Add(this.line1);
      this.rbgAbout.Controls.Add(this.lblCopyright);
      this.rbgAbout.Controls.Add(this.lblProductVersion);
      this.rbgAbout.Controls.Add(this.lblProductName);
      this.rbgAbout.Controls.Add(this.logoPictureBox);
      this.rbgAbout.Dock = DockStyle.Fill;
      this.rbgAbout.Location = new Point(0, 0);
      this.rbgAbout.Margin = new Padding(1);
      this.rbgAbout.Name = "rbgAbout";
      this.rbgAbout.Size = new Size(430, 371);
      this.rbgAbout.TabIndex = 0;
      this.rbgAbout.TabStop = false;
      // 
      // ThanksForTranslationLabel
      // 
      this.ThanksForTranslationLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.ThanksForTranslationLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.ThanksForTranslationLabel.ForeColor = SystemColors.ControlText;
      this.ThanksForTranslationLabel.Location = new Point(6, 155);
      this.ThanksForTranslationLabel.Name = "ThanksForTranslationLabel";
      this.ThanksForTranslationLabel.Size = new Size(413, 88);
      this.ThanksForTranslationLabel.TabIndex = 38;
      this.ThanksForTranslationLabel.Text = "Many thanks for translations to:Alex Sample (English, French), Maria Example (Brazil)";
      // 
      // line3
      // 
      this.line3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.line3.Location = new Point(6, 246);
      this.line3.Name = "line3";
      this.line3.Size = new Size(413, 10);
      this.line3.TabIndex = 37;
      // 
      // line2
      // 
      this.line2.Location = new Point(6, 142);
      this.line2.Name = "line2";
      this.line2.Size = new Size(413, 10);
      this.line2.TabIndex = 36;
      // 
      // DonateLinkLabel
      // 
      this.DonateLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.DonateLinkLabel.Location = new Point(101, 260);
      this.DonateLinkLabel.Name = "DonateLinkLabel";
      this.DonateLinkLabel.Size = new Size(318, 91);
      this.DonateLinkLabel.TabIndex = 35;
      this.DonateLinkLabel.TabStop = true;
      this.DonateLinkLabel.Text = "linkLabel1";
      this.DonateLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DonateLinkLabel_LinkClicked);
      // 
      // DonatePictureBox
      // 
      this.DonatePictureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.DonatePictureBox.Cursor = Cursors.Hand;
      this.DonatePictureBox.Image = Properties.Resources.paypal_donate_en;
      this.DonatePictureBox.Location = new Point(18, 276);
      this.DonatePictureBox.Name = "DonatePictureBox";
      this.DonatePictureBox.Size = new Size(77, 50);
      this.DonatePictureBox.TabIndex = 34;
      this.DonatePictureBox.TabStop = false;
      this.DonatePictureBox.Click += new EventHandler(this.DonatePictureBox_Click);
      // 
      // CompanyLink
      // 
      this.CompanyLink.AutoSize = true;
      this.CompanyLink.Location = new Point(146, 72);
      this.CompanyLink.Name = "CompanyLink";
      this.CompanyLink.Size = new Size(132, 13);
      this.CompanyLink.TabIndex = 33;
      this.CompanyLink.TabStop = true;
      this.CompanyLink.Text = "http://www.vendor.example";
      this.CompanyLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CompanyLink_LinkClicked);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnOK.DialogResult = DialogResult.Cancel;
      this.btnOK.Location = new Point(342, 115);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(77, 23);
      this.btnOK.TabIndex = 32;
      this.btnOK.Text = "&OK";
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      // 
      // line1
      // 
      this.line1.Location = new Point(149, 91);
      this.line1.Name = "line1";
      this.line1.Size = new Size(270, 10);
      this.line1.TabIndex = 31;
      // 
      // lblCopyright
      // 
      this.lblCopyright.AutoSize = true;
      this.lblCopyright.Location = new Point(146, 50);
      this.lblCopyright.Name = "lblCopyright";
      this.lblCopyright.Size = new Size(51, 13);
      this.lblCopyright.TabIndex = 26;
      this.lblCopyright.Text = "Copyright";
      // 
      // lblProductVersion
      // 
      this.lblProductVersion.AutoSize = true;
      this.lblProductVersion.Location = new Point(146, 30);
      this.lblProductVersion.Name = "lblProductVersion";
      this.lblProductVersion.Size = new Size(82, 13);
      this.lblProductVersion.TabIndex = 25;
      this.lblProductVersion.Text = "Product Version";
      // 
      // lblProductName
      // 
      this.lblProductName.AutoSize = true;
      this.lblProductName.Location = new Point(146, 10);
      this.lblProductName.Name = "lblProductName";
      this.lblProductName.Size = new Size(75, 13);
      this.lblProductName.TabIndex = 24;
      this.lblProductName.Text = "Product Name";
      // 
      // logoPictureBox
      // 
      this.logoPictureBox.Image = Properties.Resources.iPhoneExplorer_128;
      this.logoPictureBox.Location = new Point(6, 10);
      this.logoPictureBox.Name = "logoPictureBox";
      this.logoPictureBox.Size = new Size(128, 128);
      this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
      this.logoPictureBox.TabIndex = 23;
      this.logoPictureBox.TabStop = false;
      this.logoPictureBox.DoubleClick += new EventHandler(this.logoPictureBox_DoubleClick);
      // 
      // FormAboutBox
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnOK;
      this.ClientSize = new Size(438, 400);
      this.Controls.Add(this.rbcMain);
      this.FormBorderStyle = FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new Size(438, 193);
      this.Name = "FormAboutBox";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = "FormAboutBox";
      this.rbcMain.ResumeLayout(false);
      this.tabAbout.ResumeLayout(false);
      this.rbgAbout.ResumeLayout(false);
      this.rbgAbout.PerformLayout();
      ((ISupportInitialize)(this.DonatePictureBox)).EndInit();
      ((ISupportInitialize)(this.logoPictureBox)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
