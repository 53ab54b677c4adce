using System.Globalization;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class <c>SMSGroupMember</c>
    /// </summary>
    public interface ISMSGroupMember : ISerialize
    {
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The member ID.
        /// </value>
        int? ID { get; }

        /// <summary>
        /// Gets the group ID.
        /// </summary>
        /// <value>The group ID.</value>
        int GroupID { get; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        string Address { get; }

        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        string Country { get; }

        /// <summary>
        /// Gets the country culture.
        /// </summary>
        /// <value>The country culture.</value>
        CultureInfo CountryCulture { get; }

        /// <summary>
        /// Gets the normalized phone number <see cref="T:PhoneNumber" /> object.
        /// </summary>
        /// <value>The address normalized.</value>
        PhoneNumber AddressNormalized { get; }
    }
}
