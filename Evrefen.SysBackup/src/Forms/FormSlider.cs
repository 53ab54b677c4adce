using System;
using System.Windows.Forms;

namespace Evrefen.SysBackup.Forms
{
    /// <summary>
    /// Fades a form in or out (opacity steps of 0.1 per timer tick) and reports the end; a finished
    /// fade-out closes the form. Same behaviour as the program's own FormSlider in SystemControl.
    /// </summary>
    public class FormSlider
    {
        private Form _sliderForm;
        private Timer _slideTimer;
        private bool _slideIn;

        public event EventHandler SliderEnd;

        public FormSlider()
        {
            Interval = 40;
        }

        public int Interval { get; set; }

        /// <summary>
        /// Subscribers run before a finished fade-out closes the form.
        /// </summary>
        public virtual void OnSliderEnd(EventArgs e)
        {
            if (SliderEnd != null)
            {
                SliderEnd(this, e);
            }

            if (!_slideIn && _sliderForm != null)
            {
                _sliderForm.Close();
            }
        }

        public void StartFormSlider(Form form, bool slideIn)
        {
            _slideIn = slideIn;

            if (form == null)
            {
                OnSliderEnd(EventArgs.Empty);
                return;
            }

            _sliderForm = form;

            // The timer is created once and reused, so Tick is subscribed only once.
            if (_slideTimer == null)
            {
                _slideTimer = new Timer();
                _slideTimer.Tick += SlideTimer_Tick;
            }

            // Interval is read at every start, so a change applies to the next fade.
            _slideTimer.Interval = Interval;
            _slideTimer.Start();
        }

        private void SlideTimer_Tick(object sender, EventArgs e)
        {
            // From opacity 0, ten ticks of 40 ms reach 1 in about 400 ms, and the eleventh tick
            // stops and reports. Min and Max clamp the last step to exactly 1 or 0.
            if (_slideIn && _sliderForm.Opacity < 1)
            {
                _sliderForm.Opacity = Math.Min(1, _sliderForm.Opacity + 0.1);
            }
            else if (!_slideIn && _sliderForm.Opacity > 0)
            {
                _sliderForm.Opacity = Math.Max(0, _sliderForm.Opacity - 0.1);
            }
            else
            {
                _slideTimer.Stop();
                OnSliderEnd(e);
            }
        }
    }
}
