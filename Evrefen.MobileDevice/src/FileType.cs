namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Names of POSIX file-type flags, kept as strings so they can be compared with text from the
    /// device.
    /// </summary>
    internal static class FileType
    {
        /// <summary>
        /// Directory.
        /// </summary>
        public const string Directory = "S_IFDIR";

        /// <summary>
        /// Block special.
        /// </summary>
        public const string BlockDevice = "S_IFBLK";

        /// <summary>
        /// Character special.
        /// </summary>
        public const string CharDevice = "S_IFCHR";

        /// <summary>
        /// Pipe.
        /// </summary>
        public const string Fifo = "S_IFIFO";

        /// <summary>
        /// Symbolic link.
        /// </summary>
        public const string Link = "S_IFLNK";

        /// <summary>
        /// Type of file mask.
        /// </summary>
        public const string FileMask = "S_IFMT";

        /// <summary>
        /// Socket.
        /// </summary>
        public const string Socket = "S_IFSOCK";

        /// <summary>
        /// Regular.
        /// </summary>
        public const string File = "S_IFREG";
    }
}
