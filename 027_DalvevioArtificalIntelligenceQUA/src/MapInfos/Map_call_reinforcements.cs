/*
 * Names the events and two squads, Romeo and Default, of the call reinforcements map; squads are
 * static Tags.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_call_reinforcements
	{
        public Map_call_reinforcements() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class SquadIds
		{
			/// <summary>
			/// Each Tag is built once from its name and "SquadTags".
			/// </summary>
			public static Tag Romeo = new Tag("Romeo", "SquadTags");
			public static Tag Default = new Tag("Default", "SquadTags");
			
			public SquadIds() { }
	    }
	}
}
