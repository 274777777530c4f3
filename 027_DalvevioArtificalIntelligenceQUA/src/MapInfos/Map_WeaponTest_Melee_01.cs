/*
 * Provides the melee test map's keys: outcome events, one objective key, the "AoI_Main" area and
 * three squad tags that share one category.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_Melee_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            /// <summary>
            /// "OnObjectiveComplete" is unprefixed. It is the same string as the other weapon-test
            /// maps use, so one comparison covers all of them.
            /// </summary>
            public const string ONOBJECTIVECOMPLETE = "OnObjectiveComplete";
        } //end of Goalomat

        public class AreaOfInterests
        {
            public const string AOI_MAIN = "AoI_Main"; 
        }
    
        public class SquadIds
        {
          public static Tag Alpha = new Tag("Alpha", "SquadTags");
          public static Tag Default = new Tag("Default", "SquadTags");
          public static Tag Zulu = new Tag("Zulu", "SquadTags");
        }//end of SquadIds
          
    }//end of class
}//end of namespace
