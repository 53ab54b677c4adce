namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Klasse <c>IMessageChat</c>
    /// </summary>
    /// <remarks>
    /// Pro iMessageThread (SMSMessageThread) ein Eintrag...
    /// </remarks>
    public interface IIMessageChat
    {
        uint ID { get; }

        MessageStyle Style { get; set; }

        uint State { get; set; }

        /// <summary>
        /// IMessage passes its AccountGUID to the chat lookup and keeps only the first chat found.
        /// </summary>
        string AccountID { get; set; }

        /// <summary>
        /// The chat partner's address (the iOS 5 row's chat_identifier column).
        /// </summary>
        string Identifier { get; set; }

        string Service { get; set; }

        string GUID { get; set; }

        string ChatRoomName { get; set; }

        string AccountLogin { get; set; }


        /// <summary>
        /// Participants stay a raw byte array, and this interface does not decode it.
        /// </summary>
        byte[] Participants { get; set; }
    }
}
