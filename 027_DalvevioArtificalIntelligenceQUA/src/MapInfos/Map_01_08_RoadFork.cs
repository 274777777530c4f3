/*
 * Lists this map's identifiers: two outcome events, two Goalomat keys without a kind prefix, one
 * area of interest and two squad Tags.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_01_08_RoadFork
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("is called when the Goalomat should execute the events and goals that are defined.")]
            public const string ONOBJECTIVECOMPLETE = "OnObjectiveComplete";
            [Description("is called when the Goalomat should execute the events and goals that are defined.")]
            public const string ONLOOKATBOY = "OnLookAtBoy";
        }

        public class AreaOfInterests
        {
            [Description("The most important AreaOfInterest to check if the enemies are in on the tutorial event.")]
            public const string AOI_MAIN = "AoI_Main";
        }

        public class SquadIds
        {
            /// <summary>
            /// Civilian and Default are the only squad tags here, and both use the "SquadTags"
            /// category.
            /// </summary>
            public static Tag Civilian = new Tag("Civilian", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
        }
    }
}
