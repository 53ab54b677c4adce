/*
 * Shows an About dialog whose labels, links and logo are filled from an IFrame's settings, and
 * which opens and closes through the frame's form slider. Show(owner, frame) stores the frame,
 * subscribes to CultureChanged, fills the texts, shows the form and starts the slide-in. Link and
 * picture clicks open company URLs, and OK, Return or Escape close the dialog through
 * CloseInternal. Every handler except CloseInternal reads _frame directly, so it must be set by
 * Show with a non-null frame first.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.OfficeCleanUP.Forms
{
    /// <summary>
    /// Defines the <see cref="FormAboutBox" />
    /// </summary>
    public partial class FormAboutBox : Form
    {
        #region Fields

        /// <summary>
        /// Set only by Show. While it is null, CloseInternal falls back to a plain Close.
        /// </summary>
        private IFrame _frame;

        #endregion

        #region Properties

        private String AssemblyCopyright 
        {
            get 
            {
                // Only the first AssemblyCopyrightAttribute of the executing assembly is used;
                // without one the label gets an empty string.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0) 
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormAboutBox"/> class.
        /// </summary>
        public FormAboutBox()
        {
            InitializeComponent();
            // The form starts fully transparent; Show hands it to the frame's form slider right
            // after showing it.
            Opacity = 0.0;
        }

        #endregion
        #region Event-handling

        private void lnkPartnerLink_Click(Object sender, EventArgs e)
        {
            // Culture "de" picks the German company URL and any other culture the English one, the
            // same rule SetDefaultTexts uses for the link text. Clicking picCompany is routed here
            // too.
            if (_frame.UserSettings.Culture == "de")
                Evrefen.Common.Processing.LoadURLinBrowser(_frame.AppSettings.CompanyWebUrlGerman);
            else
                Evrefen.Common.Processing.LoadURLinBrowser(_frame.AppSettings.CompanyWebUrlEnglish);
        }

        private void lnkPartnerSpecial_Click(Object sender, EventArgs e)
        {
            Evrefen.Common.Processing.LoadURLinBrowser(_frame.AppSettings.MainPublisherCompanyLink);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            CloseInternal();
        }

        private void rbcMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyData includes modifier keys, so Shift+Escape or Ctrl+Return do not match and
            // leave the form open.
            if (e.KeyData == Keys.Return || e.KeyData == Keys.Escape)
                CloseInternal();
        }

        #endregion
        #region Overloaded 

        /// <summary>
        /// Show the Form with the given owner and Frame
        /// </summary>
        /// <param name="owner">the owner window</param>
        /// <param name="frame">the application frame with the settings</param>
        public void Show(IWin32Window owner, IFrame frame)
        {
            _frame = frame;
            // With a null frame the method returns before Show(owner), so the form is never
            // displayed.
            if (_frame == null)
                return;
            // Subscribing before the form shows lets SetDefaultTexts rerun if the culture changes
            // while the dialog is open.
            _frame.CultureChanged += Frame_CultureChanged;
            SetDefaultTexts();
            Show(owner);

            // Start der Animation
            _frame.FormSlider.StartFormSlider(this, true);
        }

        #endregion
        #region Internal-methods

        private void SetDefaultTexts()
        {
            // Resourcen
            tabAbout.Text = String.Format(Resources.strings.About, _frame.AppSettings.AppDisplayName);
            lblProductName.Text = _frame.AppSettings.AppDisplayName;
            lblProductVersion.Text = string.Format(Resources.strings.Version, _frame.InternalProductVersion);
            lblCopyright.Text = AssemblyCopyright;
            lblPartnerName.Text = _frame.AppSettings.LicensedByText;
            if (_frame.UserSettings.Culture == "de")
                lnkPartnerLink.Text = _frame.AppSettings.CompanyWebUrlGerman;
            else
                lnkPartnerLink.Text = _frame.AppSettings.CompanyWebUrlEnglish;

            // den Publisher als LinkLabel initialisieren
            lnkPartnerSpecial.Links.Clear();
            // Three cases: with a name and a link, the name is shown and the link area covers all
            // its characters (a five-character name gives Links.Add(0, 5, link)). With only a
            // link, the link text itself is shown. Otherwise the label is hidden.
            if (!String.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyName) && !String.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyLink))
            {
                lnkPartnerSpecial.Links.Add(0, _frame.AppSettings.MainPublisherCompanyName.Length, _frame.AppSettings.MainPublisherCompanyLink);
                lnkPartnerSpecial.Text = _frame.AppSettings.MainPublisherCompanyName;
            }
            else if (String.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyName) && !String.IsNullOrEmpty(_frame.AppSettings.MainPublisherCompanyLink))
            {
                lnkPartnerSpecial.Links.Add(0, _frame.AppSettings.MainPublisherCompanyLink.Length, _frame.AppSettings.MainPublisherCompanyLink);
                lnkPartnerSpecial.Text = _frame.AppSettings.MainPublisherCompanyLink;
            }
            else
                lnkPartnerSpecial.Visible = false;     // keine Angaben zum Publisher

            btnOK.Text = Resources.strings.OK;
            // An ArgumentException from the logo is traced at Info level, and picCompany keeps
            // whatever image it had.
            try
            {
                picCompany.Image = _frame.AppSettings.CompanyLogoBitmap;
            }
            catch (ArgumentException ex)
            {
                // file not found or wrong bmp
                Evrefen.Common.Trace.WriteLine(this, TraceLevel.Info, ex, string.Format("wrong format: {0}", _frame.AppSettings.CompanyLogo));
            }
        }

        void CloseInternal()
        {
            // With a frame, closing is handed to the form slider with false; without one, the form
            // closes at once.
            if (_frame != null)
                _frame.FormSlider.StartFormSlider(this, false);
            else
                Close();
        }

        #endregion

        #region Demo included

        private void logoPictureBox_DoubleClick(object sender, EventArgs e)
        {
            // to activate logging
            string message;
            // Verbose switches to Warning and any other level switches to Verbose, so a double
            // click toggles detailed logging.
            if (_frame.UserSettings.TraceLevel == TraceLevel.Verbose)
            {
                _frame.UserSettings.TraceLevel = TraceLevel.Warning;
                message = Resources.strings.LoggingDisabled;
            }
            else
            {
                _frame.UserSettings.TraceLevel = TraceLevel.Verbose;
                message = Resources.strings.LoggingEnabled;
            }
            MessageBox.Show(_frame.Form, message, _frame.AppSettings.AppDisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        void Frame_CultureChanged(object sender, EventArgs e)
        {
            // All texts are rebuilt from the frame's current settings and resources.
            SetDefaultTexts();
        }
    }
}
