namespace Dalvevio.GameLogic.StatusEffects
{
	/// <summary>
	/// Creates IStatusEffectDispatcher instances.
	///
	/// Implementing this interface allows you to customize delayExpireEffect parameter of the statusEffectDispatcher.
	/// </summary>
	public interface IStatusEffectDispatcherFactory
	{
		/// <summary>
		/// Each dispatcher reads DelayExpireEffect from this factory whenever it ticks.
		/// </summary>
		IStatusEffectDispatcher Create();
		bool DelayExpireEffect { get; }
	}
}
