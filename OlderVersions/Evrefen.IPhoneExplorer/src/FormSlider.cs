/*
 * Fades a form's opacity in or out in steps of 0.1 on a WinForms timer, then reports the direction
 * and closes the form after a fade-out. StartFormSlider stores the form and direction, applies
 * Interval to the lazily created timer and starts it. Each tick moves opacity one step until it
 * sits at 1 or 0, then stops the timer and calls OnSliderEnd. One timer and one form field are
 * shared, so a new start replaces the previous target.
 */
using System;
using System.Windows.Forms;

namespace Evrefen.IPhoneExplorer
{
    [Serializable]
    public class FormSlider
    {
        public event EventHandler<EventArgs<bool>> SliderEnd;
        public virtual void OnSliderEnd(EventArgs<bool> e)
        {
            // Handlers run before the form is closed, so a fade-out handler still sees the open
            // form.
            if (SliderEnd != null)
            {
                SliderEnd(this, e);
            }
            if (!_slideIn)
            {
                _sliderForm.Close();
            }
        }
        Form _sliderForm;

        bool _slideIn;

        #region SlideTimer
        Timer _slideTimer;
        /// <summary>
        /// Created on first use so the Tick handler is attached once; its 20 ms interval is
        /// replaced by Interval in StartFormSlider.
        /// </summary>
        Timer SlideTimer
        {
            get
            {
                if (_slideTimer == null)
                {
                    _slideTimer = new Timer();
                    _slideTimer.Tick += SlideTimer_Tick;
                    _slideTimer.Interval = 20;
                }
                return _slideTimer;
            }
        }

        int _interval;
        /// <summary>
        /// Gets or sets the slider interval.
        /// </summary>
        /// <value>The slider interval.</value>
        [System.ComponentModel.DefaultValue(20)]
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        #endregion

        public FormSlider()
        {
            // With 40 ms ticks, a full fade of ten 0.1 steps takes about 400 ms plus one final
            // stopping tick.
            _interval = 40;
        }

        public void StartFormSlider(Form form, bool slideIn)
        {
            if (form == null) throw new ArgumentNullException("form", "The parameter 'form' can not be null.");
            _sliderForm = form;
            _slideIn = slideIn;

            SlideTimer.Interval = _interval;
            SlideTimer.Start();
        }

        private void SlideTimer_Tick(object sender, EventArgs e)
        {
            // Example: fading in from 0.8, the ticks give 0.9 and then 1, and the next tick finds
            // 1, stops the timer and reports true.
            if (_slideIn && _sliderForm.Opacity < 1)
                _sliderForm.Opacity += 0.1;
            else if (!_slideIn && _sliderForm.Opacity > 0)
                _sliderForm.Opacity -= 0.1;
            else if (_sliderForm.Opacity == 1 || _sliderForm.Opacity == 0)
            {
                SlideTimer.Stop();
                OnSliderEnd(new EventArgs<bool>(_slideIn));
            }
        }
    }
}
