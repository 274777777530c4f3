/*
 * Gives the LMG test map the same three Goalomat keys, single "AoI_Main" area and three squad tags
 * as the other weapon-test maps.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_LMGs_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            /// <summary>
            /// "OnObjectiveComplete" has no colon prefix. Being const, it is copied into callers,
            /// so changing it requires rebuilding them.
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
