/*
 * Two conditions test whether a status value equals an integer: one reads the target's
 * StatusValueContainer, the other reads the source's. Both fail when the entity has no container,
 * and both read an absent status value as 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class StatusValueEqualsCondition : AnEntityCondition
  {
    public int StatusValueID { get; set; }

    public int Value { get; set; }

    [UsedImplicitly]
    public StatusValueEqualsCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      var statusValueContainer = entityCalculationParameters.Target.GetComponent<StatusValueContainer>();
      if (statusValueContainer == null)
      {
        return false;
      }
      // Equality is exact: a stored 3.0 matches Value 3, but 2.9 does not. An absent id matches
      // only when Value is 0.
      var statusValue = statusValueContainer.GetByIdOrReturnDefault(StatusValueID, 0f);

      return statusValue.Equals(Value);
    }
  }

  public class SourceStatusValueEqualsCondition : ASourceCondition, IBaseCondition
  {
    public int StatusValueID { get; set; }

    public int Value { get; set; }

    [UsedImplicitly]
    public SourceStatusValueEqualsCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters activityParameters)
    {
      // Same lookup as the target variant, applied to the source entity.
      var statusValueContainer = activityParameters.Source.GetComponent<StatusValueContainer>();
      if (statusValueContainer == null)
      {
        return false;
      }
      var statusValue = statusValueContainer.GetByIdOrReturnDefault(StatusValueID, 0f);

      return statusValue.Equals(Value);
    }
  }
}
