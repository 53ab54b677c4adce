/*
 * A system-start panel with no input controls: it provides only an empty white area, the trigger
 * type and an OnSystemStartTrigger. Its StartTime and SetCultureText members do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	internal class Systemstart : System.Windows.Forms.UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Systemstart()
		{
			InitializeComponent();
			this.SetCultureText(null, EventArgs.Empty);
		}

		public System.Windows.Forms.Control TaskControl
		{
			get { return this; }
		}

		/// <summary>
		/// A trigger set beforehand is returned unchanged. Otherwise the first read creates one
		/// OnSystemStartTrigger, which every later read returns.
		/// </summary>
		public Trigger TaskTrigger
		{
			get 
			{ 
				if (this._trigger == null)
					this._trigger = new OnSystemStartTrigger();
				return this._trigger; 
			}
			// A non-null value of another trigger type makes this cast throw InvalidCastException.
			set { this._trigger = (OnSystemStartTrigger)value; }
		}

		public TaskTriggerType TaskType
		{
			get { return TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART; }
		}

		public DateTime StartTime
		{
			set {}
		}

		public void SetCultureText(object sender, EventArgs e)
		{
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Systemstart
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Name = "Systemstart";
			this.Size = new System.Drawing.Size(352, 160);
		}

		#endregion
		private OnSystemStartTrigger _trigger;
	}
}
