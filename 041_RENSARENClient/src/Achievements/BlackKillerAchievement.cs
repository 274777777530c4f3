/*
 * Counts kills toward a target of 50. A kill counts when the killer is not AI controlled and the
 * victim is AI controlled with one of four specific templates. On checks each EntityDiedEvent and
 * asks the shared storage for one increment per qualifying death.
 */
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class BlackKillerAchievement : AnAchievement, IEventListener<EntityDiedEvent>
	{
		public override int MaxCount { get { return 50; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.BLACK_KILLER; } }
		public override string SteamStatName { get { return "BlackMercsKilled"; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.BLACK_KILLER; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.BLACK_KILLER; } }

		public BlackKillerAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
		}
		
		public override void Dispose()
		{
		}

		public void On(EntityDiedEvent eventData)
		{
			LastAttackedByComponent lastAttackedByComponent;
			ControlComponent attackerControlComponent, victimControlComponent;
			TemplateReferenceComponent templateRef;
			// The killer is taken from the victim's LastAttackedByComponent, not from the event,
			// so a death counts only if that component exists and names a last attacker. The
			// checks short-circuit, so a missing component or a failed control check simply skips
			// the event.
			if (eventData.Entity != null && eventData.Entity.TryGetComponent(out lastAttackedByComponent) && lastAttackedByComponent.LastAttacker != null && lastAttackedByComponent.LastAttacker.TryGetComponent(out attackerControlComponent) && attackerControlComponent.IsAIControlled == false && eventData.Entity.TryGetComponent(out victimControlComponent) && victimControlComponent.IsAIControlled == true && eventData.Entity.TryGetComponent(out templateRef))
			{
				int templateId = templateRef.Reference;
				// Only these four template ids count; any other AI-controlled victim is ignored.
				if (templateId == GameLogicIDs.TemplateIdentifiers.DefaultBlackMerc || templateId == GameLogicIDs.TemplateIdentifiers.RangerBlackMerc || templateId == GameLogicIDs.TemplateIdentifiers.LeaderBlackMerc || templateId == GameLogicIDs.TemplateIdentifiers.CommanderBlackMerc)
				{
					mAchievementStorage.IncrementAchievement(this);
				}
			}
		}

		public override string ToString()
		{
			return "Black killer";
		}
	}
}
