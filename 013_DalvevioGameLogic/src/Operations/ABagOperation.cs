/*
 * Base for bag operations that keep one blueprint's id and a quantity, hand them to the subclass
 * when applied and call the subclass's removal when reversed; neither direction reports feedback.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Items;

namespace Dalvevio.GameLogic.Operations
{
    public abstract class ABagOperation : AComponentOperation<IBag>
    {
        private readonly ulong mBlueprintId;
        private readonly uint mQuantity;

        protected ABagOperation(ItemBlueprint blueprint, uint quantity)
        {
            mBlueprintId = blueprint.Id;
            mQuantity = quantity;
        }

        protected override IEnumerable<AnOperationFeedback> DoApplyTo(IBag target, RuntimeComponents runtimeComponents)
        {
            // These methods are iterators, so this call runs only when the result is enumerated,
            // which the ToList in AComponentOperation does.
            ApplyTo(target, runtimeComponents, mBlueprintId, mQuantity);
            yield break;
        }

        protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(IBag target, RuntimeComponents runtimeComponents)
        {
            RemoveFrom(target, runtimeComponents);
            yield break;
        }

        protected abstract void ApplyTo(IBag target, RuntimeComponents runtimeComponents, ulong blueprintId,  uint quantity);

        protected abstract void RemoveFrom(IBag target, RuntimeComponents runtimeComponents);
    }
}
