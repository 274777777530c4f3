namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    /// <summary>
    /// Base for the feedback of a status effect: which effect, how many ticks it has left, and the
    /// feedback of the operations it applied on the way.
    /// </summary>
    public abstract class AStatusEffectFeedback : AFeedback
    {
        /// <summary>
        /// Hides the base Empty so that callers get the narrower element type.
        /// </summary>
        public new static readonly IEnumerable<AStatusEffectFeedback> Empty = new AStatusEffectFeedback[0];

        protected AStatusEffectFeedback(ulong statusEffectId, int remainingDuration)
            : this(statusEffectId, remainingDuration, AnOperationFeedback.Empty)
        {
        }

        protected AStatusEffectFeedback(ulong statusEffectId, int remainingDuration, IEnumerable<AnOperationFeedback> appliedOperationFeedbacks)
        {
            StatusEffectId = statusEffectId;
            RemainingDuration = remainingDuration;
            AppliedOperationFeedbacks = appliedOperationFeedbacks;
        }

        public ulong StatusEffectId { get; private set; }

        public int RemainingDuration { get; private set; }

        public IEnumerable<AnOperationFeedback> AppliedOperationFeedbacks { get; private set; }
    }
}
