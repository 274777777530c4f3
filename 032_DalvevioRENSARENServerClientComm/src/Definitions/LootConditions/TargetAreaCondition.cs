/*
 * Passes only for CritTableParameters whose TargetAreaId equals this condition's ID.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public class TargetAreaCondition : AAvailabilityCondition
  {
    public int TargetAreaId { get; set; }


    [UsedImplicitly]
    public TargetAreaCondition()
    {
    }

    #region Interface
    public override bool IsFulfilledBy(ILootTableParameters parameters)
    {
      // Any other parameter type, including LootTableParameters, makes the condition fail rather
      // than throw.
      var critParameters = parameters as CritTableParameters;
      if (critParameters == null) {
        return false;
      }

      return critParameters.TargetAreaId == TargetAreaId;
    }
    #endregion
  }
}
