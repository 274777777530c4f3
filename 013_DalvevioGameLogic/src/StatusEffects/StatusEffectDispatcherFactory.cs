/*
 * Creates status effect dispatchers that each hold this factory, so they share its
 * DelayExpireEffect flag, which is fixed at construction.
 */
namespace Dalvevio.GameLogic.StatusEffects
{
	public class StatusEffectDispatcherFactory : IStatusEffectDispatcherFactory
	{
		public bool DelayExpireEffect { get; private set; }

		public StatusEffectDispatcherFactory(bool delayExpireEffect)
		{
			DelayExpireEffect = delayExpireEffect;
		}

		public IStatusEffectDispatcher Create()
		{
			var statusEffectDispatcher = new StatusEffectDispatcher(this);
			return statusEffectDispatcher;
		}
	}
}
