/*
 * Bundles fixed lookup keys under four nested classes: Goalomat holds four "Event:" strings,
 * AreaOfInterests and PatrolRoutes hold one key each, and SquadIds holds eight static Tag objects.
 * Nothing here runs logic. Const strings are copied into callers at compile time, so a changed
 * value only reaches code that is rebuilt.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_02_07_GuardBase
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY   = "Event:Victory";
			public const string EVENT_DEFEAT    = "Event:Defeat";

			public const string EVENT_COMMANDERDEAD         = "Event:CommanderDead";
			public const string EVENT_MAPISPACIFIED         = "Event:MapIsPacified";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN = "AoI_Main";
		}

		public class PatrolRoutes
		{
			public const string PATROLROUTE = "PatrolRoute";
		}	

		public class SquadIds
		{
			/// <summary>
			/// Each Tag is built once, before SquadIds is first used, and every one passes
			/// "SquadTags" as its second argument.
			/// </summary>
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Civilians = new Tag("Civilians", "SquadTags");
			public static Tag Whiskey = new Tag("Whiskey", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Romeo = new Tag("Romeo", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Sierra = new Tag("Sierra", "SquadTags");
		}
	}
}
