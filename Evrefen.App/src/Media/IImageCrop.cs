using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Media
{
    /// <summary>
    /// Resizes and crops image files.
    /// </summary>
    public interface IImageCrop
    {
        /// <summary>
        /// With no target path given, the cropped result belongs to the source file.
        /// </summary>
        Task CropAsync(string sourceFilePath, Size size, CancellationToken token);

        Task CropAsync(string sourceFilePath, string targetFilePath, Size size, CancellationToken token);
    }
}
