/*
 * Checks whether the target was created from a given template, by comparing its
 * TemplateReferenceComponent.Reference with ReferenceId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan.MetaGameplay
{
  public class TargetTemplateReferenceEntityCondition : AnEntityCondition
  {
    public int ReferenceId { get; set; }

    [UsedImplicitly]
    public TargetTemplateReferenceEntityCondition()
    {
    }

    public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
    {
      // Targets without the component always fail, even when ReferenceId is 0. Otherwise, for
      // example, ReferenceId 5 matches only Reference 5.
      return entityCalculationParameters.Target.TryGetComponent(out TemplateReferenceComponent component) && component.Reference == ReferenceId;
    }
  }
}
