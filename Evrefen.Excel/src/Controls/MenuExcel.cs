using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon;

namespace Evrefen.Excel.Controls
{
	/// <summary>
	/// The plug-in's navigation menu: folders, add-ins and security, as in the sibling plug-ins.
	/// Choosing an entry sends its number (position + 1) through OnShowControl.
	/// </summary>
	internal class MenuExcel : UserControl
	{
		internal event ShowControlHandler OnShowControl;

		private readonly TD.Eyefinder.HeaderControl headerMenu = new TD.Eyefinder.HeaderControl();
		private readonly TreeView tvwAreas = new TreeView();

		internal MenuExcel()
		{
			headerMenu.Dock = DockStyle.Fill;
			headerMenu.HeaderStyle = TD.Eyefinder.HeaderStyle.Large;
			headerMenu.Text = Language.GetString(10006);
			tvwAreas.Dock = DockStyle.Fill;
			tvwAreas.BorderStyle = BorderStyle.None;
			tvwAreas.FullRowSelect = true;
			tvwAreas.HideSelection = false;
			tvwAreas.ShowLines = false;
			tvwAreas.ShowPlusMinus = false;
			tvwAreas.ShowRootLines = false;
			foreach (int textID in new int[] { 10003, 10004, 10011 })
			{
				string text = Language.GetString(textID);
				tvwAreas.Nodes.Add(text == null ? textID.ToString() : text.Replace("&", ""));
			}
			tvwAreas.AfterSelect += new TreeViewEventHandler(tvwAreas_AfterSelect);
			headerMenu.Controls.Add(tvwAreas);
			Controls.Add(headerMenu);
		}

		/// <summary>
		/// Selects the entry at this position; positions past the end are ignored.
		/// </summary>
		internal byte SelectTreeItem
		{
			set
			{
				if (value < tvwAreas.Nodes.Count)
					tvwAreas.SelectedNode = tvwAreas.Nodes[value];
			}
		}

		private void tvwAreas_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (OnShowControl != null)
				OnShowControl((byte)(e.Node.Index + 1));
		}
	}
}
