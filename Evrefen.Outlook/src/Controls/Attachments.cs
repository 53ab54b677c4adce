using System;
using System.Windows.Forms;
using SteepValley.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon.Data;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Controls
{
	/// <summary>
	/// Outlook's attachment blocking (Level1 extensions): LockListView lists the blocked
	/// extensions, UnlockListView the ones let through. Moving items between them changes the
	/// attachments' Blocked flag and hands the whole collection to OnChangeAttach.
	/// </summary>
	internal class Attachments : UserControl
	{
		internal event StringReturnEventHandler OnSetStatusText;
		internal event AttachmentHandler OnChangeAttach;
		internal event ExtentedSecurityHandler OnSetExchangeSecurity;

		private AttachmentCollection _attachcol;
		/// <summary>
		/// Set while the ExchangeSecurity setter runs, so loading the stored value does not raise
		/// OnSetExchangeSecurity.
		/// </summary>
		private bool _loading;

		internal readonly XPListView LockListView = new XPListView();
		internal readonly XPListView UnlockListView = new XPListView();
		private readonly CheckBox ckbExchangeSecurity = new CheckBox();

		internal Attachments(bool isInstalled)
		{
			TableLayoutPanel table = new TableLayoutPanel();
			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			table.RowCount = 3;
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			foreach (XPListView lvw in new XPListView[] { LockListView, UnlockListView })
			{
				lvw.Dock = DockStyle.Fill;
				lvw.View = ExtendedView.Details;
				lvw.FullRowSelect = true;
				lvw.Columns.Add("Extension", 80);
				lvw.Columns.Add("Description", 200);
				table.Controls.Add(lvw);
			}
			Button btnLockCurrent = new Button();
			btnLockCurrent.Text = "<";
			btnLockCurrent.Click += new EventHandler(btnLockCurrent_Click);
			Button btnUnlockCurrent = new Button();
			btnUnlockCurrent.Text = ">";
			btnUnlockCurrent.Click += new EventHandler(btnUnlockCurrent_Click);
			// Row 1: the ">" button under the blocked list unlocks its selection, and the "<"
			// button under the other list locks its selection.
			table.Controls.Add(btnUnlockCurrent, 0, 1);
			table.Controls.Add(btnLockCurrent, 1, 1);
			ckbExchangeSecurity.Text = "Security managed by Exchange";
			ckbExchangeSecurity.AutoSize = true;
			ckbExchangeSecurity.CheckedChanged += delegate { if (!_loading && OnSetExchangeSecurity != null) OnSetExchangeSecurity(ckbExchangeSecurity.Checked); };
			table.Controls.Add(ckbExchangeSecurity, 0, 2);
			Controls.Add(table);
			// When not installed, everything stays visible but cannot be used.
			table.Enabled = isInstalled;
		}

		internal bool ExchangeSecurity
		{
			set
			{
				_loading = true;
				ckbExchangeSecurity.Checked = value;
				_loading = false;
			}
		}

		/// <summary>
		/// Shows the attachments read by AppProperties (raised on its reading thread).
		/// </summary>
		internal void ReadAttachments(AttachmentCollection attachCollection)
		{
			// Calls from the reading thread are queued to the UI thread without waiting. The
			// marshalled call comes back here with InvokeRequired false.
			if (InvokeRequired)
			{
				BeginInvoke(new AttachmentHandler(ReadAttachments), new object[] { attachCollection });
				return;
			}
			_attachcol = attachCollection;
			FillLists();
		}

		private void FillLists()
		{
			// Both lists are rebuilt from the collection each time. Each line's Tag holds its
			// Attachment, which SetBlocked uses.
			LockListView.Items.Clear();
			UnlockListView.Items.Clear();
			if (_attachcol == null)
				return;
			for (int i = 0; i < _attachcol.Count; i++)
			{
				XPListViewItem item = new XPListViewItem();
				item.Text = _attachcol[i].Extension;
				item.SubItems.Add(_attachcol[i].Description);
				item.Tag = _attachcol[i];
				if (_attachcol[i].Blocked)
					LockListView.Items.Add(item);
				else
					UnlockListView.Items.Add(item);
			}
		}

		/// <summary>
		/// Selects or deselects all blocked extensions (the ones to unlock).
		/// </summary>
		internal void SelectUnlockItems(bool select)
		{
			foreach (ListViewItem item in LockListView.Items)
				item.Selected = select;
		}

		/// <summary>
		/// Selects or deselects all extensions let through (the ones to lock).
		/// </summary>
		internal void SelectLockItems(bool select)
		{
			foreach (ListViewItem item in UnlockListView.Items)
				item.Selected = select;
		}

		internal void btnUnlockCurrent_Click(object sender, EventArgs e)
		{
			SetBlocked(LockListView.SelectedItems, false);
		}

		internal void btnUnlockAll_Click(object sender, EventArgs e)
		{
			SetBlocked(LockListView.Items, false);
		}

		internal void btnLockCurrent_Click(object sender, EventArgs e)
		{
			SetBlocked(UnlockListView.SelectedItems, true);
		}

		internal void btnLockAll_Click(object sender, EventArgs e)
		{
			SetBlocked(UnlockListView.Items, true);
		}

		private void SetBlocked(System.Collections.IEnumerable items, bool blocked)
		{
			// Before any collection has been read there is nothing to change.
			if (_attachcol == null)
				return;
			// The whole enumeration must finish before FillLists clears the lists it comes from.
			// An empty selection still refills the lists and raises the event with the full
			// collection.
			foreach (ListViewItem item in items)
				((Attachment)item.Tag).Blocked = blocked;
			FillLists();
			if (OnChangeAttach != null)
				OnChangeAttach(_attachcol);
		}
	}
}
