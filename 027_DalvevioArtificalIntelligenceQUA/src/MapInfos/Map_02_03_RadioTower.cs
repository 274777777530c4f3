/*
 * Defines the fixed identifiers for one map: five Goalomat event keys, four area-of-interest
 * names, eleven patrol-route names and ten squad Tags in the "SquadTags" category. Unlike the
 * route constants of the other map classes here, these use the short "PR_" prefix in both the
 * constant name and the value. The nested classes only group values and build the Tags once, when
 * SquadIds is first used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_03_RadioTower
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            /// <summary>
            /// EVENT_RADIOUSED and EVENT_SHOWEXITZONE are keys that only this map declares among
            /// these classes, and their values follow the same "Event:" form.
            /// </summary>
            [Description("is triggered when the radio in the tower is used")]
            public const string EVENT_RADIOUSED = "Event:RadioUsed";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";

            [Description("Show exit zone area on minimap and main ui")]
            public const string EVENT_SHOWEXITZONE = "Event:ShowExitZone";
        }

        public class AreaOfInterests
        {
            /// <summary>
            /// The four area words Top, Mid, Outside and Bottom reappear as the middle word of the
            /// route names below, as in PR_Top_01.
            /// </summary>
            [Description("")]
            public const string AOI_TOP = "AoI_Top";

            [Description("")]
            public const string AOI_MID = "AoI_Mid";

            [Description("")]
            public const string AOI_OUTSIDE = "AoI_Outside";

            [Description("")]
            public const string AOI_BOTTOM = "AoI_Bottom";
        }

        public class PatrolRoutes
        {
            /// <summary>
            /// Routes are numbered within each area word: Bottom has 01, 03 and 04; Top and Mid run
            /// from 01 to 03; Outside has 01 and 02.
            /// </summary>
            [Description("")]
            public const string PR_OUTSIDE_02 = "PR_Outside_02";

            [Description("")]
            public const string PR_BOTTOM_04 = "PR_Bottom_04";

            [Description("")]
            public const string PR_TOP_03 = "PR_Top_03";

            [Description("")]
            public const string PR_OUTSIDE_01 = "PR_Outside_01";

            [Description("")]
            public const string PR_BOTTOM_03 = "PR_Bottom_03";

            [Description("")]
            public const string PR_MID_03 = "PR_Mid_03";

            [Description("")]
            public const string PR_BOTTOM_01 = "PR_Bottom_01";

            [Description("")]
            public const string PR_TOP_01 = "PR_Top_01";

            [Description("")]
            public const string PR_MID_01 = "PR_Mid_01";

            [Description("")]
            public const string PR_MID_02 = "PR_Mid_02";

            [Description("")]
            public const string PR_TOP_02 = "PR_Top_02";

        }

        public class SquadIds
        {
            /// <summary>
            /// Commander is declared among the squads and built the same way, as a Tag in the
            /// "SquadTags" category.
            /// </summary>
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Golf = new Tag("Golf", "SquadTags");
            public static Tag Echo = new Tag("Echo", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Hotel = new Tag("Hotel", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
            public static Tag Commander = new Tag("Commander", "SquadTags");
        }
    }
}
