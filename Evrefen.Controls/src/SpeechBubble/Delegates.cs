namespace Evrefen.Controls.SpeechBubble
{
    /// <summary>
    /// Represents the method that handles the retrieval of a virtual speech-bubble item.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="RetrieveVirtualItemEventArgs{T}"/> that contains the event data.</param>
    public delegate void RetrieveVirtualItemEventHandler(object sender, RetrieveVirtualItemEventArgs<SpeechBubbleControl> e);
}
