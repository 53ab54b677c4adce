using System;
using SerTools = Evrefen.Serialization.Attributes;
using System.Drawing;
using System.Globalization;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface ISMSMessage
    /// </summary>
    public interface ISMSMessage : ISerialize
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        int? ID { get; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        string Address { get; }

        /// <summary>
        /// Gets the address normalized.
        /// </summary>
        /// <value>The address normalized.</value>
        PhoneNumber AddressNormalized { get; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets the date to short date time.
        /// </summary>
        /// <value>The date to short date time.</value>
        string DateToShortDateTime { get; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        string Text { get; set; }

        /// <summary>
        /// Gets the MMS image.
        /// </summary>
        /// <value>The MMS image.</value>
        Image MMSImage { get; }

        /// <summary>
        /// Gets the group ID.
        /// </summary>
        /// <value>The group ID.</value>
        int GroupID { get; }
    
        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>The height.</value>
        int Height { get; }

        /// <summary>
        /// Gets the subject.
        /// </summary>
        /// <value>The subject.</value>
        string Subject { get; }

        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>The country.</value>
        string Country { get; }

        /// <summary>
        /// Gets the country culture.
        /// </summary>
        /// <value>The country culture.</value>
        CultureInfo CountryCulture { get; }

        /// <summary>
        /// Gets the headers.
        /// </summary>
        /// <value>The headers.</value>
        object Headers { get; }

        /// <summary>
        /// Gets the recipients.
        /// </summary>
        /// <value>The recipients.</value>
        object Recipients { get; }


        /// <summary>
        /// Read has a setter, while Flags below is read-only and typed SMSType.
        /// </summary>
        bool Read { get; set; }

        SMSType Flags { get; }





        /// <summary>
        /// GroupMember and MessageGroup are single linked objects with no setter.
        /// </summary>
        ISMSGroupMember GroupMember { get; }

        ISMSMessageGroup MessageGroup { get; }

        /// <summary>
        /// AdditionalInfos holds the extra data rows for this message. Each row has its own Data,
        /// Headers and ContentType.
        /// </summary>
        ISMSMessageAdditionalInfo[] AdditionalInfos { get; }

       
        /// <summary>
        /// Destroy is declared next to Serialize from ISerialize.
        /// </summary>
        void Destroy();
    }
}
