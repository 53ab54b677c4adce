/*
 * Shows the mail accounts it is given in a checkable list and passes every user action out through
 * its events, without touching the profiles itself. GetProfiles may be called from another thread
 * and moves itself onto the UI thread before refilling the list. Each row keeps its EMail object
 * in Tag, which export and the default-profile button read back. The _loading flag keeps the
 * checkbox change made while loading from being reported as a user choice.
 */
using System;
using System.Windows.Forms;
using SteepValley.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon.Data;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Controls
{
	/// <summary>
	/// Outlook's mail accounts: lists the accounts of all profiles, exports the checked ones,
	/// imports a saved file, sets the default profile and whether only it is loaded.
	/// </summary>
	internal class EMailBackup : UserControl
	{
		internal event StringReturnEventHandler OnSetStatusText;
		internal event EMailProfileHandler OnExport;
		internal event EventHandler OnImport;
		internal event StringReturnEventHandler OnSetStandardProfile;
		internal event EnabledHandler OnSetLoadOnlyDefaultProfile;

		/// <summary>
		/// Kept so that IsRunning never enables export or import when the program is not installed.
		/// </summary>
		private readonly bool _isinstalled;
		/// <summary>
		/// True only while GetProfiles fills the list, so the CheckedChanged handler stays silent
		/// during that time.
		/// </summary>
		private bool _loading;
		private readonly XPListView xpLVWEMail = new XPListView();
		private readonly CheckBox ckbLoadDefaultProfile = new CheckBox();
		private readonly Button btnExport = new Button();
		private readonly Button btnImport = new Button();
		private readonly Button btnStandardProfile = new Button();

		internal EMailBackup(bool isInstalled, Evrefen.OfficeReader.OfficeReader offReader)
		{
			_isinstalled = isInstalled;
			xpLVWEMail.Dock = DockStyle.Fill;
			xpLVWEMail.CheckBoxes = true;
			xpLVWEMail.FullRowSelect = true;
			foreach (string column in new string[] { "Name", "Profile", "Account", "E-mail address", "POP3 server", "SMTP server" })
				xpLVWEMail.Columns.Add(column, 120);
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;
			btnExport.Text = "Export";
			btnExport.Click += new EventHandler(BackupSelectedItem);
			btnImport.Text = "Import";
			btnImport.Click += delegate(object sender, EventArgs e) { if (OnImport != null) OnImport(sender, e); };
			btnStandardProfile.Text = "Default profile";
			btnStandardProfile.AutoSize = true;
			btnStandardProfile.Click += new EventHandler(btnStandardProfile_Click);
			ckbLoadDefaultProfile.Text = "Load only the default profile";
			ckbLoadDefaultProfile.AutoSize = true;
			ckbLoadDefaultProfile.CheckedChanged += delegate { if (!_loading && OnSetLoadOnlyDefaultProfile != null) OnSetLoadOnlyDefaultProfile(ckbLoadDefaultProfile.Checked); };
			buttons.Controls.AddRange(new Control[] { btnExport, btnImport, btnStandardProfile, ckbLoadDefaultProfile });
			Controls.Add(xpLVWEMail);
			Controls.Add(buttons);
			// Disabling the panel also disables all four controls inside it, the checkbox
			// included.
			buttons.Enabled = isInstalled;
		}

		internal XPListView XPListView { get { return xpLVWEMail; } }

		/// <summary>
		/// Export and import change the profiles, so they wait while Outlook runs.
		/// </summary>
		internal bool IsRunning
		{
			set
			{
				btnExport.Enabled = _isinstalled && !value;
				btnImport.Enabled = _isinstalled && !value;
			}
		}

		/// <summary>
		/// Shows the accounts read by AppProperties (raised on its reading thread). The entry
		/// without a name carries only the "load the default profile" option.
		/// </summary>
		internal void GetProfiles(EMailCollection emCol, bool single)
		{
			if (InvokeRequired)
			{
				// BeginInvoke queues the same call on the UI thread and returns at once; there
				// InvokeRequired is false, so the list is filled.
				BeginInvoke(new EMailProfileHandler(GetProfiles), new object[] { emCol, single });
				return;
			}
			// The list is cleared before the null check, so a null collection leaves it empty
			// while the checkbox keeps its last state.
			xpLVWEMail.Items.Clear();
			if (emCol == null)
				return;
			_loading = true;
			for (int i = 0; i < emCol.Count; i++)
			{
				EMail mail = emCol[i];
				// The entry without a name only sets the checkbox and adds no row.
				if (mail.Name == null)
				{
					ckbLoadDefaultProfile.Checked = mail.LoadDefaultProfile;
					continue;
				}
				XPListViewItem item = new XPListViewItem();
				item.Text = mail.Name;
				item.SubItems.Add(mail.Profile);
				item.SubItems.Add(mail.Account);
				item.SubItems.Add(mail.EMailAddress);
				item.SubItems.Add(mail.POP3Server);
				item.SubItems.Add(mail.SMTPServer);
				item.Checked = mail.DoBackup;
				// BackupSelectedItem and btnStandardProfile_Click cast Tag back to EMail.
				item.Tag = mail;
				xpLVWEMail.Items.Add(item);
			}
			_loading = false;
		}

		/// <summary>
		/// Checks or unchecks every account.
		/// </summary>
		internal void SelectListviewItems(bool select)
		{
			foreach (ListViewItem item in xpLVWEMail.Items)
				item.Checked = select;
		}

		/// <summary>
		/// Hands the checked accounts to OnExport.
		/// </summary>
		internal void BackupSelectedItem(object sender, EventArgs e)
		{
			// When nothing is checked, OnExport is still raised with an empty collection.
			EMailCollection emCol = new EMailCollection();
			foreach (ListViewItem item in xpLVWEMail.Items)
				if (item.Checked)
					emCol.Add((EMail)item.Tag);
			if (OnExport != null)
				OnExport(emCol, false);
		}

		private void btnStandardProfile_Click(object sender, EventArgs e)
		{
			// Uses the first highlighted row, not the checked ones; with no row selected nothing
			// happens.
			if (xpLVWEMail.SelectedItems.Count > 0 && OnSetStandardProfile != null)
				OnSetStandardProfile(this, new StringReturnEventArgs(((EMail)xpLVWEMail.SelectedItems[0].Tag).Profile));
		}
	}
}
