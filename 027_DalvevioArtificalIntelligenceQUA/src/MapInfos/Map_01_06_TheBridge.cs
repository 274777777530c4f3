/*
 * Declares the bridge map's identifiers: Goalomat keys for outcome, respawn, a cutscene, guard
 * moves and pacification, two area names, six patrol routes and seven squad tags. The route names
 * use a short "PR_" prefix rather than "PatrolRoute_". The squad tags include Player and Commander
 * entries next to the lettered squads, all under the "SquadTags" category.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_01_06_TheBridge
    { public class Goalomat
        { 
            public const string EVENT_VICTORY               = "Event:Victory";
            public const string EVENT_DEFEAT                = "Event:Defeat";
            /// <summary>
            /// "Activity:StartTick_Respawn" and "Event:Respawn" below are separate keys of
            /// different kinds.
            /// </summary>
            public const string ACTIVITY_STARTTICK_RESPAWN  = "Activity:StartTick_Respawn";
            /// <summary>
            /// "Event:CutScene" has an upper-case S and an "Event:" prefix, unlike the aid
            /// station's "Cutscene:Controller". Keep the spelling exact wherever the string is
            /// compared.
            /// </summary>
            public const string EVENT_CUTSCENE              = "Event:CutScene";

            /// <summary>
            /// A group move key and two single guard-move keys. The missing spaces before "=" on
            /// the single keys have no effect.
            /// </summary>
            public const string ACTIVITY_MOVEGUARDS = "Activity:MoveGuards";
            public const string ACTIVITY_MOVEGUARD01= "Activity:MoveGuard01";
            public const string ACTIVITY_MOVEGUARD02= "Activity:MoveGuard02";      
            public const string EVENT_RESPAWN               = "Event:Respawn";
              public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
        } //end of Goalomat

        public class AreaOfInterests
        {
            /// <summary>
            /// "AoI_Bridge" and "AoI_Bridge_End" are distinct names, even though one begins with
            /// the other.
            /// </summary>
            public const string AOI_BRIDGE                  = "AoI_Bridge";
            public const string AOI_BRIDGE_END              = "AoI_Bridge_End";
        }       
          

        public class PatrolRoutes
        {
          /// <summary>
          /// Routes use "PR_" names. The respawn and guard numbers are neither in order nor
          /// contiguous, with no guard route 3, so refer to them by constant.
          /// </summary>
          public const string PR_BLACKRESPAWN_1             = "PR_BlackRespawn_1";
          public const string PR_BLACKRESPAWN_3             = "PR_BlackRespawn_3";
          public const string PR_GUARD_4                    = "PR_Guard_4";
          public const string PR_GUARD_2                    = "PR_Guard_2";
          public const string PR_GUARD_1                    = "PR_Guard_1";
          public const string PR_BLACKRESPAWN_2             = "PR_BlackRespawn_2";
        }
        
        public class SquadIds
        {
          public static Tag Alpha = new Tag("Alpha", "SquadTags"); 
          public static Tag Delta = new Tag("Delta", "SquadTags"); 
          public static Tag Bravo = new Tag("Bravo", "SquadTags"); 
          public static Tag Xray = new Tag("Xray", "SquadTags"); 
          /// <summary>
          /// Player and Commander are tags built the same way as the lettered squads.
          /// </summary>
          public static Tag Player = new Tag("Player", "SquadTags"); 
          public static Tag Commander = new Tag("Commander", "SquadTags"); 
          public static Tag Charlie = new Tag("Charlie", "SquadTags");
        }//end of SquadIds
    }//end of class
}//end of namespace
