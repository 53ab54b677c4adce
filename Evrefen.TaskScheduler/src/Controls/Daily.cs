/*
 * A daily-schedule panel that combines a start time supplied from outside with an interval in
 * days, which the user picks on a day-formatted picker. Each read of TaskTrigger turns the two
 * into a new DailyTrigger. Before Load, the interval comes from a trigger set earlier. After Load,
 * the picker's day is the interval.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	internal class Daily : System.Windows.Forms.UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;										

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblDay1;
		private System.Windows.Forms.Label lblDay2;
		private System.Windows.Forms.DateTimePicker dtpInterval;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Daily(DateTime startTime)
		{
			this._starttime = startTime;
			InitializeComponent();
			this.SetCultureText(null, EventArgs.Empty);
		}

		public System.Windows.Forms.Control TaskControl
		{
			get { return this; }
		}

		public Trigger TaskTrigger
		{
			get
			{
				// Every read builds a fresh DailyTrigger from the stored start hour and minute,
				// keeping the interval chosen in the picker, or the stored one before loading.
				DailyTrigger stored = this._trigger;
				this._trigger = new DailyTrigger((ushort)this._starttime.Hour, (ushort)this._starttime.Minute);
				if (this._loaded)
					this._trigger.DaysInterval = (ushort)this.dtpInterval.Value.Day;
				else if (stored != null)
					this._trigger.DaysInterval = stored.DaysInterval;
				return this._trigger;
			}
			set { this._trigger = (DailyTrigger)value; }
		}

		public TaskTriggerType TaskType
		{
			get { return TaskTriggerType.TIME_TRIGGER_DAILY; }
		}

		public DateTime StartTime
		{
			set { this._starttime = value; }
		}

		public void SetCultureText(object sender, EventArgs e)
		{
			this.groupBox1.Text = strings.T30000;
			this.lblDay1.Text = strings.T30001;
			this.lblDay2.Text = strings.T30002;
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
			this.lblDay2 = new System.Windows.Forms.Label();
			this.lblDay1 = new System.Windows.Forms.Label();
			this.dtpInterval = new System.Windows.Forms.DateTimePicker();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblDay2);
			this.groupBox1.Controls.Add(this.lblDay1);
			this.groupBox1.Controls.Add(this.dtpInterval);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Task täglich ausführen";
			// 
			// lblDay2
			// 
			this.lblDay2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDay2.Location = new System.Drawing.Point(120, 30);
			this.lblDay2.Name = "lblDay2";
			this.lblDay2.Size = new System.Drawing.Size(56, 16);
			this.lblDay2.TabIndex = 3;
			this.lblDay2.Text = "ten Tag";
			// 
			// lblDay1
			// 
			this.lblDay1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDay1.Location = new System.Drawing.Point(16, 30);
			this.lblDay1.Name = "lblDay1";
			this.lblDay1.Size = new System.Drawing.Size(40, 16);
			this.lblDay1.TabIndex = 0;
			this.lblDay1.Text = "Jeden:";
			// 
			// dtpInterval
			// 
			this.dtpInterval.CustomFormat = "dd";
			this.dtpInterval.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpInterval.Location = new System.Drawing.Point(64, 26);
			this.dtpInterval.Name = "dtpInterval";
			this.dtpInterval.ShowUpDown = true;
			this.dtpInterval.Size = new System.Drawing.Size(56, 20);
			this.dtpInterval.TabIndex = 2;
			// 
			// Daily
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox1);
			this.Name = "Daily";
			this.Size = new System.Drawing.Size(352, 160);
			this.Load += new System.EventHandler(this.Daily_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private DateTime _starttime;
		private DailyTrigger _trigger;
		private bool _loaded;

		/// <summary>
		/// TaskTrigger is read here while _loaded is still false, so it takes the interval from the
		/// trigger set beforehand. An interval of 3 shows as day 3, and later reads return 3 until
		/// the user changes it. The handlers wired to the picker are the PropertiesChanged
		/// subscribers present at this moment, so ones added later are not called by picker
		/// changes.
		/// </summary>
		private void Daily_Load(object sender, System.EventArgs e)
		{
			this.dtpInterval.ValueChanged -= PropertiesChanged;
			dtpInterval.Value = new DateTime(2006, 1, (int)((DailyTrigger)TaskTrigger).DaysInterval);
			// From here on, TaskTrigger reads the interval from the picker instead of the stored
			// trigger.
			this._loaded = true;
			this.dtpInterval.ValueChanged += PropertiesChanged;
		}
	}
}
