/*
 * Holds the shotgun test map's identifiers: three Goalomat keys, a single "AoI_Main" area and
 * three squad tags built from a name and "SquadTags".
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_WeaponTest_Shotguns_01
    { public class Goalomat
        { 
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            /// <summary>
            /// The objective key has no colon prefix. It compares equal to the same key in the
            /// other weapon-test maps.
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
