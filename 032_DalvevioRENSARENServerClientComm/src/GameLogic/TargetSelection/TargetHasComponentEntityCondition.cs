/*
 * Entity condition fulfilled exactly when the target entity has a component of type T; the source
 * is not examined.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class TargetHasComponentEntityCondition<T> : EntityConditions.AnEntityCondition
    where T : class, IComponent
  {
    public override bool IsFulfilledBy(EntityCalculationParameters parameters)
    {
      return parameters.Target.HasComponent<T>();
    }
  }
}
