namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.SystemControl.Resources;

    /// <summary>
    /// Licence entry: the key goes to Frame.LicenseChecker.Validate; a valid key raises Licensed, any other
    /// shows that the key was refused. The shop link opens the company shop.
    /// </summary>
    public class LicenseControl : BaseControl
    {
        /// <summary>
        /// All texts are set in SetDefaultTexts, so they follow a change of culture.
        /// </summary>
        private Label lblHeader;
        private Label lblDescription;
        private TextBox txtLicenseKey;
        private Button btnActivate;
        private LinkLabel lnkShop;
        private Label lblResult;

        public event EventHandler Licensed;

        public LicenseControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            // Subscribing first and then calling once gives the texts for the current culture and
            // for every later change of culture.
            Frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
        }

        public TextBox LicenseKeyTextBox
        {
            get { return txtLicenseKey; }
        }

        public Label ResultLabel
        {
            get { return lblResult; }
        }

        protected virtual void OnLicensed(EventArgs e)
        {
            if (Licensed != null)
            {
                Licensed(this, e);
            }
        }

        public void Activate()
        {
            // The key is trimmed so that spaces copied around it do not make a valid key fail.
            if (Frame.LicenseChecker.Validate(txtLicenseKey.Text.Trim()))
            {
                // The result text is set before Licensed is raised, so handlers see the accepted
                // text.
                lblResult.Text = strings.LicenseAccepted;
                OnLicensed(EventArgs.Empty);
            }
            else
            {
                lblResult.Text = strings.LicenseKeyInvalid;
            }
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = strings.ConvertToFullversion;
            lblDescription.Text = strings.EnterLicenseKey;
            btnActivate.Text = strings.Activate;
            lnkShop.Text = strings.Shop;
        }

        /// <summary>
        /// The button goes through Activate(), which code can also call; the shop link opens the
        /// address from the app settings.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeader = new Label { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(690, 24), Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            lblDescription = new Label { Location = new System.Drawing.Point(10, 44), Size = new System.Drawing.Size(690, 24) };
            txtLicenseKey = new TextBox { Name = "txtLicenseKey", Location = new System.Drawing.Point(10, 74), Size = new System.Drawing.Size(400, 24) };
            btnActivate = new Button { Name = "btnActivate", Location = new System.Drawing.Point(420, 72), Size = new System.Drawing.Size(150, 28) };
            lblResult = new Label { Name = "lblResult", Location = new System.Drawing.Point(10, 110), Size = new System.Drawing.Size(690, 24) };
            lnkShop = new LinkLabel { Location = new System.Drawing.Point(10, 140), Size = new System.Drawing.Size(300, 24) };
            btnActivate.Click += (sender, e) => Activate();
            lnkShop.LinkClicked += (sender, e) => Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrl);
            Controls.AddRange(new Control[] { lblHeader, lblDescription, txtLicenseKey, btnActivate, lblResult, lnkShop });
            Name = "LicenseControl";
        }
    }
}
