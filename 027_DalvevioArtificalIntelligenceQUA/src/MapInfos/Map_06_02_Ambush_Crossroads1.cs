/*
 * Defines the fixed keys one map's code refers to: four "Event:" strings, one area key, thirteen
 * patrol route keys and six squad Tags. Patrol routes follow the pattern PatrolRoute_Group_<number
 * word>_<two digits>. Group one holds four routes, and groups two, three and four hold three each.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_06_02_Ambush_Crossroads1
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY               = "Event:Victory";
			public const string EVENT_DEFEAT                = "Event:Defeat";
            public const string EVENT_NOHOSTILEENEMIES      = "Event:NoHostileEnemies";
			/// <summary>
			/// Unlike Map_06_01_Convoy1 and Map_06_03_Ambush1, this Goalomat adds
			/// EVENT_SECONDSPAWN. Its other three keys match theirs by value.
			/// </summary>
			public const string EVENT_SECONDSPAWN           = "Event:SecondSpawn";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN                    = "AoI_Main";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// Group numbers are spelled out as words in the values, so a route number must be
			/// mapped to One, Two, Three or Four before it matches a key here.
			/// </summary>
			public const string PATROLROUTE_GROUP_ONE_02    = "PatrolRoute_Group_One_02";
			public const string PATROLROUTE_GROUP_TWO_02    = "PatrolRoute_Group_Two_02";

			public const string PATROLROUTE_GROUP_ONE_04    = "PatrolRoute_Group_One_04";
			public const string PATROLROUTE_GROUP_ONE_01    = "PatrolRoute_Group_One_01";
			public const string PATROLROUTE_GROUP_ONE_03    = "PatrolRoute_Group_One_03";

			public const string PATROLROUTE_GROUP_TWO_01    = "PatrolRoute_Group_Two_01";

			public const string PATROLROUTE_GROUP_FOUR_01   = "PatrolRoute_Group_Four_01";
			public const string PATROLROUTE_GROUP_FOUR_03   = "PatrolRoute_Group_Four_03";

			public const string PATROLROUTE_GROUP_TWO_03    = "PatrolRoute_Group_Two_03";

			public const string PATROLROUTE_GROUP_THREE_02  = "PatrolRoute_Group_Three_02";
			public const string PATROLROUTE_GROUP_THREE_01  = "PatrolRoute_Group_Three_01";
			public const string PATROLROUTE_GROUP_THREE_03  = "PatrolRoute_Group_Three_03";

			public const string PATROLROUTE_GROUP_FOUR_02   = "PatrolRoute_Group_Four_02";
		}	

		public class SquadIds
		{
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Papa = new Tag("Papa", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
		}
	}
}
