/*
 * Declares callbacks for connection outcomes and for system messages read through a MessageReader;
 * one message variant also receives a uint fromServer value.
 */
using TormeTo.Protocol;

namespace JalroRix.Core {
    public interface ICoreClientEventHandler
    {
        void onConnect();
        void onConnectError();
        void onDisconnect();
        void onSystemMessage(MessageReader msg);
        void onDirectSystemMessage(uint fromServer, MessageReader msg);
        void onConnectionRejected(string Reason__);
    }
}
