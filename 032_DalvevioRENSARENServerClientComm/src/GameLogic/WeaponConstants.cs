/*
 * Default action point costs for weapon actions and default damage bounds. For example, an
 * automatic action costs 8, the other listed actions 5, and default damage spans 2 to 4.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class WeaponConstants
    {
        public const int DEFAULT_AP_SHOOT = 5;
        public const int DEFAULT_AP_BURST = 5;
        public const int DEFAULT_AP_GRENADE = 5;
        public const int DEFAULT_AP_AUTO = 8;
        public const int DEFAULT_AP_RELOAD = 5;
        public const int DEFAULT_AP_OVERWATCH = 5;

        public const int DEFAULT_MIN_DAMAGE = 2;
        public const int DEFAULT_MAX_DAMAGE = 4;

        /// <summary>
        /// A separate damage range of 10 to 20 under the ALIEN_ prefix.
        /// </summary>
        public const int ALIEN_MIN_DAMAGE = 10;
        public const int ALIEN_MAX_DAMAGE = 20;

        public const int DEFAULT_GRENADE_DAMAGE = 10;
    }
}
