/*
 * Lists the event names and the four squad tags used with the AI battle 4 map, as data without
 * behaviour.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;



namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_battle_4
    {
        
        public Map_AI_battle_4(){}

        public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
        
		public class SquadIds
		{
			/// <summary>
			/// Each tag is built from its squad name and "SquadTags", once for the type and shared
			/// by every caller.
			/// </summary>
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			
			public SquadIds(){}
		}
    }
}
