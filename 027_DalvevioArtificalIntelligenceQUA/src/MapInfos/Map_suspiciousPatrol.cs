/*
 * Holds the suspicious patrol map's event names, an area of interest named AoI and the Default
 * squad as string constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_suspiciousPatrol
	{
        public Map_suspiciousPatrol() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			public const string AOI = @"AoI";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
