/*
 * Theme choices numbered upward from NormalColor at 0, so Unthemed is 3 and Custom is 7.
 */
namespace Evrefen.Controls.ThemedControls
{
    public enum ThemeStyle
    {
        NormalColor = 0,
        HomeStead,
        Metallic,
        Unthemed,
        Olive,
        OliveGreen,
        WindowsLive,
        Custom
    }
}
