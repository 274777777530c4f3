/*
 * Lists the fixed keys for one map: Goalomat strings prefixed "Event:" or "Cutscene:", two area
 * keys, three patrol route keys and thirteen squad Tags. Most cutscene keys form three parallel
 * families (get-up, teleport and move), each a plural head followed by entries numbered P1 to P6.
 * All values are compile-time constants copied into referencing code, so a value change requires
 * rebuilding callers.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_03_03_ResearchLab
	{
		public class Goalomat
		{
            public const string EVENT_VICTORY   = "Event:Victory";
			public const string EVENT_DEFEAT    = "Event:Defeat";

			public const string EVENT_AFTERSTARTDIALOG  = "Event:AfterStartDialog";
			public const string EVENT_OUTERENEMIESDEATH = "Event:OuterEnemiesDeath";

            public const string CUTSCENE_CONTROLLER     = "Cutscene:Controller";

			/// <summary>
			/// Values are case-exact. The head reads "GetupPlayers" while the numbered entries read
			/// "GetUpP1" to "GetUpP6", so a case-sensitive match must use these exact spellings.
			/// </summary>
			public const string CUTSCENE_GETUPPLAYERS   = "Cutscene:GetupPlayers";
			public const string CUTSCENE_GETUPP1         = "Cutscene:GetUpP1";
			public const string CUTSCENE_GETUPP2         = "Cutscene:GetUpP2";
			public const string CUTSCENE_GETUPP3         = "Cutscene:GetUpP3";
			public const string CUTSCENE_GETUPP4         = "Cutscene:GetUpP4";
			public const string CUTSCENE_GETUPP5         = "Cutscene:GetUpP5";
			public const string CUTSCENE_GETUPP6         = "Cutscene:GetUpP6";

            public const string CUTSCENE_OPENGATE               = "Cutscene:OpenGate";
			public const string CUTSCENE_MOVEPLAYERSTOGATE      = "Cutscene:MovePlayersToGate";
			public const string CUTSCENE_TELEPORTPLAYERS        = "Cutscene:TeleportPlayers";

			/// <summary>
			/// The teleport and move families each also run P1 to P6, matching the get-up family
			/// index for index. Extending one family to a seventh entry leaves the others at six.
			/// </summary>
			public const string CUTSCENE_TELEPORTP1             = "Cutscene:TeleportP1";
			public const string CUTSCENE_TELEPORTP2             = "Cutscene:TeleportP2";
			public const string CUTSCENE_TELEPORTP3             = "Cutscene:TeleportP3";
			public const string CUTSCENE_TELEPORTP4             = "Cutscene:TeleportP4";
			public const string CUTSCENE_TELEPORTP5             = "Cutscene:TeleportP5";
			public const string CUTSCENE_TELEPORTP6             = "Cutscene:TeleportP6";

			public const string CUTSCENE_MOVEPLAYERSINSIDE     = "Cutscene:MovePlayersInside";
			public const string CUTSCENE_MOVEP1                = "Cutscene:MoveP1";
			public const string CUTSCENE_MOVEP2                = "Cutscene:MoveP2";
			public const string CUTSCENE_MOVEP3                = "Cutscene:MoveP3";
			public const string CUTSCENE_MOVEP4                = "Cutscene:MoveP4";
			public const string CUTSCENE_MOVEP5                = "Cutscene:MoveP5";
			public const string CUTSCENE_MOVEP6                = "Cutscene:MoveP6";


			/// <summary>
			/// The remaining cutscene keys stand alone, with no numbered entries.
			/// </summary>
			public const string CUTSCENE_LABENTERED           = "Cutscene:LabEntered";

			public const string CUTSCENE_SETTOCOMBATSTANCE    = "Cutscene:SetToCombatStance";

			public const string EVENT_SCIENTISTREACTTOFIRSTSUPERSOLDIERDEATH            = "Event:ScientistReactToFirstSuperSoldierDeath";
			public const string EVENT_ALLSUPERSOLDIERDEAD                               = "Event:AllSuperSoldierDead";
		}

		public class AreaOfInterests
		{
			public const string AOI_OUTSIDE   = "AoI_Outside";
			public const string AOI_INSIDE    = "AoI_Inside";
		}

		public class PatrolRoutes
		{
			/// <summary>
			/// The two outside routes and the one inside route line up with the two area keys only
			/// through their Outside and Inside name parts. Nothing in code links them.
			/// </summary>
			public const string PR_OUTSIDE_01 = "PR_Outside_01";
			public const string PR_OUTSIDE_02 = "PR_Outside_02";
			public const string PR_INSIDE_01  = "PR_Inside_01";
		}

		public class SquadIds
		{
			/// <summary>
			/// Each squad Tag is created once, before SquadIds is first accessed, always with
			/// "SquadTags" as the second argument.
			/// </summary>
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Hotel = new Tag("Hotel", "SquadTags");
			public static Tag Juliett = new Tag("Juliett", "SquadTags");
			public static Tag Echo = new Tag("Echo", "SquadTags");
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag India = new Tag("India", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Zulu = new Tag("Zulu", "SquadTags");
			public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
			public static Tag Golf = new Tag("Golf", "SquadTags");
		}
	}
}
