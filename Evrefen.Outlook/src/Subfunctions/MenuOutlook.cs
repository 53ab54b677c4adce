/*
 * Builds a borderless list of seven top-level tree entries under a header and reports each
 * selection as a view number. Any change of selection, whether by click, SelectTreeItem or the
 * navigate methods, raises AfterSelect and so OnShowControl. The menu holds no view state of its
 * own and leaves the switching to the OnShowControl subscriber.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon;

namespace Evrefen.Outlook.Subfunctions
{
	/// <summary>
	/// The plug-in's navigation menu: one entry per view of the Outlook window, in the order of
	/// Views. Choosing an entry sends its view number (position + 1) through OnShowControl.
	/// </summary>
	internal class MenuOutlook : UserControl
	{
		internal event ShowControlHandler OnShowControl;

		private readonly TD.Eyefinder.HeaderControl headerMenu = new TD.Eyefinder.HeaderControl();
		private readonly TreeView tvwAreas = new TreeView();

		internal MenuOutlook()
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
			// This order fixes the view numbers: MNURepair at index 0 sends 1 and MNUPSTFile at
			// index 6 sends 7, as in Views.
			foreach (LanguageItem item in new LanguageItem[] { LanguageItem.MNURepair, LanguageItem.MNUAttachment,
				LanguageItem.MNUAddin, LanguageItem.BTNGetEMailProfile, LanguageItem.MNUJournal,
				LanguageItem.MNUSignature, LanguageItem.MNUPSTFile })
			{
				string text = Language.GetString((int)item);
				// A missing text falls back to the enum member's name; any "&" is removed from
				// found texts.
				tvwAreas.Nodes.Add(text == null ? item.ToString() : text.Replace("&", ""));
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
				// Takes a zero-based position, one less than the number OnShowControl sends; with
				// seven entries, 7 or more is ignored.
				if (value < tvwAreas.Nodes.Count)
					tvwAreas.SelectedNode = tvwAreas.Nodes[value];
			}
		}

		internal void NavigateUp()
		{
			if (tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.PrevNode != null)
				tvwAreas.SelectedNode = tvwAreas.SelectedNode.PrevNode;
		}

		internal void NavigateDown()
		{
			// With nothing selected, NavigateDown selects the first entry, while NavigateUp does
			// nothing.
			if (tvwAreas.SelectedNode == null && tvwAreas.Nodes.Count > 0)
				tvwAreas.SelectedNode = tvwAreas.Nodes[0];
			else if (tvwAreas.SelectedNode != null && tvwAreas.SelectedNode.NextNode != null)
				tvwAreas.SelectedNode = tvwAreas.SelectedNode.NextNode;
		}

		private void tvwAreas_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (OnShowControl != null)
				OnShowControl((byte)(e.Node.Index + 1));
		}
	}
}
