namespace Evrefen.Controls.SpeechBubble
{
    /// <summary>
    /// Values are explicit, so stored or serialized numbers keep their meaning if members are
    /// reordered.
    /// </summary>
    public enum SpeechBubbleColorScheme : byte
    {
        Orange = 0,
        Green = 1,
        Gray = 2,
        Blue = 3
    }
}
