/*
 * Device identity with an optional notification token; DeleteJobRequest builds on it.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{

    [DataContract]
    public class DeviceIdent
    {
        /// <summary>
        /// IsRequired makes DataContract deserialization fail when this member is missing.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UniqueIManagerId { get; set; }

        [DataMember]
        public string NotificationToken { get; set; }

        public DeviceIdent()
        {

        }
    }
}
