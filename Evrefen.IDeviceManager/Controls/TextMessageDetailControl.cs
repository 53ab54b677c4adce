/*
 * Displays message text in a rich text box that fills its parent, with a context menu for zooming
 * and with clicked links opened through Processing.LoadURLinBrowser. Zoom In and Zoom Out change
 * the font size by one point within the range 1 to 100. The container interfaces are met mostly
 * with empty members, and the control reports itself as its own active control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
	public class TextMessageDetailControl : RichTextBox, ICollapsibleContainer, IContainerControl
	{
		public TextMessageDetailControl()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			var contextMenu = new ContextMenuStrip();
			ContextMenuStrip = contextMenu;

			ToolStripMenuItem menu = new ToolStripMenuItem();
			menu.Text = Strings.ZoomIn;
			menu.Image = Properties.Resources.Plus__orange_16;
			menu.ShortcutKeys = Keys.Oemplus | Keys.Control;
			menu.ShowShortcutKeys = true;
			menu.Click += MenuItem_Click;
			contextMenu.Items.Add(menu);

			menu = new ToolStripMenuItem();
			menu.Text = Strings.ZoomOut;
			menu.Image = Properties.Resources.Minus__orange_16;
			menu.ShortcutKeys = Keys.OemMinus | Keys.Control;
			menu.ShowShortcutKeys = true;
			menu.Click += MenuItem_Click;
			contextMenu.Items.Add(menu);
		}

		private void MenuItem_Click(object sender, EventArgs e)
		{
			var menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
			{
				return;
			}

			// The two menu items share one handler and are told apart by their text, so it must
			// keep matching the resource strings set in the constructor.
			if (menuItem.Text.Equals(Strings.ZoomIn))
			{
				// Example: 12 becomes 13, while a size of 100 stays at 100.
				Font = new Font(Font.FontFamily, (Font.Size < 100) ? Font.Size + 1 : 100);
			}
			else if (menuItem.Text.Equals(Strings.ZoomOut))
			{
				// Example: 2 becomes 1, while a size of 1 stays at 1.
				Font = new Font(Font.FontFamily, (Font.Size > 1) ? Font.Size - 1 : 1);
			}
		}

		public event EventHandler<ItemCheckEventArgs> ListCheckChanged;

		public void CheckedChanged(CheckState checkState)
		{
		}

		public event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;
		/// <summary>
		/// Focuses this control and reports success, whatever control is passed.
		/// </summary>
		public bool ActivateControl(Control active)
		{
			Focus();
			return true;
		}

		/// <summary>
		/// Always returns this control, and the setter ignores its value.
		/// </summary>
		public Control ActiveControl
		{
			get { return this; }
			set { }
		}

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
			Processing.LoadURLinBrowser(e.LinkText);
		}

		#region Implementation of ICollapsibleContainer

		/// <summary>
		/// Adding or removing a handler through the interface passes it on to the control's own
		/// MouseHover event.
		/// </summary>
		event EventHandler ICollapsibleContainer.MouseHover
		{
			add { MouseHover += value;}
			remove { MouseHover -= value; }
		}

		#endregion
	}
}
