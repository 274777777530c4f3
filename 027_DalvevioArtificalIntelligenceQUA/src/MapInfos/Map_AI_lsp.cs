/*
 * Holds the event names, one area of interest and two squad names of the lsp map as string
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_lsp
	{
        public Map_AI_lsp() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			/// <summary>
			/// Areas are plain strings, unlike the Tag-typed squad ids some maps use.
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
