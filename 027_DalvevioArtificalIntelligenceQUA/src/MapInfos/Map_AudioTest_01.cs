/*
 * Names the audio test map's events, its main area of interest and its two squads as string
 * constants.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_AudioTest_01
	{
        public Map_AudioTest_01() { }

		public class Goalomat
		{
			public const string EVENT_VICTORY = @"Event:Victory";
			public const string EVENT_DEFEAT = @"Event:Defeat";
			/// <summary>
			/// Besides victory and defeat this map defines an OnObjectiveComplete event name, which
			/// has no "Event:" prefix.
			/// </summary>
			public const string ONOBJECTIVECOMPLETE = @"OnObjectiveComplete";

			public Goalomat() { }
		}

		public class AreaOfInterests
        {
			public const string AOI_MAIN = @"AoI_Main";

			public AreaOfInterests() { }
        }

		public class SquadIds
		{
			public const string CIVILIAN = @"Civilian";
			public const string DEFAULT = @"Default";
			public SquadIds() { }
		}
	}
}
