/*
 * Counts enemies defeated by a player: on each entity death that qualifies, it increments the
 * platform's EnemiesDefeated stat.
 */
using Dalvevio.Events;
using Dalvevio.Platform;
using static Dalvevio.Platform.Stats;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Stats
{
	public class EnemyKilledStat : AnStat, IEventListener<EntityDiedEvent>
	{
		public EnemyKilledStat(IPlatform platform) : base(platform)
		{

		}

		public void On(EntityDiedEvent eventData)
		{
			// All checks must hold: the dead entity has a last attacker, that attacker is not
			// AI-controlled, and the dead entity is AI-controlled; a missing component on either
			// side means no increment.
			if (eventData.Entity != null && eventData.Entity.TryGetComponent(out LastAttackedByComponent attackedByComponent) && attackedByComponent.LastAttacker != null &&
			    attackedByComponent.LastAttacker.TryGetComponent(out ControlComponent attackedByControlComponent) && !attackedByControlComponent.IsAIControlled && //player killed something
			    eventData.Entity.TryGetComponent(out ControlComponent killedControlComponent) && killedControlComponent.IsAIControlled)
			{
				mPlatform.IncreaseStat(StatName.EnemiesDefeated);
			}
		}
	}
}
