/*
 * Awards a one-step achievement when a mission becomes ready on the client on any of five named
 * levels. On receives each ClientMissionReadyEvent and compares the mission's level name against
 * the list built in the constructor.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class ConvoyAchievement : AnAchievement, IEventListener<ClientMissionReadyEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.CONVOY; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.CONVOY; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.CONVOY; } }

		private readonly List<string> mConvoyMaps;

		public ConvoyAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			// List.Contains matches these names exactly and case-sensitively, so a level whose
			// name differs in any character does not count.
			mConvoyMaps = new List<string>
			{
				"06-01_Convoy_LtR_01",
				"06-02_Convoy_LtR_01",
				"06-01_Convoy_RtL_01",
				"06-02_Convoy_RtL_01",
				"06-03_Convoy_Crossroads_01",
			};
		}
		
		public override void Dispose()
		{
		}

		public void On(ClientMissionReadyEvent eventData)
		{
			// This runs for every ready event on such a level, so playing a convoy level again
			// requests another increment from storage.
			if (mConvoyMaps.Contains(eventData.MissionInstance.Level.Name) == true)
			{
				mAchievementStorage.IncrementAchievement(this);
			}
		}

		public override string ToString()
		{
			return "Convoy";
		}
	}
}
