namespace Evrefen.MediaToolkit.FFmpeg.Resources
{
    /// <summary>
    /// Messages of the FFmpeg wrapper.
    /// </summary>
    internal static class Strings
    {
        internal static string Exception_QualityOutOfRange => "The quality must be between 0 and 63.";
    }
}
