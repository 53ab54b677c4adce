using System;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	/// <summary>
	/// Panel for a weekly trigger: every n weeks on the checked week days.
	/// </summary>
	internal class Weekly : UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;

		private GroupBox groupBox1;
		private Label lblWeek1;
		private Label lblWeek2;
		private NumericUpDown nudInterval;
		/// <summary>
		/// ckbDays[i] stands for _days[i] and shows names[i] from SetCultureText; all three use the
		/// same Monday to Sunday order.
		/// </summary>
		private CheckBox[] ckbDays;

		private DateTime _starttime;
		private WeeklyTrigger _trigger;

		// Same order as the day names T50009 (Monday) to T50015 (Sunday).
		private static readonly DaysOfTheWeek[] _days = { DaysOfTheWeek.Monday, DaysOfTheWeek.Tuesday, DaysOfTheWeek.Wednesday,
			DaysOfTheWeek.Thursday, DaysOfTheWeek.Friday, DaysOfTheWeek.Saturday, DaysOfTheWeek.Sunday };

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Weekly(DateTime startTime)
		{
			this._starttime = startTime;
			InitializeComponent();
			this.SetCultureText(null, EventArgs.Empty);
		}

		public Control TaskControl
		{
			get { return this; }
		}

		public Trigger TaskTrigger
		{
			get
			{
				DaysOfTheWeek days = 0;
				for (int i = 0; i < _days.Length; i++)
					if (this.ckbDays[i].Checked)
						days |= _days[i];
				// A weekly trigger with no week day cannot run, so Monday is used when no box is
				// checked.
				if (days == 0)
					days = DaysOfTheWeek.Monday;

				// Each read builds a new trigger from the start time's hour and minute. The
				// interval fits in a short because nudInterval stops at 52.
				this._trigger = new WeeklyTrigger((short)this._starttime.Hour, (short)this._starttime.Minute, days, (short)this.nudInterval.Value);
				return this._trigger;
			}
			set
			{
				this._trigger = (WeeklyTrigger)value;
				// NumericUpDown throws for a value below its Minimum of 1, so an interval of 0 is
				// shown as 1.
				this.nudInterval.Value = Math.Max(1, (int)this._trigger.WeeksInterval);
				// Setting the controls here raises PropertiesChanged through their change events.
				for (int i = 0; i < _days.Length; i++)
					this.ckbDays[i].Checked = (this._trigger.WeekDays & _days[i]) == _days[i];
			}
		}

		public TaskTriggerType TaskType
		{
			get { return TaskTriggerType.TIME_TRIGGER_WEEKLY; }
		}

		public DateTime StartTime
		{
			set { this._starttime = value; }
		}

		public void SetCultureText(object sender, EventArgs e)
		{
			this.groupBox1.Text = strings.T40000;
			this.lblWeek1.Text = strings.T40001;
			this.lblWeek2.Text = strings.T40002;
			string[] names = { strings.T50009, strings.T50010, strings.T50011, strings.T50012, strings.T50013, strings.T50014, strings.T50015 };
			for (int i = 0; i < names.Length; i++)
				this.ckbDays[i].Text = names[i];
		}

		/// <summary>
		/// Day boxes sit four to a row, 82 pixels apart, e.g. i = 5 (Saturday) is at (98, 84).
		/// Monday is checked by default.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.lblWeek1 = new Label();
			this.lblWeek2 = new Label();
			this.nudInterval = new NumericUpDown();
			this.ckbDays = new CheckBox[7];
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.Controls.Add(this.lblWeek1);
			this.groupBox1.Controls.Add(this.nudInterval);
			this.groupBox1.Controls.Add(this.lblWeek2);

			this.lblWeek1.Location = new System.Drawing.Point(16, 30);
			this.lblWeek1.Size = new System.Drawing.Size(48, 16);
			this.nudInterval.Location = new System.Drawing.Point(64, 26);
			this.nudInterval.Size = new System.Drawing.Size(48, 20);
			this.nudInterval.Minimum = 1;
			this.nudInterval.Maximum = 52;
			this.nudInterval.Value = 1;
			this.nudInterval.ValueChanged += (s, e) => OnPropertiesChanged(e);
			this.lblWeek2.Location = new System.Drawing.Point(120, 30);
			this.lblWeek2.Size = new System.Drawing.Size(200, 16);

			for (int i = 0; i < this.ckbDays.Length; i++)
			{
				CheckBox box = new CheckBox();
				box.Location = new System.Drawing.Point(16 + (i % 4) * 82, 60 + (i / 4) * 24);
				box.Size = new System.Drawing.Size(80, 20);
				box.CheckedChanged += (s, e) => OnPropertiesChanged(e);
				this.ckbDays[i] = box;
				this.groupBox1.Controls.Add(box);
			}
			this.ckbDays[0].Checked = true;

			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox1);
			this.Name = "Weekly";
			this.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
