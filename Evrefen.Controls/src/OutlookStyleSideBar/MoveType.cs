namespace Evrefen.Controls.OutlookStyleSideBar
{
    /// <summary>
    /// Direction a side-bar menu item is moved in.
    /// </summary>
    internal enum MoveType
    {
        MoveUp,
        MoveDown
    }
}
