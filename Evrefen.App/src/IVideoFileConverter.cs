/*
 * Contract for extracting a still image from a video file at a seek offset in seconds, which
 * defaults to one.
 */
namespace Evrefen.App
{
    public interface IVideoFileConverter
    {
        string ExtractImage(string sourceFilePath, uint seekSeconds = 1);
        void ExtractImage(string sourceFilePath, string targetFilePath, uint seekSeconds = 1);
    }
}
