/*
 * Inputs shared by loot resolution: static game data, a random number generator and the live
 * gameworld instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public interface ILootTableParameters
  {
    IStaticData StaticData { get; set; }
    /// <summary>
    /// Both WeightedLootTable.Resolve and StatusValueRandomizer.Randomize draw from this generator.
    /// </summary>
    IRandomNumberGenerator RandomNumberGenerator { get; set; }

    IGameworldInstance GameworldInstance { get; set; }
  }
}
