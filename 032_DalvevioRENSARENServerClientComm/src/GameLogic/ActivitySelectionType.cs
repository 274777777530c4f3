/*
 * Target selection kinds, with implicit values starting at Self = 0.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public enum ActivitySelectionType
  {
    Self,
    Target,
    Position,
    AoE,
    InventoryOwner,
    InventorySlot
  }
}
