/*
 * Contract for converting a source image, read from a file path or stream, into an Image in a
 * given format or as JPEG, or saving it as a JPEG file.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Evrefen.App
{
    public interface IHighEfficiencyImageFileConverter
    {
        Image ToImage(string sourceFilePath, ImageFormat format);
        Image ToImage(Stream sourceStream, ImageFormat format);
        Image ToJpgImage(string sourceFilePath);
        Image ToJpgImage(Stream sourceStream);
        void ToJpgFile(string sourceFilePath, string destinationFilePath);
    }
}
