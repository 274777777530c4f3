/*
 * Passes when a campaign status value lies inside an inclusive integer range.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public class CampaignStatusValueAvailabilityCondition : AAvailabilityCondition
  {
    #region Parameters
    public int StatusValueId { get; set; }

    public int From { get; set; }

    public int To { get; set; }
    #endregion


    #region Runtime
    [UsedImplicitly]
    public CampaignStatusValueAvailabilityCondition()
    {
    }
    #endregion


    #region Interface
    public override bool IsFulfilledBy(ILootTableParameters parameters)
    {
      // A campaign entity that lacks this status value is treated as 0.
      float actualValue = parameters.GameworldInstance.CampaignEntity
        .GetStatusValueOrDefault(StatusValueId, 0f);

      // Both bounds are inclusive. From 0 and To 5 accept 0, 5 and fractional values such as 2.5.
      // When From is greater than To, the condition never passes.
      return actualValue >= From && actualValue <= To;
    }
    #endregion
  }
}
