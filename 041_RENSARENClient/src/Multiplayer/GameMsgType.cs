/*
 * Defines short message type codes for game network messages, numbered 11 to 18 without gaps.
 */
namespace RENSAREN.Client.Multiplayer
{
    public static class GameMsgType
    {
        /// <summary>
        /// Each code appears once; a new message kind needs an unused value.
        /// </summary>
        public const short START_NEW_CAMPAIGN = 11; 
        public const short START_EXISTING_CAMPAIGN = 12;
        public const short REQUEST_ACTIVE_SKILL = 13;
        public const short ACTIVATE_ACTIVE_SKILL = 14;
        public const short UPDATE_LEVEL_SETUP = 15;
        public const short ENTITY_SNAPSHOT = 16;
        public const short DIALOGUE_ANSWER = 17;
        public const short ASSIGN_PLAYER = 18;
    }
}
