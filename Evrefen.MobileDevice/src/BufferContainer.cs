namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A file read from the device, handed to the callback of <see cref="IFileSystem.CopyFilesToAsync"/>:
    /// <see cref="Buffer"/> is the path of the local temporary copy.
    /// </summary>
    public sealed class BufferContainer
    {
        public FileInfo File { get; set; }

        /// <summary>
        /// The file read, under the name the upload callbacks of the photos page use (the same as <see cref="File"/>).
        /// </summary>
        public FileInfo Source => File;

        public string Buffer { get; set; }

        public bool FileReadFinished { get; set; }
    }
}
