/*
 * Counts player kills of AI-controlled entities made with a grenade, incrementing the platform's
 * ExplosiveKill stat.
 */
using System.Linq;
using Dalvevio.Events;
using Dalvevio.Platform;
using static Dalvevio.Platform.Stats;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Stats
{
	public class ExplosiveKilledStat : AnStat, IEventListener<EntityDiedEvent>
	{
		private readonly IGameData mGameData;

		public ExplosiveKilledStat(IPlatform platform, IGameData gameData) : base(platform)
		{
			mGameData = gameData;
		}

		public void On(EntityDiedEvent eventData)
		{
			// Grenade templates are fetched from game data on every death event; the projection to
			// ids is lazy and is evaluated only if the condition chain reaches Contains.
			var templateTypes = mGameData.EntityDefinitions.GetGrenadeTemplates().Select(template => template.Id);
			// The weapon counts as explosive when its TemplateReferenceComponent points at one of
			// those ids; then, as with the other kill stats, the attacker must be
			// player-controlled and the victim AI-controlled.
			if (eventData.Entity != null && eventData.Entity.TryGetComponent(out LastAttackedByComponent attackedByComponent) &&
			    attackedByComponent.LastAttackersWeapon != null &&
			    attackedByComponent.LastAttackersWeapon.TryGetComponent(out TemplateReferenceComponent weaponTemplateRef) &&
			    attackedByComponent.LastAttacker != null && templateTypes.Contains(weaponTemplateRef.Reference) &&
			    attackedByComponent.LastAttacker.TryGetComponent(out ControlComponent attackedByControlComponent) && !attackedByControlComponent.IsAIControlled && //player killed something
			    eventData.Entity.TryGetComponent(out ControlComponent killedControlComponent) && killedControlComponent.IsAIControlled) //something was killed, make sure it wasn't player being killed
			{
				mPlatform.IncreaseStat(StatName.ExplosiveKill);
			}
		}
	}
}
