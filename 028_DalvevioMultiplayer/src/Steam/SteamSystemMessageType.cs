namespace Dalvevio.Multiplayer.Steam
{
    /// <summary>
    /// Message types the Steam connection layer sends by itself. Hello carries the sender's
    /// multiplayer user id, so it shares its id with MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID
    /// and reaches the manager's user id handler on the other side.
    /// </summary>
    public enum SteamSystemMessageType : short
    {
        Hello = MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID
    }
}
