/*
 * Gathers the fixed keys one map's code looks up: Goalomat strings prefixed "Event:" or
 * "Activity:", four area keys, four patrol route keys and twelve squad Tags. No method lives here.
 * Each const value is baked into referencing code at build time, so editing a value needs callers
 * recompiled, while renaming a constant breaks only source references.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_03_01_BlackMercBase
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY   = "Event:Victory";
			public const string EVENT_DEFEAT    = "Event:Defeat";

			public const string EVENT_MAPISPACIFIED         = "Event:MapIsPacified";

			public const string EVENT_ZOMBIESSETFREE        = "Event:ZombiesSetFree";

			/// <summary>
			/// Six numbered activity keys run from 1 to 6 with no gap. The digit sits inside each
			/// value, so no constant here exists for "Activity:TurnOnZombie7".
			/// </summary>
			public const string ACTIVITY_TURNONZOMBIE1      = "Activity:TurnOnZombie1";
            public const string ACTIVITY_TURNONZOMBIE2      = "Activity:TurnOnZombie2";
            public const string ACTIVITY_TURNONZOMBIE3      = "Activity:TurnOnZombie3";
            public const string ACTIVITY_TURNONZOMBIE4      = "Activity:TurnOnZombie4";
            public const string ACTIVITY_TURNONZOMBIE5      = "Activity:TurnOnZombie5";
            public const string ACTIVITY_TURNONZOMBIE6      = "Activity:TurnOnZombie6";

			public const string EVENT_ZOMBIEDIALOGUE        = "Event:ZombieDialogue";
		}

		public class AreaOfInterests
		{
			public const string AOI_BOTTOM  = "AoI_Bottom";
			public const string AOI_OUTSIDE = "AoI_Outside";
			public const string AOI_MID     = "AoI_Mid";
			public const string AOI_TOP     = "AoI_Top";
		}

		public class PatrolRoutes
		{
			public const string PATROLROUTE_PRISON  = "PatrolRoute_Prison";
			public const string PATROLROUTE_BARRACK = "PatrolRoute_Barrack";
			public const string PATROLROUTE_HILL    = "PatrolRoute_Hill";
			public const string PATROLROUTE_MID     = "PatrolRoute_Mid";
		}

		public class SquadIds
		{
            /// <summary>
            /// These squad tags are separate static objects from the same-named ones in the other
            /// map classes. Whether, say, two Alpha tags match depends on how Tag compares.
            /// </summary>
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Whiskey = new Tag("Whiskey", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Xray = new Tag("Xray", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Yankee = new Tag("Yankee", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
		}
	}
}
