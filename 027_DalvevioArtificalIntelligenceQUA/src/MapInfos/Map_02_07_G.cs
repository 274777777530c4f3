/*
 * Holds the fixed identifiers for one map: five Goalomat event keys, one area of interest, one
 * patrol route and eight squad Tags in the "SquadTags" category.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_07_G
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Is triggered when the political commander is dead.")]
            public const string EVENT_COMMANDERDEAD = "Event:CommanderDead";

            /// <summary>
            /// EVENT_GENERATORDESTROYED and EVENT_MAPOBJECTIVE share one Description but hold
            /// different values, so they are two separate keys.
            /// </summary>
            [Description("Is triggered when the main box is destroyed.")]
            public const string EVENT_GENERATORDESTROYED = "Event:GeneratorDestroyed";

            [Description("Is triggered when the main box is destroyed.")]
            public const string EVENT_MAPOBJECTIVE = "Event:MapObjective";
        }

        public class AreaOfInterests
        {
            public const string AOI_MAIN = "AoI_Main";
        }

        public class PatrolRoutes
        {
            /// <summary>
            /// The single route's value is the bare "PatrolRoute", with no suffix, unlike the named
            /// and numbered routes in the other map classes.
            /// </summary>
            public const string PATROLROUTE = "PatrolRoute";
        }

        public class SquadIds
        {
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Civilians = new Tag("Civilians", "SquadTags");
            public static Tag Whiskey = new Tag("Whiskey", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");
            public static Tag Romeo = new Tag("Romeo", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Sierra = new Tag("Sierra", "SquadTags");
            
            /// <summary>
            /// The Tag takes its name from the string argument, here "Player", and the Description
            /// attribute has no effect on the Tag that is built.
            /// </summary>
            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Player = new Tag("Player", "SquadTags");
        }
    }
}
