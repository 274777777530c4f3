/*
 * Counts kills toward a target of 100. A kill counts when the killer is not AI controlled and the
 * victim is AI controlled with one of four guard templates. On finds the killer through the
 * victim's last-attacker component and asks the shared storage for one increment per qualifying
 * death.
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
	public class GuardKillerAchievement : AnAchievement, IEventListener<EntityDiedEvent>
	{
		public override int MaxCount { get { return 100; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.GUARD_KILLER; } }
		public override string SteamStatName { get { return "GuardsKilled"; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.GUARD_KILLER; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.GUARD_KILLER; } }

		public GuardKillerAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
		}
		
		public override void Dispose()
		{
		}

		public void On(EntityDiedEvent eventData)
		{
			// A null entity exits before any component lookup.
			if (eventData.Entity != null)
			{
				LastAttackedByComponent lastAttackedByComponent;
				ControlComponent attackerControlComponent, victimControlComponent;
				TemplateReferenceComponent templateRef;
				// The chain short-circuits. A missing component, a null last attacker, an
				// AI-controlled attacker or a victim that is not AI controlled each ends the check
				// without effect.
				if (eventData.Entity.TryGetComponent(out lastAttackedByComponent) && lastAttackedByComponent.LastAttacker != null && lastAttackedByComponent.LastAttacker.TryGetComponent(out attackerControlComponent) && attackerControlComponent.IsAIControlled == false && eventData.Entity.TryGetComponent(out victimControlComponent) && victimControlComponent.IsAIControlled == true && eventData.Entity.TryGetComponent(out templateRef))
				{
					int templateId = templateRef.Reference;
					// Only these four template ids count; a victim with any other template is
					// ignored, even when it is AI controlled.
					if (templateId == GameLogicIDs.TemplateIdentifiers.DefaultGuard || templateId == GameLogicIDs.TemplateIdentifiers.RangerGuard || templateId == GameLogicIDs.TemplateIdentifiers.LeaderGuard || templateId == GameLogicIDs.TemplateIdentifiers.CommanderGuard)
					{
						mAchievementStorage.IncrementAchievement(this);
					}
				}
			}
		}

		public override string ToString()
		{
			return "Guard killer";
		}
	}
}
