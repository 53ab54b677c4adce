/*
 * Encodes text as a QR code matrix at the requested pixel size with ZXing, then paints that matrix
 * into a bitmap.
 */
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Evrefen.Barcode
{
    public sealed class QRCodeGenerator : App.IQRCodeGenerator
    {
        /// <summary>
        /// Implemented explicitly, so Draw can only be called through an App.IQRCodeGenerator
        /// reference.
        /// </summary>
        Bitmap App.IQRCodeGenerator.Draw(string text, int width, int height)
        {
            BitMatrix bitMatrix = new MultiFormatWriter().encode(text, BarcodeFormat.QR_CODE, width, height);
            BarcodeWriter barcodeWriter = new BarcodeWriter();
            return barcodeWriter.Write(bitMatrix);
        }

    }
}
