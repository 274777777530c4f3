/*
 * Holds the event names and two squad names, MeleeSquad and Default, for the poi map as string
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_poi
	{
        public Map_AI_poi() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class SquadIds
		{
			/// <summary>
			/// Const values are copied into calling code at compile time.
			/// </summary>
			public const string MELEESQUAD = @"MeleeSquad";
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
