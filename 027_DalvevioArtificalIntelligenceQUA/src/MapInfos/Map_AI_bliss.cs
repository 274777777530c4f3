/*
 * Names the events and two squad tags, Dummies and Default, for the bliss map, with no logic.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AI_bliss
	{
	    public Map_AI_bliss(){}
	    
		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
		
		
		public class SquadIds
		{
			/// <summary>
			/// Static Tag objects, each built once with "SquadTags" as second argument.
			/// </summary>
			public static Tag Dummies = new Tag("Dummies", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			
			public SquadIds(){}
		}
	}
}
