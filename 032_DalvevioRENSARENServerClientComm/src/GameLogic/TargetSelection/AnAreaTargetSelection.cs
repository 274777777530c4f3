/*
 * Selects area-of-effect targets. A subclass supplies the grid cells through CalculateArea.
 * ApplyTo stores those cells as the activity's TargetArea, then visits each entity at each cell
 * that either occupies that cell or is an interactive object. Each entity passes three filters in
 * order: the ignore and position checks, TargetSelectionCondition, and finally the relationship
 * condition given to the constructor. IsAffected is the hook through which subclasses add
 * exclusions in front of that relationship check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public abstract class AnAreaTargetSelection : ASourceCalculation, IActivityTargetSelection
  {
    /// <summary>
    /// Relationship test applied last to each candidate, through IsAffected; subclasses pick it by
    /// what they pass to the constructor.
    /// </summary>
    private readonly ATargetRelationshipCondition mAllianceCondition;

    public IEntityCondition TargetSelectionCondition { get; set; }
    public bool ClearExistingTargets { get; set; } = true;

    protected abstract IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext);

    protected AnAreaTargetSelection(ATargetRelationshipCondition allianceCondition)
    {
      mAllianceCondition = allianceCondition;
      // Default filter for targets; setting it to null disables this step instead of rejecting
      // every entity.
      TargetSelectionCondition = new HasHealthAndConsciousnessStatesCondition();
      ClearExistingTargets = true;
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.AoE; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      // With the default true, the targets from any earlier selection are dropped; when false, new
      // area targets are appended to them.
      if (ClearExistingTargets)
      {
        activityContext.TargetWorkspaces.Clear();
      }

      // Materialised once so the lazy area is not recomputed inside the loop; the cells are stored
      // even when no entity on them is selected.
      activityContext.TargetArea = CalculateArea(activityContext).ToArray();

      var grid = activityContext.GameworldInstance.RuntimeGrid;
      foreach (var position in activityContext.TargetArea)
      {
        foreach (Entity entity in grid.GetEntitiesFromPosition(position).Where(e => e.HasOccupationAt(position) || e.IsInteractiveObject()))
        {
          // Entities without GameplayPropertiesComponent are treated as not ignored in target
          // selection.
          if (activityContext.TargetWorkspaces.Contains(entity) || entity == null
                || !entity.HasComponent<IPositionComponent>()
                || (activityContext.EntitySystem.TryGetComponent(entity, out GameplayPropertiesComponent gameplayProperties)
                    && gameplayProperties.IgnoredInTargetSelection))
          {
            continue;
          }

          // The Contains check above keeps an entity that occupies several cells of the area from
          // being added more than once.
          if (TargetSelectionCondition != null
              && !TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)))
          {
            continue;
          }

          if (IsAffected(entity, activityContext))
          {
            activityContext.AddTarget(entity);
          }
        }
      }
    }

    protected virtual bool IsAffected(Entity entity, ActivityParameters activityContext)
    {
      return mAllianceCondition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext));
    }
  }
}
