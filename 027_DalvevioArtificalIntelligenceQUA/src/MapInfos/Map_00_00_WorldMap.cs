/*
 * Holds the world map's fixed identifiers: two event-name strings for victory and defeat, and four
 * squad tags. Every tag is built from a squad name plus the shared category string "SquadTags".
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_00_00_WorldMap
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
        } //end of Goalomat

        public class SquadIds
        {
          /// <summary>
          /// Each tag is a static field set by its initializer before first use; none reads
          /// another, so their order here doesn't matter.
          /// </summary>
          public static Tag Bravo = new Tag("Bravo", "SquadTags");
          public static Tag Alpha = new Tag("Alpha", "SquadTags");
          public static Tag Charlie = new Tag("Charlie", "SquadTags");
          public static Tag Delta = new Tag("Delta", "SquadTags");
        }//end of SquadIds
          
    }//end of class
}//end of namespace
