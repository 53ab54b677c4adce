/*
 * Fades a Windows Forms form in or out by stepping its Opacity by 0.1 on each tick of a lazily
 * created WinForms timer. When the fade is done it raises SliderEnd and, after a fade-out, closes
 * the form. StartFormSlider stores the target form and direction in fields that the tick handler
 * reads, so a second call before the first finishes retargets the same timer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Evrefen.Controls.Forms;

namespace Evrefen.SystemControl
{
    [Serializable()]
    public class FormSlider
    {
        /// <summary>
        /// Tick period in milliseconds, copied into the timer on every StartFormSlider call; the
        /// constructor sets 40, so ten steps take about 400 ms.
        /// </summary>
        int _interval;

        public event EventHandler SliderEnd;

        /// <summary>
        /// Raises the <see cref="SliderEnd"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        public virtual void OnSliderEnd(EventArgs e)
        {
            if (SliderEnd != null)
            {
                SliderEnd(this, e);
            }

            // The form is closed only after a fade-out, and only after subscribers have run, so
            // handlers still see it open.
            if (!_slideIn)
            {
                _sliderForm.Close();
            }
        }

        Form _sliderForm;
        Timer _slideTimer;
        private Timer SlideTimer
        {
            get
            {
                if (_slideTimer == null)
                {
                    _slideTimer = new Timer();
                    _slideTimer.Tick += new EventHandler(_slideTimer_Tick);
                    // StartFormSlider overwrites this period with _interval before each start.
                    _slideTimer.Interval = 20;
                }

                return _slideTimer;
            }
        }

        [DefaultValue(20)]
        public int Interval 
        { 
            get { return _interval; }
            set { _interval = value; }
        }

        public FormSlider()
        {
            _interval = 40;
        }

        public void StartFormSlider(Form form, bool slideIn)
        {
            if (form == null)
            {
                // With a null form, SliderEnd fires at once and no timer tick runs.
                OnSliderEnd(EventArgs.Empty);
                return;
            }

            _sliderForm = form;

            _slideIn = slideIn;

            SlideTimer.Interval = _interval;
            SlideTimer.Start();
        }

        bool _slideIn;
        void _slideTimer_Tick(object sender, EventArgs e)
        {
            if (_slideIn && _sliderForm.Opacity < 1)
            {
                _sliderForm.Opacity += 0.1;
            }
            else if (!_slideIn && _sliderForm.Opacity > 0)
            {
                _sliderForm.Opacity -= 0.1;
            }
            else if (_sliderForm.Opacity == 1 || _sliderForm.Opacity == 0)
            {
                SlideTimer.Stop();
                OnSliderEnd(e);
            }
        }
    }
}
