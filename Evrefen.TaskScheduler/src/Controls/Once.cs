/*
 * A one-time schedule panel: a single date picker holds when the task runs, and every read of
 * TaskTrigger builds a new RunOnceTrigger from the picker's current value. StartTime changes only
 * the time of day. A trigger set before Load fills the picker when the panel loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	internal class Once : System.Windows.Forms.UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;										

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.DateTimePicker dtpStartDatetime;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Once()
		{
			InitializeComponent();
			SetCultureText(null, EventArgs.Empty);
		}

		public System.Windows.Forms.Control TaskControl
		{
			get { return this; }
		}

		public Trigger TaskTrigger
		{
			get 
			{ 
				this._trigger = new RunOnceTrigger(this.dtpStartDatetime.Value);
				return this._trigger; 
			}
			set { this._trigger = (RunOnceTrigger)value; }
		}

		public TaskTriggerType TaskType
		{
			get { return TaskTriggerType.TIME_TRIGGER_ONCE; }
		}

		public DateTime StartTime
		{
			// Keeps the picker's date and takes only the time from value. With the picker on 5
			// March at 14:00 and a value of 09:30:15, the picker becomes 5 March at 09:30:15.
			// After Load this raises PropertiesChanged through the picker.
			set 
			{
				DateTime startTime = new DateTime(this.dtpStartDatetime.Value.Year, this.dtpStartDatetime.Value.Month, this.dtpStartDatetime.Value.Day,
					value.Hour, value.Minute, value.Second);
				this.dtpStartDatetime.Value = startTime;
			}
		}

		public void SetCultureText(object sender, EventArgs e)
		{
			this.groupBox1.Text = strings.T60000;
			this.lblText1.Text = strings.T60001;
		}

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtpStartDatetime = new System.Windows.Forms.DateTimePicker();
			this.lblText1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dtpStartDatetime);
			this.groupBox1.Controls.Add(this.lblText1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Task einmalig ausführen";
			// 
			// dtpStartDatetime
			// 
			this.dtpStartDatetime.Location = new System.Drawing.Point(120, 28);
			this.dtpStartDatetime.Name = "dtpStartDatetime";
			this.dtpStartDatetime.TabIndex = 1;
			// 
			// lblText1
			// 
			this.lblText1.Location = new System.Drawing.Point(16, 30);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(100, 16);
			this.lblText1.TabIndex = 0;
			this.lblText1.Text = "label1";
			// 
			// Once
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox1);
			this.Name = "Once";
			this.Size = new System.Drawing.Size(352, 160);
			this.Load += new System.EventHandler(this.Once_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private RunOnceTrigger _trigger;

		/// <summary>
		/// A stored trigger's BeginDate replaces any value StartTime put in the picker before Load.
		/// Events stay detached meanwhile, so nothing is raised.
		/// </summary>
		private void Once_Load(object sender, System.EventArgs e)
		{
			this.dtpStartDatetime.ValueChanged -= PropertiesChanged;
			if (this._trigger != null) this.dtpStartDatetime.Value = this._trigger.BeginDate;
			this.dtpStartDatetime.ValueChanged += PropertiesChanged;
		}
	}
}
