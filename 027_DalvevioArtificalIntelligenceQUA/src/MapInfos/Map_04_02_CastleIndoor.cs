/*
 * Collects the key strings and squad tags for an indoor castle map, along with three areas of
 * interest and nine squads. Most entries name cutscene steps and a few name events. Entries whose
 * value begins with an underscore sit next to plain "Cutscene:" entries with related names, such
 * as CUTSCENE_OPENDOORS beside _CUTSCENE_OPENDOOR1 and _CUTSCENE_OPENDOOR2. Nothing in the class
 * holds state or runs logic.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_04_02_CastleIndoor
	{
		public class Goalomat
		{
			public const string EVENT_VICTORY = "Event:Victory";
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_AFTERSTARTDIALOG = "Event:AfterStartDialog";
			public const string EVENT_INTRO = "Event:Intro";
			public const string CUTSCENE_CINEMATICELLIOTDRUGGED = "Cutscene:CinematicElliotDrugged";
			public const string CUTSCENE_MOVEINTOBATTLEPOSITIONS = "Cutscene:MoveIntoBattlePositions";
			public const string CUTSCENE_REACTIVATENOISEREACTION = "Cutscene:ReactivateNoiseReaction";
			/// <summary>
			/// Member order carries no meaning for constants, so this event sitting among the
			/// cutscene entries changes nothing.
			/// </summary>
			public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
			public const string CUTSCENE_FINALCUTSCENECONTROLLER = "Cutscene:FinalCutsceneController";
			public const string CUTSCENE_PREPAREFINALROOM = "Cutscene:PrepareFinalRoom";
			public const string CUTSCENE_OPENDOORS = "Cutscene:OpenDoors";
			public const string CUTSCENE_TELEPORT = "Cutscene:Teleport";
			public const string CUTSCENE_FORCEDROPTOTARGETPOSITION = "Cutscene:ForceDropToTargetPosition";
			public const string CUTSCENE_STANDUP = "Cutscene:StandUp";
			public const string CUTSCENE_LOOKAT = "Cutscene:LookAt";
			/// <summary>
			/// The underscore is part of the string value as well as the member name, so
			/// "_Cutscene:OpenDoor1" and a plain "Cutscene:OpenDoor1" are different keys.
			/// </summary>
			public const string _CUTSCENE_OPENDOOR1 = "_Cutscene:OpenDoor1";
			public const string _CUTSCENE_OPENDOOR2 = "_Cutscene:OpenDoor2";
			public const string CUTSCENE_MOVEPLAYERS = "Cutscene:MovePlayers";
			/// <summary>
			/// Six numbered player moves, 1 through 6, and one camera move share this underscore
			/// form.
			/// </summary>
			public const string _CUTSCENE_MOVEPLAYER1 = "_Cutscene:MovePlayer1";
			public const string _CUTSCENE_MOVEPLAYER2 = "_Cutscene:MovePlayer2";
			public const string _CUTSCENE_MOVEPLAYER3 = "_Cutscene:MovePlayer3";
			public const string _CUTSCENE_MOVEPLAYER4 = "_Cutscene:MovePlayer4";
			public const string _CUTSCENE_MOVEPLAYER5 = "_Cutscene:MovePlayer5";
			public const string _CUTSCENE_MOVEPLAYER6 = "_Cutscene:MovePlayer6";
			public const string _CUTSCENE_MOVECAMERA = "_Cutscene:MoveCamera";
			public const string CUTSCENE_STOPMOVEMENT = "Cutscene:StopMovement";
			public const string CUTSCENE_PLAYELLIOTFALLING = "Cutscene:PlayElliotFalling";
			public const string EVENT_TRIGGERRESPAWN1 = "Event:TriggerRespawn1";
		}

		public class AreaOfInterests
		{
			public const string AOI_ENTRANCE = "AoI_Entrance";
			public const string AOI_THRONEROOM = "AoI_ThroneRoom";
			public const string AOI_CHAPEL = "AoI_Chapel";
		}

		/// <summary>
		/// Nine Tag instances, created once when SquadIds is initialized and shared by every
		/// caller, all in the "SquadTags" group.
		/// </summary>
		public class SquadIds
		{
			public static Tag Yankee = new Tag("Yankee", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Mike = new Tag("Mike", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Xray = new Tag("Xray", "SquadTags");
			public static Tag Commander = new Tag("Commander", "SquadTags");
		}
	}
}
