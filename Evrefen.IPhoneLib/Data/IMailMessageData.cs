namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IMailMessageData
    /// </summary>
    public interface IMailMessageData
    {
        #region Properties
        /// <summary>
        /// Gets the ID of the object.
        /// </summary>
        /// <value>The ID.</value>
        int? ID { get; }

        /// <summary>
        /// Gets the message ID.
        /// </summary>
        /// <value>The message ID.</value>
        int MessageID { get; }

        /// <summary>
        /// Gets the part.
        /// </summary>
        /// <value>The part.</value>
        string Part { get; }

        /// <summary>
        /// Gets or sets the partial.
        /// </summary>
        /// <value>The partial.</value>
        int? Partial { get; set; }

        /// <summary>
        /// Gets or sets the complete.
        /// </summary>
        /// <value>The complete.</value>
        int? Complete { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        int? Length { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        object Data { get; set; }

        /// <summary>
        /// Gets the body.
        /// </summary>
        /// <value>The body.</value>
        string Body { get; }
        #endregion
    }
}
