using System.Threading.Tasks;

namespace Evrefen.App
{
    /// <summary>
    /// Converts a file into a new file and returns the new file's path.
    /// </summary>
    public interface IFileConverter
    {
        Task<string> ConvertAsync(string sourceFilePath, string targetFilePath);
    }
}
