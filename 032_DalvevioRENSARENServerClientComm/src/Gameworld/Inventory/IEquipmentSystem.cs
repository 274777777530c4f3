/*
 * Equipment handling for an entity, joined to the event system. It lists equipped items by slot,
 * the armor for a target area and the hand weapons that can be equipped. It cycles or sets the
 * hand weapon and selects or deselects the current item.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
    public interface IEquipmentSystem : IEventSystemInterest
    {
        List<Entity> GetArmorForTargetArea(Entity target, int targetAreaId);

        Dictionary<Slot, List<Entity>> GetEquippedItems(Entity target);

        List<Entity> GetEquippableHandWeaponItems(Entity target);

        bool EquipNextWeaponInHand(Entity target);

        bool EquipPreviousWeaponInHand(Entity target);

        /// <summary>
        /// forceSelect defaults to false; unlike the hand equip calls, selecting returns nothing.
        /// </summary>
        void SelectItem(Entity item, Entity entity, bool forceSelect = false);

        bool DeselectCurrentItem(Entity entity);

        bool IsAutoSwitchItem(Entity item);

        bool IsHandSlot(Slot slot);

        bool EquipItemInHand(Entity target, Entity newItem);

        Entity GetCurrentSelectedItem(Entity target);
    }
}
