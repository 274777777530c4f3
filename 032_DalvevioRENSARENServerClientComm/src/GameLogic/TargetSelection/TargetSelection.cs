/*
 * Single-entity selection that adds EntityForTargetSelection after three checks. The target
 * position must be on the grid, unless IgnoreTargetsOffGrid is false. The entity must not be
 * flagged IgnoredInTargetSelection. It must also satisfy TargetSelectionCondition, which defaults
 * to TrueCondition; null counts as a pass.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class TargetSelection : ASourceCalculation, IActivityTargetSelection
  {
    public IEntityCondition TargetSelectionCondition { get; set; }

    /// <summary>
    /// Public field; true unless the bool constructor or a serializer sets it otherwise.
    /// </summary>
    public bool IgnoreTargetsOffGrid = true;

    public TargetSelection()
    {
      TargetSelectionCondition = new TrueCondition();
    }

    [UsedImplicitly]
    public TargetSelection(bool ignoreTragetsOffGrid)
    {
      TargetSelectionCondition = new TrueCondition();
      IgnoreTargetsOffGrid = ignoreTragetsOffGrid;
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.Target; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      // The grid check comes before the entity check, so an off-grid position blocks even a valid
      // chosen entity.
      if (IgnoreTargetsOffGrid && !activityContext.GameworldInstance.RuntimeGrid.IsPositionOnGrid(activityContext.TargetPosition))
      {
        return;
      }

      if (activityContext.EntityForTargetSelection != null)
      {
        // A missing GameplayPropertiesComponent counts as not ignored.
        if (activityContext.EntityForTargetSelection.TryGetComponent<GameplayPropertiesComponent>(
             out var gameplay))
        {
          if (gameplay.IgnoredInTargetSelection)
            return;
        }

        if (TargetSelectionCondition != null
          && !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(activityContext.EntityForTargetSelection, activityContext)))
        {
          return;
        }

        activityContext.AddTarget(activityContext.EntityForTargetSelection);
      }
    }
  }
}
