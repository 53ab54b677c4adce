namespace Evrefen.Controls
{
    /// <summary>
    /// Which corners of a shape Helper.Paths rounds; None draws a plain rectangle.
    /// </summary>
    public enum Corner
    {
        None,
        All,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
