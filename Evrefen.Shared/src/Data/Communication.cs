/*
 * Endpoint settings for the data contract: an address string and a port. They default to
 * IPAddress.Any and Defaults.ShakeHandsPort.
 */
using System.Net;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class Communication
    {
        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public int Port { get; set; }

        public Communication()
        {
            IPAddress = System.Net.IPAddress.Any.ToString();
            Port = Evrefen.Shared.Net.Defaults.ShakeHandsPort;
        }

        public override string ToString()
        {
            return $"{IPAddress}:{Port}";
        }
    }
}
