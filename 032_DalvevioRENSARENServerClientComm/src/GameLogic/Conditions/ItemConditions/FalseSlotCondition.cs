/*
 * Slot condition that rejects every item. IsFulfilledBy returns false without reading the context.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class FalseSlotCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public FalseSlotCondition()
        {
        }

        /// <summary>
        /// Because it always returns false, an ItemAndCondition that contains this condition is
        /// never fulfilled.
        /// </summary>
        public bool IsFulfilledBy(ItemSlotContext context)
        {
            return false;
        }

    }
}
