using System.Drawing;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.Controls.Forms
{
    /// <summary>
    /// Header, border and back colours a FormGlass paints with (active and inactive), taken from
    /// a colour scheme.
    /// </summary>
    public class FormGlassColor
    {
        public FormGlassColor()
            : this(ThemeManager.ColorScheme)
        {
        }

        public FormGlassColor(ColorScheme scheme)
        {
            ColorSettings settings = ColorSettings.For(scheme);
            HeaderColor = settings.HeaderColor;
            ActiveHeaderColor = settings.ActiveHeaderColor;
            BorderColor = settings.BorderColor;
            ActiveBorderColor = settings.ActiveBorderColor;
            BackColor = settings.BackColor;
        }

        public Color HeaderColor { get; set; }
        public Color ActiveHeaderColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ActiveBorderColor { get; set; }
        public Color BackColor { get; set; }
    }
}
