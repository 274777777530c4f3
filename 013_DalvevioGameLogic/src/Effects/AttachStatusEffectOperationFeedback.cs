/*
 * Reports that an operation attached status effects and carries the feedback for each effect; that
 * sequence is kept as passed in and can be set only through the constructor.
 */
namespace Dalvevio.GameLogic.Effects
{
    using System.Collections.Generic;


    public class AttachStatusEffectOperationFeedback : AnOperationFeedback
    {
        public AttachStatusEffectOperationFeedback(IEnumerable<AStatusEffectFeedback> statusEffectAttachedFeedback)
        {
            StatusEffectAttachedFeedback = statusEffectAttachedFeedback;
        }

        public IEnumerable<AStatusEffectFeedback> StatusEffectAttachedFeedback { get; private set; }
    }
}
