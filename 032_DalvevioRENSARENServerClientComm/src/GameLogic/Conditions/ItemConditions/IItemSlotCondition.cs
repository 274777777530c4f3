using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    /// <summary>
    /// Decides whether an item may be put into a slot.
    /// </summary>
    public interface IItemSlotCondition : ICondition<ItemSlotContext>
    {
    }
}
