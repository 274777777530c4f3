/*
 * Declares the homing beacon map's identifiers in four nested classes: Goalomat keys, three area
 * names, five patrol route names and eight squad tags. Alongside victory and defeat it has one
 * activity key and a separate completion event. The area and route names carry "AoI_" and
 * "PatrolRoute_" prefixes without a colon. Every squad tag uses the "SquadTags" category.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;


    public class Map_01_04_HomingBeacon    
    { public class Goalomat
        { 
            public const string EVENT_VICTORY               = "Event:Victory";
            public const string EVENT_DEFEAT                = "Event:Defeat";
            /// <summary>
            /// The only "Activity:" key here. "Event:MapIsCompleted" below is a separate event from
            /// "Event:Victory", so matching one does not match the other.
            /// </summary>
            public const string ACTIVITY_HELICOPTEREXAMINED = "Activity:HelicopterExamined";
            public const string EVENT_MAPISCOMPLETED        = "Event:MapIsCompleted";
        } //end of Goalomat
        
        public class AreaOfInterests
        {
            /// <summary>
            /// The three area names, each with the "AoI_" prefix.
            /// </summary>
            public const string AOI_ROAD                = "AoI_Road";
            public const string AOI_FARM                = "AoI_Farm";
            public const string AOI_FIELD               = "AoI_Field";
        }       
          

        public class PatrolRoutes
        {
          /// <summary>
          /// Route names are out of numeric order, with Road_1 before House_2, but each constant is
          /// looked up by name, so order has no effect.
          /// </summary>
          public const string PATROLROUTE_WATERTOWER    = "PatrolRoute_Watertower";
          public const string PATROLROUTE_ROAD_1        = "PatrolRoute_Road_1";
          public const string PATROLROUTE_HOUSE_2       = "PatrolRoute_House_2";
          public const string PATROLROUTE_ROAD_2        = "PatrolRoute_Road_2";
          public const string PATROLROUTE_HOUSE_1       = "PatrolRoute_House_1";
        }
        
        public class SquadIds
        {
          /// <summary>
          /// Eight tags, more than any other map here. Each is a static field set from its
          /// initializer.
          /// </summary>
          public static Tag Charlie = new Tag("Charlie", "SquadTags"); 
          public static Tag Echo = new Tag("Echo", "SquadTags"); 
          public static Tag Civilian = new Tag("Civilian", "SquadTags"); 
          public static Tag Foxtrott = new Tag("Foxtrott", "SquadTags"); 
          public static Tag Alpha = new Tag("Alpha", "SquadTags"); 
          public static Tag Default = new Tag("Default", "SquadTags"); 
          public static Tag Delta = new Tag("Delta", "SquadTags"); 
          public static Tag Bravo = new Tag("Bravo", "SquadTags");
        }//end of SquadIds
    }//end of class
}//end of namespace
