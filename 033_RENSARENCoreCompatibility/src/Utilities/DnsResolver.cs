/*
 * Turns a "host:port" or "host" string into an IPv4 address string while keeping the port. Resolve
 * splits the input at the last colon, resolves the host part through the injected DNS wrapper, and
 * joins the result back with the validated port. If the host part is empty the result is
 * 127.0.0.1. If the lookup throws one of the caught exception types, or yields no IPv4 address,
 * the host text is used as given.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public sealed class DnsResolver : IDnsResolver
    {
        private const string LOCALHOST_ADDR = "127.0.0.1";

        private readonly IDnsApiWrapper mDnsApiWrapper;

        public DnsResolver(IDnsApiWrapper dnsApiWrapper)
        {
            mDnsApiWrapper = dnsApiWrapper;
        }

        public string Resolve(string hostNameOrAddressPortCombination)
        {
            // The host is everything before the last colon, so "example.org:8080" gives
            // "example.org", while ":8080" gives an empty host.
            var ipAddress = GetAddress(hostNameOrAddressPortCombination);

            if (string.IsNullOrEmpty(ipAddress))
            {
                Logger.Default.Warning("DnsResolver.Resolve(): empty hostName - returning 127.0.0.1");
                // The port is dropped on this path, so ":8080" returns just 127.0.0.1.
                return LOCALHOST_ADDR;
            }

            // A missing, empty or non-numeric port comes back empty and Join then omits the colon;
            // "host:abc" therefore resolves to the host address alone.
            var portPart = GetPort(hostNameOrAddressPortCombination);
            return Join(ResolveAddress(ipAddress), portPart);
        }

        private string ResolveAddress(string hostNameOrAddress)
        {
			try
			{
                // Only InterNetwork (IPv4) entries are kept, so a host with only IPv6 addresses
                // ends in the raw-string return below.
                var addresses =
                    mDnsApiWrapper.GetHostEntry(hostNameOrAddress).AddressList.Where(
                        address => address.AddressFamily == AddressFamily.InterNetwork).ToArray();
				
                if (addresses.Length == 0)
                {
                    Logger.Default.Error("DnsResolver.ResolveAddress(): could not resolve '{0}' - falling back to raw string", hostNameOrAddress);
                    return hostNameOrAddress;
                }
 
                // The order of AddressList decides which IPv4 address is used.
                return addresses.First().ToString();
            }
            catch (SocketException se)
            {
                return Fallback(hostNameOrAddress, se);
            }
            catch (ArgumentOutOfRangeException aoore)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so it has to be
                // caught first or the compiler rejects the later clause. Both branches log and
                // return in the same way.
                return Fallback(hostNameOrAddress, aoore);
            }
            catch (ArgumentException ae)
            {
                return Fallback(hostNameOrAddress, ae);
            }
        }

        /// <summary>
        /// Logs the exception at Error level and a note at Info level, then returns the input
        /// unchanged.
        /// </summary>
        private static string Fallback(string hostNameOrAddress, Exception se)
        {
            Logger.Default.Error(se.ToString());
            Logger.Default.Info(string.Format("DnsResolver.Resolve(): could not resolve '{0}' - falling back to raw string", hostNameOrAddress));
            return hostNameOrAddress;
        }

        private static string GetPort(string addressPort)
        {
            // LastIndexOf finds the final colon, so "a:b:80" yields the port "80".
            var portIndex = addressPort.LastIndexOf(":", StringComparison.Ordinal);

            if (portIndex < 0)
            {
                return string.Empty;
            }

            var indexAfterSemicolon = portIndex + 1;
            var readChars = addressPort.Length - indexAfterSemicolon;

            // A trailing colon, as in "host:", leaves nothing after it, so there is no port.
            if (readChars <= 0)
            {
                return string.Empty;
            }

            var portPart = addressPort.Substring(indexAfterSemicolon, readChars);
            int unused;
            // TryParse only validates the text; the original string is returned rather than the
            // parsed number, so a value such as "+80" passes through as "+80".
            if (!int.TryParse(portPart, out unused))
            {
                Logger.Default.Error("DnsResolver.GetPort(): could not parse port '{0}' - returning empty string", portPart);
                return string.Empty;
            }

            return portPart;
        }

        private static string GetAddress(string addressPort)
        {
            var portIndex = addressPort.LastIndexOf(":", StringComparison.Ordinal);
            if (portIndex == -1)
            {
                return addressPort;
            }

            // The host is the text before the last colon, so "host:" gives "host".
            var readChars = portIndex;
            return addressPort.Substring(0, readChars);
        }

        private static string Join(string address, string port)
        {
            return string.IsNullOrEmpty(port) ? address : address + ":" + port;
        }
    }
}
