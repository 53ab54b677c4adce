/*
 * Contract for an extra record tied to a message through a settable MessageID. Data and Headers
 * are untyped objects, and the image, decrypted text and content type views are read-only.
 */
using System.Drawing;

namespace Evrefen.IDeviceLib.Data
{
    public interface ISMSMessageAdditionalInfo
    {
        #region Properties
        int? ID { get; }
        int MessageID { get; set; }
        object Data { get; set; }
        int? Height { get; set; }
        string ContentLocation { get; set; }
        object Headers { get; set; }
        string DecryptedMessageText { get; }
        Image DataAsImage { get; }
        SMSContentType ContentType { get; }

        #endregion
    }
}
