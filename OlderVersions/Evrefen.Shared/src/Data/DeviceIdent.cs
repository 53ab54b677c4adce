/*
 * Base data contract naming a device by a required id and an optional notification token.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class DeviceIdent: IExtensibleDataObject
    {
        [DataMember(IsRequired = true)]
        public string UniqueIManagerId { get; set; }

        [DataMember]
        public string NotificationToken { get; set; }

        /// <summary>
        /// Holds members the contract does not know, so they survive a deserialize-serialize round
        /// trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
