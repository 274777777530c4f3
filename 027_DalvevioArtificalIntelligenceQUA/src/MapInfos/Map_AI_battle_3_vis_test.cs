/*
 * Holds two event names and one squad name as string constants for the vis test battle map.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AI_battle_3_vis_test
	{
	    public Map_AI_battle_3_vis_test(){}
	    
		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
		
		
		public class SquadIds
		{
			/// <summary>
			/// Unlike the Tag-based maps, the squad here is a plain const string.
			/// </summary>
			public const string ALPHA = @"Alpha";
			
			public SquadIds(){}
		}
	}
}
