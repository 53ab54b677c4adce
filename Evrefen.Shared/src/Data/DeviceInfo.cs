/*
 * Adds machine, user and version details to the endpoint inherited from Communication.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class DeviceInfo : Communication
    {     
        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public Version IManagerAppVersion { get; set; }

        public override string ToString()
        {
            return $"{MachineName}/{UserName} (Address: {base.ToString()})";
        }
    }
}
