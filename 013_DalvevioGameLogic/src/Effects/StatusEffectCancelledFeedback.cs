/*
 * Reports that a status effect was cancelled, optionally with feedback from operations applied at
 * cancellation; the base always receives a remaining duration of zero.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public class StatusEffectCancelledFeedback : AStatusEffectFeedback
    {
        public StatusEffectCancelledFeedback(ulong statusEffectId, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks)
            : base(statusEffectId, 0, appliedOperationFeedbacks)
        {
        }

        public StatusEffectCancelledFeedback(ulong statusEffectId) : base(statusEffectId, 0)
        {
        }


        public override string ToString()
        {
            return string.Format("StatusEffectCancelledFeedback: Id {0}", StatusEffectId);
        }
    }
}
