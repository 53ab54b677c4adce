namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Only Name can be set through this interface. ID and FeedUrl are read-only.
    /// </summary>
    public interface IAlbum
    {
        /// <summary>
        /// Gets the Album ID.
        /// </summary>
        /// <value>The ID.</value>
        long? ID { get; }

        /// <summary>
        /// Gets or sets the Album name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the FeedUrl.
        /// </summary>
        /// <value>The FeedUrl.</value>
        string FeedUrl { get; }
    }
}
