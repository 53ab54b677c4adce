using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	/// <summary>
	/// Panel for an idle trigger. One trigger instance is kept and returned on every read.
	/// </summary>
	internal class Idle : System.Windows.Forms.UserControl, ITaskControl
	{
		public event EventHandler PropertiesChanged;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblText1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label lblText2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected virtual void OnPropertiesChanged(EventArgs e)
		{
			if (this.PropertiesChanged != null)
				this.PropertiesChanged(this, e);
		}

		internal Idle()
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
				// The trigger is created on first read only, so a trigger passed to the setter is
				// returned unchanged.
				if (this._trigger == null)
					this._trigger = new OnIdleTrigger();
				return this._trigger; 
			}
			set { this._trigger = (OnIdleTrigger)value; }
		}

		public TaskTriggerType TaskType
		{
			get { return TaskTriggerType.EVENT_TRIGGER_ON_IDLE; }
		}

		public DateTime StartTime
		{
			// The idle trigger built here takes no start time, so the value is ignored.
			set {}
		}

		/// <summary>
		/// Minutes the computer must be idle, which the task keeps (the idle trigger has none). The
		/// value given is shown when the panel loads; from then on the picker's minute is read.
		/// </summary>
		internal short IdleWaitMinutes
		{
			get { return this._loaded ? (short)this.dateTimePicker1.Value.Minute : this._idleWaitMinutes; }
			set { this._idleWaitMinutes = value; }
		}

		public void SetCultureText(object sender, EventArgs e)
		{
			this.groupBox1.Text = strings.T70000;
			this.lblText1.Text = strings.T70001;
			this.lblText2.Text = strings.T70002;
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
			this.lblText2 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.lblText1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblText2);
			this.groupBox1.Controls.Add(this.dateTimePicker1);
			this.groupBox1.Controls.Add(this.lblText1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Task im Leerlauf ausführen";
			// 
			// lblText2
			// 
			this.lblText2.Location = new System.Drawing.Point(240, 30);
			this.lblText2.Name = "lblText2";
			this.lblText2.Size = new System.Drawing.Size(64, 16);
			this.lblText2.TabIndex = 2;
			this.lblText2.Text = "label1";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "mm";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new System.Drawing.Point(176, 26);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.ShowUpDown = true;
			this.dateTimePicker1.Size = new System.Drawing.Size(56, 20);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.ValueChanged += PropertiesChanged;
			// 
			// lblText1
			// 
			this.lblText1.Location = new System.Drawing.Point(16, 30);
			this.lblText1.Name = "lblText1";
			this.lblText1.Size = new System.Drawing.Size(160, 16);
			this.lblText1.TabIndex = 0;
			this.lblText1.Text = "label1";
			// 
			// Idle
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox1);
			this.Name = "Idle";
			this.Size = new System.Drawing.Size(352, 160);
			this.Load += new System.EventHandler(this.Emptyrun_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private OnIdleTrigger _trigger;
		private short _idleWaitMinutes = 10;
		private bool _loaded;

		private void Emptyrun_Load(object sender, System.EventArgs e)
		{
			// Detached while the value is set, so loading raises no PropertiesChanged.
			this.dateTimePicker1.ValueChanged -= PropertiesChanged;
			// The minutes are shown as the minute of a time with format "mm": 10 gives today at
			// 00:10, shown as 10.
			dateTimePicker1.Value = System.DateTime.Today.AddMinutes(this._idleWaitMinutes);
			this._loaded = true;
			this.dateTimePicker1.ValueChanged += PropertiesChanged;
		}
	}
}
