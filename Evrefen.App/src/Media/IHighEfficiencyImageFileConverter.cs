using System.Drawing.Imaging;

namespace Evrefen.Media
{
    /// <summary>
    /// Converts HEIF/HEIC image files into other image files.
    /// </summary>
    public interface IHighEfficiencyImageFileConverter
    {
        string[] SupportedFileExtensions { get; }

        void ToImage(string sourceFilePath, string destinationFilePath, ImageFormat format);

        void ToJpg(string sourceFilePath, string destinationFilePath);
    }
}
