/*
 * Contract for one SMS message. Only date, text and the read flag are settable. It links to its
 * group member, its message group and its additional info records, and it exposes attached images
 * as an array.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Evrefen.IDeviceLib.Data
{
    public interface ISMSMessage
    {
        #region "Properties"
        uint? ID { get; }
        string Address { get; }
        PhoneNumber AddressNormalized { get; }
        DateTime Date { get; set; }
        string DateToShortDateTime { get; }
        string Text { get; set; }
        Image[] MMSImageAttachments { get; }
        int GroupID { get; }
        string Subject { get; }
        string Country { get; }
        CultureInfo CountryCulture { get; }
        bool Read { get; set; }
        MessageMode Mode { get; }

        ISMSGroupMember GroupMember { get; }

        ISMSMessageGroup MessageGroup { get; }

        ISMSMessageAdditionalInfo[] AdditionalInfos { get; }
        #endregion
    }
}
