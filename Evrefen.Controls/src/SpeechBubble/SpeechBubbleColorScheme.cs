/*
 * Nine bubble color schemes stored in a byte, with explicit values 0 through 8; any byte above 8
 * names no defined scheme.
 */
namespace Evrefen.Controls.SpeechBubble
{
    public enum SpeechBubbleColorScheme : byte
    {
        Orange = 0,
        Green = 1,
        Gray = 2,
        Blue = 3,
        White = 4,
        Highlight = 5,
        IncomingSMS = 6,
        GreenSMSOutgoing = 7,
        IMessageOutgoing = 8
    }
}
