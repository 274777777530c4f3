/*
 * Checks whether the source is moving, using the IsMoving flag of its MovementComponent. A source
 * without that component counts as not moving.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class SourceIsMovingCondition : ASourceCondition
  {
    public SourceIsMovingCondition()
    {  
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      return context.Source.TryGetComponent<MovementComponent>(out var movementComponent) && movementComponent.IsMoving;
    }
  }
}
