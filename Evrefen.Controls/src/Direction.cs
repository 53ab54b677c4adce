namespace Evrefen.Controls
{
    /// <summary>
    /// Orientation of a Divider's dotted line: Horizontal draws left to right, every other value
    /// top to bottom.
    /// </summary>
    public enum Direction
    {
        Horizontal,
        Vertical,
        Right,
        Left,
        Down,
        Positive,
        Both
    }
}
