/*
 * Selects the entities standing on the clicked cell. If TargetPosition lies off the grid nothing
 * is added. Otherwise every entity with a targetable occupation on that cell is considered. Those
 * flagged IgnoredInTargetSelection or failing TargetSelectionCondition are skipped, and the
 * default condition is IgnoreEntityCondition.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class TargetPositionSelection : ASourceCalculation, IActivityTargetSelection
  {
    public IEntityCondition TargetSelectionCondition { get; set; } = new IgnoreEntityCondition();

    [UsedImplicitly]
    public TargetPositionSelection()
    {
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.Position; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      // Checked first because the grid indexer below needs a position on the grid.
      if (!activityContext.GameworldInstance.RuntimeGrid.IsPositionOnGrid(activityContext.TargetPosition))
      {
        return;
      }

      foreach (var entity in activityContext.GameworldInstance.RuntimeGrid[activityContext.TargetPosition].GetEntitiesWithTargetableOccupation())
      {
        // Entities without GameplayPropertiesComponent are treated as not ignored.
        if (entity.TryGetComponent<GameplayPropertiesComponent>(out var gameplayProperties))
        {
          if (gameplayProperties.IgnoredInTargetSelection)
            continue;
        }

        // A null condition lets every remaining entity through.
        if (TargetSelectionCondition != null && !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)))
        {
          continue;
        }

        activityContext.AddTarget(entity);
      }
    }
  }
}
