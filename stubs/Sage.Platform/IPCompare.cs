// Stands in for Sage.Net.IPCompare, the maker's platform helper (not in the tree) that tells whether a host name or address is this machine.
using System;
using System.Net;
using System.Net.Sockets;

namespace Sage.Net
{
    public static class IPCompare
    {
        /// <summary>True when the host resolves to a loopback address or to one of this machine's addresses.</summary>
        public static bool IsLocalAddress(string host)
        {
            if (string.IsNullOrEmpty(host))
                return false;
            try
            {
                IPAddress[] localAddresses = Dns.GetHostAddresses(Dns.GetHostName());
                foreach (IPAddress address in Dns.GetHostAddresses(host))
                {
                    if (IPAddress.IsLoopback(address) || Array.IndexOf(localAddresses, address) >= 0)
                        return true;
                }
            }
            catch (SocketException)
            {
            }
            catch (ArgumentException)
            {
            }
            return false;
        }
    }
}
