// Ported from Evrefen.RegistryCleanUP.Forms.FormAboutBox to Evrefen.SystemControl (SystemControl IFrame, FormSlider, Evrefen.SystemControl resources); Evrefen.RegistryCleanUP keeps its own copy.
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Ribbon;

namespace Evrefen.SystemControl.Forms
{
    /// <summary>
    /// About box form.
    /// </summary>
    public class FormAboutBox : Form
    {
        #region properties

        private static string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                // AssemblyCopyrightAttribute allows only one instance per assembly, so the first
                // entry is the only one.
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }
        #endregion

        /// <summary>
        /// Set only by Show(owner, frame). All texts, links, logging settings and the fade in and
        /// out come from it, and CloseInternal uses its null state to choose between fading and
        /// closing at once.
        /// </summary>
        private IFrame _frame;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RibbonControl rbcMain;
        private RibbonTab tabAbout;
        private RibbonGroup rbgAbout;
        private Line line1;
        private Label lnkPartnerSpecial;
        private PictureBox picCompany;
        private LinkLabel lnkPartnerLink;
        private Label lblPartnerName;
        private Label lblCopyright;
        private Label lblProductVersion;
        private Label lblProductName;
        private PictureBox logoPictureBox;
        private GlassButton btnOK;

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public FormAboutBox()
        {

            // The controls must exist before SetDefaultTexts fills them, which happens later in
            // Show.
            InitializeComponent();

            // hide it till it is not fully loaded - prevents glithing
            Opacity = 0;
        }

        /// <summary>
        /// Also wired to a click on the company picture, so both open the company web address.
        /// </summary>
        private void lnkPartnerLink_Click(object sender, EventArgs e)
        {
           // Opens the same CompanyWebUrl that SetDefaultTexts writes into lnkPartnerLink, so the
           // shown text and the target match.
           Processing.LoadURLinBrowser(_frame.AppSettings.CompanyWebUrl);
        }

        private void lnkPartnerSpecial_Click(object sender, EventArgs e)
        {
            // SetDefaultTexts hides this label when MainPublisherCompanyLink is empty, so a
            // visible label always has a link to open.
            Processing.LoadURLinBrowser(_frame.AppSettings.MainPublisherCompanyLink);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Buttons and keys both go through CloseInternal, so closing looks the same however it
            // is started.
            CloseInternal();
        }

        private void rbcMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Exact KeyData match, so Enter or Escape with a modifier held does not close. This
            // handles the keys when the ribbon has focus; btnOK is also the accept and cancel
            // button.
            if ((e.KeyData == Keys.Return) || (e.KeyData == Keys.Escape))
            {
                CloseInternal();
            }
        }

        #region public methods

        /// <summary>
        /// Shows the about box with defined owner.
        /// </summary>
        public void Show(IWin32Window owner, IFrame frame)
        {
            // The frame is stored before the null check, so a later CloseInternal sees null and
            // closes the form directly.
            _frame = frame;

            // Without a frame the form is never shown and stays at opacity 0, since every text and
            // link comes from the frame.
            if (_frame == null)
            {
                return;
            }
            // Texts are rebuilt on each culture change, so labels follow the current language
            // while the box is open.
            _frame.CultureChanged += Frame_CultureChanged;

            // Texts are filled before the window is shown, so it never appears with the designer
            // placeholder texts.
            SetDefaultTexts();

            // This is the base non-modal Form.Show; the owner keeps the box above that window.
            Show(owner);

            // Fades in from the zero opacity set in the constructor.
            _frame.FormSlider.StartFormSlider(this, true);
        }
        #endregion

        private void SetDefaultTexts()
        {
            // The resource is a format pattern. For example, a pattern such as "About {0}" with
            // the display name "Tool" gives "About Tool".
            tabAbout.Text = string.Format(Evrefen.SystemControl.Resources.strings.About, _frame.AppSettings.AppDisplayName);
            lblProductName.Text = _frame.AppSettings.AppDisplayName;
            lblProductVersion.Text = string.Format(Evrefen.SystemControl.Resources.strings.Version, _frame.InternalProductVersion);
            lblCopyright.Text = AssemblyCopyright;
            lblPartnerName.Text = _frame.AppSettings.LicensedByText;
            lnkPartnerLink.Text = _frame.AppSettings.CompanyWebUrl;

            // Shows the publisher name when both name and link are set, or the link itself when
            // only the link is set. With no link the label is hidden, because its click opens that
            // link.
            if (!string.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyName) && !string.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyLink))
            {
                lnkPartnerSpecial.Text = _frame.AppSettings.MainPublisherCompanyName;
            }
            else if (string.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyName) && !string.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyLink))
            {
                lnkPartnerSpecial.Text = _frame.AppSettings.MainPublisherCompanyLink;
            }
            else
            {
                // This branch runs whenever the link is empty, whether or not a name is set.
                // Nothing here sets Visible back to true, so a later culture change with a link
                // still leaves the label hidden.
                lnkPartnerSpecial.Visible = false;
            }
            btnOK.Text = Evrefen.SystemControl.Resources.strings.OK;
            // A logo in the wrong format raises ArgumentException. It is logged at Info and the
            // picture is left unchanged.
            try
            {
                // Reading CompanyLogoBitmap can throw, so the assignment sits in the try block and
                // the designer image stays if it fails.
                picCompany.Image = _frame.AppSettings.CompanyLogoBitmap;
            }
            catch (ArgumentException exception)
            {
                // The log names the CompanyLogo setting rather than the bitmap, so the bad source
                // can be found.
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Info, exception, string.Format("wrong format: {0}", _frame.AppSettings.CompanyLogo));
            }
        }

        /// <summary>
        /// With a frame, closing is handed to the fader, which fades the form out. Without one the
        /// form closes at once.
        /// </summary>
        private void CloseInternal()
        {
            // A non-null frame means Show(owner, frame) got past its null check.
            if (_frame != null)
            {
                _frame.FormSlider.StartFormSlider(this, false);
            }
            else
            {
                Close();
            }
        }

        #region events

        /// <summary>
        /// Hidden toggle: Verbose switches to Warning, and any other level switches to Verbose. A
        /// message then reports the new state.
        /// </summary>
        private void logoPictureBox_DoubleClick(object sender, EventArgs e)
        {
            // Holds the message that reports the level chosen below.
            string about;
            if (_frame.UserSettings.TraceLevel == TraceLevel.Verbose)
            {
                _frame.UserSettings.TraceLevel = TraceLevel.Warning;
                about = Evrefen.SystemControl.Resources.strings.LoggingDisabled;
            }
            else
            {
                _frame.UserSettings.TraceLevel = TraceLevel.Verbose;
                about = Evrefen.SystemControl.Resources.strings.LoggingEnabled;
            }
            // The message is owned by the frame's main form rather than this box.
            MessageBox.Show(_frame.Form, about, _frame.AppSettings.AppDisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Subscribed in Show, so this runs only after a frame has been set.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SetDefaultTexts();
        }
        #endregion


        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call releases the window and its child controls after components is
            // handled.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbcMain = new RibbonControl();
            this.tabAbout = new RibbonTab();
            this.rbgAbout = new RibbonGroup();
            this.btnOK = new GlassButton();
            this.line1 = new Line();
            this.lnkPartnerSpecial = new Label();
            this.picCompany = new PictureBox();
            this.lnkPartnerLink = new LinkLabel();
            this.lblPartnerName = new Label();
            this.lblCopyright = new Label();
            this.lblProductVersion = new Label();
            this.lblProductName = new Label();
            this.logoPictureBox = new PictureBox();
            this.rbcMain.SuspendLayout();
            this.tabAbout.SuspendLayout();
            this.rbgAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            this.rbcMain.Controls.Add(this.tabAbout);
            this.rbcMain.Dock = DockStyle.Fill;
            this.rbcMain.HomeButton.ContextMenu = null;
            this.rbcMain.HomeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbcMain.HomeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbcMain.HomeButton.ImageIndex = -1;
            this.rbcMain.Location = new System.Drawing.Point(0, 0);
            this.rbcMain.Name = "rbcMain";
            this.rbcMain.SelectedIndex = 0;
            this.rbcMain.Size = new System.Drawing.Size(438, 254);
            this.rbcMain.TabIndex = 24;
            this.rbcMain.KeyDown += new KeyEventHandler(rbcMain_KeyDown);
            this.tabAbout.Controls.Add(this.rbgAbout);
            this.tabAbout.Location = new System.Drawing.Point(4, 25);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Size = new System.Drawing.Size(430, 225);
            this.tabAbout.TabIndex = 0;
            this.tabAbout.Text = "About";
            this.tabAbout.UseVisualStyleBackColor = true;
            this.rbgAbout.Controls.Add(this.btnOK);
            this.rbgAbout.Controls.Add(this.line1);
            this.rbgAbout.Controls.Add(this.lnkPartnerSpecial);
            this.rbgAbout.Controls.Add(this.picCompany);
            this.rbgAbout.Controls.Add(this.lnkPartnerLink);
            this.rbgAbout.Controls.Add(this.lblPartnerName);
            this.rbgAbout.Controls.Add(this.lblCopyright);
            this.rbgAbout.Controls.Add(this.lblProductVersion);
            this.rbgAbout.Controls.Add(this.lblProductName);
            this.rbgAbout.Controls.Add(this.logoPictureBox);
            this.rbgAbout.Dock = DockStyle.Fill;
            this.rbgAbout.Location = new System.Drawing.Point(0, 0);
            this.rbgAbout.Margin = new System.Windows.Forms.Padding(1);
            this.rbgAbout.Name = "rbgAbout";
            this.rbgAbout.Size = new System.Drawing.Size(430, 225);
            this.rbgAbout.TabIndex = 0;
            this.rbgAbout.TabStop = false;
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.DialogResult = DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(344, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 32;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.line1.Location = new System.Drawing.Point(149, 70);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(270, 10);
            this.line1.TabIndex = 31;
            this.lnkPartnerSpecial.AutoSize = true;
            this.lnkPartnerSpecial.Location = new System.Drawing.Point(8, 182);
            this.lnkPartnerSpecial.Name = "lnkPartnerSpecial";
            this.lnkPartnerSpecial.Size = new System.Drawing.Size(77, 13);
            this.lnkPartnerSpecial.TabIndex = 30;
            this.lnkPartnerSpecial.TabStop = true;
            this.lnkPartnerSpecial.Text = "Partner special";
            this.lnkPartnerSpecial.Click += new EventHandler(lnkPartnerSpecial_Click);
            this.picCompany.Cursor = Cursors.Hand;
            this.picCompany.Location = new System.Drawing.Point(149, 104);
            this.picCompany.Name = "picCompany";
            this.picCompany.Size = new System.Drawing.Size(270, 50);
            this.picCompany.TabIndex = 29;
            this.picCompany.TabStop = false;
            this.picCompany.Click += new EventHandler(lnkPartnerLink_Click);
            this.lnkPartnerLink.AutoSize = true;
            this.lnkPartnerLink.Location = new System.Drawing.Point(146, 157);
            this.lnkPartnerLink.Name = "lnkPartnerLink";
            this.lnkPartnerLink.Size = new System.Drawing.Size(61, 13);
            this.lnkPartnerLink.TabIndex = 28;
            this.lnkPartnerLink.TabStop = true;
            this.lnkPartnerLink.Text = "PartnerLink";
            this.lnkPartnerLink.Click += new EventHandler(lnkPartnerLink_Click);
            this.lblPartnerName.AutoEllipsis = true;
            this.lblPartnerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPartnerName.Location = new System.Drawing.Point(145, 83);
            this.lblPartnerName.Name = "lblPartnerName";
            this.lblPartnerName.Size = new System.Drawing.Size(274, 21);
            this.lblPartnerName.TabIndex = 27;
            this.lblPartnerName.Text = "PartnerName";
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(146, 50);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(51, 13);
            this.lblCopyright.TabIndex = 26;
            this.lblCopyright.Text = "Copyright";
            this.lblProductVersion.AutoSize = true;
            this.lblProductVersion.Location = new System.Drawing.Point(146, 30);
            this.lblProductVersion.Name = "lblProductVersion";
            this.lblProductVersion.Size = new System.Drawing.Size(82, 13);
            this.lblProductVersion.TabIndex = 25;
            this.lblProductVersion.Text = "Product Version";
            this.lblProductName.AutoSize = true;
            this.lblProductName.Location = new System.Drawing.Point(146, 10);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(75, 13);
            this.lblProductName.TabIndex = 24;
            this.lblProductName.Text = "Product Name";
            this.logoPictureBox.Image = Evrefen.SystemControl.Properties.Resources.registry_clean_128;
            this.logoPictureBox.Location = new System.Drawing.Point(6, 10);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(131, 117);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 23;
            this.logoPictureBox.TabStop = false;
            this.logoPictureBox.DoubleClick += new EventHandler(logoPictureBox_DoubleClick);
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(438, 254);
            this.Controls.Add(this.rbcMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FormAboutBox";
            this.rbcMain.ResumeLayout(false);
            this.tabAbout.ResumeLayout(false);
            this.rbgAbout.ResumeLayout(false);
            this.rbgAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
