namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class SMSMessageAdditionalInfo
    /// Database Table name: addr_group_message_mapping
    /// </summary>
    public interface ISMSMessageAdditionalInfo : ISerialize
    {
        #region Properties

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        int? ID { get; }

        /// <summary>
        /// Gets or sets the message ID.
        /// </summary>
        /// <value>
        /// The message ID.
        /// </value>
        int MessageID { get; set; }

        /// <summary>
        /// Gets or sets the Data as object.
        /// </summary>
        /// <value>
        /// The message ID.
        /// </value>
        /// <remarks>Include field in automatic serialization...</remarks>
        object Data { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// the height.
        /// </value>
        int? Height { get; set; }

        /// <summary>
        /// Gets or sets the content location.
        /// </summary>
        /// <value>
        /// The Content location.
        /// </value>
        string ContentLocation { get; set; }

        /// <summary>
        /// Gets or sets the message ID.
        /// </summary>
        /// <value>
        /// The message ID.
        /// </value>
        object Headers { get; set; }

        /// <summary>
        /// Gets the decrypted message text.
        /// </summary>
        /// <value>
        /// The decrypted message text.
        /// </value>
        string DecryptedMessageText { get; }

        /// <summary>
        /// Gets the data as image.
        /// </summary>
        /// <value>
        /// The data as image.
        /// </value>
        System.Drawing.Image DataAsImage { get; }

        /// <summary>
        /// Gets the type of the content.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        SMSContentType ContentType { get; }
        #endregion
    }
}
