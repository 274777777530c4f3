/*
 * Holds the fidel map's event names, one area of interest and the Default squad as string
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_fidel
	{
        public Map_fidel() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";
			/// <summary>
			/// A third event, FidelControl, sits beside victory and defeat with the same "Event:"
			/// prefix.
			/// </summary>
			public const string EVENT_FIDELCONTROL = @"Event:FidelControl";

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
