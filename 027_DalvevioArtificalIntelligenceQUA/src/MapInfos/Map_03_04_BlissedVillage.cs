/*
 * Provides the fixed keys for one map: Goalomat strings with "Event:", "Activity:" or "Cutscene:"
 * prefixes, five area keys, six patrol route keys and fourteen squad Tags. The executioner
 * cutscene keys use a plural head plus entries numbered 1 and 2. No behaviour lives here, and
 * const values are inlined into callers when they compile.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_03_04_BlissedVillage
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY   = "Event:Victory";
			public const string EVENT_DEFEAT    = "Event:Defeat";

			public const string EVENT_AFTERSTARTDIALOG  = "Event:AfterStartDialog";

            public const string CUTSCENE_CONTROLLER     = "Cutscene:Controller";

			public const string CUTSCENE_PREPAREEXECUTIONERS    = "Cutscene:PrepareExecutioners";
			public const string CUTSCENE_PREPAREEXECUTIONER1    = "Cutscene:PrepareExecutioner1";
			public const string CUTSCENE_PREPAREEXECUTIONER2    = "Cutscene:PrepareExecutioner2";

			/// <summary>
			/// CUTSCENE_ORDERTOEXECUTE has no numbered entries. The execute family pairs
			/// CUTSCENE_EXECUTEALL with Execute1 and Execute2, mirroring the two indices of the
			/// prepare family.
			/// </summary>
			public const string CUTSCENE_ORDERTOEXECUTE         = "Cutscene:OrderToExecute";
			public const string CUTSCENE_EXECUTEALL             = "Cutscene:ExecuteAll";
			public const string CUTSCENE_EXECUTE1               = "Cutscene:Execute1";
			public const string CUTSCENE_EXECUTE2               = "Cutscene:Execute2";


			public const string EVENT_TRIGGERZOMBIERESPAWN    = "Event:TriggerZombieRespawn";

			public const string EVENT_AFTERDIALOG           = "Event:AfterDialog";

			/// <summary>
			/// The died and escaped outcomes are separate strings, so code that handles both alike
			/// must list both keys.
			/// </summary>
			public const string EVENT_NARCISSADIED          = "Event:NarcissaDied";
			public const string EVENT_NARCISSAESCAPED       = "Event:NarcissaEscaped";

			public const string EVENT_MAPISPACIFIED           = "Event:MapIsPacified";

			public const string ACTIVITY_ENABLEEXITMAP        = "Activity:EnableExitMap";
		}

		public class AreaOfInterests
		{
			/// <summary>
			/// Three area keys share the AoI_Start_ prefix. Any prefix-based match would catch all
			/// three, and a new key with that prefix would join them.
			/// </summary>
			public const string AOI_MID                 = "AoI_Mid";
			public const string AOI_START_HOUSINGS      = "AoI_Start_Housings";
			public const string AOI_END                 = "AoI_End";
			public const string AOI_START_BEACH         = "AoI_Start_Beach";
			public const string AOI_START_ROAD          = "AoI_Start_Road";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// Mid routes run 01 to 05 with no gap, and only one route carries the Start_Housings
			/// part.
			/// </summary>
			public const string PR_START_HOUSINGS_01    = "PR_Start_Housings_01";
			public const string PR_MID_02               = "PR_Mid_02";
			public const string PR_MID_04               = "PR_Mid_04";
			public const string PR_MID_01               = "PR_Mid_01";
			public const string PR_MID_03               = "PR_Mid_03";
			public const string PR_MID_05               = "PR_Mid_05";
		}

		public class SquadIds
		{
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Xray = new Tag("Xray", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Golf = new Tag("Golf", "SquadTags");
			public static Tag Hotel = new Tag("Hotel", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Whiskey = new Tag("Whiskey", "SquadTags");
			public static Tag Yankee = new Tag("Yankee", "SquadTags");
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
		}
	}
}
