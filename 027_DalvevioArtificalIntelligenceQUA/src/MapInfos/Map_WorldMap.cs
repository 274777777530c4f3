/*
 * Holds the world map's victory and defeat event names and its Default squad name as string
 * constants, with no logic.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
        public class Map_WorldMap
	{
        public Map_WorldMap() { }

		public class Goalomat
		{
			public const string EVENT_VICTORY = @"Event:Victory";
			public const string EVENT_DEFEAT = @"Event:Defeat";

			public Goalomat() { }
		}

		public class SquadIds
		{
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
    }
