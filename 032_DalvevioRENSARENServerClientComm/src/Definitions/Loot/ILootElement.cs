/*
 * Turns one loot entry into a list of T, given the loot parameters.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  public interface ILootElement<T>
  {
    List<T> Resolve(ILootTableParameters parameters);
  }
}
