/*
 * Holds only the victory and defeat event keys and one squad id.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AI_battle
	{
		public class Goalomat
		{
			public const string EVENT_DEFEAT = "Event:Defeat";
            public const string EVENT_VICTORY = "Event:Victory";
		}

		public class SquadIds
		{
			/// <summary>
			/// Unlike the other maps, the squad id here is a plain string, not a Tag.
			/// </summary>
			public const string DEFAULT = "Default";
		}
	}
}
