using System;

namespace Evrefen.Controls.Forms.Themes
{
    /// <summary>
    /// Holds the one colour scheme of the program; every themed control paints from ColorSettings
    /// and repaints on SchemeChanged.
    /// </summary>
    public static class ThemeManager
    {
        private static ColorScheme _colorScheme = ColorScheme.Blue;
        private static ColorSettings _colorSettings = ColorSettings.For(ColorScheme.Blue);

        public static event EventHandler SchemeChanged;

        public static ColorScheme ColorScheme
        {
            get { return _colorScheme; }
            set
            {
                if (_colorScheme == value)
                    return;
                _colorScheme = value;
                _colorSettings = ColorSettings.For(value);
                SchemeChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public static ColorSettings ColorSettings
        {
            get { return _colorSettings; }
        }
    }
}
