/*
 * One weighted choice in a WeightedLootTable. It has a condition for eligibility, a weight and the
 * element to resolve when it is picked.
 */
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  public class WeightedLootEntry<T>
  {
    public ICondition<ILootTableParameters> Condition { get; set; }
    public ILootElement<T> LootElement { get; set; }
    public float Weight { get; set; }


    public WeightedLootEntry()
    {
      // Entries built without an explicit Condition are always eligible. Weight starts at 0 and
      // LootElement stays null until assigned.
      Condition = new TrueCondition<ILootTableParameters>();
    }
  }
}
