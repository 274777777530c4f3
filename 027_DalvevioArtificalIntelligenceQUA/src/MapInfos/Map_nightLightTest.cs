/*
 * Names the victory and defeat events, one area AoI_All, and two squad tags, Default and Alpha,
 * each created once in the "SquadTags" group.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_nightLightTest
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class AreaOfInterests
		{
			public const string AOI_ALL = "AoI_All";
		}

		public class SquadIds
		{
			public static Tag Default = new Tag("Default", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");
		}
	}
}
