/*
 * Area selection over the whole world, not over cells: it walks every entity that has an
 * IPositionComponent in the meta-systems entity system. It skips entities flagged
 * IgnoredInTargetSelection and adds the rest that satisfy TargetSelectionCondition. It neither
 * clears existing targets nor sets TargetArea.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
  public class EntityAreaTargetSelection : ASourceCalculation, IActivityTargetSelection
  {
    public IEntityCondition TargetSelectionCondition { get; set; }

    public EntityAreaTargetSelection()
    {
      TargetSelectionCondition = new HasHealthAndConsciousnessStatesCondition();
    }

    [fsIgnore]
    public ActivitySelectionType SelectionType
    {
      get { return ActivitySelectionType.AoE; }
    }

    public override void ApplyTo(ActivityParameters activityContext)
    {
      foreach (var targetEntityWithPosition in activityContext.GameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<IPositionComponent>()
        .ToList())
      {
        if (
          activityContext.EntitySystem.TryGetComponent(
            targetEntityWithPosition.Key, out GameplayPropertiesComponent gameplayProperties) && gameplayProperties.IgnoredInTargetSelection)
          continue;

        if (TargetSelectionCondition == null)
        {
          // Reported through the default logger once per visited entity, because the check sits
          // inside the loop and does not stop it.
          Logger.Default.Error("No target selection condition");
        }
        
        ApplyTargetSelectionFilter(activityContext, targetEntityWithPosition.Key);
      }
    }

    /// <summary>
    /// Adds the entity when the condition holds and reports whether it did.
    /// </summary>
    private bool ApplyTargetSelectionFilter(ActivityParameters activityContext, Gameworld.Entities.Entity targetEntity)
    {
      if (TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(targetEntity, activityContext)))
      {
        activityContext.AddTarget(targetEntity);
        return true;
      }

      return false;
    }
  }
}
