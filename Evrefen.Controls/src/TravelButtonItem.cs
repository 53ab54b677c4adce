namespace Evrefen.Controls
{
    /// <summary>
    /// The part of a TravelButton that was clicked.
    /// </summary>
    public enum TravelButtonItem
    {
        None,
        Back,
        Forward,
        CenterButton,
        BackButton,
        ForwardButton,
        First,
        Last,
        More,
        Current,
        Root,
        ContextMenu
    }
}
