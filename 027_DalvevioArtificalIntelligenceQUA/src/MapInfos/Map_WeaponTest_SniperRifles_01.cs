/*
 * Gives the sniper-rifle test map its outcome and objective keys, one area name and three squad
 * tags, as in the other weapon-test maps.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_SniperRifles_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            public const string ONOBJECTIVECOMPLETE = "OnObjectiveComplete";
        } //end of Goalomat

        public class AreaOfInterests
        {
            public const string AOI_MAIN = "AoI_Main"; 
        }
    
        public class SquadIds
        {
          /// <summary>
          /// Default is declared before Alpha here. The initializers don't depend on each other, so
          /// the order changes nothing.
          /// </summary>
          public static Tag Default = new Tag("Default", "SquadTags");
          public static Tag Alpha = new Tag("Alpha", "SquadTags");
          public static Tag Zulu = new Tag("Zulu", "SquadTags");
        }//end of SquadIds
          
    }//end of class
}//end of namespace
