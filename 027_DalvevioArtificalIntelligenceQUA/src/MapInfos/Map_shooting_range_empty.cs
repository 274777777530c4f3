/*
 * Names the victory and defeat events, one area whose value is just "AreaOfInterest" without the
 * usual AoI_ prefix, and one Default squad as a plain string.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_shooting_range_empty
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class AreaOfInterests
		{
			public const string AREAOFINTEREST = "AreaOfInterest";
		}

		public class SquadIds
		{
			public const string DEFAULT = "Default";
		}
	}
}
