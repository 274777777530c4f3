/*
 * Names a minimal castle-gate variant: the three basic events, one area and ten squads.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_04_01_CastleGate_
	{
		public class Goalomat
		{
			public const string EVENT_VICTORY = "Event:Victory";
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string EVENT_MAPISPACIFIED = "Event:MapIsPacified";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN = "AoI_Main";
		}

		/// <summary>
		/// Squad names here are plain const strings, not Tag objects, so a caller gets only the
		/// name, without the "SquadTags" group attached.
		/// </summary>
		public class SquadIds
		{
			public const string ZULU = "Zulu";
			public const string ECHO = "Echo";
			public const string COMMANDER = "Commander";
			public const string FOXTROTT = "Foxtrott";
			public const string ALPHA = "Alpha";
			public const string GOLF = "Golf";
			public const string BRAVO = "Bravo";
			public const string DEFAULT = "Default";
			public const string DELTA = "Delta";
			public const string CHARLIE = "Charlie";
		}
	}
}
