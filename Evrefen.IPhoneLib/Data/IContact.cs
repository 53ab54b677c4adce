/*
 * Describes one communication entry of a person: its kind, label and address, with the address
 * also offered as a normalized PhoneNumber; IPerson exposes these through Contacts.
 */
namespace Evrefen.IPhoneLib.Data
{
    public interface IContact
    {
        int? ID { get; }

        int PersonID { get; set; }

        PropertyType Property { get; set; }

        int Identifier { get; set; }

        int Label { get; set; }

        /// <summary>
        /// Gets the communication type.
        /// </summary>
        /// <value>The communication type.</value>
        CommunicationType CommunicationType { get; }

        string Address { get; set; }

        PhoneNumber AddressNormalized { get; }
    }
}
