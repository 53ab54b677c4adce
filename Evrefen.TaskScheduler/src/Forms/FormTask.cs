using System;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Controls;

namespace Evrefen.TaskScheduler.Forms
{
	/// <summary>
	/// Dialog around a TaskControl: OK saves the task through the SaveTask event, Cancel closes.
	/// </summary>
	public class FormTask : Form
	{
		public event EventHandler<TaskEventArgs> SaveTask;

		private TaskControl _taskControl;
		private Button btnOk;
		private Button btnCancel;

		protected virtual void OnSaveTask(TaskEventArgs e)
		{
			if (this.SaveTask != null)
				this.SaveTask(this, e);
		}

		public FormTask()
		{
			InitializeComponent();
			this.Text = strings.T20017;
			this.btnOk.Text = strings.T20050;
			this.btnCancel.Text = strings.T20051;
		}

		internal DialogResult ShowDialog(Task task, PropPages tabPages, bool isNewTask)
		{
			this._taskControl.Show(task, tabPages, isNewTask);
			return this.ShowDialog();
		}

		private void TaskControl_TaskSaved(object sender, TaskEventArgs e)
		{
			this.OnSaveTask(e);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (this._taskControl.Save(sender, e))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void InitializeComponent()
		{
			this._taskControl = new TaskControl();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this._taskControl.Location = new System.Drawing.Point(0, 0);
			this._taskControl.Size = new System.Drawing.Size(480, 344);
			this._taskControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._taskControl.TaskSaved += new EventHandler<TaskEventArgs>(this.TaskControl_TaskSaved);

			this.btnOk.Location = new System.Drawing.Point(304, 352);
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);

			this.btnCancel.Location = new System.Drawing.Point(392, 352);
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 384);
			this.Controls.Add(this._taskControl);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTask";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
