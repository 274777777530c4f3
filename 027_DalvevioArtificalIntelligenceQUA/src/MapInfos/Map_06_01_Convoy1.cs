/*
 * Holds one map's fixed keys: three "Event:" strings, one area key, eight patrol route keys and
 * two squad Tags, all plain data with no logic.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_06_01_Convoy1
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY               = "Event:Victory";
			public const string EVENT_DEFEAT                = "Event:Defeat";
            /// <summary>
            /// EVENT_NOHOSTILEENEMIES has the same value as in Map_06_02_Ambush_Crossroads1 and
            /// Map_06_03_Ambush1.
            /// </summary>
            public const string EVENT_NOHOSTILEENEMIES      = "Event:NoHostileEnemies";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN                    = "AoI_Main";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// Routes 01 to 08 are all present. The blank lines and mixed order group them without
			/// changing any value.
			/// </summary>
			public const string PATROLROUTE_01              = "PatrolRoute_01";
			public const string PATROLROUTE_04              = "PatrolRoute_04";
			public const string PATROLROUTE_08              = "PatrolRoute_08";

			public const string PATROLROUTE_05              = "PatrolRoute_05";
			public const string PATROLROUTE_02              = "PatrolRoute_02";
			public const string PATROLROUTE_06              = "PatrolRoute_06";

			public const string PATROLROUTE_07              = "PatrolRoute_07";
			public const string PATROLROUTE_03              = "PatrolRoute_03";
		}	

		public class SquadIds
		{
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
		}
	}
}
