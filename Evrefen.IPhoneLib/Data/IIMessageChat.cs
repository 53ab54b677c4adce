namespace Evrefen.IPhoneLib.Data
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

        uint Style { get; set; }

        uint State { get; set; }

        /// <summary>
        /// IMessage passes its AccountGUID to the chat lookup and keeps only the first chat found.
        /// </summary>
        string AccountID { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        byte[] Properties { get; set; }

        string ChatIdentifier { get; set; }

        string Service { get; set; }

        string GUID { get; set; }

        string RoomName { get; set; }

        string AccountLogin { get; set; }


        /// <summary>
        /// Participants and Properties stay raw byte arrays, and this interface does not decode
        /// them.
        /// </summary>
        byte[] Participants { get; set; }
    }
}
