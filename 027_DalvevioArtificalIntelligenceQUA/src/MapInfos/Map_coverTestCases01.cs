/*
 * Names the victory and defeat events and a single Default squad tag, grouped under "SquadTags",
 * for this cover test map.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_coverTestCases01
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class SquadIds
		{
			public static Tag Default = new Tag("Default", "SquadTags");
		}
	}
}
