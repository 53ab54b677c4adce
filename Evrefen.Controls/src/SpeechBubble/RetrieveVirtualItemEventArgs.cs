using System;

namespace Evrefen.Controls.SpeechBubble
{
    /// <summary>
    /// Asks the handler for the item at ItemIndex of a virtual list; the handler sets Item.
    /// </summary>
    public class RetrieveVirtualItemEventArgs<T> : EventArgs
    {
        public RetrieveVirtualItemEventArgs(int itemIndex)
        {
            ItemIndex = itemIndex;
        }

        public int ItemIndex { get; }

        public T Item { get; set; }
    }
}
