namespace Evrefen.Controls.Forms.Themes
{
    /// <summary>
    /// Colour schemes a program can pick for its glass forms and ribbon (stored in the user settings).
    /// </summary>
    public enum ColorScheme
    {
        Orange,
        Blue,
        Black,
        Gray,
        Green,
        YellowGreen,
        VISTA,
        VistaGrey,
        Glass,
        Dark,
        Custom
    }
}
