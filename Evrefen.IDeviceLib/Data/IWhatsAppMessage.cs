/*
 * Contract for one chat message. Mode, status, message type, date and text are settable.
 * Everything else is read-only, including the sender and recipient IDs, the session values and the
 * attachment.
 */
using System;

namespace Evrefen.IDeviceLib.Data
{
    public interface IWhatsAppMessage
    {
        #region "Properties"
        uint? ID { get; }

        bool IsFromMe { get; }

        MessageMode Mode { get; set; }

        byte Status { get; set; }

        byte MessageType { get; set; }

        uint SessionSort { get; }
        uint SessionNo { get; }

        DateTime Date { get; set; }

        string From_ID { get; }

        string DeviceName { get; }

        string Text { get; set; }


        string To_ID { get; }

        string ChatName { get; }

        IWhatsAppAttachment Attachment { get; }

        #endregion
    }
}
