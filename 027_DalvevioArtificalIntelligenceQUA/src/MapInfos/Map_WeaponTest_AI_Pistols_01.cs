/*
 * Names the events, one area and three squads as plain strings; unlike the other events,
 * OnObjectiveComplete carries no "Event:" prefix in its value.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
	public class Map_WeaponTest_AI_Pistols_01
	{
		public class Goalomat
		{
			public const string EVENT_VICTORY = "Event:Victory";
			public const string EVENT_DEFEAT = "Event:Defeat";
			public const string ONOBJECTIVECOMPLETE = "OnObjectiveComplete";
		}

		public class AreaOfInterests
		{
			public const string AOI_MAIN = "AoI_Main";
		}

		public class SquadIds
		{
			public const string ALPHA = "Alpha";
			public const string DEFAULT = "Default";
			public const string ZULU = "Zulu";
		}
	}
}
