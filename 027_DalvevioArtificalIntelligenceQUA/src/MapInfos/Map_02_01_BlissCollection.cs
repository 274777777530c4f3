/*
 * Names the fixed identifiers for one map: three Goalomat event keys, one area of interest and
 * four squad Tags that share the "SquadTags" category.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System.ComponentModel;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_02_01_BlissCollection
    {
        public class Goalomat
        {
            [Description("Is triggered when the map is completed.")]
            public const string EVENT_VICTORY = "Event:Victory";

            [Description("Is triggered when the players have been defeated.")]
            public const string EVENT_DEFEAT = "Event:Defeat";

            [Description("Triggers the event witch switches the commander flag.")]
            public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
        }

        public class AreaOfInterests
        {
            public const string AOI_ALL = "AoI_All";
        }

        public class SquadIds
        {
            /// <summary>
            /// Front, Back, Default and Zulu are built in declaration order when SquadIds is first
            /// used. Each is its own instance, even where another map class declares the same name.
            /// </summary>
            public static Tag Front = new Tag("Front", "SquadTags");
            public static Tag Back = new Tag("Back", "SquadTags");

            [Description("Default squad which is spawned by the Squad Logic.")]
            public static Tag Default = new Tag("Default", "SquadTags");
            public static Tag Zulu = new Tag("Zulu", "SquadTags");
        }
    }
}
