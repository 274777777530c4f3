/*
 * Awards a one-step achievement on a victory while the mission controller's current level is
 * 04-02_CastleIndoor. On receives each VictoryEvent but ignores its data and reads the level name
 * from the mission controller instead.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// Granted on a win on the level named below. (The campaign choice variable it also asked
	/// for is recorded nowhere in this version.)
	/// </summary>
	public class TheGoodGuyAchievement : AnAchievement, IEventListener<VictoryEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.THE_GOOD_GUY; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.THE_GOOD_GUY; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.THE_GOOD_GUY; } }

		public TheGoodGuyAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
		}
		
		public override void Dispose()
		{
		}

		public void On(VictoryEvent eventData)
		{
			// The comparison is exact and case-sensitive, and it runs on every victory there, so
			// each win on that level requests another increment from storage. Mission and its
			// Level must be non-null when the event arrives.
			if (mMissionController.Mission.Level.Name == "04-02_CastleIndoor")
			{
				mAchievementStorage.IncrementAchievement(this);
			}
		}

		public override string ToString()
		{
			return "The good guy";
		}
	}
}
