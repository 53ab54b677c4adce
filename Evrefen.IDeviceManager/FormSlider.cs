/*
 * Fades a WinForms form in or out by stepping its Opacity by 0.1 on each tick of a lazily created
 * UI timer. When the fade finishes, it raises SliderEnd with the direction and closes the form
 * after a fade-out. StartFormSlider must be called first, since the tick handler reads the form
 * and direction it stores.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.IDeviceManager
{
    [Serializable]
    public class FormSlider
    {
        public event EventHandler<EventArgs<bool>> SliderEnd;

        public virtual void OnSliderEnd(EventArgs<bool> e)
        {
            if (this.SliderEnd != null)
            {
                this.SliderEnd(this, e);
            }
            // The form is closed only after subscribers have run, so handlers can still use it; a
            // fade-in leaves it open.
            if (!this._slideIn)
            {
                this._sliderForm.Close();
            }
        }

        private System.Windows.Forms.Timer SlideTimer
        {
            get
            {
                if (this._slideTimer == null)
                {
                    this._slideTimer = new System.Windows.Forms.Timer();
                    this._slideTimer.Tick += new EventHandler(this.SlideTimer_Tick);
                    this._slideTimer.Interval = 20;
                }
                return this._slideTimer;
            }
        }

        [DefaultValue(20)]
        public int Interval
        {
            get
            {
                return this._interval;
            }
            set
            {
                this._interval = value;
            }
        }

        public FormSlider()
        {
            // A new slider ticks every 40 ms, so a full fade takes about ten steps, roughly 400
            // ms.
            this._interval = 40;
        }

        public void StartFormSlider(Form form, bool slideIn)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form", "The parameter 'form' can not be null.");
            }
            this._sliderForm = form;
            this._slideIn = slideIn;
            // Changes to Interval take effect only on the next start, because the value is copied
            // to the timer here.
            this.SlideTimer.Interval = this._interval;
            this.SlideTimer.Start();
        }

        private void SlideTimer_Tick(object sender, EventArgs e)
        {
            if (this._slideIn && this._sliderForm.Opacity < 1)
            {
                this._sliderForm.Opacity += 0.1;
                return;
            }
            if (!this._slideIn && this._sliderForm.Opacity > 0)
            {
                this._sliderForm.Opacity -= 0.1;
                return;
            }
            if (this._sliderForm.Opacity == 1 || this._sliderForm.Opacity == 0)
            {
                // The timer stops before the event is raised, so no later tick can step the form
                // after the fade has ended.
                this.SlideTimer.Stop();
                this.OnSliderEnd(new EventArgs<bool>(this._slideIn));
            }
        }

        private Form _sliderForm;

        private Timer _slideTimer;

        private bool _slideIn;

        private int _interval;
    }
}
