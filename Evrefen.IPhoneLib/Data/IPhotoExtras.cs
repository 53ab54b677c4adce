namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Value is typed object, so callers must check its runtime type before casting. Identifier
    /// tells which extra the value belongs to.
    /// </summary>
    public interface IPhotoExtras : ISerialize
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        long? Id { get; }

        /// <summary>
        /// Gets or sets the photo id.
        /// </summary>
        /// <value>The photo id.</value>
        long PhotoId { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        PhotoExtrasIdentifier Identifier { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        object Value { get; set; }
    }
}
