/*
 * Holds the overwatch map's event names, its main area of interest and two squads, Alpha and
 * Default, as string constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_overwatch
	{
        public Map_overwatch() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			/// <summary>
			/// Same value as the main area in the audio test map.
			/// </summary>
			public const string AOI_MAIN = @"AoI_Main";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string ALPHA = @"Alpha";
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
