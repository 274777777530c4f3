/*
 * Holds this map's fixed identifiers: Goalomat keys, two area-of-interest names and six squad Tags
 * in the "SquadTags" category.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_02_FidelsHideout
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";

            [Description("is called when the Goalomat should execute the events and goals that are defined.")]
            public const string ONOBJECTIVECOMPLETE = "OnObjectiveComplete";
            /// <summary>
            /// EVENT_START carries the "Event:" prefix, while ONOBJECTIVECOMPLETE above has none;
            /// the value string, prefix included, is the whole identifier.
            /// </summary>
            public const string EVENT_START = "Event:Start";
        }

        public class AreaOfInterests
        {
            public const string AOI_MAIN = "AoI_Main";
            /// <summary>
            /// AOI_FIDEL is the second area here, and both names use the shared "AoI_" prefix.
            /// </summary>
            public const string AOI_FIDEL = "AoI_Fidel";
        }

        public class SquadIds
        {
            /// <summary>
            /// Each Tag pairs its squad name with the "SquadTags" category and is created once,
            /// when SquadIds is first used.
            /// </summary>
            public static Tag Alpha = new Tag("Alpha", "SquadTags");
            public static Tag Charlie = new Tag("Charlie", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
            public static Tag Bravo = new Tag("Bravo", "SquadTags");
            public static Tag Delta = new Tag("Delta", "SquadTags");
        }
    }
}
