/*
 * Declares the aid station map's identifiers: Goalomat keys for outcome, respawn, objectives and a
 * named conversation, one area name, four patrol routes and seven squad tags. Defeat is listed
 * before victory, but only the values matter, not the order. One key uses a "Cutscene:" prefix,
 * unlike the Event keys around it.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_01_05_AidStation
    { public class Goalomat
        { 
            public const string EVENT_DEFEAT                        = "Event:Defeat";
            public const string EVENT_VICTORY                       = "Event:Victory";
            /// <summary>
            /// "Cutscene:Controller" is the only key with a "Cutscene:" prefix, so code that picks
            /// keys by their "Event:" prefix won't match it.
            /// </summary>
            public const string CUTSCENE_CONTROLLER                 = "Cutscene:Controller";
            public const string EVENT_RESPAWN                       = "Event:Respawn";
            public const string EVENT_MAPOBJECTIVESCOMPLETE         = "Event:MapObjectivesComplete";
            /// <summary>
            /// Completion comes as two events: "MapObjectivesComplete" and
            /// "AllHostilesDeadOrPacified" are distinct values.
            /// </summary>
            public const string EVENT_ALLHOSTILESDEADORPACIFIED     = "Event:AllHostilesDeadOrPacified";
            public const string EVENT_TALKEDTOVERONIQUE             = "Event:TalkedToVeronique";
        } //end of Goalomat

        public class AreaOfInterests
        {
            /// <summary>
            /// This map's single area name is "AreaOfInterest", without the "AoI_" prefix the other
            /// maps use.
            /// </summary>
            public const string AREAOFINTEREST = "AreaOfInterest"; 
        }
    
        public class PatrolRoutes
        {
          /// <summary>
          /// Two guard routes and two respawn routes. Each is referenced by its constant, so the
          /// mixed order here doesn't matter.
          /// </summary>
          public const string PATROLROUTE_GUARD_1       = "PatrolRoute_Guard_1"; 
          public const string PATROLROUTE_GUARD_2       = "PatrolRoute_Guard_2";
          public const string PATROLROUTE_RESPAWN_2     = "PatrolRoute_Respawn_2"; 
          public const string PATROLROUTE_RESPAWN_1     = "PatrolRoute_Respawn_1";
        }
        
        public class SquadIds
        {
          public static Tag Charlie = new Tag("Charlie", "SquadTags"); 
          public static Tag Bravo = new Tag("Bravo", "SquadTags");
          public static Tag Default = new Tag("Default", "SquadTags"); 
          public static Tag Alpha = new Tag("Alpha", "SquadTags"); 
          public static Tag Delta = new Tag("Delta", "SquadTags"); 
          public static Tag Echo = new Tag("Echo", "SquadTags"); 
          public static Tag Zulu = new Tag("Zulu", "SquadTags");
        }//end of SquadIds
          
    }//end of class
}//end of namespace
