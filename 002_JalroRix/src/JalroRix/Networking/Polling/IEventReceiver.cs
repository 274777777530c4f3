/*
 * Callbacks for a session string, failure reasons, disconnects and raw byte payloads.
 */
namespace JalroRix.Networking.Polling {
    public interface IEventReceiver
    {
        void onSessionReceived(string session);
        void onConnectFailure(string reason);
        void onDisconnect();
        void onReceiveMsg(byte[] data);
    }
}
