/*
 * Slot condition that accepts every item. IsFulfilledBy returns true without reading the context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class TrueSlotCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public TrueSlotCondition()
        {
            
        }

        /// <summary>
        /// Because it always returns true, it never makes an ItemAndCondition fail, so adding it to
        /// one changes nothing.
        /// </summary>
        public bool IsFulfilledBy(ItemSlotContext context)
        {
            return true;
        }

    }
}
