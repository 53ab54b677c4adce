namespace Evrefen.Controls
{
    using System;
    using System.Windows.Forms;
    /// <summary>
    /// Translates EventArgs into TravelButtonItemClickedEventArgs.
    /// </summary>
    public class TravelButtonItemClickedEventArgs : System.EventArgs
    {
        /// <summary>
        /// The private stored item to forward.
        /// </summary>
        private readonly TravelButtonItem _item;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clickedItem">The item that was clicked.</param>
        public TravelButtonItemClickedEventArgs(TravelButtonItem clickedItem)
        {
            // Stores the item exactly as passed in. A null item is accepted and later returned
            // unchanged by ClickedItem, so handlers should expect it.
            _item = clickedItem;
        }
        /// <summary>
        /// A public accessor for the private field.
        /// </summary>
        public TravelButtonItem ClickedItem
        {
            get { return _item; }
        }
    }
}
