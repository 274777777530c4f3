namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// Frame types a received message can have; WebSocketClient reports Binary as binary and every
    /// other opcode as text.
    /// </summary>
    internal enum Opcode : byte
    {
        Cont = 0x0,
        Text = 0x1,
        Binary = 0x2,
        Close = 0x8,
        Ping = 0x9,
        Pong = 0xa
    }
}
