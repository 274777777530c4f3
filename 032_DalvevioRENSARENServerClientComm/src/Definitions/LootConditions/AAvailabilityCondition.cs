/*
 * Abstract base for loot availability conditions; each subclass implements IsFulfilledBy against
 * ILootTableParameters.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public abstract class AAvailabilityCondition : ICondition<ILootTableParameters>
  {
    #region Interface
    public abstract bool IsFulfilledBy(ILootTableParameters parameters);
    #endregion
  }
}
