/*
 * Tracks one status effect applied to a target, with a count of remaining ticks. Tick applies the
 * tick effect and lowers the count while it is positive. Once the count is at or below zero,
 * TryExpire applies the expire effect, and TryCancel applies any cancel effects whose conditions
 * the target meets. Each step reports what happened through feedback objects. The id is the
 * underlying effect's id, so a dictionary container holds at most one runtime instance per effect.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.StatusEffects
{
    public class RuntimeStatusEffect : IIdentifiable
    {
        public RuntimeStatusEffect(Effects.StatusEffect statusEffect)
        {
            StatusEffect = statusEffect;
            RemainingDuration = StatusEffect.Duration;
        }

        public RuntimeStatusEffect(Effects.StatusEffect statusEffect, int durationOverride)
        {
            StatusEffect = statusEffect;
            // The override replaces the effect's configured duration; a value of zero or less
            // makes Tick a no-op and lets TryExpire succeed immediately.
            RemainingDuration = durationOverride;
        }

        public Effects.StatusEffect StatusEffect { get; private set; }

        public int RemainingDuration { get; private set; }

        public ulong Id { get {  return StatusEffect.Id; } }

        public IEnumerable<AStatusEffectFeedback> Tick(IComposite target)
        {
            // ToList forces the iterator, so the effect applies and the count drops during this
            // call; without it, nothing would happen until the caller enumerated, and enumerating
            // twice would tick twice.
            return LazyEvaluatedTick(target).ToList();
        }

        private IEnumerable<AStatusEffectFeedback> LazyEvaluatedTick(IComposite target)
        {
            // Example: with 2 remaining, a tick applies the effect and reports 1, the next reports
            // 0, and later ticks return an empty list.
            if ( RemainingDuration > 0 ) {
                var tickEffectFeedback = StatusEffect.TickEffect.ApplyTo(target);
                RemainingDuration--;
                yield return new StatusEffectTickedFeedback(Id, RemainingDuration, tickEffectFeedback);
            }
        }

        public bool TryExpire(IComposite target, out StatusEffectExpiredFeedback statusEffectExpiredFeedback)
        {
            // RemainingDuration is not changed here, so each successful call applies the expire
            // effect again.
            if ( RemainingDuration > 0 ) {
                statusEffectExpiredFeedback = null;
                return false;
            }

            var expireEffectFeedback = StatusEffect.ExpireEffect.ApplyTo(target);
            statusEffectExpiredFeedback = new StatusEffectExpiredFeedback
                (
                    Id,
                    expireEffectFeedback
                );
            return true;
        }

        public bool TryCancel(IComposite target, out StatusEffectCancelledFeedback statusEffectCancelledFeedback)
        {
            // ToList evaluates each condition once, before the emptiness check and before any
            // cancel effect is applied.
            var cancelEffects = StatusEffect.CancelEffects.Where(c => c.ApplyCondition.IsFulfilledBy(target)).ToList();
            if ( cancelEffects.IsEmpty() ) {
                statusEffectCancelledFeedback = null;
                return false;
            }
            // Feedback from every matching cancel effect is flattened into one list in effect
            // order; the runtime effect stays in its container until removed there.
            var cancelEffectFeedback = cancelEffects.SelectMany(c => c.InnerOperation.ApplyTo(target)).ToList();
            statusEffectCancelledFeedback = new StatusEffectCancelledFeedback(Id, cancelEffectFeedback);
            return true;
        }

        public override string ToString() {
            return string.Format("RuntimeStatusEffect: Id {0}, RemainingDuration {1}", StatusEffect.Id, RemainingDuration);
        }

        public IEnumerable<AnOperationFeedback> ApplyCustomEffect(IComposite target)
        {
            return StatusEffect.CustomEffect.ApplyTo(target);
        }
    }
}
