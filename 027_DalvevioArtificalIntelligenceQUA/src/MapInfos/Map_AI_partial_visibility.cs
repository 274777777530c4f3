/*
 * Gives the partial visibility map's events, area of interest and two squads as string constants,
 * with values equal to those in the lsp map.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_partial_visibility
	{
        public Map_AI_partial_visibility() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			/// <summary>
			/// Each nested class groups one kind of name; their constructors are empty.
			/// </summary>
			public const string AOI1 = @"AoI1";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string DEFAULT = @"Default";
			public const string GUARDSQUAD = @"GuardSquad";
			public SquadIds() { }
		}
	}
}
