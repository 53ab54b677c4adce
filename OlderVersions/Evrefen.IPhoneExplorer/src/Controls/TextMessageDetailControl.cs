/*
 * Shows a message as text in a docked RichTextBox, with the same Ctrl+F6 and Ctrl+F7 zoom menu as
 * the HTML view. Here the menu changes the box's font size directly, within 1 to 100 points.
 * Clicked links are opened through the common browser helper. The container interface members
 * mirror the HTML control: checks are ignored, and the box always reports itself as the active
 * control.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using System.Drawing;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneExplorer.Properties;

namespace Evrefen.IPhoneExplorer.Controls
{
	public class TextMessageDetailControl : RichTextBox, ICollapsibleContainer, IContainerControl
	{
		public TextMessageDetailControl()
			: base()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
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

			// Items are told apart by their text, and each click moves the size by one point. At
			// the limits it stays put: 100 remains 100 on zoom in, and 1 remains 1 on zoom out.
			if (tsmi.Text.Equals(Strings.ZoomIn))
				Font = new Font(Font.FontFamily, Font.Size < 100 ? Font.Size + 1 : 100);
			else if (tsmi.Text.Equals(Strings.ZoomOut))
				Font = new Font(Font.FontFamily, Font.Size > 1 ? Font.Size - 1 : 1);
		}

		/// <summary>
		/// Only hooks LinkClicked, with layout suspended and resumed around the hookup.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MessageDetailControl
			// 
			this.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.MessageDetailControl_LinkClicked);
			this.ResumeLayout(false);
		}

		private void MessageDetailControl_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			// The link text from the box is passed unchanged to the browser helper.
			Common.Processing.LoadURLinBrowser(e.LinkText);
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
		/// Always focuses the text box and reports success, whichever control is passed.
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
