namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    /// <summary>
    /// Reports an attached status effect with the feedback of its attach effect. WasRefreshed is
    /// true when the effect was already on the target and only its duration was renewed.
    /// </summary>
    public class StatusEffectAttachedFeedback : AStatusEffectFeedback
    {
        public StatusEffectAttachedFeedback(ulong statusEffectId, int remainingDuration, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks, bool wasRefreshed)
            : base(statusEffectId, remainingDuration, appliedOperationFeedbacks)
        {
            WasRefreshed = wasRefreshed;
        }

        public bool WasRefreshed { get; private set; }


        public override string ToString()
        {
            return string.Format("StatusEffectAttachedFeedback: Id {0}, RemainingDuration {1}, WasRefreshed {2}", StatusEffectId, RemainingDuration, WasRefreshed);
        }
    }
}
