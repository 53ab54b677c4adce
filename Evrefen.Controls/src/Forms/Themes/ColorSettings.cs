using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Forms.Themes
{
    /// <summary>
    /// The colours of the current scheme, read by forms and controls when they paint.
    /// </summary>
    public class ColorSettings
    {
        public Color HeaderColor { get; set; }
        public Color ActiveHeaderColor { get; set; }
        public Color HeaderTextColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ActiveBorderColor { get; set; }
        public Color BackColor { get; set; }
        public Color ClientBackColor { get; set; }
        public Color BaseColor { get; set; }

        /// <summary>
        /// Plain colours per scheme: header, text on it, border, form back and client back.
        /// </summary>
        public static ColorSettings For(ColorScheme scheme)
        {
            switch (scheme)
            {
                case ColorScheme.Orange:
                    return Make(Color.FromArgb(255, 200, 120), Color.Black, Color.FromArgb(210, 150, 60), Color.FromArgb(255, 240, 220), Color.FromArgb(255, 250, 240));
                case ColorScheme.Blue:
                case ColorScheme.VISTA:
                    return Make(Color.FromArgb(191, 219, 255), Color.FromArgb(21, 66, 139), Color.FromArgb(101, 147, 207), Color.FromArgb(214, 229, 245), Color.FromArgb(235, 243, 253));
                case ColorScheme.Black:
                case ColorScheme.Dark:
                case ColorScheme.Glass:
                    return Make(Color.FromArgb(60, 60, 60), Color.White, Color.Black, Color.FromArgb(83, 83, 83), Color.FromArgb(235, 235, 235));
                case ColorScheme.Green:
                case ColorScheme.YellowGreen:
                    return Make(Color.FromArgb(150, 200, 120), Color.Black, Color.FromArgb(100, 150, 70), Color.FromArgb(230, 240, 220), Color.FromArgb(245, 250, 240));
                default:
                    return Make(Color.FromArgb(210, 214, 221), Color.Black, Color.FromArgb(150, 150, 150), Color.FromArgb(230, 232, 236), Color.FromArgb(245, 245, 245));
            }
        }

        private static ColorSettings Make(Color header, Color headerText, Color border, Color back, Color clientBack)
        {
            return new ColorSettings
            {
                HeaderColor = ControlPaint.Light(header),
                ActiveHeaderColor = header,
                HeaderTextColor = headerText,
                BorderColor = ControlPaint.Light(border),
                ActiveBorderColor = border,
                BackColor = back,
                ClientBackColor = clientBack,
                BaseColor = header
            };
        }
    }
}
