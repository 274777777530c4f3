/*
 * Gives the commander code named constants for one map's events, cutscene steps, areas of
 * interest, patrol routes and squads, so each name is written once here rather than as a literal
 * wherever it is used. The nested classes only group these names by kind; they share no state and
 * need no order of calls. Event and cutscene keys are strings that carry their prefix, "Event:" or
 * "Cutscene:", inside the value, while squads are Tag objects that pair each name with the
 * "SquadTags" group.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_02_01_BlissCollection_Rework
	{
		/// <summary>
		/// Const values are copied into the calling code when that code compiles, so an edit here
		/// reaches it only once it is rebuilt too. Every value listed here is distinct, and a
		/// duplicate would make two constants name the same key.
		/// </summary>
		public class Goalomat
		{
			public const string EVENT_VICTORY = "Event:Victory";
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
			public const string CUTSCENE_CONTROLLER = "Cutscene:Controller";
			public const string CUTSCENE_CONTROLLER_SETUPPLAYER = "Cutscene:Controller_SetupPlayer";
			public const string CUTSCENE_PLAYERSTELEPORT = "Cutscene:PlayersTeleport";
			public const string CUTSCENE_PLAYERSDROP = "Cutscene:PlayersDrop";
			public const string CUTSCENE_GETUPPLAYER01 = "Cutscene:GetUpPlayer01";
			public const string CUTSCENE_GETUPPLAYER02 = "Cutscene:GetUpPlayer02";
			public const string CUTSCENE_PLAYERSLOOKAT = "Cutscene:PlayersLookAt";
			public const string CUTSCENE_CONTROLLER_SHOOTSOLDIERS = "Cutscene:Controller_ShootSoldiers";
			public const string CUTSCENE_RUNANDSPAWN = "Cutscene:RunAndSpawn";
			public const string CUTSCENE_MERCSREACTTOSPAWN = "Cutscene:MercsReactToSpawn";
			public const string CUTSCENE_MOVESOLDIER01 = "Cutscene:MoveSoldier01";
			public const string CUTSCENE_MOVESOLDIER02 = "Cutscene:MoveSoldier02";
			public const string CUTSCENE_SPAWNREBELS_01 = "Cutscene:SpawnRebels_01";
			public const string CUTSCENE_SHOOTSOLDIERS = "Cutscene:ShootSoldiers";
			public const string CUTSCENE_SHOOTSOLDIER01 = "Cutscene:ShootSoldier01";
			public const string CUTSCENE_SHOOTSOLDIER02 = "Cutscene:ShootSoldier02";
			public const string CUTSCENE_CONTROLLER_MOVEREBELS = "Cutscene:Controller_MoveRebels";
			public const string CUTSCENE_MOVEREBELS = "Cutscene:MoveRebels";
			public const string CUTSCENE_MOVEREBEL_03 = "Cutscene:MoveRebel_03";
			public const string CUTSCENE_MOVEREBEL_04 = "Cutscene:MoveRebel_04";
			public const string CUTSCENE_MOVEREBEL_05 = "Cutscene:MoveRebel_05";
			public const string CUTSCENE_CONTROLLER_ALVITA = "Cutscene:Controller_Alvita";
			public const string CUTSCENE_SPAWNALVITAGROUP = "Cutscene:SpawnAlvitaGroup";
			public const string CUTSCENE_MOVEALVITAGROUP = "Cutscene:MoveAlvitaGroup";
			public const string CUTSCENE_MOVEPRISONER = "Cutscene:MovePrisoner";
			public const string CUTSCENE_MOVEALVITA = "Cutscene:MoveAlvita";
			public const string CUTSCENE_CONTROLLER_ALVITAANDMERCS = "Cutscene:Controller_AlvitaAndMercs";
			public const string CUTSCENE_CONTROLLER_REBELSLEAVEMAP = "Cutscene:Controller_RebelsLeaveMap";
			public const string CUTSCENE_LEAVEREBEL_03 = "Cutscene:LeaveRebel_03";
			public const string CUTSCENE_LEAVEREBEL_05 = "Cutscene:LeaveRebel_05";
			public const string CUTSCENE_LEAVEREBEL_04 = "Cutscene:LeaveRebel_04";
			public const string CUTSCENE_LEAVEALVITA = "Cutscene:LeaveAlvita";
			public const string CUTSCENE_FINISHED = "Cutscene:Finished";
		}

		public class AreaOfInterests
		{
			public const string AOI_CAMP = "AoI_Camp";
			public const string AOI_TERRACE_01 = "AoI_Terrace_01";
			public const string AOI_TERRACE_03 = "AoI_Terrace_03";
			public const string AOI_TERRACE_02 = "AoI_Terrace_02";
		}

		/// <summary>
		/// All five routes share the "PR_" prefix, and their camp and terrace numbering matches the
		/// AOI_ names above.
		/// </summary>
		public class PatrolRoutes
		{
			public const string PR_CAMP_01 = "PR_Camp_01";
			public const string PR_TERRACE_01_01 = "PR_Terrace_01_01";
			public const string PR_CAMP_02 = "PR_Camp_02";
			public const string PR_CAMP_03 = "PR_Camp_03";
			public const string PR_TERRACE_02_01 = "PR_Terrace_02_01";
		}

		/// <summary>
		/// These are static fields rather than constants: each Tag is built once, when SquadIds is
		/// first initialized, and that same instance is handed to every caller. All twelve pass
		/// "SquadTags" as the second argument and differ only in the first.
		/// </summary>
		public class SquadIds
		{
			public static Tag Lima = new Tag("Lima", "SquadTags");
			public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
			public static Tag Xray = new Tag("Xray", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Yankee = new Tag("Yankee", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Whiskey = new Tag("Whiskey", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
		}
	}
}
