/*
 * Shows HTML content in a browser that fills its parent and adds a right-click menu to zoom the
 * page in or out. The zoom level is kept as the control's Font size. The menu handlers change that
 * size one point at a time, and ApplyZoom turns its ratio to the starting size into a CSS zoom
 * percentage on the root html element. The control also meets ICollapsibleContainer by forwarding
 * MouseHover and by reporting itself as its own active control.
 */
namespace Evrefen.IDeviceManager.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Evrefen.Controls;

    using Strings = Evrefen.IDeviceManager.Resources.Strings;

    public class HtmlMessageDetailControl : WebBrowser, ICollapsibleContainer, IContainerControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlMessageDetailControl" /> class.
        /// </summary>
        public HtmlMessageDetailControl()
        {
            this.Init();
        }

        #endregion

        /// <summary>
        /// Font size captured once in Init, before any zoom step. It is the 100% reference;
        /// ApplyZoom does nothing while it is zero or negative.
        /// </summary>
        private float _baseFontSize;

        private void Init()
        {
            this.Dock = DockStyle.Fill;

            this._baseFontSize = this.Font.Size;
            // A newly loaded document has no zoom style, so the current zoom is applied again
            // after every navigation.
            this.DocumentCompleted += (s, e) => this.ApplyZoom();

            this.ContextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem zoomIn = new ToolStripMenuItem
            {
                Text = Evrefen.IDeviceManager.Resources.Strings.ZoomIn,
                Image = Evrefen.IDeviceManager.Properties.Resources.Plus__orange_16,
                ShortcutKeys = Keys.Control | Keys.Oemplus,
                ShowShortcutKeys = true
            };

            zoomIn.Click += MenuItem_Click;
            this.ContextMenuStrip.Items.Add(zoomIn);

            ToolStripMenuItem zoomOut = new ToolStripMenuItem
            {
                Text = Evrefen.IDeviceManager.Resources.Strings.ZoomOut,
                Image = Evrefen.IDeviceManager.Properties.Resources.Minus__orange_16,
                ShortcutKeys = Keys.Control | Keys.OemMinus,
                ShowShortcutKeys = true
            };

            zoomOut.Click += MenuItem_Click;
            this.ContextMenuStrip.Items.Add(zoomOut);
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null) return;

            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            // Menu items are matched by their localized text, so Init and this handler must read
            // the same resource strings.
            if (menuItem.Text.Equals(Evrefen.IDeviceManager.Resources.Strings.ZoomIn))
            {
                // Grows by one point, capped at 100; zoom-out stops at 1. Either way ApplyZoom
                // then runs.
                this.Font = new Font(this.Font.FontFamily, this.Font.Size < 100 ? this.Font.Size + 1 : 100);
                this.ApplyZoom();
                return;
            }

            if (menuItem.Text.Equals(Evrefen.IDeviceManager.Resources.Strings.ZoomOut))
            {
                this.Font = new Font(this.Font.FontFamily, this.Font.Size > 1 ? this.Font.Size - 1 : 1);
                this.ApplyZoom();
                return;
            }
        }

        private void ApplyZoom()
        {
            if (this.Document == null || this._baseFontSize <= 0) return;
            var roots = this.Document.GetElementsByTagName("html");
            if (roots.Count == 0) return;
            // Example: a starting size of 8.25 at 10.25 gives 10.25*100/8.25 = 124.24, which is
            // rounded to "zoom:124%".
            roots[0].Style = "zoom:" + (int)Math.Round(this.Font.Size * 100 / this._baseFontSize) + "%";
        }

        #region Implementation of ICollapsibleContainer

        public event EventHandler<ItemCheckEventArgs> ListCheckChanged;
        public event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;
        event EventHandler ICollapsibleContainer.MouseHover
        {
            add
            {
                this.MouseHover += value;
            }
            remove
            {
                this.MouseHover -= value;
            }
        }

        public void CheckedChanged(CheckState checkState)
        {
        }

        /// <summary>
        /// Focuses the browser whatever control is passed in, and always reports success.
        /// </summary>
        public bool ActivateControl(System.Windows.Forms.Control active)
        {
            base.Focus();
            return true;
        }

        public Control ActiveControl
        {
            get
            {
                return this;
            }
            // Assignments are ignored; the getter always returns this control.
            set
            {
            }
        }

        #endregion
    }
}
