// Stand-in for SteepValley.Windows.Forms.Direction: orientation of an XPDivider.
namespace SteepValley.Windows.Forms
{
    public enum Direction
    {
        Horizontal,
        Vertical,
        Right,
        Left
    }
}
