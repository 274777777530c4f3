/*
 * Holds event names and five squad names as string constants for the dummy map.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    public class Map_AI_dummy
	{
        public Map_AI_dummy() { }

		public class Goalomat
		{
			public const string EVENT_DEFEAT = @"Event:Defeat";
			public const string EVENT_VICTORY = @"Event:Victory";

			public Goalomat() { }
		}


		public class SquadIds
		{
		    /// <summary>
		    /// Squad names here are const strings, so changing a value means rebuilding code that
		    /// reads it.
		    /// </summary>
		    public const string INEEDAHEALER = @"INeedAHealer";

			public const string DUMMIES = @"Dummies";
			public const string THIEVERYCORPORATION = @"ThieveryCorporation";
			public const string DEFAULT = @"Default";
			public const string RAAAAAAAAAAAAAAAAGE = @"RAAAAAAAAAAAAAAAAGE";
			public SquadIds() { }
		}
	}
}
