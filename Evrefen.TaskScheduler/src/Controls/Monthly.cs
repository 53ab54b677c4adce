/*
 * A monthly-schedule panel with two modes, chosen by radio button: a fixed day of the month from a
 * day-formatted picker, or a weekday in a chosen week from two combo boxes. A button opens a
 * months dialog. The checked radio sets _use_dowtrigger, which decides both TaskType and which
 * trigger TaskTrigger builds. Each read builds a new trigger from the start time, the current
 * selections and _months. A trigger set before Load decides the mode and selections shown, and
 * only after Load are control changes passed on to PropertiesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.TaskScheduler.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	internal class Monthly : System.Windows.Forms.UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;										

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdoDayOfMonth;
		private System.Windows.Forms.RadioButton rdoDayOfMonth2;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.DateTimePicker dtpDays;
		private System.Windows.Forms.Label lblText2;
		private System.Windows.Forms.ComboBox cboDaysOfWeek;
		private System.Windows.Forms.ComboBox cboWhichWeeks;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Evrefen.Controls.GlassButton btnMonths;

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Monthly(DateTime startTime)
		{
			this._starttime = startTime;
			// Every month is selected until Load or the months dialog replaces the set.
			this._months = MonthsOfTheYear.January | MonthsOfTheYear.February | MonthsOfTheYear.March | MonthsOfTheYear.April | MonthsOfTheYear.May | MonthsOfTheYear.June | MonthsOfTheYear.July | MonthsOfTheYear.August | MonthsOfTheYear.September | MonthsOfTheYear.October | MonthsOfTheYear.November | MonthsOfTheYear.December;
			InitializeComponent();
			SetCultureText(null, EventArgs.Empty);
		}

		public System.Windows.Forms.Control TaskControl
		{
			get { return this; }
		}

		/// <summary>
		/// Hour and minute come from _starttime, not from this panel's controls. For example, a
		/// start of 08:15, with the day picker on 20 and all months selected, gives a
		/// MonthlyTrigger for 08:15 on day 20 of every month.
		/// </summary>
		public Trigger TaskTrigger
		{
			get
			{
				if (this._use_dowtrigger)
				{
					this._dowtrigger = new MonthlyDOWTrigger((short)this._starttime.Hour, (short)this._starttime.Minute, this.SelectedDays, this.SelectedWhichWicks, this._months);
					return this._dowtrigger;
				}
				else
				{
					this._trigger = new MonthlyTrigger((short)this._starttime.Hour, (short)this._starttime.Minute, this.SelectedDay, this._months);
					return this._trigger;
				}
			}
			// Only exact type matches are stored, and a subclass or any other Trigger leaves both
			// fields unchanged. Load gives the weekday trigger priority when both are set.
			set 
			{ 
				if (value.GetType() == typeof(MonthlyTrigger))
				{
					this._trigger = (MonthlyTrigger)value;
					return;
				}
				else if (value.GetType() == typeof(MonthlyDOWTrigger))
				{
					this._dowtrigger = (MonthlyDOWTrigger)value;
					return;
				}
			}
		}

		public TaskTriggerType TaskType
		{
			get
			{
				if (this._use_dowtrigger)
					return TaskTriggerType.TIME_TRIGGER_MONTHLYDOW;
				else
					return TaskTriggerType.TIME_TRIGGER_MONTHLYDATE;
			}
		}

		/// <summary>
		/// The date-of-month mode uses one day. The getter wraps the picker's day in a one-element
		/// array, and the setter shows only the first element, leaving the picker unchanged for
		/// null or empty input. January fits every day from 1 to 31.
		/// </summary>
		private int[] SelectedDay
		{
			get 
			{
				return new int[] {this.dtpDays.Value.Day};
			}
			set 
			{
				if (value != null && value.Length > 0) 
					this.dtpDays.Value = new DateTime(2006, 1, value[0]);
			}
		}

		/// <summary>
		/// Combo positions 0 to 6 map to Monday through Sunday, and no selection reads as Monday.
		/// The setter changes nothing for a value that is not one of the seven listed days.
		/// </summary>
		private DaysOfTheWeek SelectedDays
		{
			get 
			{
				DaysOfTheWeek days = DaysOfTheWeek.Monday;
				switch (this.cboDaysOfWeek.SelectedIndex) 
				{
					case 0: days = DaysOfTheWeek.Monday; break;
					case 1: days = DaysOfTheWeek.Tuesday; break;
					case 2: days = DaysOfTheWeek.Wednesday; break;
					case 3: days = DaysOfTheWeek.Thursday; break;
					case 4: days = DaysOfTheWeek.Friday; break;
					case 5: days = DaysOfTheWeek.Saturday; break;
					case 6: days = DaysOfTheWeek.Sunday; break;
				}
				return days;
			}
			set
			{
				switch (value) 
				{
					case DaysOfTheWeek.Monday: this.cboDaysOfWeek.SelectedIndex = 0; break;
					case DaysOfTheWeek.Tuesday: this.cboDaysOfWeek.SelectedIndex = 1; break;
					case DaysOfTheWeek.Wednesday: this.cboDaysOfWeek.SelectedIndex = 2; break;
					case DaysOfTheWeek.Thursday: this.cboDaysOfWeek.SelectedIndex = 3; break;
					case DaysOfTheWeek.Friday: this.cboDaysOfWeek.SelectedIndex = 4; break;
					case DaysOfTheWeek.Saturday: this.cboDaysOfWeek.SelectedIndex = 5; break;
					case DaysOfTheWeek.Sunday: this.cboDaysOfWeek.SelectedIndex = 6; break;
				}
			}
		}

		/// <summary>
		/// Positions 0 to 4 map to the first through fourth and the last week, and no selection
		/// reads as FirstWeek.
		/// </summary>
		private WhichWeek SelectedWhichWicks
		{
			get 
			{
				WhichWeek week = WhichWeek.FirstWeek;
				switch (this.cboWhichWeeks.SelectedIndex) 
				{
					case 0: week = WhichWeek.FirstWeek; break;
					case 1: week = WhichWeek.SecondWeek; break;
					case 2: week = WhichWeek.ThirdWeek; break;
					case 3: week = WhichWeek.FourthWeek; break;
					case 4: week = WhichWeek.LastWeek; break;
				}
				return week;
			}
			set
			{
				switch (value) 
				{
					case WhichWeek.FirstWeek: this.cboWhichWeeks.SelectedIndex = 0; break;
					case WhichWeek.SecondWeek: this.cboWhichWeeks.SelectedIndex = 1; break;
					case WhichWeek.ThirdWeek: this.cboWhichWeeks.SelectedIndex = 2; break;
					case WhichWeek.FourthWeek: this.cboWhichWeeks.SelectedIndex = 3; break;
					case WhichWeek.LastWeek: this.cboWhichWeeks.SelectedIndex = 4; break;
				}
			}
		}

		public DateTime StartTime
		{
			set { this._starttime = value; }
		}

		public void SetCultureText(object sender, EventArgs e)
		{
			this.groupBox1.Text = strings.T50000;
			this.rdoDayOfMonth.Text = strings.T50001;
			this.rdoDayOfMonth2.Text = strings.T50001;
			this.lblText1.Text = strings.T50002;
			this.lblText2.Text = strings.T50003;
			// The order of the items added here must match the index mappings in
			// SelectedWhichWicks and SelectedDays.
			this.cboWhichWeeks.Items.Clear();
			this.cboWhichWeeks.Items.Add(strings.T50004);
			this.cboWhichWeeks.Items.Add(strings.T50005);
			this.cboWhichWeeks.Items.Add(strings.T50006);
			this.cboWhichWeeks.Items.Add(strings.T50007);
			this.cboWhichWeeks.Items.Add(strings.T50008);
			this.cboDaysOfWeek.Items.Clear();
			this.cboDaysOfWeek.Items.Add(strings.T50009);
			this.cboDaysOfWeek.Items.Add(strings.T50010);
			this.cboDaysOfWeek.Items.Add(strings.T50011);
			this.cboDaysOfWeek.Items.Add(strings.T50012);
			this.cboDaysOfWeek.Items.Add(strings.T50013);
			this.cboDaysOfWeek.Items.Add(strings.T50014);
			this.cboDaysOfWeek.Items.Add(strings.T50015);
			this.btnMonths.Text = strings.T50016;
		}

		/// <summary>
		/// Both radio buttons share this handler, so it can run for the one being checked and for
		/// the one being unchecked, and its result depends only on the final Checked states. It
		/// enables the chosen mode's controls and records the mode in _use_dowtrigger.
		/// </summary>
		private void rdoDayOfMonth_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dtpDays.Enabled = this.rdoDayOfMonth.Checked;
			this.lblText1.Enabled = this.rdoDayOfMonth.Checked;
			this.cboDaysOfWeek.Enabled = !this.rdoDayOfMonth.Checked;
			this.cboWhichWeeks.Enabled = !this.rdoDayOfMonth.Checked;
			this.lblText2.Enabled = !this.rdoDayOfMonth.Checked;
			if (this.rdoDayOfMonth2.Checked)
			{
				this._use_dowtrigger = true;
				// An empty combo gets its first entry, so the weekday mode always has explicit
				// selections.
				if (this.cboWhichWeeks.Text.Length == 0) this.cboWhichWeeks.SelectedIndex = 0;
				if (this.cboDaysOfWeek.Text.Length == 0) this.cboDaysOfWeek.SelectedIndex = 0;
			}
			else
			{
				this._use_dowtrigger = false;
			}
		}

		private DateTime _starttime;
		private MonthsOfTheYear _months;
		private bool _use_dowtrigger = false;
		private MonthlyDOWTrigger _dowtrigger;
		private MonthlyTrigger _trigger;

		/// <summary>
		/// Control events are detached while the stored trigger is copied into the controls, so
		/// loading raises no PropertiesChanged. The handlers reattached afterwards are the
		/// subscribers present at this moment.
		/// </summary>
		private void Monthly_Load(object sender, System.EventArgs e)
		{
			this.cboWhichWeeks.SelectedIndexChanged -= PropertiesChanged;
			this.cboDaysOfWeek.SelectedIndexChanged -= PropertiesChanged;
			this.rdoDayOfMonth.Click -= PropertiesChanged;
			this.rdoDayOfMonth2.Click -= PropertiesChanged;
			this.dtpDays.ValueChanged -= PropertiesChanged;
			if (this._dowtrigger != null) 
			{
				this._months = this._dowtrigger.Months;
				this.SelectedWhichWicks = (WhichWeek)this._dowtrigger.WhichWeeks;
				this.SelectedDays = this._dowtrigger.WeekDays;
				// Checking this radio runs rdoDayOfMonth_CheckedChanged, which enables the weekday
				// controls.
				this.rdoDayOfMonth2.Checked = true;
				this._use_dowtrigger = true;
			}
			else if(this._trigger != null)
			{
				this._months = this._trigger.Months;
				this.SelectedDay = this._trigger.Days;
				this.rdoDayOfMonth.Checked = true;
			}
			else 
			{
				this._months = MonthsOfTheYear.January | MonthsOfTheYear.February | MonthsOfTheYear.March | MonthsOfTheYear.April | MonthsOfTheYear.May | MonthsOfTheYear.June | MonthsOfTheYear.July | MonthsOfTheYear.August | MonthsOfTheYear.September | MonthsOfTheYear.October | MonthsOfTheYear.November | MonthsOfTheYear.December;
				this.rdoDayOfMonth.Checked = true;
			}
			this.dtpDays.ValueChanged += PropertiesChanged;
			this.rdoDayOfMonth2.Click += PropertiesChanged;
			this.rdoDayOfMonth.Click += PropertiesChanged;
			this.cboWhichWeeks.SelectedIndexChanged += PropertiesChanged;
			this.cboDaysOfWeek.SelectedIndexChanged += PropertiesChanged;
		}

		/// <summary>
		/// The dialog receives the current months and its return value replaces them. No
		/// PropertiesChanged is raised for this change.
		/// </summary>
		private void btnMonths_Click(object sender, System.EventArgs e)
		{
			FormMonths f = new FormMonths();
			this._months = f.ShowDialog(this._months);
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
			this.cboDaysOfWeek = new System.Windows.Forms.ComboBox();
			this.lblText2 = new System.Windows.Forms.Label();
			this.cboWhichWeeks = new System.Windows.Forms.ComboBox();
			this.lblText1 = new System.Windows.Forms.Label();
			this.dtpDays = new System.Windows.Forms.DateTimePicker();
			this.rdoDayOfMonth2 = new System.Windows.Forms.RadioButton();
			this.rdoDayOfMonth = new System.Windows.Forms.RadioButton();
			this.btnMonths = new Evrefen.Controls.GlassButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnMonths);
			this.groupBox1.Controls.Add(this.cboDaysOfWeek);
			this.groupBox1.Controls.Add(this.lblText2);
			this.groupBox1.Controls.Add(this.cboWhichWeeks);
			this.groupBox1.Controls.Add(this.lblText1);
			this.groupBox1.Controls.Add(this.dtpDays);
			this.groupBox1.Controls.Add(this.rdoDayOfMonth2);
			this.groupBox1.Controls.Add(this.rdoDayOfMonth);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Task monatlich ausführen";
			// 
			// cboDaysOfWeek
			// 
			this.cboDaysOfWeek.Location = new System.Drawing.Point(160, 56);
			this.cboDaysOfWeek.Name = "cboDaysOfWeek";
			this.cboDaysOfWeek.Size = new System.Drawing.Size(104, 21);
			this.cboDaysOfWeek.TabIndex = 7;
			// 
			// lblText2
			// 
			this.lblText2.Location = new System.Drawing.Point(264, 59);
			this.lblText2.Name = "lblText2";
			this.lblText2.Size = new System.Drawing.Size(80, 16);
			this.lblText2.TabIndex = 6;
			this.lblText2.Text = "label1";
			// 
			// cboWhichWeeks
			// 
			this.cboWhichWeeks.Location = new System.Drawing.Point(64, 56);
			this.cboWhichWeeks.Name = "cboWhichWeeks";
			this.cboWhichWeeks.Size = new System.Drawing.Size(88, 21);
			this.cboWhichWeeks.TabIndex = 4;
			// 
			// lblText1
			// 
			this.lblText1.Location = new System.Drawing.Point(128, 28);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(208, 16);
			this.lblText1.TabIndex = 3;
			this.lblText1.Text = "label1";
			// 
			// dtpDays
			// 
			this.dtpDays.CustomFormat = "dd";
			this.dtpDays.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDays.Location = new System.Drawing.Point(64, 26);
			this.dtpDays.Name = "dtpDays";
			this.dtpDays.ShowUpDown = true;
			this.dtpDays.Size = new System.Drawing.Size(64, 20);
			this.dtpDays.TabIndex = 2;
			// 
			// rdoDayOfMonth2
			// 
			this.rdoDayOfMonth2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoDayOfMonth2.Location = new System.Drawing.Point(16, 56);
			this.rdoDayOfMonth2.Name = "rdoDayOfMonth2";
			this.rdoDayOfMonth2.Size = new System.Drawing.Size(40, 24);
			this.rdoDayOfMonth2.TabIndex = 1;
			this.rdoDayOfMonth2.Text = "Am";
			this.rdoDayOfMonth2.CheckedChanged += new System.EventHandler(rdoDayOfMonth_CheckedChanged);
			// 
			// rdoDayOfMonth
			// 
			this.rdoDayOfMonth.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoDayOfMonth.Location = new System.Drawing.Point(16, 24);
			this.rdoDayOfMonth.Name = "rdoDayOfMonth";
			this.rdoDayOfMonth.Size = new System.Drawing.Size(48, 24);
			this.rdoDayOfMonth.TabIndex = 0;
			this.rdoDayOfMonth.Text = "Am";
			this.rdoDayOfMonth.CheckedChanged += new System.EventHandler(rdoDayOfMonth_CheckedChanged);
			// 
			// btnMonths
			// 
			this.btnMonths.AnimateGlow = true;
			this.btnMonths.CornerRadius = 2;
			this.btnMonths.Location = new System.Drawing.Point(16, 86);
			this.btnMonths.Name = "btnMonths";
			this.btnMonths.Size = new System.Drawing.Size(136, 23);
			this.btnMonths.TabIndex = 9;
			this.btnMonths.Text = "Months";
			this.btnMonths.Click += new System.EventHandler(this.btnMonths_Click);
			// 
			// Monthly
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox1);
			this.Name = "Monthly";
			this.Size = new System.Drawing.Size(352, 160);
			this.Load += new System.EventHandler(this.Monthly_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
