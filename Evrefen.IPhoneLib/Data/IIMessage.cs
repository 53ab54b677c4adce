using System;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IIMessage
    /// </summary>
    /// <remarks>
    /// Für jede iMessage ein Eintrag in der SMSMessage-tabelle.
    /// </remarks>
    public interface IIMessage : ISMSMessage
    {
        bool IsIMessage { get; set; }

        /// <summary>
        /// Gets or sets the message address.
        /// </summary>
        /// <value>The message address.</value>
        string IMessageAddress { get; set; }

        /// <summary>
        /// IMessageAddressNormalized is computed from IMessageAddress and is not stored.
        /// </summary>
        PhoneNumber IMessageAddressNormalized { get; }

        byte[] AttributedBody { get; set; }

        uint IMessageVersion { get; set; }

        string GUID { get; set; }

        uint Type { get; set; }

        string RoomName { get; set; }

        string Service { get; set; } //"iMessage,SMS"

        string Account { get; set; }

        string AccountGUID { get; set; }

        IMessageFlags IMessageFlags { get; set; }

        byte[] AttachmentInfo { get; set; }

        string Url { get; set; }

        /// <summary>
        /// Error, Date_Read and Date_Delivered are read-only through this interface.
        /// </summary>
        long Error { get; }

        DateTime Date_Read { get; }


        DateTime Date_Delivered { get; }


        IIMessageAttachment[] Attachment { get; }

        IIMessageChat Chat { get; }


        /// <summary>
        /// IsSentViaEmail is computed from Account and has no column of its own.
        /// </summary>
        bool IsSentViaEmail { get; }
    }
}
