/*
 * Reports that a status effect's custom effect ran, with the remaining duration and optionally
 * feedback from the applied operations. Its ToString shows only the id, not the duration.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public class StatusEffectCustomEffectFeedback : AStatusEffectFeedback
    {
        public StatusEffectCustomEffectFeedback(ulong statusEffectId, int remainingDuration, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks) : base(statusEffectId, remainingDuration, appliedOperationFeedbacks)
        {
        }

        public StatusEffectCustomEffectFeedback(ulong statusEffectId, int remainingDuration) : base(statusEffectId, remainingDuration)
        {
        }


        public override string ToString()
        {
            return string.Format("StatusEffectCustomEffectFeedback: Id {0}", StatusEffectId);
        }
    }
}
