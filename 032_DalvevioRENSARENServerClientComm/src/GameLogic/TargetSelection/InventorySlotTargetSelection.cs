/*
 * Inventory selection reporting the InventorySlot selection type; OpenSplitStackWindow is stored
 * here but not read by this class.
 */
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class InventorySlotTargetSelection : InventoryTargetSelection
  {
    public bool OpenSplitStackWindow { get; set; }

    [fsIgnore]
    public override ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.InventorySlot; }
    }
  }
}
