using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// One tab of a RibbonControl; its RibbonGroups are docked side by side.
    /// </summary>
    [ToolboxItem(false)]
    public class RibbonTab : TabPage
    {
        public RibbonTab()
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
        }

        private void ThemeManager_SchemeChanged(object sender, System.EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ThemeManager.SchemeChanged -= ThemeManager_SchemeChanged;
            base.Dispose(disposing);
        }
    }
}
