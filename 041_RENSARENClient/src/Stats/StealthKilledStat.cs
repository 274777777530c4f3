/*
 * Counts stealth kills of AI-controlled entities by a player, incrementing the platform's
 * StealthKill stat; whether a kill was stealthy comes from the IsStealthKill flag on the dead
 * entity's LastAttackedByComponent.
 */
using Dalvevio.Events;
using Dalvevio.Platform;
using static Dalvevio.Platform.Stats;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Stats
{
	public class StealthKilledStat : AnStat, IEventListener<EntityDiedEvent>
	{
		private readonly IGameData mGameData;

		public StealthKilledStat(IPlatform platform, IGameData gameData) : base(platform)
		{
			mGameData = gameData;
		}

		public void On(EntityDiedEvent eventData)
		{
			// LastAttacker is null-checked here, like the other stats.
			if (eventData.Entity != null && eventData.Entity.TryGetComponent(out LastAttackedByComponent attackedByComponent) && attackedByComponent.IsStealthKill &&
			    attackedByComponent.LastAttacker != null &&
			    attackedByComponent.LastAttacker.TryGetComponent(out ControlComponent attackedByControlComponent) && !attackedByControlComponent.IsAIControlled && //player killed something
			    eventData.Entity.TryGetComponent(out ControlComponent killedControlComponent) && killedControlComponent.IsAIControlled)
			{
				// Reached only when the kill is flagged stealth, the attacker is not AI-controlled
				// and the victim is AI-controlled; a death with no LastAttackedByComponent never
				// counts.
				mPlatform.IncreaseStat(StatName.StealthKill);
			}
		}
	}
}
