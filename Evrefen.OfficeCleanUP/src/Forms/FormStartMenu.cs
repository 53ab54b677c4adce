/*
 * A borderless popup menu that only raises events (exit, repair wizard, Outlook export and import)
 * for its owner to act on. Show attaches an IFrame, enables the feature buttons from the license
 * flag and hands the form to the frame's FormSlider. Hide goes through that slider while a frame
 * is attached. Button texts are reloaded from localized strings whenever the attached frame raises
 * CultureChanged.
 */
using System;
using System.Windows.Forms;


using Evrefen.Core;
using Evrefen.Controls.Ribbon;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Forms
{
    public partial class FormStartMenu
        : System.Windows.Forms.Form
    {
        #region Events

        public event EventHandler Exit;
        protected virtual void OnExit(EventArgs e)
        {
            if (Exit != null)
                Exit(this, e);
        }

        public event EventHandler OpenRepairAssistant;
        protected virtual void OnOpenRepairAssistant(EventArgs e)
        {
            if (OpenRepairAssistant != null)
                OpenRepairAssistant(this, e);
        }

        public event EventHandler OpenOutlookExport;
        protected virtual void OnOpenOutlookExport(EventArgs e)
        {
            if (OpenOutlookExport != null)
                OpenOutlookExport(this, e);
        }

        public event EventHandler OpenOutlookImport;
        protected virtual void OnOpenOutlookImport(EventArgs e)
        {
            if (OpenOutlookImport != null)
                OpenOutlookImport(this, e);
        }

        #endregion

        private IFrame _frame;

        #region Constructors

        public FormStartMenu()
        {
            InitializeComponent();

            // The form starts fully transparent; nothing in this class raises the opacity again.
            this.Opacity = 0.0;
            SetDefaultTexts();
        }

        private void SetDefaultTexts()
        {
            this.btnClose.Text = strings.Exit;
            this.rbbOpenOutlookExport.Text = strings.OpenOutlookExport;
            this.rbbOpenOutlookImport.Text = strings.OpenOutlookImport;
            this.rbbOpenRepairAssistant.Text = strings.OpenRepairAssistant;

        }


        public void Show(System.Windows.Forms.IWin32Window owner, IFrame frame, bool isLicensed)
        {
            // With a null frame nothing happens: the form is not shown and any earlier frame stays
            // attached.
            if (frame == null)
                return;

            // Detaching the earlier frame keeps exactly one CultureChanged subscription across
            // repeated Show calls.
            if (_frame != null)
                _frame.CultureChanged -= Frame_CultureChanged;
            _frame = frame;
            _frame.CultureChanged += Frame_CultureChanged;

            // When unlicensed, only the exit button stays usable.
            rbbOpenOutlookExport.Enabled = isLicensed;
            rbbOpenOutlookImport.Enabled = isLicensed;
            rbbOpenRepairAssistant.Enabled = isLicensed;

            base.Show(owner);

            _frame.FormSlider.StartFormSlider(this, true);

        }

        /// <summary>
        /// Because this hides Form.Hide with new, a call made through a plain Form reference skips
        /// the slider.
        /// </summary>
        public new void  Hide()
        {
            if (_frame != null)
                _frame.FormSlider.StartFormSlider(this, false);
            else
                base.Hide();
        }

 
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.OnExit(e);
            // Exit is raised before Close, so handlers run while the form is still open.
            this.Close();
        }

        #endregion

        private void rbbOpenRepairAssistant_Click(object sender, EventArgs e)
        {
            this.OnOpenRepairAssistant(e);

            this.Hide();
        }

        private void rbbOpenOutlookExport_Click(object sender, EventArgs e)
        {
            this.OnOpenOutlookExport(e);

            this.Hide();
        }

        private void FormStartMenu_MouseMove(object sender, MouseEventArgs e)
        {
            // Only the left, right and bottom 5-pixel margins count. With Width 181, X = 177 hides
            // the menu and X = 176 does not.
            if (e.X < 5 || e.X > this.Width - 5 || e.Y > this.Height - 5)
                this.Hide();
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SetDefaultTexts();
        }

        private void rbbOutlookImport_Click(object sender, EventArgs e)
        {
            this.OnOpenOutlookImport(e);

            this.Hide();
        }
    }
}
