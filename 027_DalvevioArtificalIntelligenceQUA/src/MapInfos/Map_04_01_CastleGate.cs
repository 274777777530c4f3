/*
 * Lists the key strings and squad tags for a castle-gate map in the same nested layout as the
 * other map classes. Its event set is larger: besides victory, defeat and pacified, it names six
 * numbered Bliss events and three more single events. Two areas of interest, seven patrol routes
 * and thirteen squad tags complete it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_04_01_CastleGate
	{
		public class Goalomat
		{
			public const string EVENT_VICTORY = "Event:Victory";
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
			/// <summary>
			/// Numbering starts at 0, so the six Bliss events run from BlissEvent0 to BlissEvent5.
			/// </summary>
			public const string EVENT_BLISSEVENT0 = "Event:BlissEvent0";
			public const string EVENT_BLISSEVENT1 = "Event:BlissEvent1";
			public const string EVENT_BLISSEVENT2 = "Event:BlissEvent2";
			public const string EVENT_BLISSEVENT3 = "Event:BlissEvent3";
			public const string EVENT_BLISSEVENT4 = "Event:BlissEvent4";
			public const string EVENT_BLISSEVENT5 = "Event:BlissEvent5";
			public const string EVENT_SUPERSOLDIERSPAWN = "Event:SuperSoldierSpawn";
			public const string EVENT_ELLIOTRUNSAWAY = "Event:ElliotRunsAway";
			public const string EVENT_SUPERSOLDIERSDEAD = "Event:SuperSoldiersDead";
		}

		public class AreaOfInterests
		{
			public const string AOI_BOTTOM = "AoI_Bottom";
			public const string AOI_TOP = "AoI_Top";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// The seven routes are listed out of order, which has no effect on const members; the
			/// bottom, wall and top groups hold two, two and three routes.
			/// </summary>
			public const string PATROLROUTE_BOTTOM_01 = "PatrolRoute_Bottom_01";
			public const string PATROLROUTE_WALL_02 = "PatrolRoute_Wall_02";
			public const string PATROLROUTE_TOP_03 = "PatrolRoute_Top_03";
			public const string PATROLROUTE_WALL_01 = "PatrolRoute_Wall_01";
			public const string PATROLROUTE_BOTTOM_02 = "PatrolRoute_Bottom_02";
			public const string PATROLROUTE_TOP_02 = "PatrolRoute_Top_02";
			public const string PATROLROUTE_TOP_01 = "PatrolRoute_Top_01";
		}

		/// <summary>
		/// Thirteen Tag instances, each built once at type initialization and all in the
		/// "SquadTags" group.
		/// </summary>
		public class SquadIds
		{
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Xray = new Tag("Xray", "SquadTags");
			public static Tag Mike = new Tag("Mike", "SquadTags");
			public static Tag Papa = new Tag("Papa", "SquadTags");
			public static Tag November = new Tag("November", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Romeo = new Tag("Romeo", "SquadTags");
			public static Tag Quebec = new Tag("Quebec", "SquadTags");
			public static Tag Oscar = new Tag("Oscar", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
		}
	}
}
