/*
 * A base WinForms control that, when its Frame reports freeware mode, starts a timer; the first
 * tick stops the timer and asks the user a Yes/No question, opening the frame's shop URL in a
 * browser on Yes. Subclasses set Frame, which must be non-null before SetControlsVisibility runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.RegistryCleanUP.Controls
{
    public class BaseUserControl : UserControl, IFreeware
    {
        private Timer LicenseRequiredTimer;
        private IContainer components;

        #region Implementation of IFreeware

        public Frame Frame { get; protected set; }

        #endregion   

        public BaseUserControl()
        {
            InitializeComponent();
        }

        public virtual void SetControlsVisibility()
        {
            if (Frame.IsFreeware)
            {
                LicenseRequiredTimer.Start();
            }
        }

        private void LicenseRequiredTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps later ticks, which the modal box's message loop still delivers,
            // from stacking more prompts.
            LicenseRequiredTimer.Stop();
            if (MessageBox.Show(this, Resources.strings.LicenseRequired, Resources.strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                Evrefen.Common.Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrl);
        }

        private void InitializeComponent()
        {
            components = new Container();
            LicenseRequiredTimer = new Timer(components);
            SuspendLayout();
            LicenseRequiredTimer.Tick += new EventHandler(LicenseRequiredTimer_Tick);
            DoubleBuffered = true;
            Name = "BaseUserControl";
            ResumeLayout(false);
        }
    }
}
