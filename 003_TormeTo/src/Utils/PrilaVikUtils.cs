/*
 * Parses address:port strings into IPEndPoint values and escapes strings for embedding in JSON. It
 * also splits 64-bit ids into two 32-bit halves and joins halves back into one id, and formats ids
 * for logs.
 */
using System;
using System.Globalization;
using System.Net;

namespace TormeTo.Utils
{
    public class PrilaVikUtils
    {
        /// <summary>
        /// Splits on ':' and uses only the first two pieces, so an IPv6 address does not fit here.
        /// Parse throws on a bad address or port.
        /// </summary>
        public static IPEndPoint GetIPEndpointFromString(string endPoint)
        {
            string[] ep = endPoint.Split(':');
            return new IPEndPoint(IPAddress.Parse(ep[0]), int.Parse(ep[1]));
        }

        public static string JsonSafeString(string str)
        {
            // Null becomes an empty string. Backslashes are doubled first, so the backslashes
            // added by the later replacements are not doubled again; for example, a"b becomes
            // a\"b.
            if (str == null) return "";
            str = str.Replace("\\", "\\\\");
            str = str.Replace("'", "\\u0027");
            str = str.Replace("\"", "\\\"");
            str = str.Replace("\n", "\\n");
            str = str.Replace("\r", "\\r");
            return str;
        }

        public static IPEndPoint CreateIPEndPointWithHostname(string endPoint)
        {
            string[] parts = endPoint.Split(':');
            if (parts.Length != 2) throw new FormatException("Invalid endpoint format (address:port)");
            // A host with exactly three dots is treated as a numeric address and passed to
            // CreateIPEndPoint. Anything else, such as localhost:80, goes through DNS.
            int dotCount = 0;
            for (int i = 0; i < parts[0].Length; i++)
            {
                if (parts[0][i] == '.') dotCount++;
            }
            if (dotCount == 3)
            {
                return CreateIPEndPoint(endPoint);
            }
            else
            {
                IPAddress ip;
                try
                {
                    // Takes the first address DNS returns. Any resolution error, including an
                    // empty result, is rethrown as a plain Exception that does not carry the
                    // original.
                    ip = Dns.GetHostAddresses(parts[0])[0];
                }
                catch (Exception)
                {
                    throw new Exception("Error resolving hostname");
                }
                int port;
                // NumberStyles.None rejects signs and whitespace, so -1 or " 80" fail. Here an
                // out-of-range port is left to IPEndPoint's constructor to reject.
                if (!int.TryParse(parts[1], NumberStyles.None, NumberFormatInfo.CurrentInfo, out port))
                {
                    throw new FormatException("Invalid port");
                }
                return new IPEndPoint(ip, port);
            }
        }

        public static IPEndPoint CreateIPEndPoint(string endPoint)
        {
            string[] parts = endPoint.Split(':');
            if (2 > parts.Length)
            {
                throw new FormatException(string.Format("Invalid endpoint format '{0}'", endPoint));
            }
            IPAddress ip;
            // Everything before the last ':' becomes the address, so ::1:8080 yields the address
            // ::1 and port 8080.
            string ip_string = string.Join(":", parts, 0, parts.Length - 1);
            if (!IPAddress.TryParse(ip_string, out ip))
            {
                throw new FormatException(string.Format("Invalid endpoint ipaddress '{0}'", ip_string));
            }
            string portText = parts[parts.Length - 1];
            int port;
            if (!Int32.TryParse(portText, out port) || port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
            {
                throw new FormatException(string.Format("Invalid end point port '{0}'", portText));
            }
            return new IPEndPoint(ip, port);
        }

        public static UInt64 getUint64( UInt32 low, UInt32 high )
        {
            // The low word fills bits 0 to 31 and the high word bits 32 to 63. For example, low 5
            // and high 2 give 8589934597.
            return (low & 0x00000000FFFFFFFFUL) |
                   (((UInt64)(high) << 32) & 0xFFFFFFFF00000000UL);
        }

        public static UInt32 getLowUInt(UInt64 value)
        {
            // Clearing the low 32 bits and subtracting the result leaves only the low half, so
            // 8589934597 gives 5.
            UInt64 highBits = (value >> 32) << 32;
            return ((UInt32)(value - highBits));
        }

        public static UInt32 getHighUInt(UInt64 value)
        {
            return (UInt32)(value >> 32);
    }

        public static String ExceptionToString(Exception e)
        {
            return e.Message + "\n" + e.StackTrace;
        }

        public static String EntityIdToLogString(UInt64 entity)
        {
            // For example, 8589934597 becomes 2@5(8589934597), and IdToString gives 2.5.
            return getHighUInt(entity) + "@" + getLowUInt(entity) + "(" + entity + ")";
        }

        public static String ClientIdToLogString(UInt64 id)
        {
            return EntityIdToLogString(id);
        }

        public static String IdToString(UInt64 id)
        {
            return getHighUInt(id) + "." + getLowUInt(id);
        }
    }

}
