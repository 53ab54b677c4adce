namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Life cycle - Connect event handler.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args"><see cref="ConnectEventArgs"/></param>
    public delegate void ConnectEventHandler(object sender, ConnectEventArgs args);
}
