/*
 * Gathers the frying pan map's identifiers: event and activity keys in Goalomat, one area name,
 * and six squad tags. Respawn handling is spread over several keys, including an
 * "Activity:Respawn" key, three numbered move keys and events for moving, not moving and finishing
 * the respawn. As const strings, the keys are copied into their users at build time.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_01_02_FryingPan
    { public class Goalomat
        { 
            public const string EVENT_VICTORY               = "Event:Victory";
            public const string EVENT_DEFEAT                = "Event:Defeat";            
            public const string EVENT_ALLENEMIESDEAD = "Event:AllEnemiesDead";


            public const string ACTIVITY_RESPAWN                = "Activity:Respawn";

            /// <summary>
            /// "Event:MoveRespawn" is an event while "Activity:MoveAll" and the numbered moves are
            /// activities, so the prefix tells the two kinds apart even within one topic.
            /// </summary>
            public const string EVENT_MOVERESPAWN               = "Event:MoveRespawn";
            public const string ACTIVITY_MOVEALL                = "Activity:MoveAll";
            public const string ACTIVITY_MOVERESPAWN1           = "Activity:MoveRespawn1";
            public const string ACTIVITY_MOVERESPAWN2           = "Activity:MoveRespawn2";
            public const string ACTIVITY_MOVERESPAWN3           = "Activity:MoveRespawn3";
            
            /// <summary>
            /// Two more respawn events. "DoNotMoveRespawn" is a separate value from "MoveRespawn"
            /// above, not a variant of it.
            /// </summary>
            public const string EVENT_DONOTMOVERESPAWN          = "Event:DoNotMoveRespawn";
            public const string EVENT_FINISHRESPAWN             = "Event:FinishRespawn";
        } //end of Goalomat

        public class AreaOfInterests
        {
            /// <summary>
            /// The single area name this map defines.
            /// </summary>
            public const string AOI_ALL = "AoI_All"; 
        }
    
        public class SquadIds
        {
          /// <summary>
          /// Squad tags. The declaration order has no meaning, since no initializer depends on
          /// another.
          /// </summary>
          public static Tag Bravo = new Tag("Bravo", "SquadTags"); 
          public static Tag Alpha = new Tag("Alpha", "SquadTags");
          public static Tag Default = new Tag("Default", "SquadTags"); 
          public static Tag Delta = new Tag("Delta", "SquadTags");
          public static Tag Charlie = new Tag("Charlie", "SquadTags");
          public static Tag Zulu = new Tag("Zulu", "SquadTags");
        }//end of SquadIds
          
    }//end of class
}//end of namespace
