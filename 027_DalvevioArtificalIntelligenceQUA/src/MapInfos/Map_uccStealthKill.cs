/*
 * Names the events of the ucc stealth kill map as constants and its two squads, Commander and
 * Alpha, as static Tags.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_uccStealthKill
	{
        public Map_uccStealthKill() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}

		public class SquadIds
		{
			/// <summary>
			/// Tags take the squad name and "SquadTags".
			/// </summary>
			public static Tag Commander = new Tag("Commander", "SquadTags");
			public static Tag Alpha = new Tag("Alpha", "SquadTags");

			public SquadIds() { }
	    }
	}
}
