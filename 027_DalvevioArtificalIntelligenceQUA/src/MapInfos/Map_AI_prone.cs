/*
 * Names the victory and defeat events and two squads, MeleeSquad and Default, as plain strings for
 * this AI test map.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AI_prone
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_VICTORY = "Event:Victory";
		}

		public class SquadIds
		{
			public const string MELEESQUAD = "MeleeSquad";
			public const string DEFAULT = "Default";
		}
	}
}
