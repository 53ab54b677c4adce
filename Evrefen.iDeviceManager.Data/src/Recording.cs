namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// A class that represents a voice memo recording.
    /// </summary>
    public sealed class Recording
    {
        /// <summary>
        /// Gets or sets the internal database id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the path where this file is.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the recording label. Usually this is what you see on voice memo application. For instance 'New Recording 14'.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the duration in seconds for current file.
        /// </summary>
        public double? Duration { get; set; }
    }
}
