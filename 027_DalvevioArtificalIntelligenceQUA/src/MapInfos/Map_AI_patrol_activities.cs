/*
 * Holds the patrol activities map's events and area of interest as constants and its two squads as
 * Tag objects.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_patrol_activities
	{
        public Map_AI_patrol_activities() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			public const string AOI2 = @"AoI2";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			/// <summary>
			/// Squads use static Tags built from name and "SquadTags", while the area stays a const
			/// string.
			/// </summary>
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag DummySquad  = new Tag("DummySquad", "SquadTags");
			
			public SquadIds() { }
	    }
	}
}
