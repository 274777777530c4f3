/*
 * Reports one tick of a status effect with its remaining duration, optionally with feedback from
 * operations run on that tick. Unlike the other status-effect feedbacks, its ToString includes the
 * remaining duration.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public class StatusEffectTickedFeedback : AStatusEffectFeedback
    {
        public StatusEffectTickedFeedback(ulong statusEffectId, int remainingDuration) : base(statusEffectId, remainingDuration)
        {
        }

        public StatusEffectTickedFeedback(ulong statusEffectId, int remainingDuration, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks)
            : base(statusEffectId, remainingDuration, appliedOperationFeedbacks)
        {
        }


        public override string ToString()
        {
            return string.Format("StatusEffectTickedFeedback: Id {0}, RemainingDuration {1}", StatusEffectId, RemainingDuration);
        }
    }
}
