namespace Evrefen.App
{
    /// <summary>
    /// File extensions (with the leading dot) and the product id this app sends to the web service.
    /// </summary>
    public static class Constants
    {
        public const byte ProductId = 1;

        public const string JpgFileExtension = ".jpg";
        public const string PngFileExtension = ".png";
        public const string DngFileExtension = ".dng";
        public const string HeicFileExtension = ".heic";
        public const string HeifFileExtension = ".heif";
        public const string MovFileExtension = ".mov";
        public const string Mp4FileExtension = ".mp4";
        public const string Mp3FileExtension = ".mp3";
        public const string MP3FileExtension = Mp3FileExtension;
        public const string M4aFileExtension = ".m4a";
        public const string M4rFileExtension = ".m4r";
        public const string ZipFileExtension = ".zip";
    }
}
