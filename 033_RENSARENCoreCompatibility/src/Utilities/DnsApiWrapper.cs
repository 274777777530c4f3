/*
 * Passes host lookups straight to Dns.GetHostEntry behind the IDnsApiWrapper interface.
 */
using System.Net;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class DnsApiWrapper : IDnsApiWrapper
    {
        public IPHostEntry GetHostEntry(string hostNameOrAddress)
        {
            return Dns.GetHostEntry(hostNameOrAddress);
        }
    }
}
