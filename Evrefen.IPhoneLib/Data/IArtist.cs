namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class Artist
    /// Databasetable: artist
    /// </summary>
    public interface IArtist : ISerialize
    {
        /// <summary>
        /// Gets the Artist PID.
        /// </summary>
        /// <value>The Artist PID.</value>
        long? ID { get; }

        /// <summary>
        /// Gets or sets the Artist Name.
        /// </summary>
        /// <value>The Artist Name.</value>
        string Name { get; set; }
    }
}
