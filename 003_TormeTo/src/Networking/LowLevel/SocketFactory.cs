using System;

namespace TormeTo.Networking.LowLevel
{
    /// <summary>
    /// Makes the connector for the transport type named in front of an address ("SOCKET//host:port").
    /// </summary>
    public class SocketFactory
    {
        /// <summary>
        /// "SOCKET" is a plain TCP connection, and so is "http:", the type of an address written
        /// as http://host:port (the configured server address and the balancer's answer); no other
        /// type is known.
        /// </summary>
        public static IConnection CreateConnectorForClient(string type)
        {
            if (type == "SOCKET" || type == "http:")
            {
                return new TcpConnectorClient();
            }
            throw new ArgumentException("Unknown connector type " + type);
        }
    }
}
