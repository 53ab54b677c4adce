/*
 * Shows message text in a rich text box that fills its parent, with the same zoom in/out context
 * menu. Here zooming is only a change to the control's Font, one point per click within 1–100,
 * with no base size or ratio. Clicked links are handed to Processing.LoadURLinBrowser. As an
 * ICollapsibleContainer it acts as its own single child: activation focuses it and hover
 * subscriptions go to its own MouseHover.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls;

namespace Evrefen.IPhoneExplorer.Controls
{
    public class TextMessageDetailControl : RichTextBox, ICollapsibleContainer
    {
        public TextMessageDetailControl()
        {
            // Wires the link handler before the context menu is built.
            InitializeComponent();
            Dock = DockStyle.Fill;

            ContextMenuStrip = new ContextMenuStrip();

            var zoomInItem = new ToolStripMenuItem
            {
                Text = Resources.Strings.ZoomIn,
                Image = Properties.Resources.Plus__orange_16,
                ShortcutKeys = Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Control,
                ShowShortcutKeys = true
            };
            zoomInItem.Click += MenuItem_Click;

            var zoomOutItem = new ToolStripMenuItem
            {
                Text = Resources.Strings.ZoomOut,
                Image = Properties.Resources.Minus__orange_16,
                ShortcutKeys = Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Control,
                ShowShortcutKeys = true
            };
            zoomOutItem.Click += MenuItem_Click;

            ContextMenuStrip.Items.Add(zoomInItem);
            ContextMenuStrip.Items.Add(zoomOutItem);
        }

        /// <summary>
        /// The items are told apart by display text, so their Text must keep matching the resource
        /// strings.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null) return;

            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            if (menuItem.Text.Equals(Resources.Strings.ZoomIn))
            {
                // The new Font is the whole zoom effect; from 9 one click gives 10, and at 100 it
                // stays at 100.
                Font = new Font(Font.FontFamily, Font.Size < 100 ? Font.Size + 1 : 100);
                return;
            }

            if (menuItem.Text.Equals(Resources.Strings.ZoomOut))
            {
                // Never goes below 1 point.
                Font = new Font(Font.FontFamily, Font.Size > 1 ? Font.Size - 1 : 1);
            }
        }

        #region ICollapsibleContainer Members

        public event EventHandler<ItemCheckEventArgs> ListCheckChanged;
        public void CheckedChanged(CheckState checkState)
        {
        }

        public event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;

        /// <summary>
        /// Ignores the argument, focuses this control and reports success.
        /// </summary>
        public bool ActivateControl(Control active)
        {
            Focus();
            return true;
        }

        /// <summary>
        /// Always reports itself; assigned values are discarded.
        /// </summary>
        public Control ActiveControl
        {
            get
            {
                return this;
            }
            set
            {
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Only hooks LinkClicked; ResumeLayout(false) resumes layout without forcing a pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LinkClicked += new LinkClickedEventHandler(MessageDetailControl_LinkClicked);
            this.ResumeLayout(false);
        }

        private void MessageDetailControl_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Passes the clicked link's text on unchanged.
            Processing.LoadURLinBrowser(e.LinkText);
        }

        #endregion

        /// <summary>
        /// Forwards ICollapsibleContainer subscribers to the control's own MouseHover event.
        /// </summary>
        event EventHandler ICollapsibleContainer.MouseHover
        {
            add
            {
                MouseHover += value;
            }
            remove
            {
                MouseHover -= value;
            }
        }
    }
}
