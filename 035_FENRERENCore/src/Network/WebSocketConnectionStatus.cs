namespace FENREREN.Core.Network
{
    /// <summary>
    /// Connection state of a WebSocketClient. A new client is Connecting (the default) until its
    /// socket opens; once Closed it stays closed.
    /// </summary>
    internal enum WebSocketConnectionStatus
    {
        Connecting,
        Connected,
        Closed
    }
}
