using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon;
using Evrefen.OffCommon.Data;

namespace Evrefen.Publisher.Forms
{
	/// <summary>
	/// The plug-in's window for Publisher: shows the view the menu picks (1 folders, 2 add-ins,
	/// 3 security) as read by AppProperties from the installed version's registry key.
	/// </summary>
	internal class FormPublisher : Form
	{
		internal event StringReturnEventHandler OnSetStatusText;
		internal event ShowControlHandler OnChangeMenuItem;

		internal TD.SandBar.ToolBar toolBar1 = new TD.SandBar.ToolBar();
		private readonly ListView lvwItems = new ListView();
		private readonly Plugin _plugin;
		private AppProperties _appproperties;
		/// <summary>
		/// Starts at 0, which matches no view, so the first ShowControl with 1, 2 or 3 always
		/// reads.
		/// </summary>
		private byte _currentctlnumber;

		internal FormPublisher(Plugin plugin)
		{
			_plugin = plugin;
			Text = "Publisher";
			lvwItems.Dock = DockStyle.Fill;
			lvwItems.View = View.Details;
			lvwItems.FullRowSelect = true;
			Controls.Add(lvwItems);
			Controls.Add(toolBar1);
		}

		/// <summary>
		/// Created on first use: reading the product finds its version, for example 11.0 gives
		/// Software\Microsoft\Office\11.0\Publisher. Not installed leaves the path null, so the
		/// readers return nothing.
		/// </summary>
		private AppProperties oAppProperties
		{
			get
			{
				// Built only once, so the three event handlers below are subscribed exactly once.
				// Subscribing again would fill the list twice per read.
				if (_appproperties == null)
				{
					Evrefen.OfficeReader.OfficeReader offReader = new Evrefen.OfficeReader.OfficeReader();
					string appRegDataPath = null;
					// If the product is not found, appRegDataPath stays null and AppProperties is
					// still created with it.
					if (offReader.ReadProductData(Evrefen.OfficeReader.OfficeReader.OfficeProducts.Publisher))
						appRegDataPath = @"Software\Microsoft\Office\" + offReader.Versionshort + @"\Publisher";
					_appproperties = new AppProperties(appRegDataPath, _plugin.BackupPath, _plugin, offReader);
					_appproperties.OnReadFolders += new FoldersHandler(ShowFolders);
					_appproperties.OnReadAddins += new AddinsHandler(ShowAddins);
					_appproperties.OnReadSecurity += new SecurityDataHandler(ShowSecurity);
				}
				return _appproperties;
			}
		}

		internal void ShowControl(byte number)
		{
			// Asking for the view already shown does nothing, so its rows are not read again. A
			// number other than 1 to 3 empties the list, shows nothing and still becomes the
			// current one.
			if (number == _currentctlnumber)
				return;
			_currentctlnumber = number;
			lvwItems.Items.Clear();
			lvwItems.Columns.Clear();
			if (number == 1)
				oAppProperties.GetFolders();
			else if (number == 2)
				oAppProperties.GetAddins();
			else if (number == 3)
				oAppProperties.GetSecurity();
		}

		private void ShowFolders(FolderCollection folderCollection)
		{
			// The reads can report from another thread. BeginInvoke queues the call on the form's
			// thread and does not wait for it.
			if (InvokeRequired)
			{
				BeginInvoke(new FoldersHandler(ShowFolders), new object[] { folderCollection });
				return;
			}
			// The columns are set even for a null collection, so the list then shows only its
			// headers.
			ShowRows(new string[] { "Folder", "Path" });
			if (folderCollection != null)
				foreach (Folder folder in folderCollection)
					lvwItems.Items.Add(new ListViewItem(new string[] { folder.Title, folder.FolderPath }));
		}

		private void ShowAddins(AddinCollection addCol)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new AddinsHandler(ShowAddins), new object[] { addCol });
				return;
			}
			ShowRows(new string[] { "Add-in", "Load behaviour", "File" });
			if (addCol != null)
				foreach (Addin addin in addCol)
					lvwItems.Items.Add(new ListViewItem(new string[] { addin.FriendlyName, addin.LoadBehavior.ToString(), addin.FileName }));
		}

		private void ShowSecurity(SecurityDatas secDatas)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new SecurityDataHandler(ShowSecurity), new object[] { secDatas });
				return;
			}
			ShowRows(new string[] { "Setting", "Value" });
			if (secDatas == null)
				return;
			lvwItems.Items.Add(new ListViewItem(new string[] { "Very high", secDatas.VeryHigh.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "High", secDatas.High.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "Middle", secDatas.Middle.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "Low", secDatas.Low.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "Don't trust installed files", secDatas.DontTrustInstalledFiles.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "Trust access to the VBA project", secDatas.AccessVBOM.ToString() }));
			lvwItems.Items.Add(new ListViewItem(new string[] { "Disabled items", secDatas.DisabledItems.ToString() }));
		}

		private void ShowRows(string[] columns)
		{
			// Clears again because rows may have been added since ShowControl cleared the list.
			// Every column is 200 pixels wide.
			lvwItems.Items.Clear();
			lvwItems.Columns.Clear();
			foreach (string column in columns)
				lvwItems.Columns.Add(column, 200);
		}

		protected override void Dispose(bool disposing)
		{
			// Uses the field and not oAppProperties, because the property would create an
			// AppProperties only to dispose it.
			if (disposing && _appproperties != null)
				_appproperties.Dispose();
			_appproperties = null;
			base.Dispose(disposing);
		}
	}
}
