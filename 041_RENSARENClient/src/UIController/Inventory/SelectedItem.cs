/*
 * A mutable snapshot of one inventory cell as seen by the UI: its controller, the item entity in
 * it, its slot and slot index, the owning agent and the purpose it was chosen for. Set fills it
 * from a cell controller, Clear resets it with a slot index of -1, and Copy makes an independent
 * snapshot without an inventory system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using RENSAREN.Client.UIController;

namespace RENSAREN.Client.UIController.Inventory
{
    public class SelectedItem
    {
        private readonly IInventorySystem mInventorySystem;

        public Entity Entity { get; private set; }

        public Slot Slot { get; private set; }

        public InventoryItemUiController Controller { get; private set; }

        public Entity AgentEntity { get; private set; }

        public SelectedItemPurpose Purpose { get; set; }

        public int SlotIndex { get; private set; }

        public SelectedItem(IInventorySystem system)
        {
            mInventorySystem = system;
        }

        public SelectedItem Copy()
        {
            return new SelectedItem(null)
            {
                AgentEntity = AgentEntity,
                Controller = Controller,
                Entity = Entity,
                Slot = Slot,
                SlotIndex = SlotIndex,
                Purpose = Purpose,
            };
        }

        public void Clear()
        {
            Controller = null;
            AgentEntity = null;
            Purpose = SelectedItemPurpose.Undefined;
            Entity = null;
            SlotIndex = -1;
            Slot = null;
        }

        /// <summary>
        /// True only for a cell that has a controller but no item, that is, a known empty cell; a
        /// cleared snapshot is not reported as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Controller != null && Entity == null;
        }

        public void Set(InventoryItemUiController controller, Entity agentEntity, SelectedItemPurpose purpose)
        {
            Controller = controller;
            AgentEntity = agentEntity;
            Purpose = purpose;
            // The entity is read from the controller at the time of the call, so later changes in
            // the cell do not update this snapshot.
            Entity = Controller == null ? null : Controller.GetItem();

            Slot = controller.Slot;
            SlotIndex = controller.SlotIndex;
        }
    }
}
