/*
 * Read-only contract for an attachment tied to a message by MessageID, with file and thumbnail
 * path info, size and duration. The Is flags classify the file, and the matching accessors return
 * it as an image, a text reader, a vCard list or a raw stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using LumiSoft.Net.Mime.vCard;

namespace Evrefen.IDeviceLib.Data
{
    public interface IWhatsAppAttachment
    {
        #region "Properties"
        uint? ID { get; }
        UInt64 FileSize { get; }
        UInt32 Duration { get; }
        uint MessageID { get; }
        FilePathInfo FileInfo { get; }

        FilePathInfo ThumbnailFileInfo { get; }

        bool IsImageFile { get; }
        Image FileAsImage { get; }

        bool IsVideoFile { get; }

        bool IsCoreAudioFormatFile { get; }

        bool IsTextFile { get; }

        bool IsVoiceMessage { get; }
        TextReader FileAsText { get; }
        bool IsVCardFile { get; }
        List<vCard> FileAsVCard { get; }
        Stream FileStream { get; }
        string Title { get; }
        #endregion

    }
}
