/*
 * Loot parameters for crit tables, adding a target area ID to the shared static data, random
 * number generator and gameworld instance.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public sealed class CritTableParameters : ILootTableParameters
  {
    /// <summary>
    /// TargetAreaCondition reads this field and passes only when parameters are of this type.
    /// </summary>
    public int TargetAreaId { get; set; }


    [UsedImplicitly]
    public CritTableParameters()
    {
    }

    #region Data overriding
    public IStaticData StaticData { get; set; }
    public IRandomNumberGenerator RandomNumberGenerator { get; set; }

    public IGameworldInstance GameworldInstance { get; set; }
    #endregion
  }
}
