using System;

namespace TormeTo.Networking.LowLevel
{
    /// <summary>
    /// Makes the connector for the transport type named in front of an address ("SOCKET//host:port").
    /// </summary>
    public class SocketFactory
    {
        /// <summary>
        /// "SOCKET" is a plain TCP connection; no other type is known.
        /// </summary>
        public static IConnection CreateConnectorForClient(string type)
        {
            if (type == "SOCKET")
            {
                return new TcpConnectorClient();
            }
            throw new ArgumentException("Unknown connector type " + type);
        }
    }
}
