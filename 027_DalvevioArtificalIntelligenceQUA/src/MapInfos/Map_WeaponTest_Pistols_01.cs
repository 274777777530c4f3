/*
 * Holds the pistol test map's identifiers: two outcome events, an objective key, a single area
 * name and three squad tags.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_Pistols_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            /// <summary>
            /// Unlike the "Event:" keys above, the objective key carries no prefix. Match it by its
            /// exact value.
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
