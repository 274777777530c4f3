/*
 * Checks whether the source's awareness has reached at least a given state, by comparing positions
 * in the state order kept by its AwarenessStateComponent.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class SourceAwarenessReachedCondition : ASourceCondition
  {
    public int StateId { get; set; }

    [UsedImplicitly]
    public SourceAwarenessReachedCondition()
    {

    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      var stateComponent = context.Source.GetComponent<AwarenessStateComponent>();
      // A source without the component, or with no current state, fails.
      if (stateComponent?.CurrentState == null)
      {
        return false;
      }
      var currentIndex = stateComponent.GetIndexByState(stateComponent.CurrentState.Id);
      var targetIndex = stateComponent.GetIndexByState(StateId);
      // Compares indices, not ids. With the current state at index 2 and StateId at index 1, the
      // condition holds; with StateId at index 3, it does not.
      return currentIndex >= targetIndex;
    }
  }
}
