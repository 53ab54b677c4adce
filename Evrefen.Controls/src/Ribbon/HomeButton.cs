using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// Defines the home button
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class HomeButton : Component
    {
        /// <summary>
        /// Only ever used to invalidate and to reach the first tab page; the constructor rejects
        /// null, so it is never null.
        /// </summary>
        private readonly TabControl _parent;
        private HomeButtonSchema _colorSchema;
        /// <summary>
        /// Lazily recreated by VirtualTabPage whenever it is null or disposed, so no getter ever
        /// sees null.
        /// </summary>
        private RibbonTab _virtualTabPage;

        /// <summary>
        /// Gets or sets a value indicating whether the first tab element is the home button.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false), Category("Appeareance"), Description("Gets or sets a value indicating whether the first tab element is the home button."), Browsable(true)]
        public bool Enabled
        {
            get
            {
                return VirtualTabPage.Enabled;
            }
            set
            {
                // Enabling adopts the parent's first page as the home tab, but only when it is a
                // RibbonTab; otherwise the "as" yields null and the next read of VirtualTabPage
                // builds a fresh detached tab.
                if (value && !VirtualTabPage.Enabled)
                {
                    if (_parent.TabPages.Count > 0)
                        _virtualTabPage = _parent.TabPages[0] as RibbonTab;
                }
                else
                {
                    // Disabling removes whatever page is at index 0 of the parent, whether or not
                    // it is the home tab.
                    if (VirtualTabPage.Enabled)
                        if (_parent.TabPages.Count > 0) _parent.TabPages.RemoveAt(0);
                }
                // Reading VirtualTabPage here may create a new tab when the cast above produced
                // null, so the flag lands on that new tab.
                VirtualTabPage.Enabled = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the home button text.
        /// </summary>
        /// <value>The text.</value>
        [Category("Layout"), DefaultValue("HomeButtonText1"), Description("Gets or sets the home button text."), Browsable(true)]
        public string Text
        {
            get
            {
                return VirtualTabPage.Text;
            }
            set
            {
                // Equal text returns early and skips the parent repaint; a different value is
                // mirrored onto the parent's first page, if any.
                if (VirtualTabPage.Text == value) return;
                VirtualTabPage.Text = value;
                if (_parent.TabPages.Count > 0) _parent.TabPages[0].Text = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the home button schema, if button is enabled.
        /// </summary>
        /// <value>The color schema.</value>
        [DefaultValue(HomeButtonSchema.Blue), Category("Layout"), Description("Gets or sets the home button schema, if button is enabled."), Browsable(true)]
        public HomeButtonSchema BackColor
        {
            get { return _colorSchema; }
            set
            {
                if (_colorSchema == value) return;
                _colorSchema = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the home button font.
        /// </summary>
        /// <value>The font.</value>
        [Category("Layout"), Description("Gets or sets the home button schema, if button is enabled."), Browsable(true)]
        public Font Font
        {
            get { return VirtualTabPage.Font; }
            set
            {
                if (VirtualTabPage.Font == value) return;
                VirtualTabPage.Font = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the fore.
        /// </summary>
        /// <value>The color of the fore.</value>
        [Category("Layout"), Description("Gets or sets the text color."), Browsable(true)]
        public Color ForeColor
        {
            get { return VirtualTabPage.ForeColor; }
            set
            {
                if (VirtualTabPage.ForeColor == value) return;
                VirtualTabPage.ForeColor = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        [Category("Appeareance"), Description("Gets or sets the home button context menu."), Browsable(true)]
        public ContextMenuStrip ContextMenu
        {
            get { return VirtualTabPage.ContextMenuStrip; }
            set
            {
                if (VirtualTabPage.ContextMenuStrip == value) return;
                VirtualTabPage.ContextMenuStrip = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the index of the image.
        /// </summary>
        /// <value>The index of the image.</value>
        [Category("Appeareance"), Description("Gets or sets the index of the image."), Browsable(true)]
        public int ImageIndex
        {
            get { return VirtualTabPage.ImageIndex; }
            set
            {
                if (VirtualTabPage.ImageIndex == value) return;
                VirtualTabPage.ImageIndex = value;
                _parent.Invalidate();
            }
        }

        /// <summary>
        /// Never returns null: a missing or disposed tab is replaced by a new one, which drops any
        /// font, colours, menu or image index set on the old one.
        /// </summary>
        internal RibbonTab VirtualTabPage
        {
            get
            {
                if (_virtualTabPage == null || _virtualTabPage.IsDisposed)
                {
                    _virtualTabPage = CreateVirtualTab();
                }
                return _virtualTabPage;
            }
        }

        internal HomeButton(TabControl parent)
        {
            if (parent == null) throw new ArgumentNullException("parent");
            _parent = parent;
            // Order matters: Enabled reads VirtualTabPage, which needs _parent already assigned.
            Enabled = false;
            BackColor = HomeButtonSchema.Blue;
            // Sets the value named in the DefaultValue attribute on Text, so the designer does not
            // serialize the initial text.
            Text = "HomeButtonText1";
        }

        private RibbonTab CreateVirtualTab()
        {
            // The fixed name marks this tab as created here rather than taken from the parent's
            // pages.
            return new RibbonTab
            {
                Name = "VirtualTab$123$HomeButton"
            };
        }
    }
}
