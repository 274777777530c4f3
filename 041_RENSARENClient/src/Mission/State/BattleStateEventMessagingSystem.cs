/*
 * Gives the battle state code one shared messaging system.
 */
using RENSAREN.UnityCommons.Messaging;

namespace RENSAREN.Client.Mission.State
{
    public static class BattleStateEventMessagingSystem
    {
        private static MessagingSystem sInstance;
        public static MessagingSystem Instance
        {
            get
            {
                // Created on first read, then reused.
                return sInstance ?? (sInstance = new MessagingSystem());
            }
        }
    }
}
