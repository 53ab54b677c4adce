namespace Evrefen.Controls
{
    /// <summary>
    /// Look of a Caption: Plain/Small draw only the text; the others draw a header bar under it.
    /// </summary>
    public enum CaptionHeaderStyle
    {
        Default,
        Normal,
        Standard,
        Style1,
        Header1,
        One,
        Left,
        Plain,
        Small,
        SamplePointer,
        XP,
        WindowsXPStyle,
        ThemeDependant
    }
}
