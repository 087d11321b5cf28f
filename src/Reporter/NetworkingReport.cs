/*
 * Two network data shapes. One report lists each adapter's name, MAC, unicast addresses, DNS
 * servers and gateways. A separate MAC-plus-addresses type gives a text form that shows IPv4
 * addresses only.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;

namespace Lorvalor.Client.Common.Shared.Reporter
{
    [Serializable]
    [ImmutableObject(false)]
    public class NetworkingReport
    {
        public class NetworkReport
        {
            public string Name { get; set; }
            public string Mac { get; set; }
            public UnicastIPAddressInformation[] Ips { get; set; }
            public IPAddress[] DnsServers { get; set; }
            public GatewayIPAddressInformation[] Gateways { get; set; }
        }

        /// <summary>
        /// Starts as an empty list, so adapters can be added without a null check.
        /// </summary>
        public List<NetworkReport> Networks { get; set; } = new List<NetworkReport>();
    }

[Serializable]
[ImmutableObject(false)]
public class NetworkInterface
{
	public string Mac { get; set; }
	public List<IPAddress> Ips { get; set; }

	public override string ToString()
	{
		// Only InterNetwork (IPv4) addresses are kept, so one IPv4 and one IPv6 address print as
		// "MAC (IPv4)". Ips must be non-null, or Where throws.
		return $"{Mac} ({string.Join(", ", Ips.Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).Select(ip => ip.ToString()))})";
	}
}
}
