/*
 * Names the victory and defeat events and two squads, Romeo and Default, as plain strings.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_death_perception
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class SquadIds
		{
			public const string ROMEO = "Romeo";
			public const string DEFAULT = "Default";
		}
	}
}
