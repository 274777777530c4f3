/*
 * Declares a weapon-test map's identifiers: victory, defeat and objective-complete keys, one area
 * name, and three squad tags in the "SquadTags" category.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_AssaultRifles_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            /// <summary>
            /// The objective key has no "Event:" or "Activity:" prefix, unlike the two keys above.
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
