namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A file read from the device into memory, handed to the callback of <see cref="IFileSystem.CopyFilesToAsync"/>.
    /// </summary>
    public sealed class BufferContainer
    {
        public FileInfo File { get; set; }

        public byte[] Buffer { get; set; }

        public bool FileReadFinished { get; set; }
    }
}
