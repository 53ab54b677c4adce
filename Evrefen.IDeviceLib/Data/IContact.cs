namespace Evrefen.IDeviceLib.Data
{
    public interface IContact
    {
        /// <summary>
        /// ID is nullable and read-only. PersonID, Identifier and Label can be set.
        /// </summary>
        uint? ID { get; }

        uint PersonID { get; set; }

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

        /// <summary>
        /// The label row the entry's Label points at, or null.
        /// </summary>
        IContactLabel ContactType { get; }

        Evrefen.IDeviceLib.Data.iOS4.LabelType LabelType { get; }
    }
}
