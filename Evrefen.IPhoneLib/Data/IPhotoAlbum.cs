namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface photoAlbum.
    /// </summary>
    public interface IPhotoAlbum : ISerialize
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        int? Id { get; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; set; }
    }
}
