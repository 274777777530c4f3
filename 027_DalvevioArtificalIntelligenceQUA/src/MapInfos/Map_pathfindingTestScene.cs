/*
 * Names the victory and defeat events and one Default squad tag in the "SquadTags" group for this
 * pathfinding test map.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_pathfindingTestScene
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
