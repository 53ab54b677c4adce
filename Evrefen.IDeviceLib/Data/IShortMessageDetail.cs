/*
 * Read-only contract for one detailed message: identifiers, service and account, sent, read and
 * delivered dates, text, subject, country culture and direction mode. Attachments appear as a
 * general array and as typed image, text reader and vCard arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using LumiSoft.Net.Mime.vCard;

namespace Evrefen.IDeviceLib.Data
{
    public interface IShortMessageDetail
    {
        #region "Members"
        uint ID { get; }
        uint Version { get; }
        uint Type { get; }
        string Service { get; }
        string Account { get; }
        string AccountGUID { get; }
        string GUID { get; }
        DateTime Date { get; }
        string DateToShortDateTime { get; }
        string Text { get; }
        Image[] ImageAttachments { get; }
        TextReader[] TextAttachments { get; }
        /// <summary>
        /// Each array element is a whole list, so one attachment can yield several vCards.
        /// </summary>
        List<vCard>[] VCardAttachments { get; }
        string Subject { get; }
        string Country { get; }
        CultureInfo CountryCulture { get; }
        DateTime Date_Read { get; }
        DateTime Date_Delivered { get; }
        bool IsRead { get; }
        MessageMode Mode { get; }
        bool IsSentViaEmail { get; }
        IIMessageAttachment[] Attachment { get; }
        #endregion
    }
}
