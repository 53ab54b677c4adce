namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Name is read-only. Only Count can be changed before Serialize.
    /// </summary>
    public interface IPhotoSequence
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets or sets the Count.
        /// </summary>
        /// <value>The Count.</value>
        int Count { get; set; }
    }
}
