/*
 * Source condition fulfilled when the activity's source entity reports health and consciousness
 * states; no target is consulted.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class HasHealthAndConsciousnessStatesSourceCondition : ASourceCondition
  {
    public HasHealthAndConsciousnessStatesSourceCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      return context.Source.HasHealthAndConsciousnessStates();
    }
  }
}
