namespace FENREREN.Core.Network
{
    /// <summary>
    /// Our own opcode of a WebSocketMessage: the text is in TextData, binary data in RawData.
    /// </summary>
    internal enum WebSocketMessageType
    {
        Text,
        Binary
    }
}
