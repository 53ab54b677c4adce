/*
 * Reply to a shake hands, pairing the peer DeviceInfo with the HTTP status.
 */
using System.Net;

namespace Evrefen.Shared.Data
{
    public class ShakeHandsResponse
    {
        public DeviceInfo DeviceInfo { get; set; }

        public HttpStatusCode HttpStatus { get; set; }

        /// <summary>
        /// Requires HTTP 200 and a DeviceInfo with an address; a 200 reply with a null DeviceInfo
        /// yields false.
        /// </summary>
        public bool Success { get { return HttpStatus == HttpStatusCode.OK && DeviceInfo?.IPAddress != null; } }

    }
}
