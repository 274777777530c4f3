/*
 * Holds the civilian map's victory and defeat event names and its single Default squad name as
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_civilian
	{
        public Map_civilian() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class SquadIds
		{
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
