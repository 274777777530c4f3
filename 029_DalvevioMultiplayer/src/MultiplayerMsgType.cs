/*
 * Numbers the multiplayer message types as consecutive short codes counting up from 1, so
 * SEND_MULTIPLAYER_USER_ID is 1 and HEARTBEAT is 10.
 */
namespace Dalvevio.Multiplayer
{
    public static class MultiplayerMsgType
    {
        public const short SEND_MULTIPLAYER_USER_ID = 1;
        public const short PLAYER_READY = SEND_MULTIPLAYER_USER_ID + 1;
        public const short ALL_PLAYER_READY = PLAYER_READY + 1;
        public const short INITIATE_GAME = ALL_PLAYER_READY + 1;
        public const short CONFIRM_INITIATE_GAME = INITIATE_GAME + 1;
        public const short START_GAME = CONFIRM_INITIATE_GAME + 1;
        public const short START_TRANSMISSION = START_GAME + 1;
        public const short UPDATE_TRANSMISSION = START_TRANSMISSION + 1;
        public const short END_TRANSMISSION = UPDATE_TRANSMISSION + 1;

        public const short HEARTBEAT = END_TRANSMISSION + 1;

        /// <summary>
        /// Equals the last code, 10; it stays the largest only if any type added after HEARTBEAT is
        /// also assigned here.
        /// </summary>
        public const short HIGHEST = HEARTBEAT;
    }
}
