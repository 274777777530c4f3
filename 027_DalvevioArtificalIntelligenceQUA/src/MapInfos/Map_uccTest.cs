/*
 * Names the ucc test map's two events as constants and its one squad, Default, as a static Tag
 * built with "SquadTags".
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_uccTest
	{
		public Map_uccTest() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class SquadIds
        {
			public static Tag Default = new Tag("Default", "SquadTags");

			public SquadIds() { }
        }
	}
}
