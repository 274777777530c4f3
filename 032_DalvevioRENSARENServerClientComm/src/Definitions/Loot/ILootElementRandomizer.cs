/*
 * Changes an existing element in place, given the loot parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  public interface ILootElementRandomizer<in T>
  {
    void Randomize(T element, ILootTableParameters parameters);
  }
}
