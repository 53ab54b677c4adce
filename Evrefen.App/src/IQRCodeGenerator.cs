using System.Drawing;

namespace Evrefen.App
{
    public interface IQRCodeGenerator
    {
        /// <summary>
        /// Encodes text as a QR code in a width by height Bitmap that the caller disposes.
        /// </summary>
        Bitmap Draw(string text, int width, int height);
    }
}
