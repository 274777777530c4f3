/*
 * Item categories for inventory entries, with Undefined as the last member.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
    public enum InventoryItemType
    {
        Weapon,
        HeavyWeapon,
        Explosives,
        Item,
        Gear,
        Modification,
        Unique,
        Undefined
    }
}
