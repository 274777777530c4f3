/*
 * Reports that a status effect expired, with the remaining duration fixed at zero and optionally
 * feedback from the operations run on expiry.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public class StatusEffectExpiredFeedback : AStatusEffectFeedback
    {
        public StatusEffectExpiredFeedback(ulong statusEffectId) : base(statusEffectId, 0)
        {
        }

        public StatusEffectExpiredFeedback(ulong statusEffectId, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks)
            : base(statusEffectId, 0, appliedOperationFeedbacks)
        {
        }


        public override string ToString()
        {
            return string.Format("StatusEffectExpiredFeedback: Id {0}", StatusEffectId);
        }
    }
}
