/*
 * Exposes local and mobile IP addresses as read-only collections, and local addresses as strings
 * behind a renew flag that defaults to false.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
namespace Evrefen.Shared.Net
{
    public interface IHostDetector
    {
        IReadOnlyCollection<IPAddress> LocalIPAddresses { get;  }

        IReadOnlyCollection<IPAddress> MobileIPAddresses { get; }

        IEnumerable<string> GetLocalIPAddressStrings(bool renew = false);
    }
}
