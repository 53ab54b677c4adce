using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using LumiSoft.Net.Mime.vCard;

namespace Evrefen.IDeviceLib.Data
{
    public interface IIMessageAttachment
    {
        /// <summary>
        /// The row id of the attachment.
        /// </summary>
        uint ID { get; }

        /// <summary>
        /// IMessage finds its attachments by this GUID, which it takes from the message's
        /// AttachmentInfo.
        /// </summary>
        string AttachmentGUID { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime StartDate { get; set; }

        /// <summary>
        /// The file on the device, or in the backup when the messages are read from a backup.
        /// </summary>
        FilePathInfo FileInfo { get; set; }

        /// <summary>
        /// Gets the file stream.
        /// </summary>
        Stream FileStream { get; }

        bool IsImageFile { get; }

        Image FileAsImage { get; }

        bool IsVideoFile { get; }

        bool IsCoreAudioFormatFile { get; }

        bool IsTextFile { get; }

        bool IsVoiceMessage { get; }

        TextReader FileAsText { get; }

        bool IsVCardFile { get; }

        List<vCard> FileAsVCard { get; }

        string UTI_Type { get; set; }

        string MIME_Type { get; set; }

        uint TransferState { get; set; }

        bool IsIncoming { get; set; }
    }
}
