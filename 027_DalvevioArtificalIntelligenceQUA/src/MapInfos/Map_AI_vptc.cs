/*
 * Holds the vptc map's event names, two areas of interest and three squad names, all as string
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_vptc
	{
        public Map_AI_vptc() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			/// <summary>
			/// AoI2 is listed before AoI1; order among consts has no effect.
			/// </summary>
			public const string AOI2 = @"AoI2";
			public const string AOI1 = @"AoI1";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string DEFAULT = @"Default";
			public const string GUARDSQUAD = @"GuardSquad";
			public const string DUMMYSQUAD = @"DummySquad";
			public SquadIds() { }
		}
	}
}
