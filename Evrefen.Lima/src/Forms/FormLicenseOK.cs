/*
 * Shows a fixed, always-on-top dialog that confirms a valid license. The constructor sets the
 * thread culture, builds the controls, and fills them from the passed LicenseChecker: the calling
 * application's name, and its "username" and "company" options. It then replaces the designer
 * title with a localized one. The close button closes the form, and the link opens its own text in
 * the browser.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.Lima.Forms {
    /// <summary>
    /// License OK-Form
    /// </summary>
    public class FormLicenseOK : Form {
        /// <summary>
        /// Backing field for oLicenseChecker; the shown code sets it once, in the constructor, and
        /// only reads it after that.
        /// </summary>
        private LicenseChecker _checklicense;
        private Evrefen.Controls.VerlaufPanel verlaufPanel1;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private Label lblInfoText1;
        private Label lblInfoText2;
        private LinkLabel lnkWebsite;
        private Button btnExit;
        private ListBox lstRegisterUser;
        private System.ComponentModel.Container components = null;
        private LicenseChecker oLicenseChecker {
            get { return _checklicense; }
            set { _checklicense = value; }
        }

        public FormLicenseOK(LicenseChecker oController) {
            // Culture der Anwendung festlegen
            System.Threading.Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;

            // Stored before the controls are filled, because every text below is read through this
            // property.
            oLicenseChecker = oController;

            // Must run before the texts below are set, because the labels and the list are only
            // created here.
            InitializeComponent();

            // The name of the calling application comes first, followed by the localized text.
            lblInfoText1.Text = oLicenseChecker.CalledAppName + strings.T10016;
            lblInfoText2.Text = strings.T10017;
            
            // The user name and the company become two separate list entries, in that order.
            lstRegisterUser.Items.Add(oLicenseChecker.Options["username"]);
            lstRegisterUser.Items.Add(oLicenseChecker.Options["company"]);

            // Replaces the title set in InitializeComponent.
            this.Text = strings.T10018;
        }

        /// <summary>
        /// Managed components are released only when disposing is true; the base call runs in both
        /// cases.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// The labels start with placeholder "$" text, which the constructor overwrites once this
        /// method returns.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormLicenseOK));
            this.verlaufPanel1 = new Evrefen.Controls.VerlaufPanel();
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.lstRegisterUser = new System.Windows.Forms.ListBox();
            this.lnkWebsite = new System.Windows.Forms.LinkLabel();
            this.lblInfoText2 = new System.Windows.Forms.Label();
            this.lblInfoText1 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.verlaufPanel1.SuspendLayout();
            this.borderPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // verlaufPanel1
            // 
            this.verlaufPanel1.Controls.Add(this.borderPanel1);
            this.verlaufPanel1.Controls.Add(this.btnExit);
            this.verlaufPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verlaufPanel1.LeftColor = System.Drawing.Color.CornflowerBlue;
            this.verlaufPanel1.Location = new System.Drawing.Point(0, 0);
            this.verlaufPanel1.Name = "verlaufPanel1";
            this.verlaufPanel1.RightColor = System.Drawing.Color.WhiteSmoke;
            this.verlaufPanel1.RotationRate = 0F;
            this.verlaufPanel1.Size = new System.Drawing.Size(306, 215);
            this.verlaufPanel1.TabIndex = 0;
            this.verlaufPanel1.Vertical = false;
            // 
            // borderPanel1
            // 
            this.borderPanel1.AllBorderColors_Same = true;
            this.borderPanel1.AllBorderSize_Same = true;
            this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.borderPanel1.BottomBorderColor = System.Drawing.Color.LightSteelBlue;
            this.borderPanel1.BottomBorderSize = 5;
            this.borderPanel1.Controls.Add(this.lstRegisterUser);
            this.borderPanel1.Controls.Add(this.lnkWebsite);
            this.borderPanel1.Controls.Add(this.lblInfoText2);
            this.borderPanel1.Controls.Add(this.lblInfoText1);
            this.borderPanel1.LeftBorderColor = System.Drawing.Color.LightSteelBlue;
            this.borderPanel1.LeftBorderSize = 5;
            this.borderPanel1.Location = new System.Drawing.Point(16, 16);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderColor = System.Drawing.Color.LightSteelBlue;
            this.borderPanel1.RightBorderSize = 5;
            this.borderPanel1.Size = new System.Drawing.Size(272, 152);
            this.borderPanel1.TabIndex = 0;
            this.borderPanel1.TopBorderColor = System.Drawing.Color.LightSteelBlue;
            this.borderPanel1.TopBorderSize = 5;
            // 
            // lstRegisterUser
            // 
            this.lstRegisterUser.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lstRegisterUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstRegisterUser.Location = new System.Drawing.Point(16, 32);
            this.lstRegisterUser.Name = "lstRegisterUser";
            this.lstRegisterUser.Size = new System.Drawing.Size(240, 28);
            this.lstRegisterUser.TabIndex = 57;
            // 
            // lnkWebsite
            // 
            this.lnkWebsite.Location = new System.Drawing.Point(16, 120);
            this.lnkWebsite.Name = "lnkWebsite";
            this.lnkWebsite.Size = new System.Drawing.Size(240, 16);
            this.lnkWebsite.TabIndex = 56;
            this.lnkWebsite.TabStop = true;
            this.lnkWebsite.Text = "http://www.evrefen.example";
            this.lnkWebsite.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);
            // 
            // lblInfoText2
            // 
            this.lblInfoText2.Location = new System.Drawing.Point(16, 72);
            this.lblInfoText2.Name = "lblInfoText2";
            this.lblInfoText2.Size = new System.Drawing.Size(240, 40);
            this.lblInfoText2.TabIndex = 55;
            this.lblInfoText2.Text = "$";
            // 
            // lblInfoText1
            // 
            this.lblInfoText1.Location = new System.Drawing.Point(16, 16);
            this.lblInfoText1.Name = "lblInfoText1";
            this.lblInfoText1.Size = new System.Drawing.Size(248, 16);
            this.lblInfoText1.TabIndex = 54;
            this.lblInfoText1.Text = "$";
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.SystemColors.Control;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExit.Location = new System.Drawing.Point(207, 176);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 23);
            this.btnExit.TabIndex = 57;
            this.btnExit.Text = "&Schließen";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FormLicenseOK
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(306, 215);
            this.Controls.Add(this.verlaufPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicenseOK";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lizenzmanager - gültige Lizenz";
            this.TopMost = true;
            this.verlaufPanel1.ResumeLayout(false);
            this.borderPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        // Schließt das Fenster
        private void btnExit_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        // ruft die Webseite im defaul Browser auf
        private void lnkWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // The label text doubles as the target address, so editing the text changes where the
            // browser goes.
            Processing.LoadURLinBrowser(lnkWebsite.Text);
        }
    }
}
