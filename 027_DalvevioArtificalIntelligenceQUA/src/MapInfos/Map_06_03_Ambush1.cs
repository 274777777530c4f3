/*
 * Supplies one map's fixed keys: three "Event:" strings, one area key, three patrol route keys and
 * six squad Tags, with no behaviour of its own.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_06_03_Ambush1
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY               = "Event:Victory";
			public const string EVENT_DEFEAT                = "Event:Defeat";
            public const string EVENT_NOHOSTILEENEMIES      = "Event:NoHostileEnemies";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN                    = "AoI_Main";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// Routes 01 to 03 are declared out of order, which has no effect on const fields.
			/// </summary>
			public const string PATROLROUTE_03              = "PatrolRoute_03";
			public const string PATROLROUTE_01              = "PatrolRoute_01";
			public const string PATROLROUTE_02              = "PatrolRoute_02";
		}	

		public class SquadIds
		{
			/// <summary>
			/// The tags are static objects created once before first access, separate from the
			/// same-named tags of other map classes.
			/// </summary>
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
		}
	}
}
