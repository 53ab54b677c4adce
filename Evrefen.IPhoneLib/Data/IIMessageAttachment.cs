using System;
using System.IO;

namespace Evrefen.IPhoneLib.Data
{
    public interface IIMessageAttachment
    {
        /// <summary>
        /// ID is a read-only uint, while MessageId below is a settable long.
        /// </summary>
        uint ID { get; }

        /// <summary>
        /// IMessage finds its attachments by this GUID, which it takes from the message's
        /// AttachmentInfo.
        /// </summary>
        string AttachmentGUID { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime StartDate { get; set; }


        string FilePath { get; set; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        string FileName { get; }

        /// <summary>
        /// Gets the file stream.
        /// </summary>
        Stream FileStream { get; }

        string UTI_Type { get; set; }

        string MIME_Type { get; set; }

        uint TransferState { get; set; }

        bool IsIncoming { get; set; }

        long MessageId { get; set; }
    }
}
