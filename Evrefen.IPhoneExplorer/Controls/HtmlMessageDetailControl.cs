/*
 * Shows message content in a web browser control that fills its parent and has a zoom in/out
 * context menu. Zoom is kept as the control's Font size, clamped to 1–100. ApplyZoom turns it into
 * a CSS zoom percentage on the page's html element, relative to the size captured at construction.
 * It runs after each menu click and after each document load, so a new page keeps the chosen zoom.
 * As an ICollapsibleContainer it acts as its own single child: activation focuses it and hover
 * subscriptions go to its own MouseHover.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Controls;

namespace Evrefen.IPhoneExplorer.Controls
{
    public class HtmlMessageDetailControl : WebBrowser, ICollapsibleContainer
    {
        public HtmlMessageDetailControl()
        {
            Init();
        }

        /// <summary>
        /// Font size at construction, the 100% reference for the zoom ratio.
        /// </summary>
        private float _baseFontSize;

        private void Init()
        {
            Dock = DockStyle.Fill;

            _baseFontSize = Font.Size;
            // A freshly loaded document has no zoom style, so it is applied again here.
            DocumentCompleted += (s, e) => ApplyZoom();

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
        /// Both items share this handler and are told apart by display text, so their Text must
        /// keep matching the resource strings.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null) return;

            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            if (menuItem.Text.Equals(Resources.Strings.ZoomIn))
            {
                // Steps up one point, capped at 100; from a base of 9, one click gives 10 and zoom
                // 111%.
                Font = new Font(Font.FontFamily, Font.Size < 100 ? Font.Size + 1 : 100);
                ApplyZoom();
                return;
            }

            if (menuItem.Text.Equals(Resources.Strings.ZoomOut))
            {
                // Steps down one point, never below 1.
                Font = new Font(Font.FontFamily, Font.Size > 1 ? Font.Size - 1 : 1);
                ApplyZoom();
            }
        }

        /// <summary>
        /// Example: base 8.25 and font 10.25 give 10.25 * 100 / 8.25 = 124.24, rounded to
        /// zoom:124%.
        /// </summary>
        private void ApplyZoom()
        {
            // Needs a loaded document and a positive base size, since the base is the divisor.
            if (Document == null || _baseFontSize <= 0) return;
            var roots = Document.GetElementsByTagName("html");
            if (roots.Count == 0) return;
            // Assigning Style replaces the root element's whole inline style, not just its zoom.
            roots[0].Style = "zoom:" + (int)Math.Round(Font.Size * 100 / _baseFontSize) + "%";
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
