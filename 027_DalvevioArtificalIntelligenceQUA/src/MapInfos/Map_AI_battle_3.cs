/*
 * Names the two events and four squad tags that code for the AI battle 3 map refers to; it holds
 * data only.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_battle_3
    {
        
        public Map_AI_battle_3(){}

        public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
        
		public class SquadIds
		{
			/// <summary>
			/// Squad tags are static, so all users share one Tag object per squad rather than
			/// building their own.
			/// </summary>
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			public static Tag Delta = new Tag("Delta", "SquadTags");
			
			public SquadIds(){}
		}
    }
}
