/*
 * Shows a busy indicator with a marquee bar and a cancel button, placed over a frame's form
 * without blocking the caller. Show centres the form, makes it transparent, shows it and then
 * starts the form slider. The cancel button runs the slider with false and closes the form when
 * the slider reports its end. Captions follow the frame's culture, and the label colour follows
 * the theme scheme from load onward.
 */
using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SysBackup.Resources;
using System;
using System.Windows.Forms;

namespace Evrefen.SysBackup.Forms
{
    /// <summary>
    /// Dialog which shows busy progress.
    /// </summary>
    public partial class FormProgress : FormGlass
    {         
        private IFrameBase _frame;
        private FormSlider _formSlider;

        private FormSlider FormSlider
        {
            get
            {
                if (_formSlider == null)
                {
                    _formSlider = new FormSlider();
                }

                return _formSlider;
            }
        }

        /// <summary>
        /// Hidden constructor.
        /// </summary>
        private FormProgress()
        {
            // Private, so outside code must pass a frame.
            this.InitializeComponent();
        }

        public FormProgress(IFrameBase frame)
            : this()
        {
            if (frame == null)
            {
                // A null frame leaves _frame null with no culture subscription. Show reads
                // _frame.Form, so it needs a frame.
                return;
            }

            this._frame = frame;
            this._frame.CultureChanged += new EventHandler(this.SetCultureText);
        }

        #region EventHandling - Dialog buttons; dialog load, slider

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.FormSlider.StartFormSlider(this, false);
            // The handler is subscribed after each start, so every click adds one more SliderEnd
            // handler to the shared slider.
            this.FormSlider.SliderEnd += new EventHandler(this.FormSlider_SliderEnd);
        }

        /// <summary>
        /// Inits components.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormProgress_Load(object sender, EventArgs e)
        {            
            ThemeManager.SchemeChanged += new EventHandler(this.ThemeManager_SchemeChanged);

            this.InfoTextLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            // Captions are set at load, not in the constructor, so the designer's English text is
            // what exists until the form loads.
            this.SetCultureText(sender, e);
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.InfoTextLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;         
        }

        /// <summary>
        /// Set localized text of labels and buttons.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetCultureText(object sender, EventArgs e)
        {
            this.InfoTextLabel.Text = strings.InfoText;
            this.CancelProgressButton.Text = strings.Cancel;
            this.Text = strings.WaitFormText;
        }

        /// <summary>
        /// Show form slider event handler, to Close this form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region PublicApi - Show dialog

        /// <summary>
        /// Hides the base Show. The owner argument is not used; the position comes from the frame's
        /// form with integer centring.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            this.Left = this._frame.Form.Location.X + (this._frame.Form.Size.Width / 2) - (this.Width / 2);
            this.Top = this._frame.Form.Location.Y + (this._frame.Form.Size.Height / 2) - (this.Height / 2);

            this.Opacity = 0;            
            // Shown before the slider starts. This call returns at once, so the caller keeps
            // working while the form is on screen.
            base.Show();
            this.FormSlider.StartFormSlider(this, true);
        }

        #endregion        
    }
}
