/*
 * Shows a message as HTML in a docked web browser, with a context menu to zoom in and out (Ctrl+F6
 * and Ctrl+F7). The control's Font size acts as the zoom level: the size at construction is the
 * 100% baseline, and menu clicks step it by one point. ApplyZoom turns the ratio into a CSS zoom
 * on the page's html element and runs again after every document load. The container interface
 * members are minimal: checks do nothing, and the control reports itself as the active control.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using System.Drawing;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneExplorer.Properties;

namespace Evrefen.IPhoneExplorer.Controls
{
	public class HtmlMessageDetailControl : WebBrowser, ICollapsibleContainer, IContainerControl
	{
		public HtmlMessageDetailControl()
			: base()
		{
			Dock = DockStyle.Fill;
			// Baseline for the zoom ratio, captured before any menu click can change the font.
			_baseFontSize = Font.Size;
			// Loading a page replaces the document and its styles, so the current zoom is applied
			// again each time loading completes.
			DocumentCompleted += (s, e) => ApplyZoom();
			// zoom in/out
			ContextMenuStrip = new ContextMenuStrip();
			ToolStripMenuItem tsmi = new ToolStripMenuItem();
			tsmi.Text = Strings.ZoomIn;
			tsmi.Image = Properties.Resources.Plus__orange_16;
			tsmi.ShortcutKeys = Keys.F6 | Keys.Control;
			tsmi.ShowShortcutKeys = true;
			tsmi.Click += new EventHandler(MenuItem_Click);
			ContextMenuStrip.Items.Add(tsmi);
			tsmi = new ToolStripMenuItem();
			tsmi.Text = Strings.ZoomOut;
			tsmi.Image = Properties.Resources.Minus__orange_16;
			tsmi.ShortcutKeys = Keys.F7 | Keys.Control;
			tsmi.ShowShortcutKeys = true;
			tsmi.Click += new EventHandler(MenuItem_Click);
			ContextMenuStrip.Items.Add(tsmi);
		}

		private void MenuItem_Click(object sender, EventArgs e)
		{
			if (sender == null)
				return;

			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi == null)
				return;

			// Matches by item text against the resource strings; sizes step by one point within 1
			// to 100, and the page is zoomed to match.
			if (tsmi.Text.Equals(Strings.ZoomIn))
				Font = new Font(Font.FontFamily, Font.Size < 100 ? Font.Size + 1 : 100);
			else if (tsmi.Text.Equals(Strings.ZoomOut))
				Font = new Font(Font.FontFamily, Font.Size > 1 ? Font.Size - 1 : 1);
			ApplyZoom();
		}

		/// <summary>
		/// Font size at construction. A value of zero or less disables zooming in ApplyZoom.
		/// </summary>
		private float _baseFontSize;

		private void ApplyZoom()
		{
			// Before a document has loaded there is nothing to style, so the call does nothing.
			if (Document == null || _baseFontSize <= 0)
				return;
			var roots = Document.GetElementsByTagName("html");
			if (roots.Count == 0)
				return;
			// Zoom percent is the current size over the baseline. For example, a baseline of 9 and
			// a font stepped up to 12 gives round(1200 / 9) = 133%.
			roots[0].Style = "zoom:" + (int)Math.Round(Font.Size * 100 / _baseFontSize) + "%";
		}


		#region ICollapsibleContainer Members

		public event EventHandler<ItemCheckEventArgs> ListCheckChanged;
		public void CheckedChanged(CheckState checkState)
		{
		}

		public event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;

		event EventHandler Evrefen.Controls.ICollapsibleContainer.MouseHover
		{
			add { MouseHover += value; }
			remove { MouseHover -= value; }
		}

		#endregion

		#region IContainerControl Members

		/// <summary>
		/// Always focuses the browser and reports success, whichever control is passed.
		/// </summary>
		public bool ActivateControl(Control active)
		{
			Focus();
			return true;
		}

		/// <summary>
		/// Always reports this control as the active one; assignments are ignored.
		/// </summary>
		public Control ActiveControl
		{
			get { return this; }
			set { }
		}

		#endregion
	}
}
