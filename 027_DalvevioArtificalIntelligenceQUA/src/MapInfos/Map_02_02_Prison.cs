/*
 * Lists the fixed identifiers for one map: Goalomat keys of three kinds, marked by the "Event:",
 * "Activity:" and "Cutscene:" prefixes, along with four area-of-interest names, five patrol-route
 * names and twenty squad Tags in the "SquadTags" category. All members are constants or static
 * fields, and the classes run no logic of their own. The Tags are built once, in declaration
 * order, when SquadIds is first used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_02_Prison
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_AFTERSTARTDIALOG = "Event:AfterStartDialog";

            /// <summary>
            /// The "Cutscene:" prefix marks a third kind of key, and among these map classes it
            /// appears only in this Goalomat.
            /// </summary>
            [Description("")]
            public const string CUTSCENE_CONTROLLER = "Cutscene:Controller";

            [Description("")]
            public const string CUTSCENE_EXECUTEBROTHER01 = "Cutscene:ExecuteBrother01";

            [Description("")]
            public const string CUTSCENE_MOVECOMMANDER = "Cutscene:MoveCommander";

            /// <summary>
            /// ACTIVITY_ALARMRAISED and ACTIVITY_SWITCHTEAM use the "Activity:" prefix. Their
            /// values, not their Descriptions, set them apart from the Event keys.
            /// </summary>
            [Description("Is triggered when the players have been defeated.")]
            public const string ACTIVITY_ALARMRAISED = "Activity:AlarmRaised";

            [Description("Is triggered when the players have been defeated.")]
            public const string ACTIVITY_SWITCHTEAM = "Activity:SwitchTeam";
            
            [Description("All conditions were fulfilled to start the primary objective.")]
            public const string EVENT_MAINOBJECTIVEWON = "Event:MainObjectiveWon";
            /// <summary>
            /// The value spells Civillians exactly as written, so keep the string as it is for it
            /// to stay the same identifier.
            /// </summary>
            public const string EVENT_CIVILLIANSGOALFAILED = "Event:CivilliansGoalFailed";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_SETFAILEDCAMPAIGNSTATUSVALUE = "Event:SetFailedCampaignStatusValue";
        }

        public class AreaOfInterests
        {
            /// <summary>
            /// The four area names have no Descriptions, and each one is only its "AoI_" string.
            /// </summary>
            public const string AOI_OUTSIDE = "AoI_Outside";
            public const string AOI_WALLS = "AoI_Walls";
            public const string AOI_DEFENSIVEPOSITION = "AoI_DefensivePosition";
            public const string AOI_INSIDE = "AoI_Inside";
        }

        public class PatrolRoutes
        {
            /// <summary>
            /// The WatchTower route has no number suffix, while the fence, wall and prisoner routes
            /// do; the suffix is part of each name.
            /// </summary>
            public const string PATROLROUTE_PRISONERS_01 = "PatrolRoute_Prisoners_01";

            public const string PATROLROUTE_WATCHTOWER = "PatrolRoute_WatchTower";

            public const string PATROLROUTE_FENCE_01 = "PatrolRoute_Fence_01";

            public const string PATROLROUTE_WALL_02 = "PatrolRoute_Wall_02";

            public const string PATROLROUTE_WALL_01 = "PatrolRoute_Wall_01";
        }

        public class SquadIds
        {
            public static Tag Golf = new Tag("Golf", "SquadTags");
            public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags");
            public static Tag Tango = new Tag("Tango", "SquadTags");
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag November = new Tag("November", "SquadTags");
            public static Tag Yankee = new Tag("Yankee", "SquadTags");
            public static Tag Papa = new Tag("Papa", "SquadTags");
            public static Tag Hotel = new Tag("Hotel", "SquadTags");
            public static Tag Mike = new Tag("Mike", "SquadTags");
            public static Tag India = new Tag("India", "SquadTags");
            /// <summary>
            /// Prisoners, Player, Commander and PrisonerBrothers share the "SquadTags" category
            /// with the phonetic-alphabet squads, so the category alone does not separate these
            /// groups.
            /// </summary>
            public static Tag Prisoners = new Tag("Prisoners", "SquadTags");
            public static Tag Player = new Tag("Player", "SquadTags");
            public static Tag Lima = new Tag("Lima", "SquadTags");
            public static Tag Commander = new Tag("Commander", "SquadTags");
            public static Tag PrisonerBrothers = new Tag("PrisonerBrothers", "SquadTags");
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
            public static Tag Juliett = new Tag("Juliett", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");
            public static Tag Quebec = new Tag("Quebec", "SquadTags");
        }
    }
}
