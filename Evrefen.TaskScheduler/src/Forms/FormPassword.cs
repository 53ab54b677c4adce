using System;
using System.Windows.Forms;

namespace Evrefen.TaskScheduler.Forms
{
	/// <summary>
	/// Asks for the password of the current user account under which a task runs.
	/// </summary>
	public class FormPassword : Form
	{
		private Label lblPassword;
		private TextBox txtPassword;
		private Button btnOk;
		private Button btnCancel;

		public FormPassword()
		{
			InitializeComponent();
			this.Text = strings.T20002;
			this.lblPassword.Text = string.Format(strings.T20003, Environment.UserName);
			this.btnOk.Text = strings.T20050;
			this.btnCancel.Text = strings.T20051;
		}

		/// <summary>
		/// Shows the dialog and returns the entered password, or null when cancelled.
		/// </summary>
		public new string ShowDialog()
		{
			if (base.ShowDialog() != DialogResult.OK)
				return null;

			return this.txtPassword.Text;
		}

		private void InitializeComponent()
		{
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblPassword.Location = new System.Drawing.Point(12, 12);
			this.lblPassword.Size = new System.Drawing.Size(300, 16);
			this.txtPassword.Location = new System.Drawing.Point(12, 32);
			this.txtPassword.Size = new System.Drawing.Size(300, 20);
			this.txtPassword.UseSystemPasswordChar = true;
			this.btnOk.Location = new System.Drawing.Point(152, 64);
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(237, 64);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 98);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPassword";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
