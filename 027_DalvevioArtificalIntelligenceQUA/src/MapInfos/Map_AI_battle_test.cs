/*
 * Holds two event names and one squad name, Alpha, as compile-time constants for the test battle
 * map.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AI_battle_test
	{
	    public Map_AI_battle_test(){}
	    
		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			
			public Goalomat(){}
		}
		
		
		public class SquadIds
		{
			/// <summary>
			/// A const is copied into calling code at compile time.
			/// </summary>
			public const string ALPHA = @"Alpha";
			
			public SquadIds(){}
		}
	}
}
