namespace Evrefen.App
{
    /// <summary>
    /// Lower-case file extensions with the leading dot.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        /// Each value includes the dot, as Path.GetExtension returns it. The extension must be
        /// lower-cased or compared case-insensitively before matching.
        /// </summary>
        public const string JpgFileExtension = ".jpg";
        public const string JpegFileExtension = ".jpeg";
        public const string PngFileExtension = ".png";
        public const string GifFileExtension = ".gif";
        public const string DngFileExtension = ".dng";
        public const string RawFileExtension = ".raw";
        public const string HeicFileExtension = ".heic";
        public const string HevcFileExtension = ".hevc";
        public const string MovFileExtension = ".mov";
        public const string Mp4FileExtension = ".mp4";
        public const string AviFileExtension = ".avi";
    }
}
