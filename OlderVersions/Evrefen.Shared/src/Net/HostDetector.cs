/*
 * Finds the host's IPv4 unicast addresses and sorts them into a LAN list (Wi-Fi and Ethernet
 * adapter types) and a mobile list (WMAN and WWAN types), skipping loopback, down adapters and
 * adapters whose name or description contains a listed word. Initialize rescans and refills both
 * lists in place, and GetLocalIPAddressStrings triggers it on demand. The address the OS would use
 * for the default route goes first in the local list, and also in the mobile list when neither
 * group reported it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Detects and stores the local and mobile addresses of the current host.
    /// </summary>
    /// <remarks>Makes use of hack.</remarks>
    public class HostDetector : IHostDetector
    {
        private readonly List<IPAddress> _localIPAddresses;
        private readonly List<IPAddress> _mobileIPAddresses;
        /// <summary>
        /// Substrings checked against adapter names and descriptions by ContainsForbiddenWord; the
        /// one-argument string.Contains is ordinal and case-sensitive.
        /// </summary>
        private readonly List<string> _forbiddenAdapterNames;

        IReadOnlyCollection<IPAddress> IHostDetector.LocalIPAddresses => _localIPAddresses;

        IReadOnlyCollection<IPAddress> IHostDetector.MobileIPAddresses => _mobileIPAddresses;

        /// <summary>
        /// Initialize an instance of the <see cref="HostDetector"/>.
        /// </summary>
        public HostDetector()
        {
            _localIPAddresses = new List<IPAddress>();
            _mobileIPAddresses = new List<IPAddress>();
            _forbiddenAdapterNames = new List<string> {"Virtual", "Pseudo", "VMWare", "vEthernet"};
        }

        IEnumerable<string> IHostDetector.GetLocalIPAddressStrings(bool renew)
        {
            // As an iterator, this method runs the check and rescan only when enumeration starts,
            // not at the call; an empty list also forces a rescan, so a host with no matching
            // adapters rescans on every enumeration.
            if (renew || !_localIPAddresses.Any())
            {
                Initialize();
            }

            foreach (var ip in _localIPAddresses.Distinct())
                yield return ip.ToString();
        }

        private void Initialize()
        {
            // Keyed by address text, so an address seen on several adapters is kept once, from the
            // first adapter that reports it.
            var lan = new Dictionary<string, IPAddress>();
            var wwan = new Dictionary<string, IPAddress>();

            // Stays null if the socket step throws, for example with no IPv4 route; the adapter
            // scan still runs and only the reordering is skipped.
            IPAddress defaultRouteIp = null;

            // Getting ip address associated with default gateway IF ANY
            try
            {
                // a connected UDP socket reveals the local address of the default route without sending anything
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {
                    socket.Connect("8.8.8.8", 65530);
                    defaultRouteIp = (socket.LocalEndPoint as IPEndPoint)?.Address;
                }
            }
            catch
            {
            }

            // ContainsForbiddenWord returns true when none of the listed words occur, so this
            // keeps adapters whose description and name are both free of them.
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces().Where(
                      n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && n.OperationalStatus == OperationalStatus.Up
                        && ContainsForbiddenWord(n.Description)
                        && ContainsForbiddenWord(n.Name)))
            {
                foreach (var a in adapter.GetIPProperties().UnicastAddresses.Where(
                          a => !IPAddress.IsLoopback(a.Address) & a.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                        adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                        adapter.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet ||
                        adapter.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx ||
                        adapter.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT)
                    {
                        AddOrNotIPAddress(a.Address, lan);
                    }
                    else if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wman ||
                             adapter.NetworkInterfaceType == NetworkInterfaceType.Wwanpp ||
                             adapter.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2)
                    {
                        AddOrNotIPAddress(a.Address, wwan);
                    }
                }
            }

            // Clearing instead of replacing keeps the same list objects that the interface
            // properties return.
            _localIPAddresses.Clear();
            _mobileIPAddresses.Clear();

            _localIPAddresses.AddRange(lan.Values);
            _mobileIPAddresses.AddRange(wwan.Values);

            if (defaultRouteIp != null)
            {
                var routeIpString = defaultRouteIp.ToString();
                if (string.IsNullOrWhiteSpace(routeIpString) ||
                    routeIpString == IPAddress.None.ToString() ||
                    routeIpString == IPAddress.Any.ToString())
                    return;

                if (lan.ContainsKey(routeIpString))
                {
                    // move it up - so it will be first in the list
                    _localIPAddresses.RemoveAll(a => a.ToString() == routeIpString);
                    _localIPAddresses.Insert(0, defaultRouteIp);
                }
                else
                {
                    // can't found it - just put it first in the list
                    _localIPAddresses.Insert(0, defaultRouteIp);
                    // When the route address is a WWAN address it is already in the mobile list,
                    // so it is only copied to the front of the local list.
                    if (!wwan.ContainsKey(routeIpString))
                    {
                        // also put to wwan list if not belongs to the wwan or lan both
                        _mobileIPAddresses.Insert(0, defaultRouteIp);
                    }
                }
            }
        }

        private void AddOrNotIPAddress(IPAddress ipAddress, IDictionary<string, IPAddress> ipAddressCollection)
        {
            var ips = ipAddress.ToString();
            if (!string.IsNullOrEmpty(ips) &&
                !ipAddressCollection.ContainsKey(ips))
            {
                ipAddressCollection.Add(ips, ipAddress);
            }
        }

        private bool ContainsForbiddenWord(string text)
        {
            // A null name or description counts as free of the listed words and does not exclude
            // the adapter.
            if (text == null)
                return true;

            return !_forbiddenAdapterNames.Any(text.Contains);
        }
    }
}
