/*
 * Gathers the names the AI battle 2 map uses as plain data: two event strings and five squad tags,
 * with no logic.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_battle_2
    {
        
        public Map_AI_battle_2(){}

        public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
        
		public class SquadIds
		{
            /// <summary>
            /// Each squad tag pairs its name with "SquadTags"; the static fields are built once for
            /// the type, not per instance.
            /// </summary>
            public static Tag Dummies1 = new Tag("Dummies1", "SquadTags");
            public static Tag Dummies2 = new Tag("Dummies2", "SquadTags");
			public static Tag Charlie = new Tag("Charlie", "SquadTags");
			public static Tag Bravo = new Tag("Bravo", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
			
			public SquadIds(){}
		}
    }
}
