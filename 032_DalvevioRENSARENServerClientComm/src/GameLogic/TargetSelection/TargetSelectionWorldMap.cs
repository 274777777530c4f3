/*
 * Selects the activity's chosen entity on the world map. The entity is added when it has either a
 * NodeGraphPositionComponent or a GraphNodeComponent and passes TargetSelectionCondition, which
 * defaults to TrueCondition. No grid check is made.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class TargetSelectionWorldMap : ASourceCalculation, IActivityTargetSelection
  {
    public IEntityCondition TargetSelectionCondition { get; set; }

    [UsedImplicitly]
    public TargetSelectionWorldMap()
    {
      TargetSelectionCondition = new TrueCondition();
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.Target; }
    }

    public override void ApplyTo(ActivityParameters activityParameters)
    {
      var entity = activityParameters.EntityForTargetSelection;

      if (entity == null)
      {
        return;
      }

      // Only whether a component is present matters; the second lookup runs only when the first
      // component is missing.
      if (!entity.TryGetComponent<NodeGraphPositionComponent>(out var positionComponent)
        && !entity.TryGetComponent<GraphNodeComponent>(out var nodeComponent))
      {
        return;
      }

      if (TargetSelectionCondition != null &&
          !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityParameters)))
      {
        return;
      }

      activityParameters.AddTarget(entity);
    }
  }
}
