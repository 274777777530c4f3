/*
 * Implements the connection and polling event interfaces with empty methods. It can replace a real
 * handler to silence callbacks, as Connection.reconnect, PollingConnection and EventReceiver do
 * while stopping.
 */
using JalroRix.Networking.Polling;
using TormeTo.Networking.LowLevel;

namespace JalroRix.Networking
{
    public class EmptyEventHandler : IConnectionEventHandler, IEventReceiver
    {
        public void onConnect()
        {
        }

        public void onConnectError()
        {
        }

        public void onDisconnect()
        {
        }

        public void onReceive(ByteData data)
        {
        }

        public void onSessionReceived(string session)
        {
        }

        public void onConnectFailure(string reason)
        {
        }

        public void onReceiveMsg(byte[] data)
        {
        }
    }
}
