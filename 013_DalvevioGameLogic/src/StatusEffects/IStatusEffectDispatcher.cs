using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;

namespace Dalvevio.GameLogic.StatusEffects
{
	/// <summary>
	/// A status effect dispatcher.
	/// It is recommended to create instances of this interface through a IStatusEffectDispatcherFactory.
	/// </summary>
	public interface IStatusEffectDispatcher
	{
		/// <summary>
		/// Adds a status effect to a target.
		/// Use this to register damage per tick, disease that reduces all attributes, rank up bonuses or anything you like.
		/// </summary>
		/// <param name="target">A game object.</param>
		/// <param name="statusEffect">The effect to attach.</param>
		/// <returns>Feedback for the attached status effect, if it was attached.</returns>
		IEnumerable<AStatusEffectFeedback> AttachStatusEffect(IComposite target, StatusEffect statusEffect);

		/// <summary>
		/// Adds a status effect to a target with specified override duration.
		/// Use this to register damage per tick, disease that reduces all attributes, rank up bonuses or anything you like.
		/// </summary>
		/// <param name="target">A game object.</param>
		/// <param name="statusEffect">The status effect to attach.</param>
		/// <param name="durationOverride">The overriden duration of the status effect.</param>
		/// <returns>Feedback for the attached status effect, if it was attached.</returns>
		IEnumerable<AStatusEffectFeedback> AttachStatusEffect(IComposite target, StatusEffect statusEffect, int durationOverride);

		/// <summary>
		/// Applies tick effects of the target's status effects.
		///
		/// Factory property DelayExpireEffect
		///
		/// false:		Status effects that are expired after ticking are expired right away.
		/// true:		Expiry is left to the caller, who calls Expire
		///				after running all custom game logic that affects that target.
		/// </summary>
		/// <param name="target">Request for a particular target to be ticked.</param>
		/// <param name="ticks">Number of ticks to simulate.</param>
		IEnumerable<AStatusEffectFeedback> Tick(IComposite target, int ticks = 1);

		/// <summary>
		/// Tries to cancel the target's status effects.
		/// </summary>
		/// <param name="target"></param>
		/// <returns>Feedback for cancelled status effects.</returns>
		IEnumerable<AStatusEffectFeedback> TryCancel(IComposite target);

		/// <summary>
		/// Returns remaining duration of target's StatusEffect with matching Id.
		/// </summary>
		/// <param name="target">A target to evaluate.</param>
		/// <param name="statusEffectId">The id of the StatusEffect.</param>
		/// <returns>Remaining duration of the StatusEffect</returns>
		int RemainingDuration(IComposite target, ulong statusEffectId);

		/// <summary>
		/// Returns value indicating whether target has a certain StatusEffect Id attached.
		/// </summary>
		/// <param name="target">A Composite that is a target for a StatusEffect.</param>
		/// <param name="statusEffectId">Query whether the target has this Id attached.</param>
		/// <returns>Indicator value.</returns>
		bool DoesHaveStatusEffect(IComposite target, ulong statusEffectId);

		/// <summary>
		/// Call this to expire status effects. Status effects that were expired will be removed from the
		/// target's status effect container.
		/// </summary>
		/// <param name="target">Request for a particular target to be expired.</param>
		/// <returns>Feedback for expired status effects.</returns>
		IEnumerable<AStatusEffectFeedback> Expire(IComposite target);

		/// <summary>
		/// Activates all the custom logic that is associated with the target RuntimeStatusEffect instance(s).
		/// </summary>
		/// <param name="target">A Composite target.</param>
		/// <returns>Custom feedback from all RuntimeStatusEffect in Target's IRuntimeStatusEffectContainer.</returns>
		IEnumerable<AStatusEffectFeedback> ApplyCustomEffects(IComposite target);
	}
}
