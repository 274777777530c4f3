/*
 * Adds every entity in the entity system that has a component of type T and passes
 * TargetSelectionCondition. The target position only acts as a gate: when it is off the grid
 * nothing is added. The clicked entity plays no part.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Components;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class TargetSelectionFromEntitySystem<T> : ASourceCalculation, IActivityTargetSelection
    where T : IComponent
  {
    public IEntityCondition TargetSelectionCondition { get; set; }

    [UsedImplicitly]
    public TargetSelectionFromEntitySystem()
    {
      TargetSelectionCondition = new TrueCondition();
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.Target; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      if (!activityContext.GameworldInstance.RuntimeGrid.IsPositionOnGrid(activityContext.TargetPosition))
      {
        return;
      }

      // The query covers the whole entity system, not the cell at TargetPosition.
      foreach (var entity in activityContext.EntitySystem.Query(p => p.HasComponent<T>()))
      {
        // A null condition accepts every queried entity.
        if (TargetSelectionCondition != null
          && !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)))
        {
          continue;
        }

        activityContext.AddTarget(entity);
      }
    }
  }
}
