/*
 * Edits one scheduled task in a two-tab WinForms control, moving values between a Task object and
 * text boxes, a time picker, two checkboxes and a start-type combo. Show binds the task, picks the
 * tabs and fills the fields. When the control loads, it rebuilds the combo and selects the entry
 * that matches the task's first trigger. Each combo entry owns a trigger object and a child
 * control, and selecting an entry swaps that child control into the panel. Save copies the form
 * back into the task, replaces its triggers with the selected entry's trigger and raises
 * TaskSaved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.IconHelper;
using Evrefen.Controls;
using Evrefen.TaskScheduler.Forms;
using Evrefen.TaskScheduler.Interop;

namespace Evrefen.TaskScheduler.Controls
{
	public class TaskControl : UserControl
	{
		#region Events
		/// <summary>
		/// Raised only by Save, after every field and the trigger have been written into MyTask,
		/// which the event args carry.
		/// </summary>
		public event EventHandler<TaskEventArgs> TaskSaved;
		/// <summary>
		/// Checking for null first means raising the event with no subscribers does nothing instead
		/// of invoking a null delegate.
		/// </summary>
		protected virtual void OnSaveTask(TaskEventArgs e)
		{
			if (this.TaskSaved != null)
				this.TaskSaved(this, e);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Stays null until ScheduledTask is first read; MyTask's getter is the reader that creates
		/// new tasks through it.
		/// </summary>
		ScheduledTasks _scheduledtask;
		private ScheduledTasks ScheduledTask
		{
			get
			{
				if (_scheduledtask == null)
				{
					_scheduledtask = new ScheduledTasks();
				}
				return _scheduledtask;
			}
			// The old scheduler is disposed only when null is assigned; assigning a new instance
			// leaves the old one to the caller.
			set
			{
				if (value == null && _scheduledtask != null)
					_scheduledtask.Dispose();

				_scheduledtask = value;
			}
		}

		/// <summary>
		/// Set by Show for an existing task; otherwise created on first read of MyTask.
		/// </summary>
		Task _mytask;
		internal Task MyTask
		{
			// Creates the task lazily from the name box. An empty name falls back to a single
			// space.
			get
			{
				if ((_mytask == null) && (this.txtTaskName.Text.Length > 0))
				{
					// The name is read only on this first access, so editing the name box later
					// does not rename a task that already exists.
					_mytask = this.ScheduledTask.CreateTask(this.txtTaskName.Text);
				}
				else if ((_mytask == null) && (this.txtTaskName.Text.Length == 0))
				{
					_mytask = this.ScheduledTask.CreateTask(" ");
				}
				return _mytask;
			}
			// Same rule as ScheduledTask: only assigning null closes the current task.
			set
			{
				if (value == null && _mytask != null)
				{
					_mytask.Close();
				}

				_mytask = value;
			}
		}
		#endregion

		/// <summary>
		/// Holds the seven Starttyp entries bound to the combo; CreateStarttyps replaces the whole
		/// list rather than editing it.
		/// </summary>
		private List<Starttyp> _combolist;
		private TabControl tabControl1;
		private TabPage tabApplication;
		private PictureBox picFileIcon;
		private TextBox txtParameter;
		private Label lblParameter;
		private TextBox txtTaskComment;
		private Label lblTaskComment;
		private Label lblTaskRunIn;
		private TextBox txtTaskRunIn;
		private GlassButton btnFileSearch;
		private TextBox txtTaskFile;
		private Label lblTaskFile;
		private TabPage tabProperties;
		private Divider divider1;
		private CheckBox ckbRunOnlyIfLoggedOn;
		private CheckBox ckbDontStartIfOnBatteries;
		private TextBox txtTaskName;
		private Panel pnlStarttype;
		private Label lblStarttime;
		private Label lblStarttype;
		private DateTimePicker dtpStartTime;
		private ComboBox cboStarttype;
		private Label lblTaskname;
		private OpenFileDialog openFileDialog1;
		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// SetCultureText also calls CreateStarttyps, so the combo already holds its entries before
		/// Load runs.
		/// </summary>
		public TaskControl()
		{
			InitializeComponent();
			SetCultureText(null, EventArgs.Empty);
		}

		/// <summary>
		/// Has an event-handler signature so it can be attached to a culture-change event as well
		/// as called directly.
		/// </summary>
		public void SetCultureText(object sender, EventArgs e)
		{
			this.lblStarttype.Text = strings.T20000;
			this.lblStarttime.Text = strings.T20001;
			this.lblTaskname.Text = strings.T20005;
			this.lblTaskFile.Text = strings.T20006;
			this.lblTaskRunIn.Text = strings.T20007;
			this.lblTaskComment.Text = strings.T20008;
			this.tabApplication.Text = strings.T20009;
			this.tabProperties.Text = strings.T20010;
			this.ckbDontStartIfOnBatteries.Text = strings.T20014;
			this.ckbRunOnlyIfLoggedOn.Text = strings.T20015;
			this.lblParameter.Text = strings.T20016;
			this.Text = strings.T20017;
			this.btnFileSearch.Text = strings.T20018;

			// Only the selected entry's child control is relabelled here; other entries are
			// relabelled when they are selected, in cboStarttype_SelectedIndexChanged.
			Starttyp lCol = cboStarttype.SelectedItem as Starttyp;
			if (lCol != null)
				if (lCol.ITask != null)
					if (lCol.ITask.TaskControl != null)
					{
						ITaskControl iCtl = lCol.ITask.TaskControl as ITaskControl;
						iCtl.SetCultureText(sender, e);
					}

			// Rebuilding creates a new Starttyp and a new trigger object for every entry, so
			// triggers that CheckTriggerType stored on the old entries are not carried over.
			this.CreateStarttyps();
		}

		#region Methods
		/// <summary>
		/// The order of entries must match the indices used in CheckTriggerType: daily 0, weekly 1,
		/// monthly 2, once 3, boot 4, logon 5, idle 6. The list is rebuilt on every culture change
		/// so that the names follow the current language.
		/// </summary>
		private void CreateStarttyps()
		{
			Starttyp lStarttyp = null;

			try
			{
				this.cboStarttype.BeginUpdate();
				this._combolist = new List<Starttyp>();
				this._combolist.Clear();

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10000;
				// Daily, weekly and monthly entries start from the picker's current value; the
				// once, boot, logon and idle entries take no time here.
				lStarttyp.ITask = new Daily(dtpStartTime.Value);
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10001;
				lStarttyp.ITask = new Weekly(dtpStartTime.Value);
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10002;
				lStarttyp.ITask = new Monthly(dtpStartTime.Value);
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10003;
				lStarttyp.ITask = new Once();
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10004;
				lStarttyp.ITask = new Systemstart();
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10005;
				lStarttyp.ITask = new OnLogon();
				this._combolist.Add(lStarttyp);

				lStarttyp = new Starttyp();
				lStarttyp.Name = strings.T10006;
				lStarttyp.ITask = new Idle();
				this._combolist.Add(lStarttyp);

				// DisplayMember and ValueMember are both the localized Name, so the combo text
				// changes with the language.
				this.cboStarttype.DataSource = this._combolist;
				this.cboStarttype.DisplayMember = "Name";
				this.cboStarttype.ValueMember = "Name";
				this.cboStarttype.EndUpdate();
			}
			catch (Exception ex)
			{
				// A failure is traced and not rethrown, so the constructor and Load continue. If
				// it happens before the binding, the combo keeps its previous data source.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// The handler is detached while the list is rebuilt, so rebinding the data source does not
		/// swap the panel early. If the task's trigger maps to the index already selected, no
		/// change event fires, so the handler is called by hand.
		/// </summary>
		private void CtlTaskSettings_Load(object sender, EventArgs e)
		{
			int lSelIndex = 0;
			cboStarttype.SelectedIndexChanged -= new EventHandler(cboStarttype_SelectedIndexChanged);
			this.CreateStarttyps();

			// Records the index the rebinding left selected, so the later comparison can tell
			// whether assigning SelectedIndex will raise the change event.
			lSelIndex = cboStarttype.SelectedIndex;
			cboStarttype.SelectedIndexChanged += new EventHandler(cboStarttype_SelectedIndexChanged);
			// CheckTriggerType stores the task's triggers on the combo entries, so it must run
			// after CreateStarttyps; otherwise the rebuild would replace those entries.
			cboStarttype.SelectedIndex = this.CheckTriggerType(this.MyTask.Triggers);
			if (cboStarttype.SelectedIndex == lSelIndex)
			{
				cboStarttype_SelectedIndexChanged(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// For example, choosing index 6 (idle) puts the Idle entry's control in the panel and
		/// hides the time picker and its label.
		/// </summary>
		private void cboStarttype_SelectedIndexChanged(object sender, EventArgs e)
		{
			Starttyp lStarttype = null;

			try
			{
				// Returns early when nothing is selected, for example while the data source is
				// being rebound.
				if (cboStarttype.SelectedItem == null)
				{
					return;
				}

				lStarttype = cboStarttype.SelectedItem as Starttyp;

				// The panel hosts only the control of the chosen start type.
				this.pnlStarttype.Controls.Clear();
				if (lStarttype != null)
					if (lStarttype.ITask != null)
						if (lStarttype.ITask.TaskControl != null)
						{
							// Filling the panel lets the child control resize with the panel,
							// which is anchored to the bottom of the page.
							lStarttype.ITask.TaskControl.Dock = DockStyle.Fill;
							ITaskControl iCtl = lStarttype.ITask.TaskControl as ITaskControl;
							// Relabelling on every selection makes a control created under an
							// earlier language show the current one.
							iCtl.SetCultureText(sender, e);

							this.pnlStarttype.Controls.Add(lStarttype.ITask.TaskControl);

							TaskTriggerType lTaskType = lStarttype.ITask.TaskType;

							// Boot, logon and idle triggers start on an event, not at a clock
							// time, so the time picker is hidden for them.
							switch (lTaskType)
							{
								case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
								case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
								case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
									this.dtpStartTime.Visible = false;
									this.lblStarttime.Visible = false;
									break;
								default:
									this.dtpStartTime.Visible = true;
									this.lblStarttime.Visible = true;
									break;
							}
						}
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return;
		}

		private void btnFileSearch_Click(object sender, EventArgs e)
		{
			FileInfo lFile = null;

			// On Cancel, the file, name, folder and icon keep their current values.
			if (DialogResult.Cancel == this.openFileDialog1.ShowDialog())
			{
				return;
			}

			// Choosing a file also fills the task name and the working folder from the chosen
			// path.
			lFile = new FileInfo(this.openFileDialog1.FileName);
			this.txtTaskFile.Text = this.openFileDialog1.FileName;
			this.txtTaskName.Text = Path.GetFileNameWithoutExtension(this.openFileDialog1.FileName);
			this.txtTaskRunIn.Text = lFile.DirectoryName;

			// Refreshes the icon from the chosen path; LoadIconFile clears the picture when no
			// icon is found.
			this.LoadIconFile(lFile.FullName);
			lFile = null;
		}

		/// <summary>
		/// Returns false without saving when no start type is chosen or the program file does not
		/// exist. Exceptions are traced and also yield false.
		/// </summary>
		public bool Save(object sender, EventArgs e)
		{
			Starttyp lTaskType = null;
			DateTime lTaskStartTime;
			try
			{
				if (cboStarttype.SelectedItem == null)
				{
					return false;
				}

				lTaskType = cboStarttype.SelectedItem as Starttyp;

				// FileExists shows its own warning, so this false return comes with a message box;
				// an empty path fails the check as well.
				if ((lTaskType == null) || (!this.FileExists(this.txtTaskFile.Text)))
				{
					return false;
				}

				this.MyTask.Comment = this.txtTaskComment.Text;
				this.MyTask.Parameters = this.txtParameter.Text;
				this.MyTask.WorkingDirectory = this.txtTaskRunIn.Text;
				this.MyTask.ApplicationName = this.txtTaskFile.Text;
				// The creator and, below, the account name both come from the current Windows user
				// name.
				this.MyTask.Creator = Environment.UserName;
				// Flags are reset first, so the first checkbox assigns and the second ORs into
				// that value.
				this.MyTask.Flags = 0;
				if (this.ckbDontStartIfOnBatteries.Checked)
				{
					this.MyTask.Flags = TaskFlags.DontStartIfOnBatteries;
				}
				if (this.ckbRunOnlyIfLoggedOn.Checked)
				{
					this.MyTask.Flags |= TaskFlags.RunOnlyIfLoggedOn;
				}

				// The account is the current user's name, passed with a null password argument.
				this.MyTask.SetAccountInformation(Environment.UserName, null);

				// Existing triggers are cleared, so the saved task always has exactly one trigger,
				// the selected one.
				this.MyTask.Triggers.Clear();

				// The date comes from the trigger's BeginDate and the time of day from the picker.
				lTaskStartTime = new DateTime(lTaskType.ITask.TaskTrigger.BeginDate.Year,
					lTaskType.ITask.TaskTrigger.BeginDate.Month, lTaskType.ITask.TaskTrigger.BeginDate.Day,
					dtpStartTime.Value.Hour, dtpStartTime.Value.Minute, dtpStartTime.Value.Second);

				// The start time is assigned to the entry before its trigger is added to the task.
				lTaskType.ITask.StartTime = lTaskStartTime;
				this.MyTask.Triggers.Add(lTaskType.ITask.TaskTrigger);

				// The idle start type takes the minutes chosen in its panel; the others keep 10.
				this.MyTask.IdleWaitMinutes = lTaskType.ITask is Idle ? ((Idle)lTaskType.ITask).IdleWaitMinutes : (short)10;
				// Every save overwrites the task's maximum run time with 24 hours and its priority
				// with Normal, whatever the task held before.
				this.MyTask.MaxRunTime = new TimeSpan(24, 0, 0); // 24h
				this.MyTask.Priority = ProcessPriorityClass.Normal;
				// TaskSaved fires only on this success path. A failure before it returns false and
				// raises no event.
				this.OnSaveTask(new TaskEventArgs(this.MyTask));
				return true;
			}
			catch (Exception ex)
			{
				// Falls through to the final return false.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return false;
		}

		/// <summary>
		/// FileExists has already warned the user; the box is then emptied so that a missing path
		/// is not kept.
		/// </summary>
		private void txtTaskFile_Leave(object sender, EventArgs e)
		{
			// Because an empty box also fails File.Exists, leaving the box empty shows the warning
			// as well.
			if (!this.FileExists(this.txtTaskFile.Text))
				this.txtTaskFile.Text = null;
		}

		/// <summary>
		/// Keeps the selected start type's time in step with the picker.
		/// </summary>
		private void dtpStartTime_ValueChanged(object sender, EventArgs e)
		{
			Starttyp lStype = null;

			// The full picker value, date included, is written; Save later keeps only its time of
			// day.
			lStype = cboStarttype.SelectedItem as Starttyp;
			if (lStype == null)
			{
				return;
			}

			lStype.ITask.StartTime = this.dtpStartTime.Value;
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Shows a warning naming the missing file before returning false.
		/// </summary>
		private bool FileExists(string fileName)
		{
			if (!File.Exists(fileName))
			{
				// Only the file name, without its folder, appears in the warning text.
				MessageBox.Show(string.Format(strings.T20011, Path.GetFileName(fileName)),
					strings.T20012, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Throws when task2Open is null. Existing tasks keep their name read-only, because the
		/// name identifies the job.
		/// </summary>
		internal void Show(Task task2Open, PropPages showTabs, bool isNewTask)
		{
			if (task2Open == null)
			{
				throw (new NullReferenceException(strings.T90003));
			}
			// Tabs are chosen before any field is filled.
			this.CheckPropPages(showTabs);
			// Assigning a different task here does not close the one held before, as the MyTask
			// setter closes only on null.
			this.MyTask = task2Open;

			this.txtTaskComment.Text = task2Open.Comment;
			this.txtParameter.Text = task2Open.Parameters;
			this.txtTaskRunIn.Text = task2Open.WorkingDirectory;
			this.txtTaskFile.Text = task2Open.ApplicationName;
			this.txtTaskName.Text = task2Open.Name;
			// DateTimePicker throws when Value is outside MinDate..MaxDate, so an out-of-range
			// next run time falls back to now.
			if ((task2Open.NextRunTime < this.dtpStartTime.MinDate) || (task2Open.NextRunTime > this.dtpStartTime.MaxDate))
			{
				this.dtpStartTime.Value = DateTime.Now;
			}
			else
			{
				this.dtpStartTime.Value = task2Open.NextRunTime;
			}
			// For an existing task, the logged-on box is cleared so that CheckTaskFlags, which
			// only sets boxes, decides it from the stored flags. A new task keeps the designer's
			// default of checked.
			if (!isNewTask)
				this.ckbRunOnlyIfLoggedOn.Checked = false;
			this.CheckTaskFlags(task2Open.Flags);
			this.LoadIconFile(task2Open.ApplicationName);

			if (!isNewTask)
			{
				this.txtTaskName.ReadOnly = true;
			}
			// This is the parameterless Control.Show, which makes the control visible.
			this.Show();
		}

		private void CheckPropPages(PropPages flags)
		{
			// Decodes the PropPages value bit by bit from the highest bit down: bValue 3, 2, 1
			// test the weights 4, 2 and 1. The properties tab (the schedule) is shown for every
			// value, as each caller needs it; weight 1 adds the application tab. For example, 5
			// subtracts 4, skips 2 because 1 - 2 is negative, then subtracts 1 (application).
			byte bValue = 3;
			byte bBitMask = 0;
			byte bDivValue = 0;
			bool isApplication = false;
			bool isProperties = false;

			// Both pages are removed first so that only the pages named in the flags are added
			// back, in a fixed order.
			this.tabControl1.Controls.Clear();

			// The flags are read as a byte, so only the lowest eight bits take part.
			bBitMask = (byte)flags;

			while (bBitMask > 0)
			{
				switch (bValue)
				{
					case 1: isApplication = true; bDivValue = 1; break;
					case 2: bDivValue = 2; break;
					case 3: isProperties = true; bDivValue = 4; break;
				}

				if ((bBitMask - bDivValue) > -1)
				{
					bBitMask -= bDivValue;
				}

				bValue--;
			}

			// Adding the application tab before the properties tab fixes their order whatever the
			// flag order.
			if (isApplication)
			{
				this.tabControl1.TabPages.Add(this.tabApplication);
			}
			if (isProperties)
			{
				this.tabControl1.TabPages.Add(this.tabProperties);
			}
		}

		/// <summary>
		/// Decodes TaskFlags by greedy subtraction from 8192 down to 1. Only 64 checks the battery
		/// box and only 8192 checks the logged-on box. For example, 8256 = 8192 + 64 checks both.
		/// Boxes are only ever set here, never cleared.
		/// </summary>
		private void CheckTaskFlags(TaskFlags flags)
		{
			CheckBox lctrlCheck = null;
			// Starts at step 13, whose weight 8192 is the highest the table tests; step 3 is
			// followed by step 4 at 16, so the weight 8 has no step.
			short sValue = 13;
			short sBitMask = 0;
			short sDivValue = 0;

			// The flags are read as a short before the greedy subtraction.
			sBitMask = (short)flags;

			while (sBitMask > 0)
			{
				lctrlCheck = null;
				switch (sValue)
				{
					case 1: sDivValue = 1; break;
					case 2: sDivValue = 2; break;
					case 3: sDivValue = 4; break;
					case 4: sDivValue = 16; break;
					case 5: sDivValue = 32; break;
					case 6: lctrlCheck = ckbDontStartIfOnBatteries; sDivValue = 64; break;
					case 7: sDivValue = 128; break;
					case 8: sDivValue = 256; break;
					case 9: sDivValue = 512; break;
					case 10: sDivValue = 1024; break;
					case 11: sDivValue = 2048; break;
					case 12: sDivValue = 4096; break;
					case 13: lctrlCheck = ckbRunOnlyIfLoggedOn; sDivValue = 8192; break;
				}

				// A weight is taken off only when it fits into what remains, which is how each bit
				// is tested from the top down.
				if ((sBitMask - sDivValue) > -1)
				{
					sBitMask -= sDivValue;
					if (lctrlCheck != null)
						lctrlCheck.Checked = true;
				}

				sValue--;
			}
		}

		/// <summary>
		/// Returns the combo index for the first trigger in the list, or 0 (daily) when the list is
		/// empty. Because 0 also means "not yet set", a daily first trigger lets the next trigger's
		/// index win. Every trigger is also stored on its matching combo entry, so a later trigger
		/// of the same kind replaces an earlier one.
		/// </summary>
		private int CheckTriggerType(TriggerList trigList)
		{
			int iIndex = 0;
			int iValue = 0;

			// For example, [weekly, daily] gives weekly index 1, stored as the result. Daily then
			// sets index 0, but the result stays 1, so the method returns 1.
			foreach (Trigger myTrigger in trigList)
			{
				if (myTrigger.GetType() == typeof(DailyTrigger))
				{
					iIndex = 0;
				}
				else if (myTrigger.GetType() == typeof(WeeklyTrigger))
				{
					iIndex = 1;
				}
				else if (myTrigger.GetType() == typeof(MonthlyTrigger))
				{
					iIndex = 2;
				}
				else if (myTrigger.GetType() == typeof(MonthlyDOWTrigger))
				{
					// Both monthly trigger kinds map to the single monthly entry, index 2.
					iIndex = 2;
				}
				else if (myTrigger.GetType() == typeof(RunOnceTrigger))
				{
					iIndex = 3;
				}
				else if (myTrigger.GetType() == typeof(OnSystemStartTrigger))
				{
					iIndex = 4;
				}
				else if (myTrigger.GetType() == typeof(OnLogonTrigger))
				{
					iIndex = 5;
				}
				else if (myTrigger.GetType() == typeof(OnIdleTrigger))
				{
					iIndex = 6;
					// The idle wait is kept by the task; its panel shows it.
					((Idle)((Starttyp)(cboStarttype.Items[iIndex])).ITask).IdleWaitMinutes = this.MyTask.IdleWaitMinutes;
				}
				if (iValue == 0)
				{
					iValue = iIndex;
				}
				((Starttyp)(cboStarttype.Items[iIndex])).ITask.TaskTrigger = myTrigger;
			}
			return iValue;
		}

		private void LoadIconFile(string fileFullPath)
		{
			Icon icon2Show = null;

			if (!String.IsNullOrEmpty(fileFullPath))
			{
				// The large file icon is requested; a null result clears the picture below.
				icon2Show = IconReader.GetFileIcon(fileFullPath, IconReader.IconSize.Large, false);
				if (icon2Show != null)
				{
					// The icon is converted to a bitmap because PictureBox.Image takes an Image.
					this.picFileIcon.Image = icon2Show.ToBitmap();
				}
				else
				{
					this.picFileIcon.Image = null;
				}
			}
			else
			{
				// A null or empty path also clears the picture.
				this.picFileIcon.Image = null;
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Releases the designer container only when disposing is true, then defers to the base
		/// class.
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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. It wires the handlers used above (Load, combo selection, picker value
		/// change, file box Leave and the search button). It sets the logged-on box checked by
		/// default. The picker shows only a time, with up-down arrows.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabApplication = new System.Windows.Forms.TabPage();
			this.btnFileSearch = new Evrefen.Controls.GlassButton();
			this.picFileIcon = new System.Windows.Forms.PictureBox();
			this.txtParameter = new System.Windows.Forms.TextBox();
			this.lblParameter = new System.Windows.Forms.Label();
			this.txtTaskComment = new System.Windows.Forms.TextBox();
			this.lblTaskComment = new System.Windows.Forms.Label();
			this.lblTaskRunIn = new System.Windows.Forms.Label();
			this.txtTaskRunIn = new System.Windows.Forms.TextBox();
			this.txtTaskFile = new System.Windows.Forms.TextBox();
			this.lblTaskFile = new System.Windows.Forms.Label();
			this.tabProperties = new System.Windows.Forms.TabPage();
			this.divider1 = new Evrefen.Controls.Divider();
			this.ckbRunOnlyIfLoggedOn = new System.Windows.Forms.CheckBox();
			this.ckbDontStartIfOnBatteries = new System.Windows.Forms.CheckBox();
			this.txtTaskName = new System.Windows.Forms.TextBox();
			this.pnlStarttype = new System.Windows.Forms.Panel();
			this.lblStarttime = new System.Windows.Forms.Label();
			this.lblStarttype = new System.Windows.Forms.Label();
			this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
			this.cboStarttype = new System.Windows.Forms.ComboBox();
			this.lblTaskname = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.tabControl1.SuspendLayout();
			this.tabApplication.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFileIcon)).BeginInit();
			this.tabProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabApplication);
			this.tabControl1.Controls.Add(this.tabProperties);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(464, 328);
			this.tabControl1.TabIndex = 4;
			// 
			// tabApplication
			// 
			this.tabApplication.BackColor = System.Drawing.Color.White;
			this.tabApplication.Controls.Add(this.btnFileSearch);
			this.tabApplication.Controls.Add(this.picFileIcon);
			this.tabApplication.Controls.Add(this.txtParameter);
			this.tabApplication.Controls.Add(this.lblParameter);
			this.tabApplication.Controls.Add(this.txtTaskComment);
			this.tabApplication.Controls.Add(this.lblTaskComment);
			this.tabApplication.Controls.Add(this.lblTaskRunIn);
			this.tabApplication.Controls.Add(this.txtTaskRunIn);
			this.tabApplication.Controls.Add(this.txtTaskFile);
			this.tabApplication.Controls.Add(this.lblTaskFile);
			this.tabApplication.Location = new System.Drawing.Point(4, 22);
			this.tabApplication.Name = "tabApplication";
			this.tabApplication.Size = new System.Drawing.Size(456, 302);
			this.tabApplication.TabIndex = 2;
			this.tabApplication.Text = "tabApplication";
			// 
			// btnFileSearch
			// 
			this.btnFileSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFileSearch.AnimateGlow = true;
			this.btnFileSearch.CornerRadius = 2;
			this.btnFileSearch.Location = new System.Drawing.Point(336, 32);
			this.btnFileSearch.Name = "btnFileSearch";
			this.btnFileSearch.Size = new System.Drawing.Size(104, 23);
			this.btnFileSearch.TabIndex = 13;
			this.btnFileSearch.Text = "Search";
			this.btnFileSearch.Click += new System.EventHandler(this.btnFileSearch_Click);
			// 
			// picFileIcon
			// 
			this.picFileIcon.Location = new System.Drawing.Point(16, 24);
			this.picFileIcon.Name = "picFileIcon";
			this.picFileIcon.Size = new System.Drawing.Size(32, 32);
			this.picFileIcon.TabIndex = 11;
			this.picFileIcon.TabStop = false;
			// 
			// txtParameter
			// 
			this.txtParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtParameter.Location = new System.Drawing.Point(64, 72);
			this.txtParameter.Name = "txtParameter";
			this.txtParameter.Size = new System.Drawing.Size(376, 20);
			this.txtParameter.TabIndex = 10;
			// 
			// lblParameter
			// 
			this.lblParameter.Location = new System.Drawing.Point(64, 56);
			this.lblParameter.Name = "lblParameter";
			this.lblParameter.Size = new System.Drawing.Size(368, 16);
			this.lblParameter.TabIndex = 9;
			this.lblParameter.Text = "label1";
			// 
			// txtTaskComment
			// 
			this.txtTaskComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTaskComment.Location = new System.Drawing.Point(64, 160);
			this.txtTaskComment.Multiline = true;
			this.txtTaskComment.Name = "txtTaskComment";
			this.txtTaskComment.Size = new System.Drawing.Size(376, 128);
			this.txtTaskComment.TabIndex = 8;
			// 
			// lblTaskComment
			// 
			this.lblTaskComment.Location = new System.Drawing.Point(64, 144);
			this.lblTaskComment.Name = "lblTaskComment";
			this.lblTaskComment.Size = new System.Drawing.Size(376, 16);
			this.lblTaskComment.TabIndex = 7;
			this.lblTaskComment.Text = "label2";
			// 
			// lblTaskRunIn
			// 
			this.lblTaskRunIn.Location = new System.Drawing.Point(64, 96);
			this.lblTaskRunIn.Name = "lblTaskRunIn";
			this.lblTaskRunIn.Size = new System.Drawing.Size(368, 16);
			this.lblTaskRunIn.TabIndex = 6;
			this.lblTaskRunIn.Text = "label1";
			// 
			// txtTaskRunIn
			// 
			this.txtTaskRunIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTaskRunIn.Location = new System.Drawing.Point(64, 112);
			this.txtTaskRunIn.Name = "txtTaskRunIn";
			this.txtTaskRunIn.Size = new System.Drawing.Size(376, 20);
			this.txtTaskRunIn.TabIndex = 5;
			// 
			// txtTaskFile
			// 
			this.txtTaskFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTaskFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.txtTaskFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.txtTaskFile.Location = new System.Drawing.Point(64, 32);
			this.txtTaskFile.Name = "txtTaskFile";
			this.txtTaskFile.Size = new System.Drawing.Size(264, 20);
			this.txtTaskFile.TabIndex = 3;
			this.txtTaskFile.Leave += new System.EventHandler(this.txtTaskFile_Leave);
			// 
			// lblTaskFile
			// 
			this.lblTaskFile.Location = new System.Drawing.Point(64, 16);
			this.lblTaskFile.Name = "lblTaskFile";
			this.lblTaskFile.Size = new System.Drawing.Size(264, 16);
			this.lblTaskFile.TabIndex = 2;
			this.lblTaskFile.Text = "label2";
			// 
			// tabProperties
			// 
			this.tabProperties.BackColor = System.Drawing.Color.White;
			this.tabProperties.Controls.Add(this.divider1);
			this.tabProperties.Controls.Add(this.ckbRunOnlyIfLoggedOn);
			this.tabProperties.Controls.Add(this.ckbDontStartIfOnBatteries);
			this.tabProperties.Controls.Add(this.txtTaskName);
			this.tabProperties.Controls.Add(this.pnlStarttype);
			this.tabProperties.Controls.Add(this.lblStarttime);
			this.tabProperties.Controls.Add(this.lblStarttype);
			this.tabProperties.Controls.Add(this.dtpStartTime);
			this.tabProperties.Controls.Add(this.cboStarttype);
			this.tabProperties.Controls.Add(this.lblTaskname);
			this.tabProperties.Location = new System.Drawing.Point(4, 22);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.Size = new System.Drawing.Size(456, 302);
			this.tabProperties.TabIndex = 0;
			this.tabProperties.Text = "tabProperties";
			this.tabProperties.Visible = false;
			// 
			// divider1
			// 
			this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.divider1.DirectionX = Evrefen.Controls.Direction.Right;
			this.divider1.Location = new System.Drawing.Point(16, 39);
			this.divider1.Name = "divider1";
			this.divider1.PointColor = System.Drawing.Color.DarkGray;
			this.divider1.PointSize = new System.Drawing.Size(3, 3);
			this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.divider1.Size = new System.Drawing.Size(424, 14);
			this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.divider1.TabIndex = 10;
			// 
			// ckbRunOnlyIfLoggedOn
			// 
			this.ckbRunOnlyIfLoggedOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ckbRunOnlyIfLoggedOn.Checked = true;
			this.ckbRunOnlyIfLoggedOn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbRunOnlyIfLoggedOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbRunOnlyIfLoggedOn.Location = new System.Drawing.Point(230, 282);
			this.ckbRunOnlyIfLoggedOn.Name = "ckbRunOnlyIfLoggedOn";
			this.ckbRunOnlyIfLoggedOn.Size = new System.Drawing.Size(210, 16);
			this.ckbRunOnlyIfLoggedOn.TabIndex = 9;
			this.ckbRunOnlyIfLoggedOn.Text = "checkBox2";
			// 
			// ckbDontStartIfOnBatteries
			// 
			this.ckbDontStartIfOnBatteries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ckbDontStartIfOnBatteries.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbDontStartIfOnBatteries.Location = new System.Drawing.Point(16, 282);
			this.ckbDontStartIfOnBatteries.Name = "ckbDontStartIfOnBatteries";
			this.ckbDontStartIfOnBatteries.Size = new System.Drawing.Size(208, 16);
			this.ckbDontStartIfOnBatteries.TabIndex = 8;
			this.ckbDontStartIfOnBatteries.Text = "checkBox1";
			// 
			// txtTaskName
			// 
			this.txtTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTaskName.Location = new System.Drawing.Point(96, 12);
			this.txtTaskName.MaxLength = 256;
			this.txtTaskName.Name = "txtTaskName";
			this.txtTaskName.ReadOnly = true;
			this.txtTaskName.Size = new System.Drawing.Size(344, 20);
			this.txtTaskName.TabIndex = 7;
			// 
            // pnlStarttype
            // 
            this.pnlStarttype.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            this.pnlStarttype.Location = new System.Drawing.Point(16, 104);
            this.pnlStarttype.Name = "pnlStarttype";
            this.pnlStarttype.Size = new System.Drawing.Size(424, 172);
            this.pnlStarttype.TabIndex = 6;
            // 
            // lblStarttime
            // 
            this.lblStarttime.Location = new System.Drawing.Point(168, 56);
            this.lblStarttime.Name = "lblStarttime";
            this.lblStarttime.Size = new System.Drawing.Size(64, 16);
            this.lblStarttime.TabIndex = 5;
            this.lblStarttime.Text = "label2";
            // 
            // lblStarttype
            // 
            this.lblStarttype.Location = new System.Drawing.Point(16, 56);
            this.lblStarttype.Name = "lblStarttype";
            this.lblStarttype.Size = new System.Drawing.Size(120, 16);
            this.lblStarttype.TabIndex = 4;
            this.lblStarttype.Text = "label1";
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.CustomFormat = "HH:mm tt";
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartTime.Location = new System.Drawing.Point(168, 72);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(56, 20);
            this.dtpStartTime.TabIndex = 2;
            this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
            // 
            // cboStarttype
            // 
            this.cboStarttype.Location = new System.Drawing.Point(16, 72);
            this.cboStarttype.Name = "cboStarttype";
            this.cboStarttype.Size = new System.Drawing.Size(144, 21);
            this.cboStarttype.TabIndex = 1;
            this.cboStarttype.SelectedIndexChanged += new System.EventHandler(this.cboStarttype_SelectedIndexChanged);
            // 
            // lblTaskname
            // 
            this.lblTaskname.AutoSize = true;
            this.lblTaskname.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTaskname.Location = new System.Drawing.Point(16, 16);
            this.lblTaskname.Name = "lblTaskname";
            this.lblTaskname.Size = new System.Drawing.Size(72, 13);
            this.lblTaskname.TabIndex = 0;
            this.lblTaskname.Text = "Bezeichnung:";
            // 
            // TaskControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl1);
            this.Name = "TaskControl";
            this.Size = new System.Drawing.Size(480, 344);
            this.Load += new System.EventHandler(this.CtlTaskSettings_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabApplication.ResumeLayout(false);
            this.tabApplication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFileIcon)).EndInit();
            this.tabProperties.ResumeLayout(false);
            this.tabProperties.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
