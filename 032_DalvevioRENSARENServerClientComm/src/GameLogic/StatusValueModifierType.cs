/*
 * Two enums: the origin of a status value modifier, and the operation a status value modification
 * performs, which is none, add or remove.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public enum StatusValueModifierType
    {
        Undefined,
        Weapon,
        Armor,
        Affliction,
        Trait,
        DayNightCycle,
        ItemModification
    }
    
    public enum StatusValueModificationOperation
    {
        None,
        Add,
        Remove
    }
}
