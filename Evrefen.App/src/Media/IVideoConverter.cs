using System.Threading.Tasks;

namespace Evrefen.Media
{
    /// <summary>
    /// Converts video files and extracts still images from them.
    /// </summary>
    public interface IVideoConverter
    {
        Task<string> ExtractImageAsync(string sourceFilePath, uint seekSeconds = 1);

        Task ExtractImageAsync(string sourceFilePath, string targetFilePath, uint seekSeconds = 1);

        Task ConvertAsync(string sourceFilePath, string targetFilePath, VideoOptions options);
    }
}
