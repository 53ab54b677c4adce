namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A file read from the device, handed to the callback of <see cref="IFileSystem.CopyFilesToAsync"/>:
    /// <see cref="Buffer"/> is the path of the local temporary copy.
    /// </summary>
    public sealed class BufferContainer
    {
        public FileInfo File { get; set; }

        public string Buffer { get; set; }

        public bool FileReadFinished { get; set; }
    }
}
