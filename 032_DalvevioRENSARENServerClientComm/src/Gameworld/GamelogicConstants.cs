/*
 * Numeric constants for game logic: the random number used for dry runs, a default area of effect
 * radius of 2, a random number modifier, and day-night settings.
 */
using RENSAREN.Core.Compatibility.Math;

namespace  Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
	public static class GamelogicConstants
	{
		public const float DryrunRandomnumberSuccess = 1f;

		public const int AoeRadius = 2;

        public const float HappyPlayerRngModifier = 0.1F;       //10%

        /// <summary>
        /// The night maluses are negative, so adding one lowers the value. For example, a chance to
        /// hit of 0.7 plus NIGHT_FIREARM_CTH_MALUS gives 0.5.
        /// </summary>
        public static class DayNightConstants
        {
            /// <summary>
            /// Starting hour when time is measured in hours; 1.0 is added per world map tick.
            /// </summary>
            public const int INITIAL_TIME_OF_DAY = 7;
            public const float TIME_PER_WORLDMAPTICK = 1.0f;
            public const float NIGHT_VISUAL_NEAR_DETECTION_MALUS = -2.0f;
            public const float NIGHT_VISUAL_FAR_DETECTION_MALUS = -4.0f;
            public const float NIGHT_FIREARM_CTH_MALUS = -0.2f;
            public const float NIGHT_THROWING_CTH_MALUS = -0.2f;
        }
    }
}
