/*
 * Keeps timed status effects per game object in a container component and attaches, ticks,
 * cancels, expires and runs custom logic for them. Attaching creates the container on first use,
 * runs the attach effect only for an id not yet present, and replaces an existing entry only when
 * the new duration is at least the remaining one. Cancel and expire collect the matching entries,
 * yield their feedback, then remove them and reverse their attach effects. Each public method that
 * returns feedback materialises it with ToList, so the side effects of the lazy helpers happen
 * during the call. The factory's DelayExpireEffect flag decides whether Tick expires effects
 * itself or leaves that to a later Expire call.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Effects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.GameLogic.StatusEffects
{
	internal class StatusEffectDispatcher : IStatusEffectDispatcher
	{
		/// <summary>
		/// Handed to every container this dispatcher creates, and read in Tick to decide whether
		/// expiry runs automatically.
		/// </summary>
		private readonly IStatusEffectDispatcherFactory mFactory;

		internal StatusEffectDispatcher(IStatusEffectDispatcherFactory factory)
		{
			mFactory = factory;
		}

		/// <summary>
		/// Asks the target for its single container component, supplying a constructor bound to
		/// mFactory for a target that has none, so attaching works on a fresh target.
		/// </summary>
		private RuntimeStatusEffectContainer SetupTargetRuntimeContainer(IComposite target)
		{
			return target.SingleOrAddComponent<RuntimeStatusEffectContainer>(() => new RuntimeStatusEffectContainer(mFactory));
		}

		/// <summary>
		/// Removes every listed effect from the container first, then reverses each one's attach
		/// effect on the target; callers build this list while enumerating and call this
		/// afterwards, so the container is not modified mid-loop.
		/// </summary>
		private void RemoveStatusEffects(IList<RuntimeStatusEffect> cancelledEffects, RuntimeStatusEffectContainer container, IComposite target)
		{
			cancelledEffects.Apply(container.Remove);
			cancelledEffects.Apply(e => e.StatusEffect.AttachEffect.ReverseFor(target));
		}

		public IEnumerable<AStatusEffectFeedback> AttachStatusEffect(IComposite target, StatusEffect statusEffect)
		{
			// Uses the status effect's own Duration as the override.
			return AttachStatusEffect(target, statusEffect, statusEffect.Duration);
		}

		/// <summary>
		/// The attach effect runs only when no entry with this id exists yet, so re-attaching can
		/// refresh the duration without applying the attach effect twice; ToList drives the
		/// iterator to completion, which is what actually stores the runtime effect.
		/// </summary>
		public IEnumerable<AStatusEffectFeedback> AttachStatusEffect(IComposite target, StatusEffect statusEffect, int durationOverride)
		{
			var runtimeStatusEffect = new RuntimeStatusEffect(statusEffect, durationOverride);
			var container = SetupTargetRuntimeContainer(target);

			IEnumerable<AnOperationFeedback> attachEffectFeedback = AnOperationFeedback.Empty;
			if (DoNeedToApplyAttachEffect(container, statusEffect.Id)) { attachEffectFeedback = runtimeStatusEffect.StatusEffect.AttachEffect.ApplyTo(target); }

			return AddStatusEffectIfNecessary(statusEffect, container, runtimeStatusEffect, attachEffectFeedback).ToList();
		}

		/// <summary>
		/// Yields at most one feedback, whose already-present flag is read before AddOrReplace, so
		/// it is true when an existing entry is refreshed; AddOrReplace runs only once the
		/// enumerator moves past the yield. When the attach effect ran, the id was absent, so this
		/// always yields and that feedback is never dropped.
		/// </summary>
		private static IEnumerable<AStatusEffectFeedback> AddStatusEffectIfNecessary(StatusEffect statusEffect, RuntimeStatusEffectContainer container, RuntimeStatusEffect runtimeStatusEffect, IEnumerable<AnOperationFeedback> attachEffectFeedback)
		{
			if (DoesStatusEffectDurationNeedUpdate(container, runtimeStatusEffect, statusEffect.Id))
			{
				yield return new StatusEffectAttachedFeedback(
					runtimeStatusEffect.Id, runtimeStatusEffect.RemainingDuration, attachEffectFeedback, container.DoesContain(runtimeStatusEffect.Id));

				container.AddOrReplace(runtimeStatusEffect);
			}
		}

		/// <summary>
		/// An absent entry always needs adding; otherwise the new one wins only if its duration is
		/// at least the remaining one: remaining 3 and new 5 replaces, remaining 5 and new 3 keeps
		/// the old entry and yields nothing, equal values replace.
		/// </summary>
		private static bool DoesStatusEffectDurationNeedUpdate(RuntimeStatusEffectContainer container, RuntimeStatusEffect runtimeStatusEffect, ulong statusEffectId)
		{
			var runtimeEffectFound = container.DoesContain(statusEffectId) ? container[statusEffectId] : null;
			if (runtimeEffectFound == null)
				return true;

			return runtimeEffectFound.RemainingDuration <= runtimeStatusEffect.RemainingDuration;
		}

		private static bool DoNeedToApplyAttachEffect(RuntimeStatusEffectContainer container, ulong statusEffectId)
		{
			return (!container.DoesContain(statusEffectId));
		}

		/// <summary>
		/// Ticks every effect once per requested tick, in container order, gathering all feedback:
		/// with ticks of 3 and two effects that is six Tick calls. Expiry is checked once, after
		/// all ticks; when DelayExpireEffect is true, expired effects stay until the caller calls
		/// Expire.
		/// </summary>
		public IEnumerable<AStatusEffectFeedback> Tick(IComposite target, int ticks = 1)
		{
			// A count of zero or below is rejected before any effect is touched.
			if (ticks < 1) throw new ArgumentException(string.Format("ticks parameter must be >= 1 but was {0}", ticks));

			// A target that never had an effect attached has no container, so there is nothing to
			// tick.
			if (target.GetComponents<RuntimeStatusEffectContainer>().IsEmpty()) return AStatusEffectFeedback.Empty;

			var container = target.SingleComponent<RuntimeStatusEffectContainer>();
			var feedback = new List<AStatusEffectFeedback>();

			for (var i = 0; i < ticks; ++i)
				foreach (var effect in container)
					feedback.AddMany(effect.Tick(target));

			if (!mFactory.DelayExpireEffect) feedback.AddMany(Expire(target));

			return feedback.ToList();
		}

		public IEnumerable<AStatusEffectFeedback> TryCancel(IComposite target)
		{
			// ToList makes cancellation and removal happen now, since the lazy helper removes
			// effects only after it has been fully enumerated.
			return LazyTryCancel(target).ToList();
		}

		/// <summary>
		/// Effects whose TryCancel succeeds are collected and their feedback yielded, then after
		/// the loop they are removed and their attach effects reversed.
		/// </summary>
		private IEnumerable<AStatusEffectFeedback> LazyTryCancel(IComposite target)
		{
			var container = target.SingleComponent<RuntimeStatusEffectContainer>();
			var cancelledEffects = new List<RuntimeStatusEffect>();

			foreach (var effect in container)
			{
				StatusEffectCancelledFeedback outResult;
				if (!effect.TryCancel(target, out outResult)) continue;

				cancelledEffects.Add(effect);
				yield return outResult;
			}

			RemoveStatusEffects(cancelledEffects, container, target);
		}

		/// <summary>
		/// Throws InvalidOperationException both when the target has no container and when its
		/// container lacks the id.
		/// </summary>
		public int RemainingDuration(IComposite target, ulong statusEffectId)
		{
			if (target.GetComponents<RuntimeStatusEffectContainer>().IsEmpty()) throw new InvalidOperationException("Target doesn't have a RuntimeStatusEffectContainer. There was never a StatusEffect attached to it.");

			var container = target.SingleComponent<RuntimeStatusEffectContainer>();
			if (container.DoesContain(statusEffectId)) return container[statusEffectId].RemainingDuration;

			throw new InvalidOperationException(string.Format("Target doesn't have StatusEffect ID {0}", statusEffectId));
		}

		/// <summary>
		/// Returns false instead of throwing when the target has no container.
		/// </summary>
		public bool DoesHaveStatusEffect(IComposite target, ulong statusEffectId)
		{
			if (target.GetComponents<RuntimeStatusEffectContainer>().IsEmpty()) return false;

			var container = target.SingleComponent<RuntimeStatusEffectContainer>();
			return container.DoesContain(statusEffectId);
		}

		public IEnumerable<AStatusEffectFeedback> Expire(IComposite target)
		{
			// ToList ensures expired effects are removed and reversed during this call, since the
			// lazy helper does that only after full enumeration.
			return LazyExpire(target).ToList();
		}

		/// <summary>
		/// Effects whose TryExpire succeeds are collected and their feedback yielded, then removed
		/// and their attach effects reversed once the loop ends.
		/// </summary>
		private IEnumerable<AStatusEffectFeedback> LazyExpire(IComposite target)
		{
			var container = target.SingleComponent<RuntimeStatusEffectContainer>();
			var expiredEffects = new List<RuntimeStatusEffect>();

			foreach (var effect in container)
			{
				StatusEffectExpiredFeedback outResult;
				if (!effect.TryExpire(target, out outResult)) continue;

				expiredEffects.Add(effect);
				yield return outResult;
			}

			RemoveStatusEffects(expiredEffects, container, target);
		}

		/// <summary>
		/// Produces one feedback per runtime effect, and ToList makes every custom effect run
		/// during this call; the container is looked up here by its interface type.
		/// </summary>
		public IEnumerable<AStatusEffectFeedback> ApplyCustomEffects(IComposite target)
		{
			var effects = target.SingleComponent<IRuntimeStatusEffectContainer>();
			return effects.Select(rse => ApplyCustomEffect(target, rse)).ToList();
		}

		/// <summary>
		/// The remaining duration placed in the feedback is read after the custom effect has run.
		/// </summary>
		private AStatusEffectFeedback ApplyCustomEffect(IComposite target, RuntimeStatusEffect runtimeStatusEffect)
		{
			var customEffectFeedback = runtimeStatusEffect.ApplyCustomEffect(target);
			return new StatusEffectCustomEffectFeedback(runtimeStatusEffect.Id, runtimeStatusEffect.RemainingDuration, customEffectFeedback);
		}
	}
}
