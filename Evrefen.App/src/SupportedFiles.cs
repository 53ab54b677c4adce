namespace Evrefen.App
{
    /// <summary>
    /// Upper-case extensions (with the leading dot) of the files the app shows and copies; callers
    /// upper-case an extension before an ordinal comparison.
    /// </summary>
    public static class SupportedFiles
    {
        public static readonly string[] ImageFormats = { ".JPG", ".JPEG", ".PNG", ".GIF", ".HEIC", ".HEIF", ".DNG" };

        public static readonly string[] HighEfficiencyImageFormats = { ".HEIC", ".HEIF" };

        public static readonly string[] VideoFormats = { ".MOV", ".MP4", ".M4V", ".AVI", ".HEVC" };

        public static readonly string[] ContactsFormats = { ".VCF" };
    }
}
