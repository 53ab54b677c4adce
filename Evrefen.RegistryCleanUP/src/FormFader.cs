namespace Evrefen.RegistryCleanUP
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// FormFader class
	/// </summary>
	public class FormFader
	{
		/// <summary>
		/// The form to fade
		/// </summary>
		private Form _formToFade;

		/// <summary>
		/// The fader timer
		/// </summary>
		private Timer _faderTimer;

		/// <summary>
		/// if set to <c>true</c> [slide in].
		/// </summary>
		private bool _slideIn;

		/// <summary>
		/// Occurs when [fading end].
		/// </summary>
		public event EventHandler FadingEnd;

		/// <summary>
		/// Called when [fading end].
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		public virtual void OnFadingEnd(EventArgs e)
		{
			if (this.FadingEnd != null)
			{
				this.FadingEnd(this, e);
			}

			// After a fade-out, the form is closed only after FadingEnd handlers have run, so they
			// still see it open.
			if (!this._slideIn && this._formToFade != null)
			{
				this._formToFade.Close();
			}
		}

		/// <summary>
		/// Gets the fader timer.
		/// </summary>
		private Timer FaderTimer
		{
			get
			{
				if (this._faderTimer == null)
				{
					this._faderTimer = new Timer();
					this._faderTimer.Tick += this.FaderTimerTick;
					this._faderTimer.Interval = 20;
				}

				return this._faderTimer;
			}
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the interval.
		/// </summary>
		/// <value>The interval.</value>
		[System.ComponentModel.DefaultValue(20)]
		public int Interval { get; set; }

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FormFader"/> class.
		/// </summary>
		public FormFader()
		{
			// The DefaultValue attribute does not assign anything; this sets the real starting
			// interval.
			this.Interval = 40;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Starts the fading.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="fadeIn">if set to <c>true</c> [fade in].</param>
		public void StartFormFading(Form form, bool fadeIn)
		{
			if (form == null)
			{
				// A null form ends at once without starting the timer.
				this.OnFadingEnd(EventArgs.Empty);
				return;
			}

			this._formToFade = form;
			this._slideIn = fadeIn;

			// Copied on every start, so a changed Interval applies to the next fade.
			this.FaderTimer.Interval = this.Interval;
			this.FaderTimer.Start();
		}

		#endregion

		#region Non Public Methods

		/// <summary>
		/// Faders the timer tick.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void FaderTimerTick(object sender, EventArgs e)
		{
			// Each tick moves Opacity by 0.1, so a full fade takes about ten ticks (about 400 ms
			// at the default 40 ms). The timer only stops once Opacity reads exactly 1 or 0; if it
			// never does, ticking continues and FadingEnd is never raised.
			if (this._slideIn && this._formToFade.Opacity < 1)
			{
				this._formToFade.Opacity += 0.1;
			}
			else if (!this._slideIn && this._formToFade.Opacity > 0)
			{
				this._formToFade.Opacity -= 0.1;
			}
			else if (this._formToFade.Opacity == 1 || this._formToFade.Opacity == 0)
			{
				this.FaderTimer.Stop();
				this.OnFadingEnd(e);
			}
		}

		#endregion
	}
}
