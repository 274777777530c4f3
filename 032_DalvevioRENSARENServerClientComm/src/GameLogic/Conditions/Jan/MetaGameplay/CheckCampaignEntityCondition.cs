/*
 * Runs a configurable entity condition against the gameworld's campaign entity instead of the
 * source. The activity parameters are passed along, so the inner condition still sees the original
 * context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class CheckCampaignEntityCondition : ASourceCondition
  {
    public AnEntityCondition InnerCondition { get; set; }

    [UsedImplicitly]
    public CheckCampaignEntityCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters activityParameters)
    {
      // A missing inner condition, or a world without a campaign entity, counts as not fulfilled
      // rather than throwing.
      if (InnerCondition == null)
      {
        return false;
      }
      var gameworldInstance = activityParameters.GameworldInstance;
      var campaignEntity = gameworldInstance.CampaignEntity;
      if (campaignEntity == null)
      {
        return false;
      }

      return InnerCondition.IsFulfilledBy(new EntityCalculationParameters(campaignEntity, activityParameters));
    }
  }
}
