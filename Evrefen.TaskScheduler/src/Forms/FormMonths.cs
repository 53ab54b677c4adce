using System;
using System.Windows.Forms;

namespace Evrefen.TaskScheduler.Forms
{
	/// <summary>
	/// Lets the user tick the months in which a monthly task runs.
	/// </summary>
	public class FormMonths : Form
	{
		private CheckedListBox clbMonths;
		private Button btnOk;
		private Button btnCancel;

		public FormMonths()
		{
			InitializeComponent();
			this.Text = strings.T80013;
			this.btnOk.Text = strings.T20050;
			this.btnCancel.Text = strings.T20051;
			this.clbMonths.Items.AddRange(new object[] { strings.T80001, strings.T80002, strings.T80003, strings.T80004,
				strings.T80005, strings.T80006, strings.T80007, strings.T80008, strings.T80009, strings.T80010, strings.T80011, strings.T80012 });
		}

		/// <summary>
		/// Shows the months given checked and returns the new selection; on cancel, or when no
		/// month is ticked, the given months come back unchanged.
		/// </summary>
		public MonthsOfTheYear ShowDialog(MonthsOfTheYear months)
		{
			for (int i = 0; i < 12; i++)
				this.clbMonths.SetItemChecked(i, ((short)months & (1 << i)) != 0);

			if (base.ShowDialog() != DialogResult.OK)
				return months;

			short selected = 0;
			foreach (int index in this.clbMonths.CheckedIndices)
				selected |= (short)(1 << index);

			return selected == 0 ? months : (MonthsOfTheYear)selected;
		}

		private void InitializeComponent()
		{
			this.clbMonths = new CheckedListBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.clbMonths.CheckOnClick = true;
			this.clbMonths.Location = new System.Drawing.Point(12, 12);
			this.clbMonths.Size = new System.Drawing.Size(200, 200);
			this.btnOk.Location = new System.Drawing.Point(56, 220);
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(137, 220);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(224, 254);
			this.Controls.Add(this.clbMonths);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMonths";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
