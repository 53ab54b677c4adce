using System.Threading.Tasks;

namespace Evrefen.Media
{
    public interface IAudioConverter
    {
        /// <summary>
        /// Completes once the converted audio is written to targetFilePath.
        /// </summary>
        Task ConvertAsync(string sourceFilePath, string targetFilePath);
    }
}
