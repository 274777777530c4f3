/*
 * Counts deaths toward a target of 10 in which the last attacker belongs to an AI-controlled team
 * and the victim belongs to that same team. On handles each EntityDiedEvent and asks the shared
 * storage for one increment per qualifying death.
 */
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class DontHitYourselfAchievement : AnAchievement, IEventListener<EntityDiedEvent>
	{
		public override int MaxCount { get { return 10; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.DONT_HIT_YOURSELF; } }
		public override string SteamStatName { get { return "AISameTeamKill"; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.DONT_HURT_YOURSELF; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.DONT_HURT_YOURSELF; } }

		public DontHitYourselfAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
		}
		
		public override void Dispose()
		{
		}

		public void On(EntityDiedEvent eventData)
		{
			LastAttackedByComponent lastAttackedByComponent;
			TeamComponent attackerTeamComponent, victimTeamComponent;
			// Team membership is read from TeamComponent rather than ControlComponent, and the two
			// Team objects are compared with ==. Example: an AI unit whose last attacker is on its
			// own AI team counts. If the attacker's team is not AI controlled, the death is
			// skipped even when both teams match.
			if (eventData.Entity != null && eventData.Entity.TryGetComponent(out lastAttackedByComponent) && lastAttackedByComponent.LastAttacker != null && lastAttackedByComponent.LastAttacker.TryGetComponent(out attackerTeamComponent) && attackerTeamComponent.Team.IsAIControlled == true && eventData.Entity.TryGetComponent(out victimTeamComponent) && victimTeamComponent.Team == attackerTeamComponent.Team)
			{
				mAchievementStorage.IncrementAchievement(this);
			}
		}

		public override string ToString()
		{
			return "Don't hit yourself";
		}
	}
}
