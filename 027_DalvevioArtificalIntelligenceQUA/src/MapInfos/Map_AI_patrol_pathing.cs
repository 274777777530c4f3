/*
 * Declares the patrol pathing map's names: two event constants, one area of interest and two squad
 * Tags, the same values the patrol activities map uses.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_patrol_pathing
	{
        public Map_AI_patrol_pathing() { }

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
			/// The Tags are static, so one shared object exists per squad.
			/// </summary>
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag DummySquad  = new Tag("DummySquad", "SquadTags");

			public SquadIds() { }
	    }
	}
}
