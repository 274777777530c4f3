/*
 * Gathers the fixed identifiers for one map: Goalomat event keys, area-of-interest names, ten
 * patrol-route names and six squad Tags in the "SquadTags" category. The classes only hold values
 * and run no logic beyond building the Tags when SquadIds is first used.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_01_09_SmallMilitaryBase
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";

            [Description("Trigger ruinspawn. This only works at night.")]
            public const string EVENT_TRIGGERRESPAWN = "Event:TriggerRespawn";
        }

        public class AreaOfInterests
        {
            /// <summary>
            /// Only AOI_CENTER1 has a Description. The numeric suffix is part of each name and is
            /// written with an underscore in AOI_STREET_01 but without one in AOI_CENTER1.
            /// </summary>
            public const string AOI_STREET_01 = "AoI_Street_01";

            [Description("Middle area of the base")]
            public const string AOI_CENTER1 = "AoI_Center1";
            public const string AOI_BARRACKS = "AoI_Barracks";
        }

        public class PatrolRoutes
        {
            /// <summary>
            /// The routes are declared out of numeric order; the suffix is only part of each name,
            /// so the order of declaration carries no meaning.
            /// </summary>
            public const string PATROLROUTE_BARRACKS_03 = "PatrolRoute_Barracks_03";

            public const string PATROLROUTE_CENTER_01 = "PatrolRoute_Center_01";

            public const string PATROLROUTE_BARRACKS_06 = "PatrolRoute_Barracks_06";

            public const string PATROLROUTE_BARRACKS_01 = "PatrolRoute_Barracks_01";

            public const string PATROLROUTE_BARRACKS_05 = "PatrolRoute_Barracks_05";

            public const string PATROLROUTE_BARRACKS_04 = "PatrolRoute_Barracks_04";

            public const string PATROLROUTE_STREET_03 = "PatrolRoute_Street_03";

            public const string PATROLROUTE_STREET_02 = "PatrolRoute_Street_02";

            public const string PATROLROUTE_BARRACKS_02 = "PatrolRoute_Barracks_02";

            public const string PATROLROUTE_STREET_01 = "PatrolRoute_Street_01";
        }

        public class SquadIds
        {
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");
            public static Tag Yankee = new Tag("Yankee", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
        }
    }
}
