/*
 * Defines, as string constants, the two events, one area of interest and two squads of the
 * find-enemy map.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_findEnemy
	{
        public Map_AI_findEnemy() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			/// <summary>
			/// The value keeps its space and parentheses, so code matching it by name must use it
			/// exactly.
			/// </summary>
			public const string AREAOFINTEREST__1_ = @"AreaOfInterest (1)";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string DUMMIES = @"Dummies";
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
