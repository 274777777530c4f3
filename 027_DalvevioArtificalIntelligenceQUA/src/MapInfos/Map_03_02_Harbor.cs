/*
 * Defines the keys for one map's scripted flow: Goalomat mixes "Event:", "Activity:" and
 * "Cutscene:" strings, and there are two area keys, six patrol route keys and nine squad Tags.
 * Cutscene keys come in families: a plural head such as CUTSCENE_PREPAREBLACKMERCS followed by
 * numbered entries for merc 1 and merc 2. Everything is constant data, and const values are
 * embedded in callers at compile time.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_03_02_Harbor
	{
		public class Goalomat
		{
            /// <summary>
            /// The victory and defeat keys carry the same values as in the other map classes, so
            /// code comparing by value cannot tell maps apart through them.
            /// </summary>
            public const string EVENT_VICTORY   = "Event:Victory";
			public const string EVENT_DEFEAT    = "Event:Defeat";

			public const string EVENT_MOVECAMERAATSTART = "Event:MoveCameraAtStart";

			public const string EVENT_AFTERSTARTDIALOG  = "Event:AfterStartDialog";

            public const string CUTSCENE_CONTROLLER             = "Cutscene:Controller";


			public const string CUTSCENE_PREPAREBLACKMERCS    = "Cutscene:PrepareBlackMercs";
			public const string CUTSCENE_PREPAREBLACKMERC1    = "Cutscene:PrepareBlackMerc1";
			public const string CUTSCENE_PREPAREBLACKMERC2    = "Cutscene:PrepareBlackMerc2";

			public const string CUTSCENE_SHOOTTOKILL            = "Cutscene:ShootToKill";
			public const string CUTSCENE_MERC1SHOOT             = "Cutscene:Merc1Shoot";

			public const string CUTSCENE_MERC2SHOOT             = "Cutscene:Merc2Shoot";
			/// <summary>
			/// Merc 2 has a combined key plus two numbered ones, while merc 1 has only
			/// CUTSCENE_MERC1SHOOT. Keep that asymmetry in mind when adding or matching shoot keys.
			/// </summary>
			public const string CUTSCENE_MERC2SHOOTBOTHGUARDS   = "Cutscene:Merc2ShootBothGuards";
			public const string CUTSCENE_MERC2SHOOT1            = "Cutscene:Merc2Shoot1";
			public const string CUTSCENE_MERC2SHOOT2            = "Cutscene:Merc2Shoot2";

			public const string CUTSCENE_ENDSHOOTING            = "Cutscene:EndShooting";
			public const string CUTSCENE_ENDSHOOTINGBLACKMERC1  = "Cutscene:EndShootingBlackMerc1";
			public const string CUTSCENE_ENDSHOOTINGBLACKMERC2  = "Cutscene:EndShootingBlackMerc2";


			public const string EVENT_ONFIRSTROUNDTICK          = "Event:OnFirstRoundTick";


			public const string EVENT_BOATLOADED            = "Event:BoatLoaded";
			public const string EVENT_BLACKMERCSESCAPED     = "Event:BlackMercsEscaped";

            /// <summary>
            /// The escape activity is split into two keys, and the _Part1 or _Part2 suffix is part
            /// of each value.
            /// </summary>
            public const string ACTIVITY_BLACKMERCSESCAPE_PART1       = "Activity:BlackMercsEscape_Part1";
            public const string ACTIVITY_BLACKMERCSESCAPE_PART2       = "Activity:BlackMercsEscape_Part2";
			public const string EVENT_BLACKMERCDIED                   = "Event:BlackMercDied";

			public const string EVENT_BLACKMERCSDEAD        = "Event:BlackMercsDead";
			public const string EVENT_ALLHOSTILESDEAD       = "Event:AllHostilesDead";

			public const string ACTIVITY_LEAVEMAP           = "Activity:LeaveMap";
			public const string EVENT_PREVENTESCAPESUCCESS  = "Event:PreventEscapeSuccess";
		}

		public class AreaOfInterests
		{
			public const string AOI_JETTY  = "AoI_Jetty";
			public const string AOI_HARBOR = "AoI_Harbor";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// Declaration order does not matter for const fields. PR_01 to PR_05 are all present,
			/// alongside ShipLoadingRoute, which does not follow the PR_ naming.
			/// </summary>
			public const string PR_02               = "PR_02";
			public const string PR_01               = "PR_01";
			public const string PR_05               = "PR_05";
			public const string PR_03               = "PR_03";
			public const string SHIPLOADINGROUTE    = "ShipLoadingRoute";
			public const string PR_04               = "PR_04";
		}

		public class SquadIds
		{
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Golf = new Tag("Golf", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
		}
	}
}
