/*
 * Plain implementation of ILootTableParameters with settable static data, random number generator
 * and gameworld. Because it is not CritTableParameters, TargetAreaCondition always fails when
 * given it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public sealed class LootTableParameters : ILootTableParameters
  {
    [UsedImplicitly]
    public LootTableParameters()
    {
    }

    #region Data overriding
    public IStaticData StaticData { get; set; }
    public IRandomNumberGenerator RandomNumberGenerator { get; set; }

    public IGameworldInstance GameworldInstance { get; set; }
    #endregion
  }
}
