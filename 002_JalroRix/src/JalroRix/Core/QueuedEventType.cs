/*
 * Internal enumeration of six event kinds covering messages, connection changes and rejection.
 */
namespace JalroRix.Core {
    internal enum QueuedEventType {
        Message,
        DirectMessage,
        Connect,
        Disconnect,
        ConnectError,
        ConnectionRejected
    }
}
