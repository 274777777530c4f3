/*
 * Slot condition that rejects an item whose owner is being carried.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    public class NotCarryingCondition : IItemSlotCondition
    {
        [UsedImplicitly]
        public NotCarryingCondition()
        {
        }

        public bool IsFulfilledBy(ItemSlotContext context)
        {
            // An item without an OwnerComponent passes. An owned item fails only when its owner
            // has a CarriedEntityComponent.
            return !(context.Item.TryGetComponent<OwnerComponent>(out var owner) && owner.Owner.HasComponent<CarriedEntityComponent>());
        }
    }
}
