/*
 * Names the victory and defeat events, a single area AoI_Main, and one Default squad built as a
 * Tag in the "SquadTags" group.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_SideSteppingAI
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN = "AoI_Main";
		}

		public class SquadIds
		{
			public static Tag Default = new Tag("Default", "SquadTags");
		}
	}
}
