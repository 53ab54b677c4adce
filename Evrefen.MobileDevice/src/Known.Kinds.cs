namespace Evrefen.MobileDevice
{
    public static partial class Known
    {
        /// <summary>
        /// Upper-case extensions (with the dot) of the files <see cref="FileInfo.FileType"/> counts as images.
        /// </summary>
        internal static readonly string[] ImageExtensionsUpper = { ".JPG", ".JPEG", ".PNG", ".GIF", ".HEIC", ".HEIF", ".DNG" };

        /// <summary>
        /// Upper-case extensions (with the dot) of the files <see cref="FileInfo.FileType"/> counts as videos.
        /// </summary>
        internal static readonly string[] VideoExtensionsUpper = { ".MOV", ".MP4", ".M4V", ".HEVC" };
    }
}
