/*
 * Awards a one-step achievement when an objective's state component switches to the active
 * battle-objective state under one internal name. On receives each ObjectiveStateChangedEvent and
 * passes the achievement to the shared storage when the checks hold.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	/// <summary>
	/// Granted when the objective state named Main_GetDressed enters the active state given
	/// below.
	/// </summary>
	public class TheMercsLostClothesAchievement : AnAchievement, IEventListener<ObjectiveStateChangedEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.THE_MERC_LOST_CELOTHES; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.THE_MERCS_LOST_THEIR_CLOTHES; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.THE_MERCS_LOST_THEIR_CLOTHES; } }

		public TheMercsLostClothesAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
		}
		
		public override void Dispose()
		{
		}

		public void On(ObjectiveStateChangedEvent eventData)
		{
			// Only the state component is null-checked; CurrentState is read without a check, so
			// it must be set whenever the event carries a component. Each change into that active
			// state requests another increment.
			if (eventData.StateComponent != null && eventData.StateComponent.CurrentState.Id == GameLogicIDs.BattleObjectiveStates.Active && eventData.StateComponent.InternalName == "Main_GetDressed")
			{
				mAchievementStorage.IncrementAchievement(this);
			}
		}

		public override string ToString()
		{
			return "The merc's lost clothes";
		}
	}
}
