using System;
using System.Windows.Forms;
using SteepValley.Windows.Forms;

using Evrefen.Common;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Controls
{
	/// <summary>
	/// Outlook's personal folder files: lists the .pst files of all profiles, exports the checked
	/// ones, imports files and starts the repair tool.
	/// </summary>
	internal class PSTFileCtl : UserControl
	{
		internal event StringReturnEventHandler OnSetStatusText;
		internal event PSTFileHandler OnExport;
		internal event PSTFileHandler OnImport;
		internal event EventHandler OnStartPSTRepairTool;

		private readonly bool _isinstalled;
		private PSTFileCollection _pstcol;
		private readonly XPListView xpLVWPSTFiles = new XPListView();
		private readonly Button btnExport = new Button();
		private readonly Button btnImport = new Button();
		private readonly Button btnRepairTool = new Button();

		internal PSTFileCtl(bool isInstalled, Evrefen.OfficeReader.OfficeReader offReader)
		{
			_isinstalled = isInstalled;
			xpLVWPSTFiles.Dock = DockStyle.Fill;
			xpLVWPSTFiles.CheckBoxes = true;
			xpLVWPSTFiles.FullRowSelect = true;
			foreach (string column in new string[] { "Name", "Profile", "File", "Size", "Comment" })
				xpLVWPSTFiles.Columns.Add(column, 120);
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;
			btnExport.Text = "Export";
			btnExport.Click += new EventHandler(BackupSelectedItem);
			btnImport.Text = "Import";
			btnImport.Click += delegate { if (OnImport != null) OnImport(_pstcol); };
			btnRepairTool.Text = "Repair tool";
			btnRepairTool.AutoSize = true;
			btnRepairTool.Click += delegate(object sender, EventArgs e) { if (OnStartPSTRepairTool != null) OnStartPSTRepairTool(sender, e); };
			buttons.Controls.AddRange(new Control[] { btnExport, btnImport, btnRepairTool });
			Controls.Add(xpLVWPSTFiles);
			Controls.Add(buttons);
			buttons.Enabled = isInstalled;
		}

		internal XPListView XPListView { get { return xpLVWPSTFiles; } }

		/// <summary>
		/// Open files cannot be copied, so export, import and repair wait while Outlook runs.
		/// </summary>
		internal bool IsRunning
		{
			set
			{
				btnExport.Enabled = _isinstalled && !value;
				btnImport.Enabled = _isinstalled && !value;
				btnRepairTool.Enabled = _isinstalled && !value;
			}
		}

		/// <summary>
		/// Shows the files read by AppProperties (raised on its reading thread).
		/// </summary>
		internal void GetProfiles(PSTFileCollection pstCol)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new PSTFileHandler(GetProfiles), new object[] { pstCol });
				return;
			}
			_pstcol = pstCol;
			xpLVWPSTFiles.Items.Clear();
			if (pstCol == null)
				return;
			for (int i = 0; i < pstCol.Count; i++)
			{
				XPListViewItem item = new XPListViewItem();
				item.Text = pstCol[i].Name;
				item.SubItems.Add(pstCol[i].Profile);
				item.SubItems.Add(pstCol[i].FilePath);
				item.SubItems.Add(pstCol[i].FormatedSize);
				item.SubItems.Add(pstCol[i].Comment);
				item.Checked = pstCol[i].DoBackup;
				item.Tag = pstCol[i];
				xpLVWPSTFiles.Items.Add(item);
			}
		}

		/// <summary>
		/// Checks or unchecks every file.
		/// </summary>
		internal void SelectListviewItems(bool select)
		{
			foreach (ListViewItem item in xpLVWPSTFiles.Items)
				item.Checked = select;
		}

		/// <summary>
		/// Hands the checked files to OnExport.
		/// </summary>
		internal void BackupSelectedItem(object sender, EventArgs e)
		{
			PSTFileCollection pstCol = new PSTFileCollection();
			foreach (ListViewItem item in xpLVWPSTFiles.Items)
				if (item.Checked)
					pstCol.Add((PSTFile)item.Tag);
			if (OnExport != null)
				OnExport(pstCol);
		}
	}
}
