using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marks an item the player can interact with in an inventory; items without it are shown
    /// but neither taken into a loot container nor handled on hover.
    /// </summary>
    public class InventoryItemInteractionComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new InventoryItemInteractionComponent();
        }
    }
}
